/*
 * Counts game time down each frame, shows it in TimerText, and reloads the scene named Level 01
 * once less than one second remains. It also turns on FinishLine while Got equals Target. Objects
 * tagged Ring that enter the trigger are disabled and scored through the ManagerScript on the main
 * camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    public static bool test = false;

    //GUI variables
    public Text TimerText;
    public float GameTime;
    float countDown;
    int Score = 0;

    public Text ScoreText;
    public GameObject FinishLine;
    //game target
    public int Target;
    int Got = 0;
    public int Health;
    public bool GamePaused;
    public GameObject dia_fail, dia_success, dia_pause;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Got == Target)
        {
            FinishLine.SetActive(true);
        }
        GameTime -= Time.deltaTime;
        TimerText.text = "Time: " + GameTime.ToString("0");
        // The display rounds, so the timer can still read 1 when the reload fires; for example,
        // 0.6 shows "1".
        if (GameTime < 1)
        {
            GameTime = 0;
                Application.LoadLevel("Level 01");
            
        }
       
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Ring")
        {
            other.gameObject.SetActive(false);
            // Scoring goes to the ManagerScript component on the object tagged MainCamera.
            GameObject.FindWithTag("MainCamera").GetComponent<ManagerScript>().SetScore();
        }
    }
    public void CheckHealth()
    {
        Health--;
        Debug.Log(Health);
    }
    public void Pause()
    {
        // With timeScale at zero, Time.deltaTime is zero, so the countdown in Update stops.
        Time.timeScale = 0;
    }
}
