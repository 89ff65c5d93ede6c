/*
 * Shows a downloaded square advert image on the more-games button. Once an ad arrives, a click
 * opens that ad's link instead of the inherited store link. It listens for ads only while enabled,
 * and each enable starts a new request.
 */
using System;
using UnityEngine;
using FOG2.Events;
using FOG2.Enums;

public class Advert : MoreGamesButton
{
	#region Inspector Variables

	// Parts of advert settings...

	[SerializeField] tk2dSpriteFromTexture m_texture;

	#endregion

	#region Member Variables

	Action m_actionToTakeWhenClicked;

	#endregion

	#region MonoBehaviour Functions

	void OnEnable()
	{
		IAS.OnAdReceived += HandleOnAdReceived;

		// Scene index 0 passes an extra "1" argument to GetAdvert.
		if (Application.loadedLevel == 0)
            StartCoroutine(IAS.Instance.GetAdvert("1", AdSize.Square));
		else
            StartCoroutine(IAS.Instance.GetAdvert(AdSize.Square));
	}

	void OnDisable()
	{
		IAS.OnAdReceived -= HandleOnAdReceived;
	}

    #endregion
	#region Event Handlers

	void HandleOnAdReceived (object sender, EventAdArgs e)
	{
		m_texture.texture = e.Image;
		m_texture.ForceBuild();
		
		m_actionToTakeWhenClicked = () => {
		    Application.OpenURL(e.AdInfo.AdUrl);
		};
	}

    #endregion
    #region MoreGamesButton Functions

	protected override void MoreGamesButtonClicked ()
	{
		if (m_actionToTakeWhenClicked == null)
			base.MoreGamesButtonClicked();
		else
			m_actionToTakeWhenClicked();
	}

    #endregion
}
