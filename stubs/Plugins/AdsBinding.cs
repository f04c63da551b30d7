// Stand-in for the native ads plug-in: it prints which ad it would show.
using UnityEngine;

public static class AdsBinding
{
	public static void ShowAdsWhenLaunch()
	{
		Debug.Log("[Ads] launch ad");
	}

	public static void ShowAdsWhenPause()
	{
		Debug.Log("[Ads] pause ad");
	}

	public static void ShowAdsWhenLifeEnd()
	{
		Debug.Log("[Ads] life-end ad");
	}
}
