using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Shows one vehicle at a time, tracks its lock state and spends saved points on vehicles 1 and 2.
/// Vehicle 0 is always free.
/// </summary>
public class VehicleSelection : MonoBehaviour {

	public GameObject[] GOList;
	private int _currentID;
	public Transform GOLocationSpot;				//location of the GO
	
	
	public Text totalCash;
	public Text handling;
	public Text suspension;
	public Text topSpeed;
	public Text price;
	private int totalEarning;						//to calculate the total score
	
	// lock vehicles if tele currnt vehicle is not avail to open a vehicle
	public GameObject lockedInfo;
	public GameObject[] lockedBuses;			//array to hold all locked vehicles
	public int bus1Price;
	public int bus2Price;
	public int bus3Price;					//price for each vehicles for unlocking
	
	public GameObject diaBusLocked;				//check bus is locked
	public bool isBusLocked;
	private bool isPlayTrue;					//to check userhas needed amount to unlocked vehicles
	private bool isVehicleLocked;
	
	
	public void BackButton(){
		Application.LoadLevel (Application.loadedLevel - 1);
	}


	void Start () {

		//ads function call
		AdsTest.LoadAdmobInterstitial();
		Advertisement.Initialize(AdsTest.UnityAdsId,false);
		isVehicleLocked = false;
		totalEarning = PlayerPrefs.GetInt("totalScore");

		// Every visit starts on vehicle 0 and overwrites any earlier selection.
		PlayerPrefs.SetInt("SelectedTruck",0);
		_currentID = 0;
		
		if(GOLocationSpot == null){
			GOLocationSpot = this.transform;
		}
		foreach (GameObject GO in GOList){
			GO.active = false;
		}
		
		ShowID(0);


	}


	private IEnumerator ShowUnityAdWhenReady() {			//generate the interstitial ads
		while (!Advertisement.isReady(null)) {
			yield return null;
		}
		Advertisement.Show(null, null);
	}
	
	
	/// <summary>
	/// isVehicleLocked holds whatever setLocks last found, so navigation must run setLocks before
	/// Play is used.
	/// </summary>
	public void Play(){
		if (!isVehicleLocked) {
			Application.LoadLevel (Application.loadedLevel + 1);
		} else {
			diaBusLocked.SetActive (true);
			isBusLocked = true;
		}
	}
	
	public void UnlockButton(){
		unlockFunction ();
	}
	
	/// <summary>
	/// Only IDs 0 to 2 update the labels. Any other ID leaves them unchanged.
	/// </summary>
	public void UiManager(int n){
		switch(n){																//chech the current vehicle and show its capacty
		case 0:
			handling.text =  string.Empty;
			suspension.text = string.Empty;
			topSpeed.text = string.Empty;
			price.text = "Free";
			break;
			
		case 1:
			handling.text = string.Empty;
			suspension.text = string.Empty;
			topSpeed.text = string.Empty;
			price.text = bus2Price.ToString();
			break;
			
		case 2:
			handling.text = string.Empty;
			suspension.text = string.Empty;
			topSpeed.text = string.Empty;
			price.text = bus3Price.ToString();
			break;
		}
		
	}

	public void Show_Next(){
		ShowNext();
	}
	
	public void Show_Previous(){
		ShowPrevious();
	}
	void Update () {
		// While the locked dialog is open, the UI refresh and arrow keys stay frozen until
		// ButtonOK clears isBusLocked.
		if (!isBusLocked) {
			UiManager (_currentID);											//call function to manage UI
			totalCash.text = totalEarning.ToString ();
			
			if (Input.GetKeyDown (KeyCode.RightArrow)) {
				ShowNext ();
			}
			
			if (Input.GetKeyDown (KeyCode.LeftArrow)) {
				ShowPrevious ();
			}
		}
	}
	
	void ShowNext (){
		if (!isBusLocked) {
			ShowID (_currentID + 1);
			// Locks are checked after ShowID so they match the vehicle now shown.
			setLocks ();
			PlayerPrefs.SetInt("SelectedTruck", _currentID);
		}
	}
	
