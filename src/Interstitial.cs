/*
 * Awake requests an interstitial ad, first initialising with its own unit id when m_isAmazon is
 * set.
 */
using UnityEngine;

public class Interstitial:MonoBehaviour{



	[SerializeField] bool m_isAmazon = false;
	
	const string AMAZON_INTERSTITIAL_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";


	void Awake()
	{
		if(m_isAmazon)
			AdmobAd.Instance().Init(AMAZON_INTERSTITIAL_AD_UNIT_ID);
		
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
}
