// Stand-in for the TalkingData Game Analytics SDK: prints what it is given.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// These only log; the real SDK reports them to its analytics service.
/// </summary>
public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
	{
		Debug.Log("TalkingData: purchase " + item + " x" + itemNumber + " for " + priceInVirtualCurrency);
	}
}

public static class TDGAVirtualCurrency
{
	public static void OnReward(double virtualCurrencyAmount, string reason)
	{
		Debug.Log("TalkingData: reward " + virtualCurrencyAmount + " (" + reason + ")");
	}
}

public static class TalkingDataGA
{
	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
		Debug.Log("TalkingData: event " + actionId + " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}");
	}
}
