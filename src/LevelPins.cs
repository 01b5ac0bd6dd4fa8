/*
 * Finds the map pins by name in Start. On the first frame that GameManager reports level 1, it
 * asks GameManager to zoom on the bank pin, and isFirstTime keeps that to a single call.
 */
using UnityEngine;

public class LevelPins : MonoBehaviour {


	private GameObject bankPin;
	private GameObject mallPin;
	private GameObject parkPin;
	private GameObject policeStationPin;
	private bool isFirstTime;
	// Use this for initialization
	void Start () {

		bankPin = GameObject.Find ("BankPin");
		mallPin = GameObject.Find ("MallPin");
		parkPin = GameObject.Find ("ParkPin");
		policeStationPin = GameObject.Find ("PoliceStationPin");
		isFirstTime=true;
	}
	
	// Update is called once per frame
	void Update () {

		if (GameManager.Instance.currentLevel == 1 && isFirstTime) {
			GameManager.Instance.ZoomInOutModifier(bankPin,0.5f,40,1,40);
			isFirstTime = false;
		}
	}
}
