/*
 * Wraps AdMob (through an Admob helper) and Chartboost behind static methods chosen by string
 * keys: an agency ("admob" or "cb"), an ad type and an event name. Start creates each SDK's prefab
 * when that SDK's manager component is on the same GameObject. One second later AddLocalCallback
 * subscribes private handlers that set the static loaded flags read by isADLoaded. Callers preload
 * and then show, and use addCallback and DestroyCallback to attach and detach their own handlers.
 * A separate path downloads an image with loadImgFromUrl and passes it to showFakeAD, which builds
 * an in-house ad with close and open-web buttons on the scene Canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;
using System.Collections;
using ChartboostSDK;

/*	<ADManager>
 *	Handle multiple AD solutions
 */

public class ADManager : MonoBehaviour
{
    /// <summary>
    /// Load state for each agency and type. Only the private do... handlers below write these
    /// flags: a loaded event sets a flag to true and a fail-to-load event sets it to false. A flag
    /// keeps its last value until the next such event, and stays false until AddLocalCallback has
    /// run.
    /// </summary>
    private static bool admobBannerLoaded = false;
    private static bool admobInterstitialLoaded = false;
    private static bool cbInterstitialLoaded = false;
    private static bool cbRewardedVideoLoaded = false;

    /// <summary>
    /// Prefabs used by showFakeAD: the ad image panel, its close button and the button laid over
    /// the image.
    /// </summary>
    public GameObject fakeADPrefab;
    public GameObject closeBtnPrefab;
    public GameObject openWebBtnPrefab;
    /// <summary>
    /// Source of the image fetched by loadImgFromUrl.
    /// </summary>
    private static string imgUrl = "http://www.house-ads.example/ftpit/fake_ad_1.0.5.jpg";


    /*	<isADLoaded>
     *	Check specified ADType is loaded
     *	@param string adAgency: 指定的廠商
     *	@param string adType: 欲檢查的廣告類別，有 banner, interstitial, rewardedvideo
     *	@return bool: is specified ad loaded
     */
    public static bool isADLoaded(string adAgency, string adType) {
        // Only four pairs have a flag: admob/banner, admob/interstitial, cb/interstitial and
        // cb/rewardedvideo. Any other agency or type logs a message and returns false, so false
        // means either not loaded or not tracked.
        if (adAgency == "admob")
        {
            if (adType == "banner")
            {
                return admobBannerLoaded;
            }
            else if (adType == "interstitial")
            {
                return admobInterstitialLoaded;
            }
            else
            {
                Debug.Log("the agency not support this type AD!");
                return false;
            }
        }
        else if (adAgency == "cb")
        {
            if (adType == "interstitial")
            {
                return cbInterstitialLoaded;
            }
            else if (adType == "rewardedvideo")
            {
                return cbRewardedVideoLoaded;
            }
            else
            {
                Debug.Log("the agency not support this type AD!");
                return false;
            }
        }
        else {
            Debug.Log("took wrong AD Agency!");
        }
        
        return false;
    }


	void Awake()
    {
        // Keeps this object, and the Admob child made in Start, alive across scene loads, so the
        // handlers registered on this component stay valid.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // The AdmobManager and ChartboostManager components are optional; each SDK prefab is
        // created only when its manager is on this same GameObject. The Admob copy is renamed and
        // parented here, so it is kept with this object; the Chartboost copy is left at the scene
        // root.
        AdmobManager admob = gameObject.GetComponent<AdmobManager>();
        if(admob != null) {
            GameObject admobPB = Instantiate(admob.admobPrefab);
            admobPB.name = "Admob";
            admobPB.transform.parent = gameObject.transform;
        }

        ChartboostManager cb = gameObject.GetComponent<ChartboostManager>();
        if(cb != null) {
            Instantiate(cb.cbPrefab);
        }

        // Subscription is deferred one second through Invoke, which takes the method by name, so
        // renaming AddLocalCallback breaks it without a compile error. Load events raised before
        // then are not recorded in the flags.
        Invoke("AddLocalCallback", 1);
    }

