/*
 * Empty behaviour; tests check that a hit Man loses it.
 */
using UnityEngine;

public class AnimationOnTrigger : MonoBehaviour {
}
