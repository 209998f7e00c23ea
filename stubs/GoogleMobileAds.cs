// Stand-in for the Google Mobile Ads plug-in: only the members that the game's scripts call. No ad
// is fetched or drawn; showing or hiding one writes a line.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice (string deviceId)
			{
				return this;
			}

			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}

	public enum AdPosition { Bottom }

	public class BannerView
	{
		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd (AdRequest request)
		{
		}

		public void Show ()
		{
			Debug.Log ("banner ad shown");
		}

		public void Hide ()
		{
			Debug.Log ("banner ad hidden");
		}
	}

	/// <summary>Loaded by LoadAd, and no longer once shown.</summary>
	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd (string adUnitId)
		{
		}

		public void LoadAd (AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Show ()
		{
			loaded = false;
			Debug.Log ("interstitial ad shown");
		}
	}
}
