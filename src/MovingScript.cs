using UnityEngine;

public class MovingScript : MonoBehaviour 
{
	private CharacterController cc;
	public float speed; // declare the speed of the move
	public GameController gc;
	private GameObject lastHit; // the obstacle already counted

	// Use this for initialization
	void Start () 
	{
		cc = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 forward = transform.TransformDirection(Vector3.forward);
		// Speed is units per second, e.g. speed 10 at a 0.02 s frame moves 0.2 units.
		cc.Move (forward * Time.deltaTime * speed); 

	}
//When the truck collide some obstacles
	void OnControllerColliderHit(ControllerColliderHit hit) {
		// Can fire on consecutive frames while pushing into the same collider, so only the first
		// hit on it calls CheckHealth.
		if ((hit.gameObject.tag=="ColliderDown" || hit.gameObject.tag=="ColliderTop") && hit.gameObject != lastHit){
			lastHit = hit.gameObject;
			Debug.Log("Game Over");
			gc.CheckHealth();
		} 
	}

}
