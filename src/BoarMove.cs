using UnityEngine;

public class BoarMove : MonoBehaviour {

	private CharacterController cc;
	public float speed; // declare the speed of the move
	void Start () 
	{
		cc = GetComponent<CharacterController>();
	}
	
	void Update () {

		Vector3 forward = transform.TransformDirection(Vector3.forward);
		//Forward movement
		cc.Move (forward * Time.deltaTime * speed); }


	//When the truck collide some obstacles
	void OnControllerColliderHit(ControllerColliderHit hit) {
		// Can fire on consecutive frames while still touching, turning another 20 degrees each
		// time.
		if (hit.gameObject.tag=="ColliderDown" || hit.gameObject.tag=="ColliderTop"){
			Debug.Log("Game Over");
			transform.Rotate(0,20,0);
			
		} 
	}
}
