// Stand-in for the Google Mobile Ads (AdMob) Unity plugin: ads that load at once and print what they do.
using System;
using UnityEngine;

namespace GoogleMobileAds { }

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public int Width;
		public int Height;
		public AdSize(int width, int height) { Width = width; Height = height; }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	/// <summary>A banner: loading does not show it; Show, Hide and Destroy set IsShowing.</summary>
	public class BannerView
	{
		public event Action AdLoaded, AdFailedToLoad, AdOpened, AdClosed;
		readonly string id;
		public bool IsShowing { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			id = adUnitId;
			Debug.Log("Admob banner " + id + " " + size.Width + "x" + size.Height + " at " + position);
		}

		public void LoadAd(AdRequest request) { Debug.Log("Admob banner " + id + " loaded"); AdLoaded?.Invoke(); }
		public void Show() { IsShowing = true; Debug.Log("Admob banner " + id + " shown"); }
		public void Hide() { IsShowing = false; Debug.Log("Admob banner " + id + " hidden"); }
		public void Destroy() { IsShowing = false; Debug.Log("Admob banner " + id + " destroyed"); }
	}

	/// <summary>An interstitial: LoadAd loads it; Show of a loaded one opens and closes it at once.</summary>
	public class InterstitialAd
	{
		public event Action AdLoaded, AdFailedToLoad, AdOpened, AdClosed;
		readonly string id;
		bool loaded;

		public InterstitialAd(string adUnitId) { id = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Debug.Log("Admob interstitial " + id + " loaded");
			AdLoaded?.Invoke();
		}

		public void Show()
		{
			if (!loaded) { Debug.Log("Admob interstitial " + id + " not loaded"); return; }
			loaded = false;
			Debug.Log("Admob interstitial " + id + " shown");
			AdOpened?.Invoke();
			Debug.Log("Admob interstitial " + id + " closed");
			AdClosed?.Invoke();
		}

		public void Destroy() { loaded = false; Debug.Log("Admob interstitial " + id + " destroyed"); }
	}
}
