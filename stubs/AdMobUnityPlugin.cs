// Stand-in for the AdMob ad plug-in: no ads are served; each call prints that it was made.
using System;

public static class AdMobUnityPlugin {

	public static void ShowAds ()
	{
		Console.WriteLine("AdMob: ShowAds");
	}

	public static void HideAds ()
	{
		Console.WriteLine("AdMob: HideAds");
	}
}
