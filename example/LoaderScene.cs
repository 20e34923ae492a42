// Scene 0, the Loader: camera, canvas, the Loader with its four panel prefabs (title with the play
// button, loading, logo, and the ad prefab with the ad managers), and the cube whose first sight
// starts everything.
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Make;

public static partial class Scenes
{
	/// <summary>
	/// LoaderPrefabs builds these four and LoaderScene hands them to the Loader.
	/// </summary>
	static GameObject titlePanel, loaderLoadingPanel, logoPanel, adPrefab;

	static void LoaderPrefabs()
	{
		// With a null parent, UI makes a prefab root. These panels are built with UI rather than
		// Panel, so they are not in Make.Panels and show and click never hide their children.
		titlePanel = UI("TitlePanel", null);
		titlePanel.AddComponent<LoaderMainPanel>();
		// The button is built with no call because its handler, PlayButtonControl.OnClick, only
		// exists once the component has been added below.
		Button play = Button("PlayButton", titlePanel.transform, null);
		var control = play.gameObject.AddComponent<PlayButtonControl>();
		control.animator = play.gameObject.AddComponent<Animator>();
		play.onClick.AddListener(control.OnClick);
		var flash = play.gameObject.AddComponent<ButtonFlashEffect>();
		flash.a = Image("PlayFlash", play.transform);
		flash.rTrans = flash.a.rectTransform;
		flash.max = 1.3f;
		flash.time = 1f;

		loaderLoadingPanel = UI("LoaderLoadingPanel", null);
		var loading = loaderLoadingPanel.AddComponent<LoaderLoadingPanel>();
		loading.percentText = Text("PercentText", loaderLoadingPanel.transform);
		loading.AngelSprite = Image("Angel", loaderLoadingPanel.transform);

		logoPanel = UI("LogoPanel", null);
		Image("Logo", logoPanel.transform);
		Text("LogoText", logoPanel.transform, "LOGO");

		adPrefab = Host.NewPrefab("AD");
		var ad = adPrefab.AddComponent<ADManager>();
		var admob = adPrefab.AddComponent<AdmobManager>();
		admob.IOSBannerID = "ios-banner";
		admob.IOSInterstitialID = "ios-interstitial";
		admob.AndroidBannerID = "android-banner";
		admob.AndroidInterstitialID = "android-interstitial";
		admob.bannerWidth = 320;
		admob.bannerHeight = 50;
		admob.bannerPosition = AdPosition.Bottom;
		admob.admobPrefab = Host.NewPrefab("Admob");
		admob.admobPrefab.AddComponent<Admob>();
		var cb = adPrefab.AddComponent<ChartboostManager>();
		cb.IOSAppID = "ios-app";
		cb.IOSAppSignature = "ios-signature";
		cb.AndroidAppID = "android-app";
		cb.AndroidAppSignature = "android-signature";
		cb.cbPrefab = Host.NewPrefab("Chartboost");
		// The fake ad and both ad buttons are tagged "AD". The show command lists the fake ad
		// under the name fakeAD, together with its RectTransform size.
		ad.fakeADPrefab = UI("fakeAD", null);
		ad.fakeADPrefab.tag = "AD";
		ad.fakeADPrefab.AddComponent<Image>();
		ad.closeBtnPrefab = AdButton("closeButton", true);
		ad.openWebBtnPrefab = AdButton("openWebButton", false);
	}

	/// <summary>
	/// Builds an ad button prefab whose click runs closeAD when close is true and OpenWeb
	/// otherwise. Casting one branch gives the conditional expression a delegate type that
	/// AddListener accepts.
	/// </summary>
	static GameObject AdButton(string name, bool close)
	{
		GameObject go = Button(name, null, null).gameObject;
		go.tag = "AD";
		var handler = go.AddComponent<UIHandler>();
		go.GetComponent<Button>().onClick.AddListener(close ? handler.closeAD : (UnityAction)handler.OpenWeb);
		return go;
	}

	static void LoaderScene()
	{
		// Clears the tap target that GameScene sets.
		Host.TapTarget = null;
		MainCamera(5, 0);
		Transform canvas = Canvas();
		var loader = UI("Loader", canvas).AddComponent<Loader>();
		loader.mainPanelPrefab = titlePanel;
		loader.loaderLoadingPanelPrefab = loaderLoadingPanel;
		loader.logoPanelPrefab = logoPanel;
		loader.adPrefab = adPrefab;
		GameObject cube = Go("CheckCube");
		cube.AddComponent<SpriteRenderer>();
		cube.AddComponent<CheckCube>();
	}
}
