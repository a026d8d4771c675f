/*
 * Drives a hostage character along a chain of waypoint children. Each UI.Fire event turns the
 * hostage toward its current waypoint and starts the run animation, and OnAnimatorMove moves it
 * forward at the animator's Speed. Entering a waypoint trigger disables that waypoint, stops the
 * run and advances the index. Reaching the last waypoint, or being redirected there by Free when
 * TotallEnemiesFlag is 1, plays the applause and MissionComplete stores Condition 1 and loads
 * GameOver. Dead takes effect once and leads to LoadGameOver, which stores Condition 2.
 */
using UnityEngine;

public class Hostage : MonoBehaviour {
	public Transform waypoints;
	Animator anim;
	Transform can;
	AudioSource aud;
	AudioClip deadSound;
	/// <summary>
	/// waypointIndex is the index of the waypoint child the hostage runs toward next; deadCounter
	/// lets Dead run only once.
	/// </summary>
	int waypointIndex=0,deadCounter=0;
	
	/// <summary>
	/// Subscribing only while enabled means that after Dead disables this component, later UI.Fire
	/// events no longer move the hostage.
	/// </summary>
	void OnEnable(){
		UI.Fire += Run;	
	}
	
	
	void OnDisable(){
		UI.Fire -= Run;
	}

	/// <summary>
	/// Resets the shared UI.hostageDead flag for this scene and adds its own AudioSource at runtime
	/// for the death clip.
	/// </summary>
	void Start () {
		UI.hostageDead = false;
		anim = this.GetComponent<Animator>();
		can = GameObject.Find("Canvas").transform;
		aud = this.gameObject.AddComponent<AudioSource>();
		deadSound = Resources.Load("EnemyDeathSound2") as AudioClip;
	}
	
	/// <summary>
	/// Replaces root motion with a forward step along the hostage's own facing, e.g. Speed 3 at
	/// 0.02 s per frame moves 0.06 units.
	/// </summary>
	void OnAnimatorMove(){
		this.transform.Translate(Vector3.forward*Time.deltaTime*anim.GetFloat("Speed"),Space.Self) ;
	}
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag=="WayPoint"){
			print("Hide to other location");
			col.gameObject.SetActive(false);
			anim.SetBool("Run",false);
			
			// waypointIndex stops at the last index; reaching the last waypoint wins the mission.
			if(waypointIndex < waypoints.childCount - 1){
				waypointIndex++;
			}
			else if(PlayerPrefs.GetInt("TotallEnemiesFlag") != 1){
				print("Good Job Mission Complete");
				anim.SetTrigger("Applase");
				Invoke("MissionComplete",2.0f);
			}
			
			// With the flag at 1, any waypoint but the last, matched by name, sends the hostage
			// straight on to the last one through Free.
			if(PlayerPrefs.GetInt("TotallEnemiesFlag") == 1){
				if(col.gameObject.name == waypoints.GetChild(waypoints.childCount-1).gameObject.name ){
					anim.SetTrigger("Applase");
					Invoke("MissionComplete",2.0f);
				}
				else Free();
			}
		}
	}
	
	/// <summary>
	/// deadCounter makes repeat calls do nothing; timeScale goes back to 1 so the scaled 2.5 s
	/// Invoke fires, and disabling this component also unsubscribes Run.
	/// </summary>
	public void Dead(){
		if(deadCounter < 1){
			print("GameOver hostage is dead");
			UI.hostageDead = true;
			Invoke("LoadGameOver",2.5f);
			aud.PlayOneShot(deadSound);
			anim.SetTrigger("Dead");
			Time.timeScale=1.0f;
			deadCounter++;
			this.GetComponent<BoxCollider>().enabled = false;
			this.enabled = false;
			Destroy(this.GetComponent<Rigidbody>());
		}
	}
	
	/// <summary>
	/// waypointIndex never passes childCount - 1, so GetChild stays in range.
	/// </summary>
	public void Run(){
		this.transform.LookAt(waypoints.GetChild(waypointIndex));
		anim.SetBool("Run",true);
	}
	
	public void Free(){
		this.transform.LookAt(waypoints.GetChild(waypoints.childCount-1));
		anim.SetBool("Run",true);
	}
	
	/// <summary>
	/// The two lines after the load call still act on the current Canvas, because the scene switch
	/// is not finished when the call returns.
	/// </summary>
	void LoadGameOver(){
		can.GetChild(15).gameObject.SetActive(true);
		PlayerPrefs.SetInt("Condition",2);
		Application.LoadLevel("GameOver");
		GameObject.Find("Canvas").transform.GetChild(18).gameObject.SetActive(false);
		GameObject.Find("Canvas").transform.GetChild(19).gameObject.SetActive(false);		
	}
	
	/// <summary>
	/// Matches LoadGameOver except that it stores Condition 1 instead of 2.
	/// </summary>
	void MissionComplete(){
		can.GetChild(15).gameObject.SetActive(true);
		PlayerPrefs.SetInt("Condition",1);
		Application.LoadLevel("GameOver");
		GameObject.Find("Canvas").transform.GetChild(18).gameObject.SetActive(false);
		GameObject.Find("Canvas").transform.GetChild(19).gameObject.SetActive(false);
		print("Good Job All enemies are killed");
	}
}
