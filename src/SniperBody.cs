/*
 * Switches the sniper between scoped and unscoped views. Aiming narrows the camera's field of view
 * from 65 to 25 degrees, shows canvas children 0 and 2, hides weapon children and writes Aiming to
 * PlayerPrefs. Reload clears FireButton. The StartLoadAnimation methods send StartMoment or
 * StartMoment2 up the hierarchy without requiring a receiver.
 */
using UnityEngine;

public class SniperBody : MonoBehaviour {
	Transform can;
	Camera cam;
	GameObject cnControl;

	void Start () {
		can = GameObject.Find("Canvas").transform;
		// Requires the Camera on this object's grandparent; otherwise cam stays null and the
		// aiming methods throw.
		cam = this.transform.parent.parent.GetComponent<Camera>();
	}
	
	/// <summary>
	/// Hides only children 1 and 2, unlike AimingOnOther; AimingOf re-shows every child either way.
	/// </summary>
	public void AimingOn(){
		PlayerPrefs.SetInt("Aiming",1);
		cam.fieldOfView = 25.0f;
		can.GetChild(0).gameObject.SetActive(true);
		can.GetChild(2).gameObject.SetActive(true);
		this.transform.GetChild(1).gameObject.SetActive(false);
		this.transform.GetChild(2).gameObject.SetActive(false);
	}
	
	public void AimingOf(){
		PlayerPrefs.SetInt("Aiming",0);
		cam.fieldOfView = 65.0f;
		can.GetChild(0).gameObject.SetActive(false);
		can.GetChild(2).gameObject.SetActive(false);
		for(int i=0; i<this.transform.childCount;i++){
			this.transform.GetChild(i).gameObject.SetActive(true);
		}
	}
	
	public void AimingOnOther(){
		PlayerPrefs.SetInt("Aiming",1);
		cam.fieldOfView = 25.0f;
		can.GetChild(0).gameObject.SetActive(true);
		can.GetChild(2).gameObject.SetActive(true);
		// Hides every child, and AimingOf shows them all again.
		for(int i=0; i<this.transform.childCount;i++){
			this.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
	
	public void Reload(){
		PlayerPrefs.SetInt("FireButton",0);
	}
	
	public void StartLoadAnimation(){
		this.SendMessageUpwards("StartMoment",SendMessageOptions.DontRequireReceiver);
	}
	
	public void StartLoadAnimation2(){
		this.SendMessageUpwards("StartMoment2",SendMessageOptions.DontRequireReceiver);
	}
}