    /// <summary>
    /// Registers the flag handlers for the four tracked agency/type pairs; they are instance
    /// methods, so the SDK events hold references to this component.
    /// </summary>
    void AddLocalCallback() {
        addCallback("admob", "banner", "loaded", doAdmobBannerLoaded);
        addCallback("admob", "banner", "failtoload", doAdmobBannerFailToLoad);
        addCallback("admob", "interstitial", "loaded", doAdmobInterstitialLoaded);
        addCallback("admob", "interstitial", "failtoload", doAdmobInterstitialFailToLoad);

        addCallback("cb", "interstitial", "loaded", doCBInterstitialLoaded);
        addCallback("cb", "interstitial", "failtoload", doCBInterstitialFailToLoad);
        addCallback("cb", "rewardedvideo", "loaded", doCBRewardedVideoLoaded);
        addCallback("cb", "rewardedvideo", "failtoload", doCBRewardedVideoFailToLoad);

    }


    #region Method
    /******Admob的方法******/
    /*	<preloadBanner>
	 *	preload AD. NOT displayed until you call showBanner()
	 */
	public static void preloadBanner ()
	{
        // The banner only loads here; showBanner must be called to make it visible, and the
        // doAdmobBanner handlers update admobBannerLoaded when the load finishes or fails.
        Admob.GetBanner().LoadAd(Admob.createAdRequest());
	}

	/*	<showBanner>
	 *	show banner AD
	 */
	public static void showBanner ()
	{
        // Show, Hide and Destroy act on whatever Admob.GetBanner returns and don't check
        // admobBannerLoaded, so callers can check isADLoaded("admob", "banner") first.
        Admob.GetBanner().Show();
	}

	/*	<hideBanner>
	 *	hide banner AD
	 */
	public static void hideBanner ()
	{
        Admob.GetBanner().Hide();
	}

	/*	<destroyBanner>
	 *	<Admob only> destroy banner AD
	 */
	public static void destroyBanner ()
	{
        Admob.GetBanner().Destroy();
	}

    /******共用方法******/
    /*	<preloadInterstitial>
	 *	preload AD. NOT displayed until you call showInterstitial()
	 *	@param string adAgency: 指定的廠商
	 */
    public static void preloadInterstitial(string adAgency)
    {
        // "admob" requests a new AdMob interstitial and "cb" caches a Chartboost one at the
        // default location; any other string only logs.
        if (adAgency == "admob")
        {
            Admob.GetInterstitial().LoadAd(Admob.createAdRequest());
        }
        else if (adAgency == "cb")
        {
            Chartboost.cacheInterstitial(CBLocation.Default);
        }
        else
        {
            Debug.Log("took wrong AD agency!");
        }
    }

    /*	<showInterstitial>
	 *	show interstitial AD
	 *	@param string adAgency: 指定的廠商
	 */
    public static void showInterstitial(string adAgency)
    {
        // Showing does not consult the loaded flags; for "cb" it uses the same default location
        // that preloadInterstitial caches.
        if (adAgency == "admob")
        {
            Admob.GetInterstitial().Show();
        }
        else if (adAgency == "cb")
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else
        {
            Debug.Log("took wrong AD agency!");
        }
    }

    /*	<destroyInterstitial>
 	 *	<Admob only> destroy interstitial AD
     *	@param string adAgency: 指定的廠商
     */
    public static void destroyInterstitial(string adAgency)
    {
        // Only AdMob interstitials have a destroy call here; passing "cb" logs the wrong-agency
        // message and does nothing.
        if (adAgency == "admob")
        {
            Admob.GetInterstitial().Destroy();
        }
        else
        {
            Debug.Log("took wrong AD agency!");
        }
    }

