/*
 * Drives the level selection screen. Start hides each level button whose saved PlayerPrefs value
 * is 1, and shows the panel for the chapter chosen in ModeSelection. The Select methods record the
 * level number and start an async load of that environment's gameplay scene; on mobile they may
 * also show an interstitial ad. GameManager reads selectedLevelNumber through the static instance
 * when the gameplay scene starts. FixedUpdate mirrors the load progress onto a fill image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelSelectionManager : MonoBehaviour {

	public static LevelSelectionManager instance;

	public GameObject panelCity;
	public GameObject panelTown;
	public GameObject panelJungle;

	public GameObject[] levelbtns_City;
	public GameObject[] levelbtns_Town;
	public GameObject[] levelbtns_Jungle;

	#region Click Sounds
	[Space(5)][Header("Click Sounfs")][SerializeField]
	public AudioClip clickSound;
	AudioSource myAudio;
	#endregion


	#region Loading Scene
	public Transform LoadingDailog;

	public Image LoadingFiller;

	[HideInInspector] public AsyncOperation asyncLevelLoad;
	#endregion

	int unlockedlevel;
	/// <summary>
	/// Set by the Select methods from their argument. GameManager maps 1-6 to City, 7-12 to Town
	/// and 13-18 to Jungle levels.
	/// </summary>
	public int selectedLevelNumber;

	void Awake(){

		instance = this;

	}

	// Use this for initialization
	void Start () {

		myAudio = GetComponent<AudioSource>();

		#region City
		// Keys lv1-lv5, lv7-lv11 and lv13-lv17 map to button indices 0-4 of each chapter. GetInt
		// returns 0 for a missing key, so levels with no saved value keep their buttons active.
		if (PlayerPrefs.GetInt ("lv1") == 1)
		{
			levelbtns_City[0].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("lv2") == 1)
		{
			levelbtns_City[1].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("lv3") == 1)
		{
			levelbtns_City[2].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("lv4") == 1)
		{
			levelbtns_City[3].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("lv5") == 1)
		{
			levelbtns_City[4].SetActive(false);
		}
		#endregion
		#region Town
		if (PlayerPrefs.GetInt ("lv7") == 1)
		{
			levelbtns_Town[0].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("lv8") == 1)
		{
			levelbtns_Town[1].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("lv9") == 1)
		{
			levelbtns_Town[2].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("lv10") == 1)
		{
			levelbtns_Town[3].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("lv11") == 1)
		{
			levelbtns_Town[4].SetActive(false);
		}
		#endregion
		#region Jungle
		if (PlayerPrefs.GetInt ("lv13") == 1)
		{
			levelbtns_Jungle[0].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("lv14") == 1)
		{
			levelbtns_Jungle[1].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("lv15") == 1)
		{
			levelbtns_Jungle[2].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("lv16") == 1)
		{
			levelbtns_Jungle[3].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("lv17") == 1)
		{
			levelbtns_Jungle[4].SetActive(false);
		}
		#endregion
		// Values 1, 2 and 3 show the City, Town and Jungle panels; any other value leaves the
		// panels as set in the scene. ModeSelection.instance must exist at this point.
		if (ModeSelection.instance.selectedChaterNumber == 1)
		{
			panelCity.SetActive (true);
			panelTown.SetActive (false);
			panelJungle.SetActive (false);

		}
		if (ModeSelection.instance.selectedChaterNumber == 2)
		{
			panelCity.SetActive (false);
			panelTown.SetActive (true);
			panelJungle.SetActive (false);
		}
		if (ModeSelection.instance.selectedChaterNumber == 3){
			
			panelCity.SetActive (false);
			panelTown.SetActive (false);
			panelJungle.SetActive (true);
		}
		// Keeps the device screen from dimming while this scene runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Copies load progress, from 0 to 1, into the fill image each physics step. Until a Select or
	/// GoBack call, asyncLevelLoad is null and nothing happens.
	/// </summary>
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

	public void SelectChapterCity(int chapterNum){

		// Stored before loading so the next scene can read it.
		selectedLevelNumber = chapterNum;
		print (selectedLevelNumber);
		myAudio.PlayOneShot (clickSound);
		LoadingDailog.gameObject.SetActive (true);
		// Loading runs as a coroutine; the ad call below does not wait for it.
		StartCoroutine (Loading("GamePlay_City"));
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// A stored value of 0, which is also the default for a missing key, requests the
			// interstitial.
			if (PlayerPrefs.GetInt ("gangster.robot.simulator_rds") == 0) {
				ConsoliAds.Instance.ShowInterstitial (1);
			}
		}
	}

	public void SelectChapterTown(int chapterNum){
		selectedLevelNumber = chapterNum;
		print (selectedLevelNumber);
		myAudio.PlayOneShot (clickSound);
		LoadingDailog.gameObject.SetActive (true);
		StartCoroutine (Loading ("GamePlay_Town"));
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (PlayerPrefs.GetInt ("gangster.robot.simulator_rds") == 0) {
				ConsoliAds.Instance.ShowInterstitial (1);
			}
		}
	}

	public void SelectChapterJungle(int chapterNum){
		selectedLevelNumber = chapterNum;
		print (selectedLevelNumber);
		myAudio.PlayOneShot (clickSound);
		LoadingDailog.gameObject.SetActive (true);
		StartCoroutine (Loading("GamePlay_Jungle"));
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
		StartCoroutine (Loading ("ModeSelection"));

	}

	/// <summary>
	/// Stores the operation before yielding so FixedUpdate can read its progress. The coroutine
	/// ends when the scene load completes.
	/// </summary>
	IEnumerator Loading(string LevelName){

		asyncLevelLoad = SceneManager.LoadSceneAsync (LevelName);

		yield return asyncLevelLoad;
	}
}
