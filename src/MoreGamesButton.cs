/*
 * Opens a page listing more games, picked by the runtime platform. Advert overrides the click
 * handler to open an ad link instead.
 */
using UnityEngine;
using FOG2.Events;
using FOG2.Enums;

public class MoreGamesButton : MonoBehaviour
{
	#region Serialized Fields

	[SerializeField] bool m_isAmazon;	// Set in inspector to fire amazon, the larger amazon specific link.

	#endregion

	#region Constants

	const string AMAZON_LINK = "amzn://apps/android?s=Example%20Games";
	const string GOOGLE_PLAY_LINK = "https://play.google.com/store/apps/developer?id=Example+Games";
	const string ITUNES_LINK = "https://itunes.apple.com/us/artist/example-games/id000000000";
	const string WINDOWS_PHONE_LINK = "http://www.windowsphone.com/en-GB/store/publishers?publisherId=Example%20Games";
	const string WEBPLAYER_LINK = "http://games.example/tag/unity";

    #endregion
    #region MoreGamesButton Functions

	// An AdButton that will get overidden by Advert.
	protected virtual void MoreGamesButtonClicked()
	{
		// Android uses one of two store links, chosen by m_isAmazon. iPhone and WP8 each have
		// their own link, and every other platform, the editor included, falls through to the web
		// link.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (m_isAmazon)
				Application.OpenURL(AMAZON_LINK);
			else
				Application.OpenURL(GOOGLE_PLAY_LINK);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
			Application.OpenURL(ITUNES_LINK);
		else if (Application.platform == RuntimePlatform.WP8Player)
			Application.OpenURL(WINDOWS_PHONE_LINK);
		else
			Application.OpenURL(WEBPLAYER_LINK);
	}

    #endregion
}
