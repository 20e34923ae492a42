// Stand-in for the Chartboost Unity SDK: ads cached at once; a cached ad shows, completes and closes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		public CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		public static event Action didCacheInterstitial, didDisplayInterstitial, didClickInterstitial, didCloseInterstitial, didFailToLoadInterstitial;
		public static event Action didCacheRewardedVideo, didDisplayRewardedVideo, didClickRewardedVideo, didCloseRewardedVideo, didFailToLoadRewardedVideo, didCompleteRewardedVideo;

		static readonly HashSet<string> interstitials = new HashSet<string>(), videos = new HashSet<string>();

		public static bool hasInterstitial(CBLocation location) { return interstitials.Contains(location.ToString()); }
		public static bool hasRewardedVideo(CBLocation location) { return videos.Contains(location.ToString()); }

		/// <summary>
		/// Caches at once, raising didCacheInterstitial before returning; the real SDK fetches the
		/// ad over the network and reports later.
		/// </summary>
		public static void cacheInterstitial(CBLocation location)
		{
			interstitials.Add(location.ToString());
			Debug.Log("Chartboost interstitial cached at " + location);
			didCacheInterstitial?.Invoke();
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			videos.Add(location.ToString());
			Debug.Log("Chartboost rewarded video cached at " + location);
			didCacheRewardedVideo?.Invoke();
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!interstitials.Remove(location.ToString()))
			{
				Debug.Log("Chartboost interstitial not cached at " + location);
				didFailToLoadInterstitial?.Invoke();
				return;
			}
			Debug.Log("Chartboost interstitial shown at " + location);
			didDisplayInterstitial?.Invoke();
			didCloseInterstitial?.Invoke();
		}

		/// <summary>
		/// A cached video completes and closes at once, without being watched.
		/// </summary>
		public static void showRewardedVideo(CBLocation location)
		{
			if (!videos.Remove(location.ToString()))
			{
				Debug.Log("Chartboost rewarded video not cached at " + location);
				didFailToLoadRewardedVideo?.Invoke();
				return;
			}
			Debug.Log("Chartboost rewarded video shown at " + location);
			didDisplayRewardedVideo?.Invoke();
			didCompleteRewardedVideo?.Invoke();
			didCloseRewardedVideo?.Invoke();
		}
	}
}
