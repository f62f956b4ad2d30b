/*
 * Covers the rules the job tests depend on: removed ads, a desktop platform and a level number
 * outside the chosen chapter. It also covers triggers off layer 10, vehicles that are not bikes,
 * robots already owned and waits made while paused. Each test changes one condition and checks
 * that the usual effect does not happen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The branches and error paths that the jobs rest on.</summary>
public class RuleTests : Played
{
	[Fact]
	public void RemovedAdsShowNoBannerNorInterstitial()
	{
		// Relaunch reloads the Menu with the flag already set, after which no banner or
		// interstitial is logged anywhere.
		PlayerPrefs.SetInt("gangster.robot.simulator_rds", 1);
		Relaunch();
		Assert.False(Shown("RemoveAdsButton"));
		Play("click PlayButton", "wait 1", "click next");
		Assert.DoesNotContain("ConsoliAds", Printed);
	}

	[Fact]
	public void DesktopShowsNoInterstitial()
	{
		// On a Linux player pausing logs no interstitial, yet a banner is still requested.
		Application.platform = RuntimePlatform.LinuxPlayer;
		ToLevel(1, "SelectChapterCity", 4);
		Play("click OnPause");
		Assert.DoesNotContain("interstitial", Printed);
		Assert.Contains("banner", Printed);
	}

	[Fact]
	public void LevelOfAnotherEnvironmentStartsNothing()
	{
		// City level 8 loads the scene but activates no level, instruction or stats, and the
		// player stays at x 0 instead of 400.
		ToLevel(1, "SelectChapterCity", 8);
		Assert.Equal("GamePlay_City", UnityHost.sceneName);
		Assert.DoesNotContain(UnityHost.objects, o => o.activeSelf && (o.name.StartsWith("CityLevel") || o.name.StartsWith("CityInstruction")));
		Assert.Null(GameManager.instance.levelStatsRef);
		Assert.Equal(0, UnityHost.Find("Player").transform.position.x);
	}

	[Fact]
	public void TriggerEnteredOffLayer10DoesNothing()
	{
		ToLevel(1, "SelectChapterCity", 4);
		// With the player moved off layer 10, touching Item1 and waiting past its 2.2 second
		// removal changes nothing.
		UnityHost.Find("Player").layer = 0;
		Play("touch Item1", "wait 2.3");
		Assert.False(Shown("PlantBombText"));
		Assert.True(Get<BoxCollider>("Item1").enabled);
		Assert.True(Shown("Item1"));
	}

	[Fact]
	public void VehicleThatIsNotABikeIsNotCounted()
	{
		// Shooting CarBody4 removes Car4 but adds no kill, so two gangsters still leave the level
		// unwon.
		ToLevel(1, "SelectChapterCity", 4);
		Play("shoot CarBody4 100", "shoot Gangster1 100", "shoot Gangster2 100", "wait 2.1");
		Assert.False(Shown("Car4") || Shown("CarBody4"));
		Assert.False(Shown("WinScreen"));
		Play("shoot Gangster3 100", "wait 2.1");
		Assert.True(Shown("WinScreen"));
	}

	[Fact]
	public void OwnedRobotIsNotSoldAgain()
	{
		// Robot2 is already owned, so buying it keeps all 20000 coins and shows no buy button or
		// popup.
		PlayerPrefs.SetInt("CashReward", 20000);
		PlayerPrefs.SetInt("gangster.robot.simulator.robot2", 1);
		ToShop();
		Play("click CounterRight", "click CounterRight", "click btn_buy");
		Assert.Equal(20000, PlayerPrefs.GetInt("CashReward"));
		Assert.False(Shown("PurchaseSuccessful") || Shown("Buy"));
		Assert.Equal("purchased", Get<UnityEngine.UI.Text>("Price").text);
	}

	[Fact]
	public void WaitsStallWhilePaused()
	{
		// The two second win delay does not run while paused: after three paused seconds there is
		// no win, but 2.1 seconds after resuming there is.
		ToLevel(1, "SelectChapterCity", 4);
		Play("shoot Gangster1 100", "shoot Gangster2 100", "shoot Gangster3 100", "click OnPause", "wait 3");
		Assert.False(Shown("WinScreen"));
		Play("click OnResume", "wait 2.1");
		Assert.True(Shown("WinScreen"));
	}
}
