using UnityEngine;

public class PlayerCollision : MonoBehaviour {
	public bool ringCaught;
	// Use this for initialization
	void Start () {

		ringCaught = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter ( Collision other)				//if the truck collide the animals mission failed.
	{
		if (other.gameObject.tag == "animal") {
			GameObject.FindWithTag("MainCamera").GetComponent<ManagerScript>().Dia_Failed();
		}
	}
	
	void OnTriggerEnter(Collider col){
		// ringCaught blocks scoring twice when the same ring is entered again quickly. Setbool
		// clears it 0.2 s of scaled time later.
		if (col.gameObject.name == "ring" && !ringCaught) {														//to check truck passes through the rings
			
			GameObject.FindWithTag("MainCamera").GetComponent<ManagerScript>().SetScore();				//inforf for successful passage
			Destroy(col.gameObject);
			ringCaught = true;
		}
		// This is scheduled on every trigger entry, not only on rings.
		Invoke("Setbool",0.2f);																			//to check colliderrs are not destroyed
		
		if (col.gameObject.name == "finishLine") {														//to calculate the mission is successfull 
			GameObject.FindWithTag("MainCamera").GetComponent<ManagerScript>().Dia_Success();			
			// Stores the scene index minus 2, e.g. index 4 saves 2. The saved value only ever
			// rises.
			if(PlayerPrefs.GetInt("unlockedLevels") < (Application.loadedLevel-2)){						//to save the current level
				PlayerPrefs.SetInt("unlockedLevels",(Application.loadedLevel-2)); 
			}
		}
		
	}
	
	public void Setbool(){
		ringCaught = false;
	}
}