    /******Chartboost專用******/
    /*	<preloadRewardedVideo>
	 *	cache rewarded video
	 */
    public static void preloadRewardedVideo()
    {
        // Rewarded videos exist only for Chartboost, always at CBLocation.Default; the
        // doCBRewardedVideo handlers record the cache result in cbRewardedVideoLoaded.
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    /*	<showRewardedVideo>
	 *	show rewarded video AD
	 */
    public static void showRewardedVideo()
    {
        Chartboost.showRewardedVideo(CBLocation.Default);
    }

    #endregion

    #region Setter
    /*	<addCallback>
	 *	add callback function for banner/interstitial/rewardedvideo
	 *	@param string adType: 廣告類型，有 banner, interstitial, rewardedvideo
	 *	@param string adState: 欲綁定的廣告事件，有 loaded, closed, clicked, show, failtoload，後者為程式載入廣告失敗but廣告來源都正常的時候使用
	 *	@param System.Action=evt: e.g. adLoaded() { print("EVENT!!!") };
	 */
    public static void addCallback(string adAgency, string adType, string adState, Action evt)
    {
        // Attaches evt to the SDK event picked by agency, type and state; unknown combinations log
        // and attach nothing. Adding the same handler twice attaches it twice, so it runs twice
        // per event. Example: addCallback("cb", "rewardedvideo", "watched", onReward) hooks
        // didCompleteRewardedVideo, the only state that exists just for rewarded videos.
        if (adAgency == "admob")
        {
            if (adType == "banner")
            {
                if (adState == "loaded")
                {
                    Admob.GetBanner().AdLoaded += evt;
                }
                else if (adState == "closed")
                {
                    Admob.GetBanner().AdClosed += evt;
                }
                else if (adState == "clicked")
                {
                    // For AdMob, "clicked" and "show" both map to AdOpened, so a handler added
                    // under either name runs on the same event.
                    Admob.GetBanner().AdOpened += evt;
                }
				else if (adState == "show")
				{
					Admob.GetBanner().AdOpened += evt;
				}
                else if (adState == "failtoload")
                {
                    Admob.GetBanner().AdFailedToLoad += evt;
                }
                else
                {
                    Debug.Log("took wrong AD statement!");
                }
            }
            else if (adType == "interstitial")
            {
                if (adState == "loaded")
                {
                    Admob.GetInterstitial().AdLoaded += evt;
                }
                else if (adState == "closed")
                {
                    Admob.GetInterstitial().AdClosed += evt;
                }
                else if (adState == "clicked")
                {
                    Admob.GetInterstitial().AdOpened += evt;
                }
				else if (adState == "show")
				{
					Admob.GetInterstitial().AdOpened += evt;
				}
                else if (adState == "failtoload")
                {
                    Admob.GetInterstitial().AdFailedToLoad += evt;
                }
                else
                {
                    Debug.Log("took wrong AD statement!");
                }
            }
            else
            {
                Debug.Log("took wrong Ad type!");
            }
        }
        else if (adAgency == "cb")
        {
            if (adType == "interstitial")
            {
                if (adState == "loaded")
                {
                    // Chartboost events are static members of the Chartboost class, so these
                    // subscriptions are shared across the whole app rather than tied to one ad
                    // object.
                    Chartboost.didCacheInterstitial += evt;
                }
                else if (adState == "closed")
                {
                    Chartboost.didCloseInterstitial += evt;
                }
                else if (adState == "clicked")
                {
                    Chartboost.didClickInterstitial += evt;
                }
                else if (adState == "show")
                {
                    Chartboost.didDisplayInterstitial += evt;
                }
                else if (adState == "failtoload")
                {
                    Chartboost.didFailToLoadInterstitial += evt;
                }
                else
                {
                    Debug.Log("took wrong AD statement!");
                }
            }
            else if (adType == "rewardedvideo")
            {
                if (adState == "loaded")
                {
                    Chartboost.didCacheRewardedVideo += evt;
                }
                else if (adState == "closed")
                {
                    Chartboost.didCloseRewardedVideo += evt;
                }
                else if (adState == "clicked")
                {
                    Chartboost.didClickRewardedVideo += evt;
                }
                else if (adState == "show")
                {
                    Chartboost.didDisplayRewardedVideo += evt;
                }
                else if (adState == "failtoload")
                {
                    Chartboost.didFailToLoadRewardedVideo += evt;
                }
                else if (adState == "watched")
                {
                    Chartboost.didCompleteRewardedVideo += evt;
                }
                else
                {
                    Debug.Log("took wrong AD statement!");
                }
            }
            else
            {
                Debug.Log("took wrong AD type!");
            }
        }
        else
        {
            Debug.Log("took wrong AD agency!");
        }
    }
    #endregion

    #region Destroyer
    /*	<DestroyCallback>
	 *	destroy callback for banner/interstitial/rewardedvideo
	 *	@param string adType: 廣告類型，有 banner, interstitial, rewardedvideo
	 *	@param string adState: 欲綁定的廣告事件，有 loaded, closed, clicked, show, failtoload，後者為程式載入廣告失敗but廣告來源都正常的時候使用
	 *	@param System.Action=evt: 觸發的事件
	 */
    public static void DestroyCallback(string adAgency, string adType, string adState, Action evt)
    {
        // Mirrors addCallback with -=. To detach, pass the same agency, type and state and a
        // delegate equal to the one added (the same method on the same target). Since "clicked"
        // and "show" share AdOpened for AdMob, removing under either name detaches a copy added
        // under either.
        if (adAgency == "admob")
        {
            if (adType == "banner")
            {
                if (adState == "loaded")
                {
                    Admob.GetBanner().AdLoaded -= evt;
                }
                else if (adState == "closed")
                {
                    Admob.GetBanner().AdClosed -= evt;
                }
                else if (adState == "clicked")
                {
                    Admob.GetBanner().AdOpened -= evt;
                }
                else if (adState == "show")
                {
                    Admob.GetBanner().AdOpened -= evt;
                }
                else if (adState == "failtoload")
                {
                    Admob.GetBanner().AdFailedToLoad -= evt;
                }
                else
                {
                    Debug.Log("took wrong AD statement!");
                }
            }
            else if (adType == "interstitial")
            {
                if (adState == "loaded")
                {
                    Admob.GetInterstitial().AdLoaded -= evt;
                }
                else if (adState == "closed")
                {
                    Admob.GetInterstitial().AdClosed -= evt;
                }
                else if (adState == "clicked")
                {
                    Admob.GetInterstitial().AdOpened -= evt;
                }
                else if (adState == "show")
                {
                    Admob.GetInterstitial().AdOpened -= evt;
                }
                else if (adState == "failtoload")
                {
                    Admob.GetInterstitial().AdFailedToLoad -= evt;
                }
                else
                {
                    Debug.Log("took wrong AD statement!");
                }
            }
            else
            {
                Debug.Log("took wrong Ad type!");
            }
        }
        else if (adAgency == "cb")
        {
            if (adType == "interstitial")
            {
                if (adState == "loaded")
                {
                    Chartboost.didCacheInterstitial -= evt;
                }
                else if (adState == "closed")
                {
                    Chartboost.didCloseInterstitial -= evt;
                }
                else if (adState == "clicked")
                {
                    Chartboost.didClickInterstitial -= evt;
                }
                else if (adState == "show")
                {
                    Chartboost.didDisplayInterstitial -= evt;
                }
                else if (adState == "failtoload")
                {
                    Chartboost.didFailToLoadInterstitial -= evt;
                }
                else
                {
                    Debug.Log("took wrong AD statement!");
                }
            }
            else if (adType == "rewardedvideo")
            {
                if (adState == "loaded")
                {
                    Chartboost.didCacheRewardedVideo -= evt;
                }
                else if (adState == "closed")
                {
                    Chartboost.didCloseRewardedVideo -= evt;
                }
                else if (adState == "clicked")
                {
                    Chartboost.didClickRewardedVideo -= evt;
                }
                else if (adState == "show")
                {
                    Chartboost.didDisplayRewardedVideo -= evt;
                }
                else if (adState == "failtoload")
                {
                    Chartboost.didFailToLoadRewardedVideo -= evt;
                }
                else if (adState == "watched")
                {
                    Chartboost.didCompleteRewardedVideo -= evt;
                }
                else
                {
                    Debug.Log("took wrong AD statement!");
                }
            }
            else
            {
                Debug.Log("took wrong AD type!");
            }
        }
        else
        {
            Debug.Log("took wrong AD agency!");
        }
    }
    #endregion

    #region function
    /// <summary>
    /// Picks the first available ad in a fixed order: a cached Chartboost rewarded video, then a
    /// cached Chartboost interstitial, otherwise AdMob. The Chartboost checks ask the SDK directly
    /// rather than reading the static flags.
    /// </summary>
    public static void showRewardedVideoOrInte()
    {
        if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            showRewardedVideo();
        }
        else if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            showInterstitial("cb");
        }
        else
        {
            // The AdMob branch requests an interstitial and calls Show right afterwards, without
            // waiting for the loaded event or checking admobInterstitialLoaded.
            preloadInterstitial("admob");
            showInterstitial("admob");
        }
    }

    /// <summary>
    /// A coroutine that must be run with StartCoroutine; it reports through ADImage instead of a
    /// return value. It yields one frame at a time until the download finishes, then passes the
    /// texture, or null when the request reports an error, so the callback must handle null.
    /// </summary>
    public static IEnumerator loadImgFromUrl(Action<Texture2D> ADImage)
    {
        WWW conn = new WWW(imgUrl);
        while (!conn.isDone)
        { yield return null; }

        // The request is disposed on both paths; on success conn.texture is read before Dispose.
        if (!conn.isDone || !string.IsNullOrEmpty(conn.error))
        {
            Debug.LogError("Load Failed: " + conn.error);
            conn.Dispose();
            ADImage(null);
            yield break;
        }

        ADImage(conn.texture);
        conn.Dispose();
    }

    /// <summary>
    /// Shows the in-house ad under the GameObject named "Canvas", which must exist. If more than
    /// one object tagged "AD" is found, those objects are reused: inactive ones are reactivated and
    /// their Button components re-enabled. Otherwise a new image panel, close button and open-web
    /// button are created, and ADImage must then be non-null because its width and height size
    /// everything.
    /// </summary>
    public void showFakeAD(Texture2D ADImage)
    {   
        float Ratio;
        GameObject[] obj = GameObject.FindGameObjectsWithTag("AD");
        Transform canvas = GameObject.Find("Canvas").transform;

        if (obj.Length > 1)  //若已有畫面則重製open和close按鈕的功能
        {
            for (int i = 0; i < obj.Length; i++)
            {
                if (obj[i].activeSelf == false) obj[i].SetActive(true);
                if (obj[i].GetComponent<Button>() != null) obj[i].GetComponent<Button>().enabled = true;
            }
        }
        else   //建立廣告畫面
        {
            //Fake Banner
            GameObject fakeAD = Instantiate(fakeADPrefab) as GameObject;
            fakeAD.name = "fakeAD";
            // The sprite covers the whole texture with a centred pivot and is set as
            // overrideSprite, so it is drawn in place of the prefab's own sprite.
            fakeAD.GetComponent<Image>().overrideSprite = Sprite.Create(ADImage, new Rect(0, 0, ADImage.width, ADImage.height), new Vector2(0.5f, 0.5f));

            // Ratio scales the ad down to at most 80% of screen height and never scales it up.
            // Example: on a 1000-pixel-high screen a 600x1200 image gives Ratio = 800 / 1200 ≈
            // 0.667, so the panel is 400x800; a 600x700 image keeps Ratio 1.
            if (ADImage.height > Screen.height*0.8f) 
            { Ratio = ((Screen.height*0.8f) / ADImage.height);}
            else { Ratio = 1; }
            fakeAD.GetComponent<RectTransform>().sizeDelta = new Vector2(ADImage.width * Ratio, ADImage.height * Ratio);
            // SetParent with worldPositionStays false keeps the anchored position and size set
            // above relative to the Canvas instead of recomputing them from world space.
            fakeAD.transform.SetParent(canvas, false);

            //關閉按鈕
            GameObject closeBtn = Instantiate(closeBtnPrefab) as GameObject;
            closeBtn.name = "closeButton";
            // Button offsets and sizes are fractions of the scaled image, measured from each
            // prefab's anchor. With the 600x1200 image and Ratio 0.667 above, the close button
            // sits at (-180, 376) and is 40x80.
            closeBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(ADImage.width * 0.45f) * Ratio, ADImage.height * 0.47f * Ratio);
            closeBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(ADImage.width * 0.1f * Ratio, ADImage.height * 0.1f * Ratio);
            closeBtn.transform.SetParent(canvas, false);


            //連結廣告
            GameObject openWebBtn = Instantiate(openWebBtnPrefab) as GameObject;
            openWebBtn.name = "openWebButton";
            // The open-web button spans the full scaled width and 93% of the height, shifted down
            // by 3% of the height; for the same image it is 400x744 at (0, -24).
            openWebBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -(ADImage.height * 0.03f) * Ratio);
            openWebBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(ADImage.width  * Ratio, ADImage.height * 0.93f * Ratio);
            openWebBtn.transform.SetParent(canvas, false);
        }
    }
    #endregion

    #region callbackFUnction
    /// <summary>
    /// Flag handlers registered by AddLocalCallback: each loaded handler sets its flag to true and
    /// each fail-to-load handler sets it to false, and isADLoaded returns these flags.
    /// </summary>
    void doAdmobBannerLoaded() {
        admobBannerLoaded = true;
    }

    void doAdmobBannerFailToLoad() {
        admobBannerLoaded = false;
    }

    void doAdmobInterstitialLoaded() {
        admobInterstitialLoaded = true;
    }

    void doAdmobInterstitialFailToLoad() {
        admobInterstitialLoaded = false;
    }

    void doCBInterstitialLoaded() {
        cbInterstitialLoaded = true;
    }

    void doCBInterstitialFailToLoad() {
        cbInterstitialLoaded = false;
    }

    void doCBRewardedVideoLoaded() {
        cbRewardedVideoLoaded = true;
    }

    void doCBRewardedVideoFailToLoad() {
        cbRewardedVideoLoaded = false;
    }
    #endregion
}
