// Stand-in for the cross-promotion ad service (IAS, FOG2), not here: an asked-for ad arrives a frame later
// with a blank image and a link that names its slot.
using System;
using System.Collections;
using FOG2.Enums;
using FOG2.Events;
using UnityEngine;

namespace FOG2.Enums
{
	public enum AdSize { Square }
}

namespace FOG2.Events
{
	public class AdInfo
	{
		public string AdUrl;
	}

	public class EventAdArgs : EventArgs
	{
		public Texture2D Image;
		public AdInfo AdInfo;
	}
}

public class IAS
{
	public static IAS Instance = new IAS();
	public static event EventHandler<EventAdArgs> OnAdReceived;

	public IEnumerator GetAdvert(AdSize size) { return GetAdvert("default", size); }

	public IEnumerator GetAdvert(string slot, AdSize size)
	{
		yield return null;
		Console.WriteLine("IAS: ad received for slot " + slot);
		EventAdArgs ad = new EventAdArgs { Image = new Texture2D(64, 64) { name = "ad " + slot }, AdInfo = new AdInfo { AdUrl = "http://ads.example/slot/" + slot } };
		if (OnAdReceived != null) OnAdReceived(this, ad);
	}
}
