using UnityEngine;

public class VehicleRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Runs once at start, e.g. at a 0.02 s frame time this turns 1.8 degrees about the local
		// up axis.
		transform.RotateAround (transform.position, transform.up, Time.deltaTime * 90f);			//rotate the truck

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
