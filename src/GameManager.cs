/*
 * Sets up and runs one gameplay scene. Awake publishes the static instance, takes the UIManager
 * from the same object and picks the player body texture from CharacterSelection's gun index.
 * Start reads the chosen level number from LevelSelectionManager and moves the player to that
 * level's spawn. It then switches on the level root, its instruction object and its starting
 * objectives, and logs a GameAnalytics start event. Other scripts then report progress through the
 * instance: kills and pickups raise a counter that ends the level at a per-level threshold, and
 * objective calls switch on further entries of the level's mainObjectives array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake. Other scripts such as PickUpItems reach the scene's manager through it, so if
	/// two GameManagers exist, the last one to wake wins.
	/// </summary>
	public static GameManager instance;

	public GameObject CamersScript;
	public UIManager uiManRef;
	public GameObject PlayerRobot;

	/// <summary>
	/// Indexed by CharacterSelection's GunCounter in Awake, so it needs at least three textures.
	/// </summary>
	public Texture[] bodyTaxList;
	/// <summary>
	/// Object whose first material receives the texture chosen in Awake.
	/// </summary>
	public GameObject bodyMat;  

    /// <summary>
    /// Start and killingGangstarCount test each flag on its own, and under a flag only level
    /// numbers inside its range do anything (City 1-6, Town 7-12, Jungle 13-18).
    /// </summary>
    [Space(5)][Header("Enviornment Select")][SerializeField]
	public bool isCity;
	public bool isTown;
	public bool isJungle;

	/// <summary>
	/// Positions, level roots and instruction objects share one index: the level number minus 13,
	/// so level 15 uses entry 2 of each.
	/// </summary>
	[Space(2)][Header("Jungle Data")] [SerializeField] public Transform[] JunglePositions;
	public GameObject[] JungleLevels;
	public GameObject[] JungleLevelsInstruction;

	/// <summary>
	/// Town arrays are indexed by the level number minus 7, so level 9 uses entry 2.
	/// </summary>
	[Space(2)][Header("Player Position in Town")][SerializeField]public Transform[] TownPositions;
	public GameObject[] TownLevels;
	public GameObject[] TownLevelsInstruction;

	/// <summary>
	/// City arrays are indexed by the level number minus 1.
	/// </summary>
	[Space(2)][Header("Player Position in City")][SerializeField]public Transform[] CityPositions;
	public GameObject[] CityLevels;
	public GameObject[] CityLevelsInstruction;

	/// <summary>
	/// Filled in Start from the active level root. It stays null when the selected number matches
	/// no block.
	/// </summary>
	[HideInInspector] public LevelStats levelStatsRef;
	/// <summary>
	/// Same array as levelStatsRef.mainObjectives. nextPointOn and attachBombWorkflow index into it
	/// directly, so they need Start to have set it, with enough entries for the indices they use.
	/// </summary>
	[HideInInspector] public GameObject[] levelObjectives;

	/// <summary>
	/// Counter shared by kills and pickups; reset in Start and raised by killingGangstarCount.
	/// </summary>
	private int enemyCount;
	/// <summary>
	/// Copy of the selected level number, used to build the analytics event name.
	/// </summary>
	public int GALevel;


	void Awake () {

		instance = this;
		// Reads the UIManager from this same GameObject, so both components must sit together.
		uiManRef = GetComponent<UIManager>();

		// GunCounter 0, 1 or 2 picks the matching texture; any other value keeps the material's
		// current texture. Writing through materials[0] changes the renderer's own material
		// instance, not the shared asset.
		if(CharacterSelection.instance.GunCounter == 0)
		{
			bodyMat.GetComponent<Renderer>().materials[0].mainTexture = bodyTaxList[0];
		}
		if(CharacterSelection.instance.GunCounter == 1)
		{
			bodyMat.GetComponent<Renderer>().materials[0].mainTexture = bodyTaxList[1];
		}
		if(CharacterSelection.instance.GunCounter == 2)
		{
			bodyMat.GetComponent<Renderer>().materials[0].mainTexture = bodyTaxList[2];
		}
	
	}

	/// <summary>
	/// Runs after every Awake in the scene, so instance and uiManRef are ready. Each block below
	/// handles exactly one level number.
	/// </summary>
	void Start (){

		enemyCount = 0;

		// Example: level 2 with isCity set moves the player to CityPositions[1], activates
		// CityLevels[1] and CityLevelsInstruction[1], and enables only objective 0.
		if(isCity)
		{
		if (LevelSelectionManager.instance.selectedLevelNumber == 1) {
			PlayerRobot.transform.position = CityPositions [0].transform.position;
			CityLevels [0].SetActive (true);
			levelStatsRef = CityLevels [0].GetComponent<LevelStats> ();
			levelObjectives = levelStatsRef.mainObjectives;
			CityLevelsInstruction [0].SetActive (true);
			levelObjectives[0].SetActive (true);
			// Level 1 starts with two objectives on instead of one.
			levelObjectives[1].SetActive (true);
		}

		if (LevelSelectionManager.instance.selectedLevelNumber == 2) {
			PlayerRobot.transform.position = CityPositions [1].transform.position;
			CityLevels [1].SetActive (true);
			levelStatsRef = CityLevels [1].GetComponent<LevelStats> ();
			levelObjectives = levelStatsRef.mainObjectives;
			CityLevelsInstruction [1].SetActive (true);
			levelObjectives[0].SetActive (true);
		}

		if (LevelSelectionManager.instance.selectedLevelNumber == 3) {
			PlayerRobot.transform.position = CityPositions [2].transform.position;
			CityLevels [2].SetActive (true);
			levelStatsRef = CityLevels [2].GetComponent<LevelStats> ();
			levelObjectives = levelStatsRef.mainObjectives;
			CityLevelsInstruction [2].SetActive (true);
			levelObjectives[0].SetActive (true);
		}

		if (LevelSelectionManager.instance.selectedLevelNumber == 4) {
			PlayerRobot.transform.position = CityPositions [3].transform.position;
			CityLevels [3].SetActive (true);
			levelStatsRef = CityLevels [3].GetComponent<LevelStats> ();
			levelObjectives = levelStatsRef.mainObjectives;
			CityLevelsInstruction [3].SetActive (true);
			levelObjectives[0].SetActive (true);
		}

		if (LevelSelectionManager.instance.selectedLevelNumber == 5) {
			PlayerRobot.transform.position = CityPositions [4].transform.position;
			CityLevels [4].SetActive (true);
			levelStatsRef = CityLevels [4].GetComponent<LevelStats> ();
			levelObjectives = levelStatsRef.mainObjectives;
			CityLevelsInstruction [4].SetActive (true);
			levelObjectives[0].SetActive (true);
		}

		if (LevelSelectionManager.instance.selectedLevelNumber == 6) {
			PlayerRobot.transform.position = CityPositions [5].transform.position;
			CityLevels [5].SetActive (true);
			levelStatsRef = CityLevels [5].GetComponent<LevelStats> ();
			levelObjectives = levelStatsRef.mainObjectives;
			CityLevelsInstruction [5].SetActive (true);
			levelObjectives[0].SetActive (true);
		}
		}

		// In the Town block, level 9 also enables objective 2 while leaving objective 1 off.
		if(isTown)
		{

		if (LevelSelectionManager.instance.selectedLevelNumber == 7) {
			PlayerRobot.transform.position = TownPositions [0].transform.position;
			TownLevels [0].SetActive (true);
			levelStatsRef = TownLevels [0].GetComponent<LevelStats> ();
			levelObjectives = levelStatsRef.mainObjectives;
			TownLevelsInstruction [0].SetActive (true);
			levelObjectives[0].SetActive (true);
		}
		if (LevelSelectionManager.instance.selectedLevelNumber == 8) {
			PlayerRobot.transform.position = TownPositions [1].transform.position;
			TownLevels [1].SetActive (true);
			levelStatsRef = TownLevels [1].GetComponent<LevelStats> ();
			levelObjectives = levelStatsRef.mainObjectives;
			TownLevelsInstruction [1].SetActive (true);
			levelObjectives[0].SetActive (true);
		}

		if (LevelSelectionManager.instance.selectedLevelNumber == 9) {
			PlayerRobot.transform.position = TownPositions [2].transform.position;
			TownLevels [2].SetActive (true);
			levelStatsRef = TownLevels [2].GetComponent<LevelStats> ();
			levelObjectives = levelStatsRef.mainObjectives;
			TownLevelsInstruction [2].SetActive (true);
			levelObjectives[0].SetActive (true);
			levelObjectives[2].SetActive (true);
		}

		if (LevelSelectionManager.instance.selectedLevelNumber == 10) {
			PlayerRobot.transform.position = TownPositions [3].transform.position;
			TownLevels [3].SetActive (true);
			levelStatsRef = TownLevels [3].GetComponent<LevelStats> ();
			levelObjectives = levelStatsRef.mainObjectives;
			TownLevelsInstruction [3].SetActive (true);
			levelObjectives[0].SetActive (true);
		}

		if (LevelSelectionManager.instance.selectedLevelNumber == 11) {
			PlayerRobot.transform.position = TownPositions [4].transform.position;
			TownLevels [4].SetActive (true);
			levelStatsRef = TownLevels [4].GetComponent<LevelStats> ();
			levelObjectives = levelStatsRef.mainObjectives;
			TownLevelsInstruction [4].SetActive (true);
			levelObjectives[0].SetActive (true);
		}

		if (LevelSelectionManager.instance.selectedLevelNumber == 12) {
			PlayerRobot.transform.position = TownPositions [5].transform.position;
			TownLevels [5].SetActive (true);
			levelStatsRef = TownLevels [5].GetComponent<LevelStats> ();
			levelObjectives = levelStatsRef.mainObjectives;
			TownLevelsInstruction [5].SetActive (true);
			levelObjectives[0].SetActive (true);
		}

		}


		// In the Jungle block, level 13 likewise starts with objectives 0 and 2.
		if (isJungle) {
			if (LevelSelectionManager.instance.selectedLevelNumber == 13) {
				PlayerRobot.transform.position = JunglePositions [0].transform.position;
				JungleLevels [0].SetActive (true);
				levelStatsRef = JungleLevels [0].GetComponent<LevelStats> ();
				levelObjectives = levelStatsRef.mainObjectives;
				JungleLevelsInstruction [0].SetActive (true);
				levelObjectives[0].SetActive (true);
				levelObjectives[2].SetActive (true);
			}

			if (LevelSelectionManager.instance.selectedLevelNumber == 14) {
				PlayerRobot.transform.position = JunglePositions [1].transform.position;
				JungleLevels [1].SetActive (true);
				levelStatsRef = JungleLevels [1].GetComponent<LevelStats> ();
				levelObjectives = levelStatsRef.mainObjectives;
				JungleLevelsInstruction [1].SetActive (true);
				levelObjectives[0].SetActive (true);
			}

			if (LevelSelectionManager.instance.selectedLevelNumber == 15) {
				PlayerRobot.transform.position = JunglePositions [2].transform.position;
				JungleLevels [2].SetActive (true);
				levelStatsRef = JungleLevels [2].GetComponent<LevelStats> ();
				levelObjectives = levelStatsRef.mainObjectives;
				JungleLevelsInstruction [2].SetActive (true);
				levelObjectives[0].SetActive (true);
			}

			if (LevelSelectionManager.instance.selectedLevelNumber == 16) {
				PlayerRobot.transform.position = JunglePositions [3].transform.position;
				JungleLevels [3].SetActive (true);
				levelStatsRef = JungleLevels [3].GetComponent<LevelStats> ();
				levelObjectives = levelStatsRef.mainObjectives;
				JungleLevelsInstruction [3].SetActive (true);
				levelObjectives[0].SetActive (true);
			}

			if (LevelSelectionManager.instance.selectedLevelNumber == 17) {
				PlayerRobot.transform.position = JunglePositions [4].transform.position;
				JungleLevels [4].SetActive (true);
				levelStatsRef = JungleLevels [4].GetComponent<LevelStats> ();
				levelObjectives = levelStatsRef.mainObjectives;
				JungleLevelsInstruction [4].SetActive (true);
				levelObjectives[0].SetActive (true);
			}

			if (LevelSelectionManager.instance.selectedLevelNumber == 18) {
				PlayerRobot.transform.position = JunglePositions [5].transform.position;
				JungleLevels [5].SetActive (true);
				levelStatsRef = JungleLevels [5].GetComponent<LevelStats> ();
				levelObjectives = levelStatsRef.mainObjectives;
				JungleLevelsInstruction [5].SetActive (true);
				levelObjectives[0].SetActive (true);
			}
		}
		// The string has no space before "Started".
		GALevel = LevelSelectionManager.instance.selectedLevelNumber;
		// Sent after the setup blocks, so it fires even when the selected number matched none of
		// them.
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, "Level "+GALevel+"Started");
	}

	/// <summary>
	/// Both outcomes start UIManager.GameOverUI as a coroutine owned by this component, passing the
	/// win flag and a 2 second value. The coroutine stops if this object is disabled or destroyed.
	/// </summary>
	public void levelFailed(){
		StartCoroutine (uiManRef.GameOverUI (false, 2.0f));
	}
	public void levelCompleted(){
		StartCoroutine (uiManRef.GameOverUI (true, 2.0f));
	}

	/// <summary>
	/// Called once per kill and once per pickup by PickUpItems. Thresholds are per level: level 4
	/// completes on the third call and level 18 on the sixth. Levels 9, 12 and 13 have no threshold
	/// here, so this counter never completes them. Because the test is &gt;=, every call at or past
	/// the threshold calls levelCompleted again.
	/// </summary>
	public void killingGangstarCount(){
		enemyCount++;
		if (isCity) {
			// Each return ends the call once the selected level's rule has fired.
			if (enemyCount >= 5 && LevelSelectionManager.instance.selectedLevelNumber == 1) {
				levelCompleted ();
				return;
			}
			if (enemyCount >= 5 && LevelSelectionManager.instance.selectedLevelNumber == 2) {
				levelCompleted ();
				return;
			}
			if (enemyCount >= 4 && LevelSelectionManager.instance.selectedLevelNumber == 3) {
				levelCompleted ();
				return;
			}
			if (enemyCount >= 3 && LevelSelectionManager.instance.selectedLevelNumber == 4) {
				levelCompleted ();
				return;
			}
			if (enemyCount >= 4 && LevelSelectionManager.instance.selectedLevelNumber == 5) {
				levelCompleted ();
				return;
			}
			if (enemyCount >= 4 && LevelSelectionManager.instance.selectedLevelNumber == 6) {
				levelCompleted ();
				return;
			}

		}
		//Town
		if (isTown) {
			if (enemyCount >= 5 && LevelSelectionManager.instance.selectedLevelNumber == 7) {
				levelCompleted ();
				return;
			}
			if (enemyCount >= 5 && LevelSelectionManager.instance.selectedLevelNumber == 8) {
				levelCompleted ();
				return;
			}
			if (enemyCount >= 4 && LevelSelectionManager.instance.selectedLevelNumber == 10) {
				levelCompleted ();
				return;
			}
			if (enemyCount >= 5 && LevelSelectionManager.instance.selectedLevelNumber == 11) {
				levelCompleted ();
				return;
			}

		}
		//Jungle
		if (isJungle) {
			if (enemyCount >= 3 && LevelSelectionManager.instance.selectedLevelNumber == 14) {
				levelCompleted ();
				return;
			}
			if (enemyCount >= 5 && LevelSelectionManager.instance.selectedLevelNumber == 15) {
				levelCompleted ();
				return;
			}
			if (enemyCount >= 4 && LevelSelectionManager.instance.selectedLevelNumber == 16) {
				levelCompleted ();
				return;
			}
			if (enemyCount >= 5 && LevelSelectionManager.instance.selectedLevelNumber == 17) {
				levelCompleted ();
				return;
			}
			if (enemyCount >= 6 && LevelSelectionManager.instance.selectedLevelNumber == 18) {
				levelCompleted ();
				return;
			}

		}
	}

	/// <summary>
	/// Shows objective 1 of the current level; relies on levelObjectives set in Start.
	/// </summary>
	public void nextPointOn(){
		levelObjectives[1].SetActive(true);
	}

	/// <summary>
	/// Runs the bomb sequence as a coroutine, so the caller returns at once.
	/// </summary>
	public void attachBomb(){
		StartCoroutine (attachBombWorkflow());
	}

	public void blastBomb(){
		// Goes through the static instance rather than this; they are the same object while only
		// one GameManager exists.
		instance.uiManRef.blastbtn.SetActive(true);
	}

	/// <summary>
	/// Shows objectives 1 and 2 for three seconds, then swaps them for objective 3, so the level's
	/// array needs at least four entries. Starting it twice runs two overlapping timers on the same
	/// objects.
	/// </summary>
	IEnumerator attachBombWorkflow(){

			levelObjectives[1].SetActive (true);
			levelObjectives[2].SetActive (true);
			yield return new WaitForSeconds(3);
			levelObjectives[1].SetActive (false);
			levelObjectives[2].SetActive (false);
			levelObjectives[3].SetActive (true);

	}

}
