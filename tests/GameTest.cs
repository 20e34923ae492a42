using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new launch of the example: the scenes as its builders make them, from scene 0, driven
/// with the example's typed commands; what the game logs is kept in Log.
/// </summary>
public abstract class GameTest : IDisposable
{
	static HouseAdsServer server;
	protected readonly StringWriter Log = new StringWriter();

	/// <summary>houseAd: the house-ad server answers; else nothing listens where http_proxy points.</summary>
	protected GameTest(bool houseAd = true)
	{
		if (server == null) { server = new HouseAdsServer(); server.Start(0); }
		Environment.SetEnvironmentVariable("http_proxy", houseAd ? "http://127.0.0.1:" + server.Port : "http://127.0.0.1:9");
		PlayerPrefs.DeleteAll();
		Launch();
	}

	/// <summary>Starts the game again from scene 0; PlayerPrefs stay, as on the device.</summary>
	protected void Launch()
	{
		Host.Reset();
		StoreBilling.NewLaunch();
		Social.Active = null;
		UnityEngine.Random.InitState(7);
		Host.Output = Log;
		Scenes.Register();
		Host.LoadScene(0);
	}

	public void Dispose() { Host.Output = Console.Out; }

	protected void Do(params string[] commands) { foreach (string c in commands) Commands.Execute(c); }

	/// <summary>From a new player's launch to the menu (scene 1) with the character panel open.</summary>
	protected void ToMenu() { Do("wait 4", "click PlayButton", "wait 4"); }

	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	protected static GameObject Named(string name)
	{
		return Host.Objects.FirstOrDefault(g => g.name == name || g.name == name + "(Clone)");
	}

	protected static string TextOf(string name) { return Named(name).GetComponent<Text>().text; }

	protected static bool IsOpen(string name) { return Named(name).GetComponent<Animator>().GetBool("IsOpen"); }

	protected static int Gold { get { return StoreInventory.GetItemBalance("currency_gold"); } }

	/// <summary>The BGM tracks playing and heard.</summary>
	protected static string[] Music
	{
		get { return Find<AudioManager>().GetComponents<AudioSource>().Where(s => s.isPlaying && s.volume > 0).Select(s => s.clip.name).ToArray(); }
	}
}
