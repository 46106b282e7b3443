using UnityEngine;

public class RotateVehicle : MonoBehaviour {

	public float x;
	public float y;
	public float z;
	// Update is called once per frame
	void Update () {

		// x, y and z are degrees per second, e.g. y = 90 at a 0.02 s frame turns 1.8 degrees.
		transform.Rotate (new Vector3 (x,y,z)*Time.deltaTime);
		
	}
}
