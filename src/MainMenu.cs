/*
 * Drives the main menu. It applies and toggles the saved Sound setting through AudioListener and
 * stores the chosen control mode in CarControl. It also opens store pages and forwards purchase
 * and restore requests to the component on the OpenIAB object. Play shows the loading panel and
 * loads GunSelection after three seconds, while Escape opens a quit prompt answered by Yes or No.
 * Every button handler except the sound and control ones plays the click clip first.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public GameObject sou,mut,loading,steering,tilt,button,quit;
	public AudioSource aud;
	public AudioClip click;
	
	void Awake(){
	}
	
	void Start () {
		// Sound is 0 when the key was never saved, so audio starts on; any other value mutes by
		// pausing the listener and zeroing volume.
		if(PlayerPrefs.GetInt("Sound") == 0){
			sou.SetActive(true);
			AudioListener.pause =	false;
			AudioListener.volume = 1;
		}
		else{
			mut.SetActive(true);
			AudioListener.pause =	true;
			AudioListener.volume = 0;
		}
	}
	
	void Update () {
		// On Android the back button arrives as Escape, so it opens the confirmation rather than
		// quitting directly.
		if(Input.GetKeyDown(KeyCode.Escape)){
			quit.SetActive(true);
		}
	}
	
	public void Play(){
		Click();
		loading.SetActive(true);
		Invoke("Delay",3.0f);
	}
	
	public void MoreGames(){
		Click();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
	}
	
	public void PlayStore(){
		Click();
		Application.OpenURL("market://details?id=com.example.snipershooter");
	}
	
	public void RateUs(){
		Click();
		Application.OpenURL("market://details?id=com.example.snipershooter");
	}
	
	public void RemoveAds(){
		Click();
		GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall("thisbuy_pro");	
	}
	
	public void UnlockAll(){
		Click();
		GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall("thispremium_pack");	
	}
	
	public void RestoreInApp(){
		Click();
		GameObject.Find("OpenIAB").GetComponent<InAppBtn>().RestoreCall();
	}
	
	public void Sound(){
		// Muting plays no click; unmuting calls Click and then restores the listener.
		if(PlayerPrefs.GetInt("Sound") == 0){
			PlayerPrefs.SetInt("Sound",1);
			sou.SetActive(false);
			mut.SetActive(true);
			AudioListener.pause =	true;
			AudioListener.volume = 0;
		}
		else{ 
			Click();
			PlayerPrefs.SetInt("Sound",0);
			sou.SetActive(true);
			mut.SetActive(false);
			AudioListener.pause =	false;
			AudioListener.volume = 1;
		}
	}
	
	/// <summary>
	/// Setting shows and SettingClose hides child 2 of this object, so the child order must not
	/// change.
	/// </summary>
	public void Setting(){
		this.transform.GetChild(2).gameObject.SetActive(true);
	}
	
	public void SettingClose(){
		this.transform.GetChild(2).gameObject.SetActive(false);
	}
	
	/// <summary>
	/// CarControl is 0, 1 or 2 for Steering, Telt and ButtonContol, and each shows only its own
	/// indicator.
	/// </summary>
	public void Steering(){
		PlayerPrefs.SetInt("CarControl",0);
		steering.SetActive(true);
		tilt.SetActive(false);
		button.SetActive(false);
	}
	
	public void Telt(){
		PlayerPrefs.SetInt("CarControl",1);
		steering.SetActive(false);
		tilt.SetActive(true);
		button.SetActive(false);
	}
	
	public void ButtonContol(){
		PlayerPrefs.SetInt("CarControl",2);
		steering.SetActive(false);
		tilt.SetActive(false);
		button.SetActive(true);
	}

	public void Yes(){
		Click();
		Application.Quit();
	}	
	
	public void No(){
		Click();
		quit.SetActive(false);
	}
	
	void Click(){
		aud.PlayOneShot(click);
	}
	
	void Delay(){
		Application.LoadLevel("GunSelection");
	}
}
