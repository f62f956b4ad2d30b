/*
 * Plays the Pull animation state on the L key or when called, and forwards PullCar to
 * PullCarScript's static instance.
 */
using UnityEngine;

public class PlayerCustomController : MonoBehaviour {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.L)) {
			GetComponent<Animator> ().Play ("Pull");
		}
		
	}

	public void pullCarFunction(){
		GetComponent<Animator> ().Play ("Pull");
	}

	public void PullCar(){
		PullCarScript.instance.CatchCarAndKillCivilian ();
	}
}
