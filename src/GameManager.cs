/*
 * Single instance, made on first use, holding level, mode and a first-launch flag. The constructor
 * reads first_time and then stores 0, so later runs see false. ZoomInOutModifier pulses a target's
 * scale back and forth.
 */
using UnityEngine;

public class GameManager {

	private static GameManager instance;
	public int currentLevel = 1;
	public int selectedMode;
	public bool IsFirstTime;

	public static GameManager Instance {
		get {
			if (instance == null)
				instance = new GameManager ();
			return instance;
		}
	}

	private GameManager () {
		IsFirstTime = PlayerPrefs.GetInt ("first_time", 1) == 1;
		PlayerPrefs.SetInt ("first_time", 0);
	}

	public void ZoomInOutModifier (GameObject target, float time, float x, float y, float z) {
		iTween.ScaleTo (target, iTween.Hash ("x", x, "y", y, "z", z, "time", time, "looptype", iTween.LoopType.pingPong));
	}
}
