/*
 * Empty behaviour; a hit Man loses it, as tests check.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {
}
