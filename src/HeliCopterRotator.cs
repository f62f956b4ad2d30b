/*
 * Spins one model about Y at 72 degrees per second, or else two rotors at 1800 degrees per second.
 */
using UnityEngine;

public class HeliCopterRotator : MonoBehaviour {

	public GameObject FrontRotator;
	public GameObject BackRotator;

	public bool isRobot;
	public GameObject Robot;

	// Update is called once per frame
	void Update () {

		if (isRobot) {
			Robot.transform.Rotate (0, 360*Time.deltaTime*0.2f , 0);
		}
		else
		{
			FrontRotator.transform.Rotate (0, 360*Time.deltaTime*5.0f, 0);
			BackRotator.transform.Rotate (360*Time.deltaTime*5.0f, 0 , 0);
		}
	}
}
