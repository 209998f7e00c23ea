using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Splash-scene object that makes the banner and the interstitial once, as statics the menu and the
/// race use, and is kept alive across scenes. The banner is loaded here; the race loads the
/// interstitial each time it starts.
/// </summary>
public class MoodyGoogleAdmobScript : MonoBehaviour
{
	public static BannerView bannerView;
	public static InterstitialAd interstitial;

	// Use this for initialization
	void Start ()
	{
		bannerView = new BannerView ("YOUR_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest.Builder ().Build ());
		interstitial = new InterstitialAd ("YOUR_INTERSTITIAL_AD_UNIT_ID");

		DontDestroyOnLoad (gameObject);
	}
}
