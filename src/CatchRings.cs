using UnityEngine;
using UnityEngine.UI;

public class CatchRings : MonoBehaviour {
	private static int Score;				// declare the score, shared by every ring of the level
	public Text ScoreText;
	public GameObject FinishLine;
	public int Target;						//declare the target
	private static int Got;                 // to check if rings are caught, shared by every ring
	private bool scoreCheck;				//chk for gain and lose point 


	void Start(){
		scoreCheck = false;					//initialize
		Score = Got = 0;					// each ring starts with the level, before any is caught

	}

	void Update () {	
		// Checked every frame, and only equality counts, so Got must reach Target exactly.
		if(Got == Target){					//to check if level is pass or not
			FinishLine.SetActive(true);
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "ColliderDown" || other.gameObject.tag == "ColliderTop" && !scoreCheck) {
			Score += 10;
			ScoreText.text = "Score: " + Score;
			scoreCheck =true; 			
			Got++;							
			Destroy(gameObject);
			Debug.Log (Got);
		} 
		// Reset after every call, so scoreCheck never carries over from one trigger to the next.
		scoreCheck =false;
	}
}
