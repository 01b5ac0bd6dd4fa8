/*
 * Walks an object back and forth between its start and destPoint. Each linear iTween move of
 * "time" seconds calls reverseAnim, which turns the object 180 degrees about Y, moves destPoint to
 * where the leg began and starts the next leg.
 */
using UnityEngine;

public class MovePopulation : MonoBehaviour {

	public GameObject destPoint;
	private Vector3 iniPos;
	private float currentAngle;
	public float time;
	// Use this for initialization
	void Start () {
		animatePopulation ();
		currentAngle = gameObject.transform.eulerAngles.y;
	}

	void animatePopulation(){
		iniPos = gameObject.transform.position;
		iTween.MoveTo (gameObject, iTween.Hash ("position", destPoint.transform.position, "easeType", iTween.EaseType.linear,"time",time,
		                                        "onComplete","reverseAnim", "oncompletetarget", gameObject));
	}

	void reverseAnim(){
		currentAngle = currentAngle + 180; 
		gameObject.transform.rotation = Quaternion.Euler(0, currentAngle, 0);
		// destPoint itself is moved, so anything else that uses that object sees it swap ends
		// after every leg.
		destPoint.transform.position = iniPos;
		animatePopulation ();
	}

}
