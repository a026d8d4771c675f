/*
 * Resets several PlayerPrefs flags to 0, keeps the screen awake with auto-rotation, and
 * LoadingBarMoment loads the MainMenu scene when called.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("LevelCB",0);	
		PlayerPrefs.SetInt("CBGameOver",0);
		PlayerPrefs.SetInt("ACGameOver",0);
		PlayerPrefs.SetInt("AdColony",0);
		PlayerPrefs.SetInt("New",0);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.AutoRotation;
	}

	public void LoadingBarMoment(){
		Application.LoadLevel("MainMenu");
		print("Main Menu"); 
	}
}
