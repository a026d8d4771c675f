/*
 * Turns this object toward the MainCamera-tagged object 0.1 s after start and then every 5 s.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {
	private Transform cam;

	void Start () {
		cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
		InvokeRepeating("Look",0.1f,5.0f);
	}
	

	void Look () {
		this.transform.LookAt(cam); 
	}
}
