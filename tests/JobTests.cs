/*
 * Drives the game through the menu, robot shop, mode and level selection and into the levels,
 * using the click, wait, shoot, touch, key and send commands from the Played base. It then checks
 * scene names, which objects are shown, saved preferences and the lines printed so far. ToShop and
 * ToLevel chain the navigation clicks, with a one second wait after each scene change. Checks on
 * Printed depend on the exact wording the game logs for ad, analytics, store and URL calls.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, played as a user plays it.</summary>
public class JobTests : Played
{
	[Fact]
	public void MenuStart()
	{
		// Time is frozen before the load, so the check below shows that loading the Menu itself
		// sets the time scale back to 1.
		Time.timeScale = 0;
		UnityHost.LoadScene("Menu");
		UnityHost.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("RemoveAdsButton"));
		// Opening the Menu requests a banner in slot 0 and logs an analytics start event that
		// carries the scene name.
		Assert.Contains("ConsoliAds banner, slot 0", Printed);
		Assert.Contains("GameAnalytics Start: Menu", Printed);
	}

	[Fact]
	public void Play_()
	{
		// No wait follows the click, so the sound, the loading dialog, the switch to Character
		// Selection and the slot 0 interstitial all happen within the click itself.
		Play("click PlayButton");
		Assert.Same(MainMenu.intance.playSound, MainMenu.intance.GetComponent<AudioSource>().lastOneShot);
		Assert.True(MainMenu.intance.LoadingDailog.gameObject.activeSelf);
		Assert.Equal("Character Selection", UnityHost.sceneName);
		Assert.Contains("ConsoliAds interstitial, slot 0", Printed);
	}

	[Fact]
	public void RemoveAds()
	{
		// The store reports product 0 as not bought, so the button stays and nothing at all is
		// written to preferences.
		Play("click RemoveAdsButton");
		Assert.Contains("In-app product 0 was not bought", Printed);
		Assert.True(Shown("RemoveAdsButton"));
		Assert.Empty(UnityHost.prefs);
	}

	[Fact]
	public void MoreGamesAndRateUs()
	{
		// Both buttons are checked only by the URL each one logs.
		Play("click MoreGamesButton", "click RateUsButton");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Garderix+Studio+Inc", Printed);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.garderix.gangster.robot.simulator", Printed);
	}

	[Fact]
	public void Exit()
	{
		// Exit hides the Buttons group while it asks for confirmation: No brings the group back,
		// and Yes sets the quit flag.
		Play("click Exit");
		Assert.False(Shown("Buttons"));
		Play("click No");
		Assert.True(Shown("Buttons"));
		Play("click Exit", "click Yes");
		Assert.True(UnityHost.quit);
	}

	[Fact]
	public void RobotShopBrowsing()
	{
		// The coin count is set before entering the shop, and the shop shows it as 300.
		PlayerPrefs.SetInt("CashReward", 300);
		ToShop();
		// At index 0 a left click keeps GunCounter at 0, so the counter does not wrap below zero.
		Play("click CounterLeft");
		Assert.Equal(0, CharacterSelection.instance.GunCounter);
		Assert.Equal("Free", Get<Text>("Price").text);
		Assert.Equal("300", Get<Text>("Coins").text);
		Assert.True(Shown("Hero") && Shown("Next") && Shown("RightArrow"));
		Assert.False(Shown("LeftArrow") || Shown("Buy") || Shown("Locked"));

		Play("click CounterRight");
		Assert.Equal("5000", Get<Text>("Price").text);
		Assert.True(Shown("Robot1") && Shown("Buy") && Shown("Locked") && Shown("LeftArrow") && Shown("RightArrow"));
		Assert.False(Shown("Hero") || Shown("Next"));

		// From index 1, two right clicks leave GunCounter at 2, not 3, and the right arrow
		// disappears, so 2 is the last robot.
		Play("click CounterRight", "click CounterRight");
		Assert.Equal(2, CharacterSelection.instance.GunCounter);
		Assert.Equal("10000", Get<Text>("Price").text);
		Assert.True(Shown("Robot2"));
		Assert.False(Shown("Robot1") || Shown("RightArrow"));
	}

	[Fact]
	public void BuyWithCoins()
	{
		// Robot1 costs 5000, so 7200 − 5000 leaves 2200, and ownership is saved as 1 under the
		// robot's key.
		PlayerPrefs.SetInt("CashReward", 7200);
		ToShop();
		Play("click CounterRight", "click btn_buy");
		Assert.Equal(2200, PlayerPrefs.GetInt("CashReward"));
		Assert.Equal(1, PlayerPrefs.GetInt("gangster.robot.simulator.robot1"));
		Assert.True(Shown("PurchaseSuccessful"));
		Assert.Equal("purchased", Get<Text>("Price").text);
		Assert.True(Shown("Next"));
		// The success popup is gone one second later.
		Play("wait 1");
		Assert.False(Shown("PurchaseSuccessful"));

		// 9999 is one coin short of robot2's 10000. NotEnoughCoins replaces BuyPanel for one
		// second, and the coins are left untouched.
		PlayerPrefs.SetInt("CashReward", 9999);
		Play("click CounterRight", "click btn_buy");
		Assert.True(Shown("NotEnoughCoins"));
		Assert.False(Shown("BuyPanel"));
		Play("wait 1");
		Assert.False(Shown("NotEnoughCoins"));
		Assert.True(Shown("BuyPanel"));
		// The canvas is overlay while the buy panel is open and goes back to camera space once the
		// panel is cancelled.
		Assert.Equal(RenderMode.ScreenSpaceOverlay, Get<Canvas>("Canvas").renderMode);
		Assert.Equal(9999, PlayerPrefs.GetInt("CashReward"));
		Play("click cancel_buy");
		Assert.False(Shown("BuyPanel"));
		Assert.Equal(RenderMode.ScreenSpaceCamera, Get<Canvas>("Canvas").renderMode);
		// The buy_panel_disable button also closes a reopened panel.
		Play("click btn_buy", "wait 1", "click buy_panel_disable", "wait 1");
		Assert.False(Shown("BuyPanel"));
	}

	[Fact]
	public void BuyWithMoney()
	{
		ToShop();
		// Each money purchase uses the product index equal to the robot's index, here 1 and 2.
		// After both fail, the shop stays on robot 2 and nothing is saved.
		Play("click CounterRight", "click buy_with_money", "click CounterRight", "click buy_with_money");
		Assert.Contains("In-app product 1 was not bought", Printed);
		Assert.Contains("In-app product 2 was not bought", Printed);
		Assert.Equal("10000", Get<Text>("Price").text);
		Assert.Empty(UnityHost.prefs);
	}

	[Fact]
	public void ShopNextAndBack()
	{
		ToShop();
		Play("click back");
		Assert.Equal("Menu", UnityHost.sceneName);
		ToShop();
		// Going forward from the shop requests the slot 1 interstitial as the ModeSelection scene
		// loads.
		Play("click next");
		Assert.Equal("ModeSelection", UnityHost.sceneName);
		Assert.Contains("ConsoliAds interstitial, slot 1", Printed);
	}

	[Fact]
	public void ModeSelection_()
	{
		// Chapter 3 opens only the jungle panel of LevelSelection.
		Play("click PlayButton", "wait 1", "click next", "wait 1", "click SelectChapter 3", "wait 1");
		Assert.Equal("LevelSelection", UnityHost.sceneName);
		Assert.True(Shown("JunglePanel"));
		Assert.False(Shown("CityPanel") || Shown("TownPanel"));
		// This chain of GoBack, next and GoBack ends in Character Selection.
		Play("click GoBack", "click next", "wait 1", "click GoBack");
		Assert.Equal("Character Selection", UnityHost.sceneName);
	}

	[Theory]
	[InlineData(1, "SelectChapterCity", 4, "GamePlay_City")]
	[InlineData(2, "SelectChapterTown", 10, "GamePlay_Town")]
	[InlineData(3, "SelectChapterJungle", 16, "GamePlay_Jungle")]
	public void LevelSelection(int chapter, string select, int level, string scene)
	{
		// With "lv" + level set to 1, Level{level}Button is not shown but the button one number
		// lower is.
		PlayerPrefs.SetInt("lv" + level, 1);
		Play("click PlayButton", "wait 1", "click next", "wait 1", "click SelectChapter " + chapter, "wait 1");
		Assert.False(Shown("Level" + level + "Button"));
		Assert.True(Shown("Level" + (level - 1) + "Button"));
		Play("click GoBack");
		Assert.Equal("ModeSelection", UnityHost.sceneName);
		// The chapter button takes the level number as its argument, and that number is kept in
		// selectedLevelNumber.
		Play("wait 1", "click SelectChapter " + chapter, "wait 1", "click " + select + " " + level);
		Assert.Equal(scene, UnityHost.sceneName);
		Assert.Equal(level, LevelSelectionManager.instance.selectedLevelNumber);
	}

	[Fact]
	public void LevelStart()
	{
		// With robot1 owned and picked in the shop, the level body wears Robot1Skin, so the shop
		// choice carries into play.
		PlayerPrefs.SetInt("gangster.robot.simulator.robot1", 1);
		Play("click PlayButton", "wait 1", "click CounterRight");
		ToLevel(1, "SelectChapterCity", 4);
		// Level 4 places the player at x 400 and shows only that level's objects and its first
		// objective.
		Assert.Equal(400, UnityHost.Find("Player").transform.position.x);
		Assert.True(Shown("CityLevel4") && Shown("CityInstruction4") && Shown("Objective1"));
		Assert.False(Shown("CityLevel3") || Shown("CityInstruction3") || Shown("Objective2"));
		Assert.Equal("Robot1Skin", Get<Renderer>("RobotBody").materials[0].mainTexture.name);
		// The logged text has no space before "Started", and the check depends on that exact
		// wording.
		Assert.Contains("GameAnalytics Start: Level 4Started", Printed);
	}

	[Fact]
	public void KillCountAndWin()
	{
		PlayerPrefs.SetInt("CashReward", 50);
		ToLevel(1, "SelectChapterCity", 4);
		// The win screen is not shown 1.9 seconds after the third kill but is shown at 2.1
		// seconds.
		Play("shoot Gangster1 100", "shoot Gangster2 100", "shoot Gangster3 100", "wait 1.9");
		Assert.False(Shown("WinScreen"));
		Play("wait 0.2");
		Assert.True(Shown("WinScreen"));
		Assert.False(Get<AudioSource>("WinSound").mute);
		// On a win every audio source except WinSound is muted.
		Assert.All(GameObject.FindObjectsOfType<AudioSource>().Where(a => a.gameObject.name != "WinSound"), a => Assert.True(a.mute));
		Assert.Equal(1, PlayerPrefs.GetInt("lv4"));
		// The 4000 reward adds to the existing coins: 50 + 4000 = 4050.
		Assert.Equal(4050, PlayerPrefs.GetInt("CashReward"));
		Assert.Equal("YOU HAVE EARNED 4000 $", Get<Text>("CashRewardText").text);
		Assert.Contains("GameAnalytics Start: Level 4 Completed", Printed);
		Assert.Contains("ConsoliAds interstitial, slot 3", Printed);
	}

	[Fact]
	public void LevelFailed()
	{
		ToLevel(2, "SelectChapterTown", 7);
		// A levelFailed message shows the lose screen about two seconds later and mutes the
		// background music. It requests interstitial slot 4 and leaves lv7 at 0.
		Play("send GameManager levelFailed", "wait 2.1");
		Assert.True(Shown("LoseScreen"));
		Assert.False(Get<AudioSource>("LoseSound").mute);
		Assert.True(Get<AudioSource>("GamePlay_Bg").mute);
		Assert.Contains("GameAnalytics Start: Level 7 Failed", Printed);
		Assert.Contains("ConsoliAds interstitial, slot 4", Printed);
		Assert.Equal(0, PlayerPrefs.GetInt("lv7"));
	}

	[Fact]
	public void PauseAndResume()
	{
		ToLevel(1, "SelectChapterCity", 4);
		// Pausing freezes time and keeps the background music playing while the GameManager and
		// instruction sources mute. It also requests interstitial slot 2.
		Play("click OnPause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("PauseScreen"));
		Assert.False(Get<AudioSource>("GamePlay_Bg").mute);
		Assert.True(Get<AudioSource>("GameManager").mute && Get<AudioSource>("CityInstruction4").mute);
		Assert.Contains("ConsoliAds interstitial, slot 2", Printed);
		Play("click OnResume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PauseScreen") || Get<AudioSource>("GameManager").mute);
		// The instruction panel's OK button hides the panel.
		Play("click landingInstuctionOk");
		Assert.False(Shown("InstructionPanel"));
	}

	[Fact]
	public void LeaveALevel()
	{
		ToLevel(1, "SelectChapterCity", 4);
		var left = UIManager.instance;
		// Restart reloads the same scene with a new UIManager. The old one keeps its filler at 0.9
		// and reports its load as done.
		Play("click OnPause", "click OnRestart");
		Assert.Equal("GamePlay_City", UnityHost.sceneName);
		Assert.NotSame(left, UIManager.instance);
		Assert.Equal(0.9f, left.LoadingFiller.fillAmount);
		Assert.True(left.asyncLevelLoad.isDone);
		Play("wait 1", "click NextLevel");
		Assert.Equal("ModeSelection", UnityHost.sceneName);
		Play("wait 1", "click SelectChapter 1", "wait 1", "click SelectChapterCity 4", "wait 1", "click GoToMainMenu");
		Assert.Equal("Menu", UnityHost.sceneName);
	}

	[Fact]
	public void ObjectiveTriggers()
	{
		// Jungle level 13 starts with objectives 1 and 3. Picking up shows objective 2, and
		// attaching the bomb swaps objectives 2 and 3 for 4 after between 2.9 and 3.1 seconds.
		ToLevel(3, "SelectChapterJungle", 13);
		Assert.True(Shown("Objective1") && Shown("Objective3"));
		Play("touch Pick");
		Assert.True(Shown("Objective2"));
		Assert.False(Shown("Pick"));
		Play("touch AttachBom", "wait 2.9");
		Assert.True(Shown("Objective2") && Shown("Objective3"));
		Play("wait 0.2");
		Assert.True(Shown("Objective4"));
		Assert.False(Shown("Objective2") || Shown("Objective3"));
		// Touching BlastBom shows the blast button, and pressing it hides the button and spawns an
		// explosion.
		Play("touch BlastBom");
		Assert.True(Shown("BlastButton"));
		Play("click blast");
		Assert.False(Shown("BlastButton"));
		Assert.True(Shown("Explosion(Clone)"));
		// Reaching the goal logs the vehicle exit, hides Reach and wins. The completion event ends
		// up logged twice.
		Play("touch Reach", "wait 2.1");
		Assert.Contains("The player left the vehicle", Printed);
		Assert.False(Shown("Reach"));
		Assert.True(Shown("WinScreen"));
		Assert.Equal(2, Regex.Matches(Printed, "Level 13 Completed").Count);
	}

	[Fact]
	public void Pickups()
	{
		ToLevel(1, "SelectChapterCity", 4);
		// Touching an item shows PlantBombText and enables the item's sound. It also disables the
		// item's collider so it can't be taken again.
		Play("touch Item1");
		Assert.True(Shown("PlantBombText"));
		Assert.True(Get<AudioSource>("Item1").enabled);
		Assert.False(Get<BoxCollider>("Item1").enabled);
		// The text hides at 2 seconds and the item itself is removed at 2.2 seconds.
		Play("wait 2");
		Assert.False(Shown("PlantBombText"));
		Assert.True(Shown("Item1"));
		Play("wait 0.2");
		Assert.False(Shown("Item1"));
		Play("touch Item2", "touch Item3", "wait 2.1");
		Assert.True(Shown("WinScreen"));
	}

	[Fact]
	public void VehicleHits()
	{
		ToLevel(1, "SelectChapterCity", 4);
		// A shot of 40 takes the bike's health from 100 to 60, and a further 60 destroys it with
		// an explosion.
		Play("shoot Bike 40");
		Assert.Equal(60, Get<Blast>("Bike").health);
		Play("shoot Bike 60");
		Assert.False(Shown("Bike"));
		Assert.True(Shown("Explosion(Clone)"));
		// The destroyed bike counts as a kill. Bike plus one gangster does not win, but bike plus
		// two gangsters does.
		Play("shoot Gangster1 100", "wait 2.1");
		Assert.False(Shown("WinScreen") || Shown("Gangster1"));
		Play("shoot Gangster2 100", "wait 2.1");
		Assert.True(Shown("WinScreen"));
	}

	[Fact]
	public void DeadEnemies()
	{
		ToLevel(1, "SelectChapterCity", 4);
		// A dead enemy's body stays for 4.9 seconds and is removed by 5.1 seconds.
		Play("shoot Enemy 100", "wait 4.9");
		Assert.True(Shown("Enemy"));
		Play("wait 0.2");
		Assert.False(Shown("Enemy"));
	}

	[Fact]
	public void PullACar()
	{
		ToLevel(1, "SelectChapterCity", 4);
		var player = UnityHost.Find("Player");
		// The L key starts the Pull animation, and the PullCar event then sets move on Car4 only.
		Play("key L");
		Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Pull"));
		Play("send Player PullCar");
		Assert.True(Get<AIVehicle>("Car4").move);
		Assert.False(Get<AIVehicle>("Car5").move);
		var rope = player.GetComponent<LineRenderer>();
		// The rope runs from the player at x 400 to a point at z 9.5 after 0.2 seconds and is
		// hidden again by 0.4 seconds.
		Play("wait 0.2");
		Assert.True(rope.enabled);
		Assert.Equal(9.5f, rope.positions[1].z, 3);
		Assert.Equal(400, rope.positions[0].x);
		Play("wait 0.2");
		Assert.False(rope.enabled);
	}

	[Fact]
	public void Swing()
	{
		ToLevel(1, "SelectChapterCity", 4);
		var player = UnityHost.Find("Player");
		// After 0.5 seconds the player is mid-swing: kinematic, with the collider off, y between 4
		// and 5 and z between 8 and 10.
		Play("key P", "wait 0.5");
		Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Swinging"));
		Assert.True(player.GetComponent<Rigidbody>().isKinematic);
		Assert.False(player.GetComponent<Collider>().enabled);
		Assert.InRange(player.transform.position.y, 4, 5);
		Assert.InRange(player.transform.position.z, 8, 10);
		// By 1.1 seconds the landing has restored physics and the collider.
		Play("wait 0.6");
		Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("swingLand"));
		Assert.True(player.GetComponent<Collider>().enabled);
		Assert.False(player.GetComponent<Rigidbody>().isKinematic);
		Play("click playerSwingFunction");
		Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Swinging"));
	}

	[Fact]
	public void InstructionTyping()
	{
		ToLevel(1, "SelectChapterCity", 4);
		var typed = Get<Text>("CityInstruction4");
		// The instruction is typed with sound. After ToLevel's 0.1 second wait the text is a
		// proper, non-empty prefix of the full line, which is complete one second later.
		Assert.True(typed.text.Length > 0 && typed.text.Length < "Stop 3 gangsters".Length);
		Assert.StartsWith(typed.text, "Stop 3 gangsters");
		Assert.True(typed.GetComponent<AudioSource>().isPlaying);
		Play("wait 1");
		Assert.Equal("Stop 3 gangsters", typed.text);
	}

	[Fact]
	public void Rotators()
	{
		Play("wait 1");
		// After one second the menu robot faces between 70 and 76 degrees from forward, and the
		// shop turntable does the same.
		Assert.InRange(Angle(UnityHost.Find("MenuRobot").transform.forward), 70, 76);
		ToShop();
		Assert.InRange(Angle(UnityHost.Find("Turntable").transform.forward), 70, 76);
		Play("click next", "wait 1", "click SelectChapter 1", "wait 1", "click SelectChapterCity 1");
		var front = UnityHost.Find("FrontRotor").transform;
		var back = UnityHost.Find("BackRotor").transform;
		Play("wait 0.1");
		// The front rotor turns its forward sideways and the back rotor tips its forward up or
		// down, so the two spin about different axes.
		Assert.NotEqual(0, front.forward.x, 3);
		Assert.NotEqual(0, back.forward.y, 3);
	}

	/// <summary>Degrees turned about the up axis from facing forward.</summary>
	static double Angle(Vector3 forward) { return System.Math.Atan2(forward.x, forward.z) * 180 / System.Math.PI; }
}
