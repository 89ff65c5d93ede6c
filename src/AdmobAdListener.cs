/*
 * Listens to the static ad events raised by AdmobAdAgent and, when debug is set, logs each one to
 * the Unity console. Awake hands the shared static flag and this GameObject to
 * AdmobAdAgent.RetainGameObject, then calls AdmobAd.Instance(). Handlers are attached in OnEnable
 * and removed in OnDisable, so a disabled listener receives nothing. Two handlers do more than
 * log: after an interstitial fails to load or is dismissed, they request a new one from AdmobAd
 * while ads are enabled.
 */
using UnityEngine;
using System;

public class AdmobAdListener : MonoBehaviour
{
    /// <summary>
    /// When false, every handler skips its Debug.Log, but the interstitial requests in the two
    /// handlers below still run.
    /// </summary>
    public bool debug = true;

    /// <summary>
    /// Static, so every AdmobAdListener in every scene shares one flag; it is passed by ref so
    /// RetainGameObject can change it for all of them.
    /// </summary>
    private static Boolean _instanceFound = false;
    void Awake()
    {
        AdmobAdAgent.RetainGameObject(ref _instanceFound, gameObject);

        AdmobAd.Instance();
    }

    // Use this for initialization
    void OnEnable()
    {
        // Each += here needs a matching -= in OnDisable, because a handler left on a static event
        // keeps this component reachable and keeps being called after the component is destroyed.
        AdmobAdAgent.OnReceiveAd += OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen += OnPresentScreen;
        AdmobAdAgent.OnDismissScreen += OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;
        AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnAdShown += OnAdShown;
        AdmobAdAgent.OnAdHidden += OnAdHidden;
    }

    // Use this for de-initialization
    void OnDisable()
    {
        // Removes exactly the handlers added in OnEnable, so enabling and disabling in turn never
        // stacks duplicate subscriptions.
        AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
        AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;
        AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnAdShown -= OnAdShown;
        AdmobAdAgent.OnAdHidden -= OnAdHidden;
    }

    void OnReceiveAd()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnReceiveAd() Fired.");
        }
    }

    void OnFailedToReceiveAd(string err)
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + err);
        }
    }

    void OnPresentScreen()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnPresentScreen() Fired.");
        }
    }

    void OnDismissScreen()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnDismissScreen() Fired.");
        }
    }

    void OnLeaveApplication()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnLeaveApplication() Fired.");
        }
    }

    void OnReceiveAdInterstitial()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnReceiveAdInterstitial() Fired.");
        }
    }

    void OnFailedToReceiveAdInterstitial(string err)
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);
        }

		// Requests a new interstitial right after a failure, but only while IsAdEnabled() returns
		// true; each later failure event triggers another request.
		if(AdmobAd.Instance().IsAdEnabled())
		{
			 AdmobAd.Instance().LoadInterstitialAd(true);
		}
    }

    void OnPresentScreenInterstitial()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");
        }
    }

    void OnDismissScreenInterstitial()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");
        }

		// Dismissal triggers the same guarded request as a failed load, so a new interstitial is
		// asked for after each one closes.
		if(AdmobAd.Instance().IsAdEnabled())
		{
			AdmobAd.Instance().LoadInterstitialAd(true);
		}
    }

    void OnLeaveApplicationInterstitial()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired.");
        }
    }

    void OnAdShown()
    {
        if (debug)
        {

            Debug.Log(GetType().ToString() + " - OnAdShown() Fired.");
        }
    }

    void OnAdHidden()
    {
        if (debug)
        {

            Debug.Log(GetType().ToString() + " - OnAdHidden() Fired.");
        }
    }
}
