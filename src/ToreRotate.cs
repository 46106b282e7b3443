/*
 * Spins the object by x, y, z degrees each frame, not per second.
 */
using UnityEngine;

public class ToreRotate : MonoBehaviour 
{
	public float x;
	public float y;
	public float z;

	void Start()
	{
	}
	
	void Update () 
	{

		//rotate the ring
		transform.Rotate (new Vector3 (x,y,z));
		
	}

}
