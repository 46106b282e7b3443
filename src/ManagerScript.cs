using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ManagerScript : MonoBehaviour {

	public int target;  //to get the target from the object
	public int got;		//to get the got value from objecst
	private int score = 0; //calculate the score of the rings caught
	public GameObject FinishLine;
	
	//to show on screen in bottom line
	public Text timeText;
	public Text ScoreText;
	public Text TotalearningText;
	private int totalCash;
	//score and time in blue panel
	public Text mainTimeText;
	public Text mainScoreText;
	private int shownTime = 0;

	// diag shoesn in gameplay
	public GameObject dia_pause;
	public GameObject dia_success;
	public GameObject dia_failed;

	public GameObject btn_pause;

	//to get the truck
	public int xTruck;
	public GameObject[] activeVehicle;

	public float gametime = 20.0f;
	public GameObject[] hideAll;
	
	public static bool isGameStart; 	//to check the game start or not
	public static bool isGameOver;		//to check the game end
	public static bool isGamePaused;	//to check the game paused
	public bool checktotalscore;        //to check the total cash calculation



	/// <summary>
	/// The static flags and timeScale survive scene loads, so a restart or the next level must
	/// reset them here.
	/// </summary>
	void Start () {

		//ads functions
		Advertisement.Initialize(AdsTest.UnityAdsId,false);
		checktotalscore = false;
		for (int i = 0; i < activeVehicle.Length; i++) 		//to show only the selected vehicle
		{
			// GetInt returns 0 when no truck was saved, so vehicle 0 shows by default. An index
			// past the array hides every vehicle.
			if(i != PlayerPrefs.GetInt("SelectedTruck"))
			{
				activeVehicle[i].SetActive(false);
			}
		}
		Time.timeScale = 1.0f;
		isGamePaused = isGameOver = false;
		isGameStart = true;
	}


	private IEnumerator ShowUnityAdWhenReady() {			// generate interstitial ads
		// Waiting on null yields keeps polling even while timeScale is 0 behind the success
		// dialog.
		while (!Advertisement.isReady(null)) {
			yield return null;
		}
		Advertisement.Show(null, null);
	}
	
	// Update is called once per frame
	void Update () {
		//to update the score
		mainTimeText.text = shownTime.ToString ();
		mainScoreText.text = score.ToString ();
		
		timeText.text = shownTime.ToString ();
		ScoreText.text = score.ToString ();
		TotalearningText.text = totalCash.ToString ();
		// Truncates, so 19.7 s shows 19. The texts above show the previous frame's value.
		shownTime = (int)gametime;
		
		if (!isGamePaused && !isGameOver && isGameStart)				// to check the game is started and over
		{
			// The timer keeps running after the finish line appears, so it still fails if the line
			// is not reached in time.
			if(gametime >= 0) 											//to check the time is remaining
			{
				if(got == target)										// to check all the rings are caught
				{
					FinishLine.SetActive(true);							//show the finish line
				}
				gametime -= Time.deltaTime;			 					// take time from the level duration
			}
			
			else {
				Dia_Failed ();											//if time is not remaining mission is failed
			}
		}
		
	}
	public void Dia_Success()				//calculate the score and show the success panel
	{
		// The three flags make success, failure and pause exclusive, because the first to run sets
		// a flag that blocks the others.
		if (!isGamePaused && !isGameOver && isGameStart)
		{
			// timeScale 0 stops deltaTime, which freezes the timer and movement until a button
			// sets it back to 1.
			Time.timeScale = 0;
			dia_success.SetActive (true);
			StartCoroutine(ShowUnityAdWhenReady());						//show the ads
			isGameOver = true;
			// Round points add to the saved total, which reads 0 when the key is missing.
			PlayerPrefs.SetInt("totalScore",(PlayerPrefs.GetInt("totalScore") + score));				//add the total score with to saved score
			totalCash = PlayerPrefs.GetInt("totalScore");
			DeactiveActiveAll(false);
		}
	}
	
	public void Dia_Failed()   									//if mission is failed bring the failed dialogue
	{
		if (!isGamePaused && !isGameOver && isGameStart) 
		{
			Time.timeScale = 0;
			AdsTest.LoadAdmobInterstitial();
			isGameOver = true;
			dia_failed.SetActive (true);
			DeactiveActiveAll(false);
		}
	}
	
	public void Dia_Paused()									//to show the pause panel
	{
		if (!isGamePaused && !isGameOver && isGameStart) 
		{
			isGamePaused = true;
			Time.timeScale = 0;
			dia_pause.SetActive (true);
			DeactiveActiveAll(false);
		}
	}
	
	void TotalScore(){		
	}
	
	public void Btn_MainMenu(){
		Time.timeScale = 1.0f;
		Application.LoadLevel (0);
	}
	public void Btn_Paused(){
		Dia_Paused ();
	}
	
	/// <summary>
	/// timeScale must be 1 before loading, since it carries into the next scene.
	/// </summary>
	public void Btn_Restart(){
		Time.timeScale = 1.0f;
		AdsTest.LoadAdmobInterstitial();
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public void Btn_Resume(){
		isGamePaused = false;
		Time.timeScale = 1.0f;
		dia_pause.SetActive (false);
		DeactiveActiveAll(true);
	}
	
	public void Btn_Next(){
		Time.timeScale = 1.0f;
		// Loads the next build index, so levels must sit in build order.
		Application.LoadLevel (Application.loadedLevel+1);
	}
	
	void DeactiveActiveAll(bool active){
		for(int i = 0; i < hideAll.Length; i++){
			hideAll[i].SetActive(active);
		}
	}
	/// <summary>
	/// Called once per ring, giving 50 points each, e.g. 4 rings give 200.
	/// </summary>
	public void SetScore(){				//in order to pass the coin calculation
		got++;
		score +=50;
	}
}
