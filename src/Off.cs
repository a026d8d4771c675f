using UnityEngine;

public class Off : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Find returns only active objects, so "on" must be active at start.
		GameObject.Find("on").SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
