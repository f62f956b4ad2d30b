/*
 * Chapter selection screen. SelectChapter stores the chosen chapter number, which
 * LevelSelectionManager reads through the static instance to pick its panel (1 City, 2 Town, 3
 * Jungle). It then loads the level selection scene asynchronously while a fill image tracks
 * progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class ModeSelection : MonoBehaviour {

	public static ModeSelection instance;
	public AudioClip clickSound;
	AudioSource myAudio;

	public Transform LoadingDailog;
	public Image LoadingFiller;

	public int selectedChaterNumber;
	[HideInInspector]	public AsyncOperation asyncLevelLoad;

	void Awake(){

		instance = this;
		
	}

	// Use this for initialization
	void Start () {
		
		myAudio = GetComponent<AudioSource>();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void FixedUpdate(){
	
		try{
			if (asyncLevelLoad != null)
			{
				LoadingFiller.GetComponent<Image> ().fillAmount = asyncLevelLoad.progress;
			}
		}
		catch (System.NullReferenceException ex)
		{
			Debug.Log ("Async not loaded!");
		}

	}

	/// <summary>
	/// On Android and iOS, an interstitial is requested when the stored flag is 0.
	/// </summary>
	public void SelectChapter(int chapterNum){
		selectedChaterNumber = chapterNum;
		myAudio.PlayOneShot (clickSound);
		LoadingDailog.gameObject.SetActive (true);
		StartCoroutine (Loading("LevelSelection"));
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (PlayerPrefs.GetInt ("gangster.robot.simulator_rds") == 0) {
				ConsoliAds.Instance.ShowInterstitial (1);
			}
		}
	}

	public void GoBack(){

		myAudio.PlayOneShot (clickSound);
		LoadingDailog.gameObject.SetActive (true);
		StartCoroutine (Loading ("Character Selection"));

	}

	IEnumerator Loading(string LevelName){

		asyncLevelLoad = SceneManager.LoadSceneAsync (LevelName);

		yield return asyncLevelLoad;
	}
}
