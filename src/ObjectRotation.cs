using UnityEngine;

public class ObjectRotation : MonoBehaviour {

	public GameObject Object;
	/// <summary>
	/// Not used; the speed below is fixed at 72 degrees per second.
	/// </summary>
	public float turnSpeed = 50.0f;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Object.transform.Rotate (0, 360*Time.deltaTime*0.2f, 0);
	}
}
