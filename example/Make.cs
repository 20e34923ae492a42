// Small builders for the scenes' objects: plain GameObjects, UI objects (RectTransform with an Image,
// Text or Button), colliders, placeholder sprites and the panels that open through Animator IsOpen.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Make
{
	/// <summary>Names of the objects that open through their Animator's IsOpen (what `show` counts as panels).</summary>
	public static readonly HashSet<string> Panels = new HashSet<string>();

	public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>A UI object, or with no parent a UI prefab root.</summary>
	public static GameObject UI(string name, Transform parent)
	{
		var go = parent == null ? Host.NewPrefab(name) : new GameObject(name);
		go.AddComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static GameObject Panel(string name, Transform parent = null)
	{
		var go = UI(name, parent);
		go.AddComponent<Animator>();
		Panels.Add(name);
		return go;
	}

	public static Image Image(string name, Transform parent)
	{
		var image = UI(name, parent).AddComponent<Image>();
		image.sprite = Sprite(name);
		return image;
	}

	public static Text Text(string name, Transform parent, string text = "", bool enabled = true)
	{
		var t = UI(name, parent).AddComponent<Text>();
		t.text = text;
		t.enabled = enabled;
		return t;
	}

	public static Button Button(string name, Transform parent, UnityAction call)
	{
		var button = Image(name, parent).gameObject.AddComponent<Button>();
		if (call != null) button.onClick.AddListener(call);
		return button;
	}

	public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
	{
		var box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>A blank placeholder sprite, as the missing art.</summary>
	public static Sprite Sprite(string name) { return new Sprite { name = name, texture = new Texture2D(1, 1) }; }

	public static Sprite[] Sprites(string name, int count)
	{
		var list = new Sprite[count];
		for (int i = 0; i < count; i++) list[i] = Sprite(name + i);
		return list;
	}
}
