using UnityEngine;
using Heyzap;

[System.Serializable]
public partial class heyzap_meditation : MonoBehaviour
{
		bool videoRequested, incentiveRequested;

		public void Start()
		{
			HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID",0);
		}
		
		public void Update()
		{
			// Polled every frame so the video shows as soon as it loads after ShowVideo;
			// videoRequested is cleared first so each request shows at most once.
			if(HZVideoAd.IsAvailable() && videoRequested){
				videoRequested=false;
				HZVideoAd.Show();
			}	
			if(HZIncentivizedAd.IsAvailable() && incentiveRequested){
				incentiveRequested=false;
				HZIncentivizedAd.Show();
			}
		}
		
		public void ShowBanner()
		{
			Debug.Log("Banner");
			HZBannerShowOptions options = new HZBannerShowOptions();
			options.Position = "top";
			HZBannerAd.ShowWithOptions(options);
		}
		
		public void ShowInter()
		{
			HZInterstitialAd.Show();
		}
		
		public void ShowVideo()
		{
			// Arms the Update poll before the fetch, so a video that loads at any later frame is
			// still shown.
			videoRequested=true;			
			HZVideoAd.Fetch();		
		}
		
		public void IncentiveADS()
		{
			HZIncentivizedAd.Fetch();
			// Shows at once if an ad is already loaded; otherwise the Update poll shows it when the
			// fetch completes.
			if(HZIncentivizedAd.IsAvailable())
				HZIncentivizedAd.Show();					
			else
				incentiveRequested=true;
		}
		
		public void TestSuit()
		{
			HeyzapAds.ShowMediationTestSuite ();
		}
		
		public void hidebanner()
		{
			HZBannerAd.Hide ();
		}		
}
