// Unity's part of the game: the three scenes (0 Loader, 1 Menu, 2 Game) and their prefabs, built in
// code as the editor would have saved them, and the prefabs that the scripts load from Resources.
using System.Reflection;
using UnityEngine;
using static Make;

public static partial class Scenes
{
	/// <summary>Builds the prefabs, registers the Resources prefabs and the three scene builders.</summary>
	public static void Register()
	{
		Host.Build(() => { LoaderPrefabs(); MenuPrefabs(); GamePrefabs(); ResourcePrefabs(); });
		Host.RegisterScene(0, LoaderScene);
		Host.RegisterScene(1, MenuScene);
		Host.RegisterScene(2, GameScene);
	}

	/// <summary>The fevers and the item bomb: their animation ends with the message that applies them.</summary>
	static void ResourcePrefabs()
	{
		Host.RegisterResource("prefabe/Fever/CatFever", Fever("CatFever", "EndFeverTime"));
		Host.RegisterResource("prefabe/Fever/HookFever", Fever("HookFever", "EndFeverTime"));
		GameObject cannon = Fever("CannonFever", "EndFeverTime");
		Go("CannonFever2", cannon.transform).AddComponent<SpriteRenderer>();
		Host.RegisterResource("prefabe/Fever/CannonFever", cannon);
		Host.RegisterResource("prefabe/Fever/ItemBomb", Fever("ItemBomb", "EndItemBomb"));
		GameObject warning = Host.NewPrefab("RedWarning");
		warning.AddComponent<SpriteRenderer>().sprite = Sprite("red_warning");
		Host.RegisterResource("prefabe/Game/RedWarning", warning);
	}

	static GameObject Fever(string name, string end)
	{
		GameObject go = Host.NewPrefab(name);
		go.AddComponent<AnimationManager>();
		go.AddComponent<Animator>().AddEvent("IsFever", end, 1f);
		return go;
	}

	/// <summary>"Main Camera", orthographic, with the AudioSource that the SFX play on.</summary>
	static void MainCamera(float size, float y)
	{
		GameObject go = Go("Main Camera", null, 0, y);
		go.tag = "MainCamera";
		go.AddComponent<Camera>().orthographicSize = size;
		go.AddComponent<AudioSource>();
		go.AddComponent<CameraManager>();
	}

	static Transform Canvas()
	{
		GameObject go = Go("Canvas");
		go.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		return go.transform;
	}

	// What the inspector wires as a persistent call with no argument. The delegate is bound to the
	// target object, so Instantiate points it at the copy's.
	static void ItemChanged(ItemToggleData data, bool isOn) { data.onChange(); }
	static void Hide(GameObject go) { go.SetActive(false); }

	static T Bind<T>(Object target, string method) where T : System.Delegate
	{
		return (T)System.Delegate.CreateDelegate(typeof(T), target, typeof(Scenes).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static));
	}
}
