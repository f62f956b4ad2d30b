/*
 * Makes a trigger into a one-time pickup for colliders on layer 10. It shows a UI text and
 * schedules its hiding, enables its audio and counts toward GameManager's level threshold. It then
 * destroys itself 2.2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickUpItems : MonoBehaviour {

	void Start () {
		
	}

	void OnTriggerEnter(Collider other){

		if (other.gameObject.layer == 10) {
			GameManager.instance.uiManRef.plantBumbText.SetActive (true);
			StartCoroutine (GameManager.instance.uiManRef.disablePlantBumbText ());
			GetComponent<AudioSource> ().enabled = true;
			GameManager.instance.killingGangstarCount ();
			// Disabling the box collider prevents a second trigger during the 2.2 second delay.
			GetComponent <BoxCollider>().enabled = false;
			StartCoroutine (DestoryThisAndComplete (this.gameObject));
		}
	}

	IEnumerator DestoryThisAndComplete(GameObject obj){
		yield return new WaitForSeconds (2.2f);
		Destroy (this.gameObject);
	}

}
