// Stand-in for the AdMob plug-in (an ad service, not here): interstitials load and show at once and never
// fail by themselves; what it does is printed.
using System;
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;
	bool loaded;

	public static AdmobAd Instance() { return instance ?? (instance = new AdmobAd()); }
	public void Init(string unitId) { Console.WriteLine("AdMob: ad unit " + unitId); }
	public bool IsAdEnabled() { return true; }

	public void LoadInterstitialAd(bool isTest)
	{
		Console.WriteLine("AdMob: interstitial loaded");
		loaded = true;
		AdmobAdAgent.Received();
	}

	public void ShowInterstitialAd()
	{
		if (!loaded) { Console.WriteLine("AdMob: no interstitial loaded"); return; }
		Console.WriteLine("AdMob: interstitial shown and closed");
		loaded = false;
		AdmobAdAgent.Shown();
	}
}

#pragma warning disable 67	// the agent's banner events are never raised: the game shows no banner
public class AdmobAdAgent
{
	public static event Action OnReceiveAd, OnPresentScreen, OnDismissScreen, OnLeaveApplication, OnReceiveAdInterstitial,
		OnPresentScreenInterstitial, OnDismissScreenInterstitial, OnLeaveApplicationInterstitial, OnAdShown, OnAdHidden;
	public static event Action<string> OnFailedToReceiveAd, OnFailedToReceiveAdInterstitial;

	// Keeps the first such object across scenes and destroys later ones.
	public static void RetainGameObject(ref bool found, GameObject gameObject)
	{
		if (found) UnityEngine.Object.Destroy(gameObject);
		else UnityEngine.Object.DontDestroyOnLoad(gameObject);
		found = true;
	}

	internal static void Received() { if (OnReceiveAdInterstitial != null) OnReceiveAdInterstitial(); }

	internal static void Shown()
	{
		if (OnPresentScreenInterstitial != null) OnPresentScreenInterstitial();
		if (OnDismissScreenInterstitial != null) OnDismissScreenInterstitial();
	}
}
