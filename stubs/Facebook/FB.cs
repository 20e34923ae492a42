// Stand-in for the Facebook SDK for Unity (FB): initialises at once and prints the app activation.
using UnityEngine;

public static class FB
{
	public static void Init(System.Action onInitComplete)
	{
		Debug.Log("FB: initialised");
		onInitComplete?.Invoke();
	}

	public static void ActivateApp() { Debug.Log("FB: app activated"); }
}
