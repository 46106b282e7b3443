/*
 * Runs the main menu. Play loads build index 1, More and the exit prompt call AdsTest, and the
 * exit dialog swaps visibility with the hideAll objects. The isExitCalled flag blocks repeat exit
 * presses from reloading the interstitial until No resets it.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {
    public GameObject[] hideAll;
    public GameObject exitDia;
    bool isExitCalled;
	// Use this for initialization
	void Start () {

        
        AdsTest.LoadAdmobInterstitial();
        isExitCalled = false;
        // A stored RateUs value of 1 goes back to 0 each time the menu starts.
        if(PlayerPrefs.GetInt("RateUs") == 1)
        {
            PlayerPrefs.SetInt("RateUs", 0);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
        }
	}

    public void ButtonPlay()
    {
        Application.LoadLevel(1);
    }
    public void ButtonMore()
    {

        AdsTest.MoreApps();
    }
    public void ButtonYes()
    {
        Application.Quit();
    }
    public void ButtonNo()
    {
        isExitCalled = false;
        exitDia.SetActive(false);
        foreach (GameObject x in hideAll)
        {
            x.SetActive(true);
        }
    }
    public void ButtonExit()
    {
        if (!isExitCalled)
        {
            AdsTest.LoadAdmobInterstitial();
            isExitCalled = true;
            exitDia.SetActive(true);
            foreach (GameObject x in hideAll)
            {
                x.SetActive(false);
            }
        }
    }
}
