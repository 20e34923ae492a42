// Stand-in for Unity 5's UI, events and event-system interfaces (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): the state of Text, Image, Button and Toggle, drawn by nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal List<Delegate> calls = new List<Delegate>();
		/// <summary>
		/// This clears every listener. Unity's RemoveAllListeners leaves the persistent listeners
		/// set in the editor.
		/// </summary>
		public void RemoveAllListeners() { calls.Clear(); }
		/// <summary>A copy for an instantiated object; map points each listener at the copy's objects.</summary>
		internal UnityEventBase Copy(Func<Delegate, Delegate> map)
		{
			var copy = (UnityEventBase)MemberwiseClone();
			// Every listener is carried over to the copy, including those added by AddListener.
			// Unity's Instantiate copies only persistent, serialized listeners.
			copy.calls = calls.Select(map).ToList();
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction call in calls.ToList()) call(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToList()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position { get; set; }
	}
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		Sprite _overrideSprite;
		public Sprite overrideSprite { get { return _overrideSprite ?? sprite; } set { _overrideSprite = value; } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get { return (targetGraphic ?? GetComponent<Graphic>()) as Image; } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : Events.UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool _isOn;
		/// <summary>Only a change fires onValueChanged.</summary>
		public bool isOn
		{
			get { return _isOn; }
			set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); }
		}
	}
}
