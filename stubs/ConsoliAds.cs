// Stand-in for the ConsoliAds ad SDK: it shows no ad and prints which slot was asked for.
using UnityEngine;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds();

	public void ShowBanner(int slot) { Debug.Log("ConsoliAds banner, slot " + slot); }
	public void ShowInterstitial(int slot) { Debug.Log("ConsoliAds interstitial, slot " + slot); }
}

// Named by a `using` line only; the scripts call nothing in it.
namespace ConsoliDLL { }
