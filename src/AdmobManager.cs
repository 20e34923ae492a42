/*
 * Copies the inspector-set AdMob unit IDs for iOS and Android, and the banner size and position,
 * into static fields during Awake, so code without a reference to this component can read them.
 * The statics hold their defaults until this Awake runs. ADManager.Start reads admobPrefab from
 * this component when it is present.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour
{
	[SerializeField]
	public string IOSBannerID;

	[SerializeField]
	public string IOSInterstitialID;

	[SerializeField]
	public string AndroidBannerID;

	[SerializeField]
	public string AndroidInterstitialID;

    [SerializeField]
    public int bannerWidth;

    [SerializeField]
    public int bannerHeight;

    [SerializeField]
    public AdPosition bannerPosition;

	public GameObject admobPrefab;

	public static string iOSBannerID;

	public static string iOSInterstitialID;

	public static string androidBannerID;

	public static string androidInterstitialID;

    public static int bannerW;

    public static int bannerH;

    public static AdPosition bannerPos;

    private string EditorTestID = "unused";
    // Use this for initialization
    void Awake()
    {
		iOSBannerID = IOSBannerID;
		iOSInterstitialID = IOSInterstitialID;

		androidBannerID = AndroidBannerID;
		androidInterstitialID = AndroidInterstitialID;

        bannerW = bannerWidth;

        bannerH = bannerHeight;

        bannerPos = bannerPosition;
    }
}
