// Stand-in for the Heyzap ad SDK (ad services are not rebuilt): the calls the scripts make, each
// printed through Debug.Log. A fetch makes an ad available from the next frame, and Show uses it up.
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
		static int readyFrame = int.MaxValue;
		public static void Fetch () { readyFrame = System.Math.Min (readyFrame, Time.frameCount + 1); Debug.Log (typeof (T).Name + " fetched"); }
		public static bool IsAvailable () { return Time.frameCount >= readyFrame; }
		public static void Show ()
		{
			if (IsAvailable ())
				Debug.Log (typeof (T).Name + " shown");
			readyFrame = int.MaxValue;
		}
	}

	public class HZVideoAd : HZFetchedAd<HZVideoAd>
	{
	}

	public class HZIncentivizedAd : HZFetchedAd<HZIncentivizedAd>
	{
	}
}
