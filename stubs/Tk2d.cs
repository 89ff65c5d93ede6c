// Replacement for the 2D Toolkit UI (tk2d), outside code that can't be had: text meshes, clickable items,
// toggle buttons, the UI camera and the sprite made from a texture. There is no mesh or sprite to rebuild here.
using System;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;

	// The text shows as it is set; there is no mesh to rebuild.
	public void Commit() { }
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;

	// A click that the start makes, taken in the next frame after Start and before Update, as tk2d's UI takes
	// it. tk2d finds items through their colliders, so it reaches an item only while its object is active and
	// its collider, where it has one, is enabled.
	public void Click()
	{
		Engine.clicks.Add(() =>
		{
			Collider c = GetComponent<Collider>();
			if (this && gameObject.activeInHierarchy && (c == null || c.enabled) && OnClick != null)
				OnClick();
		});
	}
}

// A click on the item of its object flips IsOn and raises OnToggle; setting IsOn raises nothing.
public class tk2dUIToggleButton : MonoBehaviour
{
	public bool IsOn { get; set; }
	public event Action<tk2dUIToggleButton> OnToggle;

	void Awake()
	{
		GetComponent<tk2dUIItem>().OnClick += () =>
		{
			IsOn = !IsOn;
			if (OnToggle != null) OnToggle(this);
		};
	}
}

public class tk2dUIToggleControl : tk2dUIToggleButton { }

public class tk2dCamera : MonoBehaviour { }

public class tk2dSpriteFromTexture : MonoBehaviour
{
	public Texture texture;

	// Shows the texture as it is set; there is no sprite to rebuild.
	public void ForceBuild() { }
}
