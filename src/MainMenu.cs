/*
 * Runs the main menu. On start it restores normal time scale, shows a banner ad or hides the
 * remove-ads button depending on one PlayerPrefs flag, and logs a menu event to GameAnalytics.
 * Each button plays a click sound and then loads the character selection scene, starts a purchase,
 * opens a store page, or toggles the buttons object around a quit prompt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class MainMenu : MonoBehaviour {

	public static MainMenu intance;


	public GameObject buttons;
    [Space(5)][Header("Click Sounfs")][SerializeField]
	public AudioClip clickSound;
	public AudioClip playSound;
	AudioSource myAudio;


	public Transform LoadingDailog;
	public Image LoadingFiller;

    public GameObject removeAddButton;

    [HideInInspector]
	public AsyncOperation asyncLevelLoad;

	void Start () {
		
		intance = this;

		// Time scale carries over between scenes, so a value of 0 left by an earlier scene would
		// otherwise freeze this one.
		Time.timeScale = 1;

		myAudio = GetComponent<AudioSource> ();

        // A value of 1 hides the button; 0 or a missing key shows the banner instead.
        if (PlayerPrefs.GetInt("gangster.robot.simulator_rds") == 1)
        {
            removeAddButton.SetActive(false);
        }

        if (PlayerPrefs.GetInt("gangster.robot.simulator_rds") == 0) {
			ConsoliAds.Instance.ShowBanner (0);
		}

		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, "Menu");
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void FixedUpdate(){

		try{
			if (asyncLevelLoad != null)
			{
				LoadingFiller.GetComponent<Image> ().fillAmount = asyncLevelLoad.progress;
			}
		} catch (System.NullReferenceException ex)
		{
			Debug.Log ("Async not loaded!");
		}

	}

    public void removeAddButtonDisable()
    {
        removeAddButton.SetActive(false);
    }

	/// <summary>
	/// The load and the ad request start together. The interstitial is requested only on Android
	/// and iOS, and only when the flag is 0.
	/// </summary>
	public void PlayButton(){
		myAudio.PlayOneShot (playSound);
		LoadingDailog.gameObject.SetActive (true);
		StartCoroutine (Loading ("Character Selection"));
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (PlayerPrefs.GetInt ("gangster.robot.simulator_rds") == 0) {
				ConsoliAds.Instance.ShowInterstitial (0);
			}
		}
	}

	public void RemoveAdsButton(){
		myAudio.PlayOneShot (clickSound);
		// Hands product index 0 to the in-app controller.
		GSF_InAppController.Instance.BuyInAppProduct (0);
    }



	public void MoreGamesButton(){
		myAudio.PlayOneShot (clickSound);
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Garderix+Studio+Inc");
	}

	public void RateUsButton(){
		myAudio.PlayOneShot (clickSound);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.garderix.gangster.robot.simulator");
	}

	/// <summary>
	/// Exit hides the buttons object, No shows it again, and Yes quits. Application.Quit does
	/// nothing in the editor.
	/// </summary>
	public void Exit(){
		myAudio.PlayOneShot (clickSound);
		buttons.SetActive (false);
	}

	public void Yes(){
		myAudio.PlayOneShot (clickSound);
		Application.Quit();
	}

	public void No(){
		myAudio.PlayOneShot (clickSound);
		buttons.SetActive (true);
	}

	/// <summary>
	/// asyncLevelLoad is stored so FixedUpdate can drive the fill image.
	/// </summary>
	IEnumerator Loading(string LevelName){

		asyncLevelLoad = SceneManager.LoadSceneAsync (LevelName);

		yield return asyncLevelLoad;
	}
}
