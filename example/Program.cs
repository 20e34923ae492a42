// The host program: registers the scenes, loads scene 0, then runs the typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static void Main()
	{
		Scenes.Register();
		Host.LoadScene(0);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Commands.Execute(line);
	}
}

/// <summary>
/// wait S, click NAME, tap X Y, swipe DX, show: what a player does and sees.
/// </summary>
public static class Commands
{
	public static void Execute(string line)
	{
		string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return;
		switch (p[0])
		{
			case "wait": Host.Run(Number(p[1])); break;
			case "click": Click(p[1]); break;
			case "tap": Host.Tap(new Vector2(Number(p[1]), Number(p[2]))); break;
			case "swipe":
				var panel = UnityEngine.Object.FindObjectOfType<CharacterPanel>();
				if (panel != null) Host.Pointer(panel.gameObject, new Vector2(360, 640), new Vector2(360 + Number(p[1]), 640));
				else Console.WriteLine("no CharacterPanel");
				break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// The active button of that name (not in a closed panel), if interactable, or the toggle of that name
	/// flipped; then a frame.
	/// </summary>
	static void Click(string name)
	{
		foreach (GameObject go in Host.Objects.Where(g => g.activeInHierarchy && Bare(g.name) == name && Shown(g.transform)))
		{
			var button = go.GetComponent<Button>();
			if (button != null && button.enabled && button.interactable) { button.onClick.Invoke(); Host.Step(); return; }
			var toggle = go.GetComponent<Toggle>();
			if (toggle != null && toggle.enabled && toggle.interactable) { toggle.isOn = !toggle.isOn; Host.Step(); return; }
		}
		Console.WriteLine("no " + name);
	}

	/// <summary>The texts on screen (not those of a closed panel), the open panels, the fake ad, the red warning and the music heard.</summary>
	static void Show()
	{
		var live = Host.Objects.Where(g => g.activeInHierarchy).ToList();
		foreach (GameObject go in live)
		{
			var text = go.GetComponent<Text>();
			if (text != null && text.enabled && text.text != "" && Shown(go.transform))
				Console.WriteLine(go.name + ": " + text.text.Replace("\n", "\\n"));
		}
		var open = live.Where(g => g.GetComponent<Animator>() != null && g.GetComponent<Animator>().GetBool("IsOpen")).Select(g => Bare(g.name));
		var seen = live.Where(g => g.name == "fakeAD" || g.name == "RedWarning(Clone)").Select(g => g.name == "fakeAD"
			? "fakeAD " + g.GetComponent<RectTransform>().sizeDelta.x + "x" + g.GetComponent<RectTransform>().sizeDelta.y : "RedWarning");
		Console.WriteLine("open: " + string.Join(", ", open.Concat(seen)));
		var audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
		if (audio != null) Console.WriteLine("music: " + string.Join(", ", audio.GetComponents<AudioSource>().Where(s => s.isPlaying && s.volume > 0).Select(s => s.clip.name)));
	}

	static bool Shown(Transform t)
	{
		for (; t != null; t = t.parent)
			if (Make.Panels.Contains(Bare(t.name)) && !t.GetComponent<Animator>().GetBool("IsOpen")) return false;
		return true;
	}

	static string Bare(string name) { return name.EndsWith("(Clone)") ? name.Substring(0, name.Length - 7) : name; }
}
