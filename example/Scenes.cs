/*
 * Builds each scene's objects and wires the fields the game's scripts read, so UnityHost can load
 * the scene by name. The three gameplay scenes share GamePlay, which takes an environment and its
 * first level; each covers six consecutive levels: 1–6, 7–12 and 13–18. Every object comes from
 * Make, directly or through Script, Label, Sound and LoadingDialog. Builders run while the host is
 * building, so no Awake runs until the whole scene is wired. LoadScene then wakes the roots and
 * starts each enabled behaviour.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's seven scenes, built in code with only the objects and fields that the scripts use. Art is a
/// named placeholder; level content is plain: each kill level holds as many gangsters as its count.
/// </summary>
public static class Scenes
{
	// Kills that complete levels 1 to 18 (GameManager.killingGangstarCount); 0 where a trigger or the bomb completes.
	static readonly int[] gangsters = { 5, 5, 4, 3, 4, 4, 5, 5, 0, 4, 5, 0, 0, 3, 5, 4, 5, 6 };

	/// <summary>
	/// A name asked for through SceneManager.LoadSceneAsync that is not registered here logs an
	/// error and loads nothing.
	/// </summary>
	public static void Register()
	{
		UnityHost.RegisterScene("Menu", Menu);
		UnityHost.RegisterScene("Character Selection", Shop);
		UnityHost.RegisterScene("ModeSelection", Modes);
		UnityHost.RegisterScene("LevelSelection", Levels);
		UnityHost.RegisterScene("GamePlay_City", () => GamePlay("City", 1));
		// Town covers levels 7 to 12: its positions, level roots, instructions and car names are
		// numbered from 7.
		UnityHost.RegisterScene("GamePlay_Town", () => GamePlay("Town", 7));
		UnityHost.RegisterScene("GamePlay_Jungle", () => GamePlay("Jungle", 13));
	}

	static void Menu()
	{
		var menu = Script<MainMenu>("MainMenu");
		menu.buttons = Make("Buttons");
		// A child of Buttons, so it is hidden whenever Buttons is inactive.
		menu.removeAddButton = Make("RemoveAdsButton", menu.buttons);
		menu.clickSound = new AudioClip { name = "click" };
		menu.playSound = new AudioClip { name = "play" };
		// The out argument fills LoadingFiller with the bar's Image in the same call.
		menu.LoadingDailog = LoadingDialog(out menu.LoadingFiller);
		var showcase = Make("MenuRobot").AddComponent<ObjectRotation>();
		showcase.Object = showcase.gameObject;
	}

	static void Shop()
	{
		var shop = Script<CharacterSelection>("CharacterSelection");
		shop.btnNext = Make("Next");
		shop.btnBuy = Make("Buy");
		shop.locked = Make("Locked");
		shop.LeftArrow = Make("LeftArrow");
		shop.RightArrow = Make("RightArrow");
		var turntable = Make("Turntable").AddComponent<HeliCopterRotator>();
		turntable.isRobot = true;
		turntable.Robot = turntable.gameObject;
		shop.Robots = new[] { Make("Hero", turntable.gameObject), Make("Robot1", turntable.gameObject), Make("Robot2", turntable.gameObject) };
		// Made inactive, so Find and FindObjectsOfType skip it until something activates it.
		shop.unAableToPurchase = Make("NotEnoughCoins", null, false);
		shop.purchasesccessfully = Make("PurchaseSuccessful", null, false);
		shop.Canvas = Make("Canvas");
		shop.Canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
		shop.buyPanel = Make("BuyPanel", null, false);
		shop.TotalCoins = Label("Coins", "", null);
		shop.car_rates = Label("Price", "", null);
		shop.clickSound = new AudioClip { name = "click" };
		shop.LoadingDailog = LoadingDialog(out shop.LoadingFiller);
	}

	static void Modes()
	{
		var modes = Script<ModeSelection>("ModeSelection");
		modes.clickSound = new AudioClip { name = "click" };
		modes.LoadingDailog = LoadingDialog(out modes.LoadingFiller);
	}

	static void Levels()
	{
		var levels = Script<LevelSelectionManager>("LevelSelection");
		levels.panelCity = Make("CityPanel", null, false);
		levels.panelTown = Make("TownPanel", null, false);
		levels.panelJungle = Make("JunglePanel", null, false);
		// Level1Button to Level6Button sit under the inactive city panel and stay inactive in
		// hierarchy until the panel is shown.
		levels.levelbtns_City = LevelButtons(levels.panelCity, 1);
		levels.levelbtns_Town = LevelButtons(levels.panelTown, 7);
		levels.levelbtns_Jungle = LevelButtons(levels.panelJungle, 13);
		levels.clickSound = new AudioClip { name = "click" };
		levels.LoadingDailog = LoadingDialog(out levels.LoadingFiller);
	}

	static GameObject[] LevelButtons(GameObject panel, int first)
	{
		return Enumerable.Range(first, 6).Select(n => Make("Level" + n + "Button", panel)).ToArray();
	}

	static void GamePlay(string environment, int firstLevel)
	{
		// This object holds an AudioSource, a UIManager and a GameManager, in that order;
		// GetComponent returns the first component of a type.
		var game = Make("GameManager");
		game.AddComponent<AudioSource>();
		var ui = game.AddComponent<UIManager>();
		var manager = game.AddComponent<GameManager>();
		ui.clickSound = new AudioClip { name = "click" };
		ui.pauseScreen = Make("PauseScreen", null, false);
		ui.gameWinScreen = Make("WinScreen", null, false);
		// A child of the win screen, so it is shown and hidden with it.
		ui.cashRewardTxt = Label("CashRewardText", "", ui.gameWinScreen);
		ui.gameLoseScreen = Make("LoseScreen", null, false);
		ui.GamePlay_Bg = Sound("GamePlay_Bg", true);
		ui.win_Sound = Sound("WinSound", false);
		ui.lose_Sound = Sound("LoseSound", false);
		ui.blastbtn = Make("BlastButton", null, false);
		ui.plantBumbText = Make("PlantBombText", null, false);
		// The only active root among these screens; the instruction labels placed under it later
		// start inactive.
		ui.landingInstrutionPanel = Make("InstructionPanel");
		ui.LoadingDailog = LoadingDialog(out ui.LoadingFiller);

		var player = Make("Player");
		player.layer = 10;
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>();
		player.AddComponent<LineRenderer>();
		player.AddComponent<PlayerCustomController>();
		player.AddComponent<TagDetector>();
		var pull = player.AddComponent<PullCarScript>();
		pull.player = player;
		// A child of the player, so its world position follows the player's.
		pull.pullOrigin = Make("PullOrigin", player).transform;
		var abilities = player.AddComponent<AbilitiesHandler>();
		abilities.Player = player;
		abilities.defaultSwingTime = 1;
		manager.PlayerRobot = player;
		manager.bodyMat = Make("RobotBody", player);
		// A single material; Game.Show prints the name of its mainTexture once one is set.
		manager.bodyMat.AddComponent<Renderer>().materials = new[] { new Material { name = "RobotBody" } };
		manager.bodyTaxList = new[] { new Texture { name = "HeroSkin" }, new Texture { name = "Robot1Skin" }, new Texture { name = "Robot2Skin" } };

		// Removed from the scene list, so it is never found, woken or updated; Instantiate copies
		// it together with its AudioSource.
		var explosion = UnityHost.Prefab("Explosion");
		explosion.AddComponent<AudioSource>();
		var positions = new Transform[6];
		var levels = new GameObject[6];
		var instructions = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			int number = firstLevel + i;
			positions[i] = Make(environment + "Position" + number).transform;
			// Spaced along x by level slot: the first is at x 100 and the sixth at x 600.
			positions[i].position = new Vector3(100 * (i + 1), 0, 0);
			// Each level's root starts inactive, and so do the gangsters and objectives beneath
			// it.
			levels[i] = Make(environment + "Level" + number, null, false);
			var stats = levels[i].AddComponent<LevelStats>();
			// Level 8, for example, pays 8000.
			stats.cashReward = 1000 * number;
			// Four hidden labels per level, such as "Objective 2 of level 8".
			stats.mainObjectives = Enumerable.Range(1, 4).Select(k => Label("Objective" + k, "Objective " + k + " of level " + number, levels[i], false).gameObject).ToArray();
			// Indexed by level number minus one: level 9 reads 0 and gets no gangsters, while
			// level 18 gets six.
			for (int k = 1; k <= gangsters[number - 1]; k++)
				Make("Gangster" + k, levels[i]).AddComponent<Blast2>().explosion = explosion;

			var instruction = Label(environment + "Instruction" + number, "", ui.landingInstrutionPanel, false);
			instruction.gameObject.AddComponent<AudioSource>();
			var typer = instruction.gameObject.AddComponent<AutoTyper>();
			typer.textBox = instruction;
			// Level 3 types "Stop 4 gangsters"; levels with a count of 0 get the bomb text.
			typer.text = gangsters[number - 1] > 0 ? "Stop " + gangsters[number - 1] + " gangsters" : "Plant the bomb and blast it";
			instructions[i] = instruction.gameObject;

			// The car ahead of the level's start: its collider, which weapons and the pull rope hit, is a child tagged Vehicle.
			var car = Make("Car" + number);
			car.AddComponent<AIVehicle>();
			car.AddComponent<VehicleControl>();
			car.AddComponent<Rigidbody>();
			var body = Make("CarBody" + number, car);
			body.tag = "Vehicle";
			body.AddComponent<BoxCollider>();
			body.AddComponent<Blast>().explosion = explosion;
			// The body was attached at a zero local offset, so it moves with the car to 10 units
			// along z from the level's position.
			car.transform.position = positions[i].position + new Vector3(0, 0, 10);
		}
		// Exactly one of the three flags is true, and only that environment's arrays are assigned
		// here.
		manager.isCity = environment == "City";
		manager.isTown = environment == "Town";
		manager.isJungle = environment == "Jungle";
		if (manager.isCity) { manager.CityPositions = positions; manager.CityLevels = levels; manager.CityLevelsInstruction = instructions; }
		if (manager.isTown) { manager.TownPositions = positions; manager.TownLevels = levels; manager.TownLevelsInstruction = instructions; }
		if (manager.isJungle) { manager.JunglePositions = positions; manager.JungleLevels = levels; manager.JungleLevelsInstruction = instructions; }

		foreach (var tag in new[] { "Pick", "Reach", "AttachBom", "BlastBom" })
		{
			// Each trigger's tag equals its name, and all four sit at the origin with a
			// BoxCollider.
			var trigger = Make(tag);
			trigger.tag = tag;
			trigger.AddComponent<BoxCollider>();
		}
		Make("Bomb").AddComponent<BlastStatic>().explosion = explosion;
		for (int k = 1; k <= 3; k++)
		{
			var item = Make("Item" + k);
			item.AddComponent<BoxCollider>();
			item.AddComponent<AudioSource>().enabled = false;
			item.AddComponent<PickUpItems>();
		}
		var bike = Make("Bike");
		bike.AddComponent<BikeComponents>();
		bike.AddComponent<DestroyGameObject>();
		bike.AddComponent<Blast>().explosion = explosion;
		var enemy = Make("Enemy");
		// Health starts at 100; with no Blast on this object, the shoot command lowers it
		// directly.
		enemy.AddComponent<CoverShooter.CharacterHealth>();
		enemy.AddComponent<EnemyWrapper>();
		Make("GameControl").AddComponent<GameControl>();
		var helicopter = Make("Helicopter").AddComponent<HeliCopterRotator>();
		helicopter.FrontRotator = Make("FrontRotor", helicopter.gameObject);
		helicopter.BackRotator = Make("BackRotor", helicopter.gameObject);
	}

	/// <summary>A screen's script on an object with its AudioSource.</summary>
	static T Script<T>(string name) where T : MonoBehaviour, new()
	{
		// The AudioSource is added first, so it comes before the screen script in the object's
		// components.
		var screen = Make(name);
		screen.AddComponent<AudioSource>();
		return screen.AddComponent<T>();
	}

	static Transform LoadingDialog(out Image filler)
	{
		var dialog = Make("LoadingDialog", null, false);
		// The dialog is made inactive, so the bar under it stays hidden until the dialog is shown;
		// the dialog's Transform is returned.
		filler = Make("LoadingBar", dialog).AddComponent<Image>();
		return dialog.transform;
	}

	static GameObject Sound(string name, bool active)
	{
		var sound = Make(name, null, active);
		sound.AddComponent<AudioSource>();
		return sound;
	}

	static Text Label(string name, string text, GameObject parent, bool active = true)
	{
		var label = Make(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var made = new GameObject(name);
		// The parent is set before SetActive, so activeInHierarchy already reflects the parent
		// when Wake checks it; during a build Wake does nothing.
		if (parent != null) made.transform.parent = parent.transform;
		made.SetActive(active);
		return made;
	}
}
