/*
 * Reacts to trigger contacts by the other collider's tag: each of the four recognised tags hides
 * that object and calls the matching GameManager step, and any other tag is ignored.
 */
using UnityEngine;

public class TagDetector : MonoBehaviour {

	public int deadCashAmt = 100;

	void Start () 
	{
	}

	void OnCollisionEnter(Collision other)
	{
	}

	void OnTriggerEnter(Collider other)
	{
		switch (other.tag) {

		case "Pick":
				other.gameObject.SetActive(false);
				GameManager.instance.nextPointOn ();

				break;

				case "Reach":
				// The vehicle exit runs before the level is marked complete.
				GameControl.manager.GetOutVehicle ();
				other.gameObject.SetActive(false);
				GameManager.instance.levelCompleted ();
				break;

				case "AttachBom":
				other.gameObject.SetActive(false);
				GameManager.instance.attachBomb ();
				break;

				case "BlastBom":
				other.gameObject.SetActive(false);
				GameManager.instance.blastBomb ();
				break;

		}

	}

	void OnTriggerExit(Collider other)
	{
	}

}
