// Stand-in for the Heyzap ad SDK (ad services are not rebuilt): the calls the scripts make, each
// printed through Debug.Log. Fetch makes an ad available and Show uses it up.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start (string publisherId, int options) { Debug.Log ("Heyzap started: " + publisherId); }
		public static void ShowMediationTestSuite () { Debug.Log ("Heyzap test suite shown"); }
	}

	public class HZBannerShowOptions
	{
		public string Position;
	}

	public static class HZBannerAd
	{
		public static void ShowWithOptions (HZBannerShowOptions options) { Debug.Log ("Heyzap banner shown at " + options.Position); }
		public static void Hide () { Debug.Log ("Heyzap banner hidden"); }
	}

	public static class HZInterstitialAd
	{
		public static void Show () { Debug.Log ("Heyzap interstitial shown"); }
	}

	public class HZFetchedAd<T>
	{
		static bool available;
		public static void Fetch () { available = true; Debug.Log (typeof (T).Name + " fetched"); }
		public static bool IsAvailable () { return available; }
		public static void Show ()
		{
			if (available)
				Debug.Log (typeof (T).Name + " shown");
			available = false;
		}
	}

	public class HZVideoAd : HZFetchedAd<HZVideoAd>
	{
	}

	public class HZIncentivizedAd : HZFetchedAd<HZIncentivizedAd>
	{
	}
}
