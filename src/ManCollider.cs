/*
 * Each frame, compares this character's collider bounds with those of BodyTruck. On the first
 * overlap it plays the Death animation and sound and destroys the components that move it and
 * detect triggers, along with its capsule collider. isDead keeps this from running again.
 */
using UnityEngine;
using System.Collections;

public class ManCollider : MonoBehaviour {

	private GameObject body;
	private bool isDead ;
	private AudioSource asrc ;

	// Use this for initialization
	void Start () {
		asrc = ( AudioSource )gameObject.GetComponent( typeof( AudioSource ) );
		body = GameObject.Find ("BodyTruck");
	}
	
	// Update is called once per frame
	void Update () {
		// This is an axis-aligned bounds test, not a physics contact. Because isDead is checked
		// first, the destroyed collider is never read after death.
		if (!isDead && (gameObject.collider.bounds.Intersects (body.collider.bounds))) {
			Debug.Log ("Man collides with bus");
			gameObject.GetComponent<Animation> ().Stop();
			isDead = true;
			gameObject.GetComponent<Animation> ().Play("Death");
			Destroy(gameObject.GetComponent<WayPoint>());
			Destroy(gameObject.GetComponent<CharacterController> ());
			Destroy (gameObject.GetComponent<AnimationOnTrigger> ());
			Destroy(gameObject.GetComponent<CapsuleCollider>());
			asrc.Play ();
		}
	}

	private IEnumerator destroyMan(){
		yield return new WaitForSeconds(0.1f);
		isDead = true;
		gameObject.GetComponent<Animation> ().Play("man2Death");
	}
}
