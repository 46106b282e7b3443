using UnityEngine;

public class VehicleRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Turns 90 degrees per second about the local up axis, e.g. 1.8 degrees at a 0.02 s frame.
		transform.RotateAround (transform.position, transform.up, Time.deltaTime * 90f);			//rotate the truck

	}
}
