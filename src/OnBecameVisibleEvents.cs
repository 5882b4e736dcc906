using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Turns renderer visibility changes into inspector events. Unity sends these messages only to
/// objects that have a Renderer.
/// </summary>
public class OnBecameVisibleEvents : MonoBehaviour {
	[SerializeField]public CustomEvent _OnBecameVisible;
	[SerializeField]public CustomEvent _OnBecameInvisible;

	//Case:
	//OnBecameVisible: when the renderer became visible by any camera
	//OnBecameInvisible: when the renderer is no longer visible by any camera

	void OnBecameVisible() {
		Debug.Log ("OnBecameVisible");

		_OnBecameVisible.Invoke ();
	}

	void OnBecameInvisible() {
		Debug.Log ("OnBecameInvisible");

		_OnBecameInvisible.Invoke ();
	}


	[System.Serializable]
	public class CustomEvent : UnityEvent{};
}
