// Stand-in for the Chartboost ads SDK: only what ShowCharboostMethods calls. It prints the
// interstitial a user would see at the location; no real ad is shown.
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static void showInterstitial(string location)
		{
			Engine.Print("ad: Chartboost interstitial at " + location);
		}
	}
}
