/*
 * Turns mouse clicks on collider-bearing scene objects into menu actions: Update raycasts from the
 * main camera through the cursor, and a left-button release over a hit object hands it to
 * buttonFunctions. That method checks the object against every button field in turn with separate
 * ifs, so one click can match several fields if they share an object. Play loads "Vehicle
 * Selection"; more-apps shows the exit dialog, whose yes object closes the app and whose no object
 * dismisses it.
 */
using UnityEngine;

public class MyMainMenu : MonoBehaviour {

	//function for create the main menu 
	public GameObject playButton;
	public GameObject moreappsButton;
	public GameObject feedbackButton;
	public GameObject exitDialog;
	public GameObject exitDialogYesButton;
	public GameObject exitDialogNoButton;
	
	RaycastHit hit;
	Ray myRay;
	
	public GameObject trans;
	

	
	void Awake() {	
	}
	
	void Start () {

		


	}
	

	void Update () {
		
		
		myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(myRay, out hit)) if (Input.GetMouseButtonUp(0)) {
			buttonFunctions(hit);
		}			
		if (Input.GetKey(KeyCode.Escape)) {
			trans.SetActive(true);
		}
	}	





		

	
	void buttonFunctions(RaycastHit mhit){
		if (mhit.collider.gameObject == playButton.gameObject) {  

				Application.LoadLevel("Vehicle Selection");	

		}
		
		if(mhit.collider.gameObject == moreappsButton.gameObject){
				exitDialog.SetActive(true);
				playButton.SetActive(false);
				moreappsButton.SetActive(false);
		}
		
		if(mhit.collider.gameObject == feedbackButton.gameObject){
		}
		
		if(mhit.collider.gameObject == exitDialogYesButton.gameObject){
			
			if(Application.platform == RuntimePlatform.Android){
				trans.SetActive(false);				
				Application.Quit();
				
			}else {
				Application.Quit();
			}
		}
		
		if(mhit.collider.gameObject == exitDialogNoButton.gameObject){
				trans.SetActive(false);
				exitDialog.SetActive(false);
				playButton.SetActive(true);
				moreappsButton.SetActive(true);
		}
		
	}
	
	
	public void SendFeedbackMail() {
		// Goes through Unity's Android Java bridge, so the named Java class must be present at run
		// time.
		AndroidJavaClass jc = new AndroidJavaClass("com.oas.emailcompose.EmailActivity");
		AndroidJavaObject jo;
		jo = jc.CallStatic<AndroidJavaObject>( "instance");         //calling from java file
		jo.Call( "sendEmail", "Garbage Truck Simulator", "com.sampleco.garbagetrucksimulator"," 1, 1.0 ", "admin@mail.example");
		
		

	}

}
