// Stand-in for the Google Universal Analytics plug-in (an analytics service, not here): a hit is printed.
using System;

public class GoogleUniversalAnalytics
{
	public static GoogleUniversalAnalytics Instance = new GoogleUniversalAnalytics();

	public void sendAppScreenHit(string screenName) { Console.WriteLine("Analytics: screen hit " + screenName); }
}
