using UnityEngine;

// The shooting level's Canvas: its fire button makes the hostage run.
public class UI : MonoBehaviour {
	public static event System.Action Fire;
	public static bool hostageDead;

	public void FireButton(){
		PlayerPrefs.SetInt("FireButton",1);
		if(Fire != null){
			Fire();
		}
	}
}
