using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Makes the banner and the interstitial once, with the ids, size and position that AdmobManager
/// copied into its statics.
/// </summary>
public class Admob : MonoBehaviour {

	private static BannerView banner;
	private static InterstitialAd interstitial;

	/// <summary>
	/// The banner, made on the first call.
	/// </summary>
	public static BannerView GetBanner () {
		if (banner == null) {
			string id = Application.platform == RuntimePlatform.IPhonePlayer ? AdmobManager.iOSBannerID : AdmobManager.androidBannerID;
			banner = new BannerView (id, new AdSize (AdmobManager.bannerW, AdmobManager.bannerH), AdmobManager.bannerPos);
		}
		return banner;
	}

	/// <summary>
	/// The interstitial, made on the first call.
	/// </summary>
	public static InterstitialAd GetInterstitial () {
		if (interstitial == null) {
			string id = Application.platform == RuntimePlatform.IPhonePlayer ? AdmobManager.iOSInterstitialID : AdmobManager.androidInterstitialID;
			interstitial = new InterstitialAd (id);
		}
		return interstitial;
	}

	/// <summary>
	/// A plain ad request.
	/// </summary>
	public static AdRequest createAdRequest () {
		return new AdRequest.Builder ().Build ();
	}
}
