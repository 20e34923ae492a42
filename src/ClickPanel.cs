using UnityEngine;

using UnityEngine.EventSystems;

public class ClickPanel : MonoBehaviour, IPointerDownHandler, IPointerClickHandler {
	private float LastClick;
	private int ClickCount;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		LastClick += Time.deltaTime;
	}


	public void OnPointerDown (PointerEventData data)
	{
		// Fires when the press starts, not when it is released.
		GameControl.instance.OnBallReflex ();

	}


	public void OnPointerClick(PointerEventData data)
	{
	}

}
