/*
 * Drives the in-level UI: pause and resume, the delayed win or lose screen, saving unlocks and
 * cash, and scene changes behind a loading dialog. Other scripts reach it through the static
 * instance that Awake sets. Pausing and showing results both mute every AudioSource in the scene
 * and then unmute the one source meant to be heard. On mobile builds, when the stored PlayerPrefs
 * flag reads 0, they also show an interstitial ad. Every scene change goes through Loading, which
 * keeps the async operation so that FixedUpdate can drive the progress bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;
using ConsoliDLL;


public class UIManager : MonoBehaviour {


	public static UIManager instance;

	public GameObject pauseScreen;
	public GameObject gameWinScreen;
	public GameObject landingInstrutionPanel;
	public GameObject gameLoseScreen;
	public GameObject fadeScreen;
	public GameObject GamePlay_Bg;
	public GameObject win_Sound;
	public GameObject lose_Sound;
	public AudioClip clickSound;
	public Text cashRewardTxt;

	public GameObject pullCrossHair;
	public GameObject blastbtn;
	public GameObject plantBumbText;
	bool resultStatus;

	AudioSource audioSource;

	[HideInInspector]
	public AudioSource myAudio;

	[HideInInspector]
	public int inGameCashCount;

	public Transform LoadingDailog;
	public Image LoadingFiller;
    [HideInInspector]
    public	AsyncOperation asyncLevelLoad;

	void Awake()
	{
		// The last UIManager to run Awake becomes the shared instance, so only one should exist
		// per scene.
		instance = this;
		myAudio = GetComponent<AudioSource>();
	}


	public void OnPause()
	{
		myAudio.PlayOneShot(clickSound);
		// The mute loop runs before GamePlay_Bg is unmuted, so that background track is the only
		// source left audible while paused.
		foreach (AudioSource a in GameObject.FindObjectsOfType<AudioSource>())
		{
			a.mute = true;
		}
		GamePlay_Bg.SetActive(true);
		GamePlay_Bg.GetComponent<AudioSource>().mute = false;
		// A time scale of 0 stops physics steps, scaled waits and FixedUpdate until OnResume or
		// Loading sets it back to 1.
		Time.timeScale = 0;
		pauseScreen.SetActive (true);

		if(Application.platform==RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {

			if (PlayerPrefs.GetInt("gangster.robot.simulator_rds") == 0)
			{
				ConsoliAds.Instance.ShowInterstitial(2);
			}
		}
	}
	public void landingInstuctionOk()
	{
		myAudio.PlayOneShot(clickSound);
		landingInstrutionPanel.SetActive(false);
	}

	public void OnResume()
	{
		foreach (AudioSource a in GameObject.FindObjectsOfType<AudioSource>())
		{
			a.mute = false;
		}
		myAudio.PlayOneShot(clickSound);
		Time.timeScale = 1;
		pauseScreen.SetActive (false);

	}

	/// <summary>
	/// Callers must start this with StartCoroutine. The 2-second wait uses scaled time, so it does
	/// not finish while the game is paused.
	/// </summary>
	public IEnumerator disablePlantBumbText()
	{
		yield return new WaitForSeconds (2);
		plantBumbText.SetActive (false);
	}

	public void GoToMainMenu()
	{
		myAudio.PlayOneShot(clickSound);
		LoadingDailog.gameObject.SetActive(true);
		StartCoroutine(Loading("Menu"));
	}

	public void OnRestart()
	{
		myAudio.PlayOneShot (clickSound);
		LoadingDailog.gameObject.SetActive(true); 
		// Only chapters 1, 2 and 3 map to a scene. Any other number leaves the loading dialog
		// showing with no scene load started.
		if (ModeSelection.instance.selectedChaterNumber == 1)
		{
			StartCoroutine(Loading("GamePlay_City"));
		}
		if (ModeSelection.instance.selectedChaterNumber == 2)
		{
			StartCoroutine(Loading("GamePlay_Town"));
		}
		if (ModeSelection.instance.selectedChaterNumber == 3)
		{
			StartCoroutine(Loading("GamePlay_Jungle"));
		}
	}

    public void UnlockNextLevel()
	{

		// For a matched level number n, this stores the key "lv" followed by n with the value 1. A
		// number with no matching branch stores nothing.
		if (LevelSelectionManager.instance.selectedLevelNumber == 1)
		{
			PlayerPrefs.SetInt("lv1",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 2)
		{
			PlayerPrefs.SetInt("lv2",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 3)
		{
			PlayerPrefs.SetInt("lv3",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 4)
		{
			PlayerPrefs.SetInt("lv4",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 5)
		{
			PlayerPrefs.SetInt("lv5",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 7)
		{
			PlayerPrefs.SetInt("lv7",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 8)
		{
			PlayerPrefs.SetInt("lv8",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 9)
		{
			PlayerPrefs.SetInt("lv9",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 10)
		{
			PlayerPrefs.SetInt("lv10",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 11)
		{
			PlayerPrefs.SetInt("lv11",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 13)
		{
			PlayerPrefs.SetInt("lv13",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 14)
		{
			PlayerPrefs.SetInt("lv14",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 15)
		{
			PlayerPrefs.SetInt("lv15",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 16)
		{
			PlayerPrefs.SetInt("lv16",1);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 17)
		{
			PlayerPrefs.SetInt("lv17",1);
		}
	}

	void FixedUpdate()
	{
        try
        {
			if (asyncLevelLoad != null)
			{
				// The bar mirrors the load progress, which runs from 0 to 1. This only updates
				// while physics steps run, so time must not be scaled to 0.
				LoadingFiller.GetComponent<Image>().fillAmount = asyncLevelLoad.progress;
			}

        }
        catch (System.NullReferenceException)
        {

			Debug.Log("Async not loaded!");
		}

	}



	public IEnumerator GameOverUI(bool status, float timeDelay)
	{
		// The outcome is stored before the wait, and the wait counts scaled seconds, so a pause
		// during the delay postpones the result screen.
		resultStatus = status;
		yield return new WaitForSeconds (timeDelay);

		if (resultStatus) 
		{

			// Everything is muted first and the win sound is unmuted after, otherwise the loop
			// would also silence it.
			foreach (AudioSource a in GameObject.FindObjectsOfType<AudioSource>())
			{
				a.mute = true;
			}
			win_Sound.SetActive(true);
			win_Sound.GetComponent<AudioSource>().mute = false;
			gameWinScreen.SetActive (true);
			UnlockNextLevel();
			// The new stored total is the old total plus in-game cash plus the level reward. For
			// example, 500 + 20 + 100 gives 620, while the text shows only the 100.
			PlayerPrefs.SetInt("CashReward", PlayerPrefs.GetInt("CashReward") + inGameCashCount + GameManager.instance.levelStatsRef.cashReward);
			cashRewardTxt.text = "YOU HAVE EARNED " + GameManager.instance.levelStatsRef.cashReward.ToString() + " $";
			GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,"Level "+GameManager.instance.GALevel+" Completed");

			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {

                if (PlayerPrefs.GetInt("gangster.robot.simulator_rds") == 0)
                {
                    ConsoliAds.Instance.ShowInterstitial(3);
                }
            }
        }
		else 
		{
			foreach (AudioSource a in GameObject.FindObjectsOfType<AudioSource>())
			{
				a.mute = true;
			}
			lose_Sound.SetActive(true);
			lose_Sound.GetComponent<AudioSource>().mute = false;
			gameLoseScreen.SetActive (true);
			GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Level " + GameManager.instance.GALevel + " Failed");
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{

				if (PlayerPrefs.GetInt("gangster.robot.simulator_rds") == 0)
				{
					ConsoliAds.Instance.ShowInterstitial(4);
				}
			}

		}
	}

	public void NextLevel()
	{
		myAudio.PlayOneShot(clickSound);
		LoadingDailog.gameObject.SetActive(true);
		StartCoroutine(Loading("ModeSelection"));
	}

	public void GenericClickSoundMethod()
	{
		myAudio.PlayOneShot (clickSound);
	}

	IEnumerator Loading(string LevelName)
	{
		// Time is reset first because a paused or finished level may have left it at 0, which
		// would stop FixedUpdate from updating the loading bar.
		Time.timeScale = 1;
		// Keeping the operation in the field lets FixedUpdate read its progress on each physics
		// step.
		asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName);
		yield return asyncLevelLoad;
	}


}
