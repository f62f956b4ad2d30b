/*
 * Casts a 500-unit ray forward from this object. On a Vehicle-tagged hit it sets move on the
 * AIVehicle at the hierarchy root, then briefly draws a two-point line on the player from
 * pullOrigin to the hit point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PullCarScript : MonoBehaviour {

	RaycastHit hit;
	public GameObject player;
	LineRenderer lineOne;
	public Transform pullOrigin;

	public static PullCarScript instance;

	void Start () {

		instance = this;
		lineOne = player.GetComponent <LineRenderer>();
		lineOne.enabled = false;

		// Two vertices; the width goes from 0.1 at pullOrigin to 0.25 at the hit point.
		lineOne.SetVertexCount (2);
		lineOne.SetWidth (0.1f, 0.25f);
	}
	

	public void CatchCarAndKillCivilian(){
		//fire raycast and see what is hitting
		if (Physics.Raycast (transform.position, transform.forward, out hit, 500)) {
			if (hit.collider.gameObject.CompareTag("Vehicle")) {
				// transform.parent.root is the top of the hit collider's hierarchy, where the
				// AIVehicle component must sit.
				hit.collider.gameObject.transform.parent.root.GetComponent<AIVehicle> ().move = true;
				StartCoroutine (showRopeDelay (pullOrigin, hit));
			}
		}
		
	}

	/// <summary>
	/// The line appears 0.2 seconds after the hit, and Invoke hides it 0.2 seconds later. The hit
	/// point is fixed at cast time, while pullOrigin's position is read when the line is drawn.
	/// </summary>
	IEnumerator showRopeDelay(Transform pos, RaycastHit hit){
		yield return new WaitForSeconds (0.2f);
		ShowRope (pos, hit);
    }
    void DrawRope(Transform obj, RaycastHit hitOne){
		
		lineOne.enabled = true;
		lineOne.SetPosition (0, obj.position);
		lineOne.SetPosition (1, hitOne.point);
		
	}

	void ShowRope(Transform obj, RaycastHit hitOne){

		lineOne.enabled = true;
		lineOne.SetPosition (0, obj.position);
		lineOne.SetPosition (1, hitOne.point);

		Invoke ("hideLine", 0.2f);
	}

	void hideLine(){
		lineOne.enabled = false;
	}
}