	void ShowPrevious(){
		if (!isBusLocked) {
			setLocks ();
			ShowID (_currentID - 1);
			setLocks ();
			PlayerPrefs.SetInt("SelectedTruck", _currentID);
		}
	}
	
	void ShowID(int ID){
		// Wraps by one step only, e.g. with 3 vehicles, next from 2 gives 0 and previous from 0
		// gives 2.
		if (ID == GOList.Length){ 										//make the list incsce if users willing
			ID = 0;
		}
		else if(ID <= -1){
			ID = GOList.Length - 1;
		}
		
		// The old vehicle is hidden before _currentID changes, so exactly one stays active.
		GOList[_currentID].active = false;
		_currentID = ID;												//make the current vehicle ID
		GOList[_currentID].active = true;
		Debug.Log ( _currentID);
	}
	private void unlockFunction()
	{
		// Needs at least the price, so with a price of 500, exactly 500 points unlocks it.
		if (_currentID == 1 && PlayerPrefs.GetInt("totalScore") >= bus2Price) {		//check total score and unlock the vehicel
			Debug.Log("Unlocked");																
			StartCoroutine(ShowUnityAdWhenReady());									//show the ads 
			PlayerPrefs.SetInt("totalScore",PlayerPrefs.GetInt("totalScore") - bus2Price);
			totalEarning = PlayerPrefs.GetInt("totalScore");
			// Vehicle2 and Vehicle3 read 0 until bought, because GetInt defaults to 0.
			PlayerPrefs.SetInt("Vehicle2",1);										//to save the unlocked vehicel
			// Every vehicle shares the single lock overlay lockedBuses[0].
			lockedBuses[0].SetActive(false);
			isBusLocked = false;
			isVehicleLocked = false;
		}
		else if (_currentID == 1) {		//if the vehicle is locked
			AdsTest.LoadAdmobInterstitial();
			Debug.Log("locked");
			diaBusLocked.SetActive(true);
			isBusLocked = true;
		}
		
		
		if (_currentID == 2 && PlayerPrefs.GetInt("totalScore") >= bus3Price) {		//checlk the total score and unlock the current score
			StartCoroutine(ShowUnityAdWhenReady());
			Debug.Log("Unlocked2");
			PlayerPrefs.SetInt("totalScore",PlayerPrefs.GetInt("totalScore") - bus3Price);
			totalEarning = PlayerPrefs.GetInt("totalScore");
			PlayerPrefs.SetInt("Vehicle3",1);
			lockedBuses[0].SetActive(false);
			isBusLocked = false;
			isVehicleLocked = false;
		}
		else if (_currentID == 2) {											//chech the vehicle is locked
			AdsTest.LoadAdmobInterstitial();
			Debug.Log("locked1");
			diaBusLocked.SetActive(true);
			isBusLocked = true;
		}
	}
	
	public void ButtonOK(){								//if clicked ok button 
		AdsTest.LoadAdmobInterstitial();
		diaBusLocked.SetActive(false);
		isBusLocked = false;
	}
	
	void setLocks(){								//if user play the game with locked bus
		Debug.Log("currnt id = "+_currentID);
		// Vehicle 0 is never locked.
		if (_currentID == 0) {
			lockedBuses[0].SetActive(false);
			isVehicleLocked = false;
		}
		if (_currentID == 1 && PlayerPrefs.GetInt("Vehicle2") == 0) {
			lockedBuses[0].SetActive(true);
			isVehicleLocked = true;
		}
		else if (_currentID == 1 && PlayerPrefs.GetInt("Vehicle2") == 1) {
			lockedBuses[0].SetActive(false);
			isVehicleLocked = false;
		}
		
		
		if (_currentID == 2 && PlayerPrefs.GetInt("Vehicle3") == 0) {
			lockedBuses[0].SetActive(true);
			isVehicleLocked = true;
		}
		else if (_currentID == 2 && PlayerPrefs.GetInt("Vehicle3") == 1) {
			lockedBuses[0].SetActive(false);
			isVehicleLocked = false;
		}
	}



}
