/*
 * Pans a camera by touch drag while the cross-platform button WorldCamMove is held, then clamps
 * its position to a box that shrinks as orthographicSize grows. The finger that began touching
 * when the button was pressed is tracked by fingerId until the button is released.
 */
using UnityEngine;

public class WorldCameraMove : MonoBehaviour
{
	public float sensitivityX = 1f;
	public float sensitivityY = 1f;

	// Store the current mouse move delta devide by Time.deltaTime
	public float MouseX { get; private set; }
	public float MouseY { get; private set; }

	public bool uselimit;
	public float maxLimit_X;
	public float minLimit_X;
	public Transform _cacheTransform;
	public Camera cam;

	bool canGetXY;
	int mouseTouchId;
	// Update is called once per frame
	void Update()
	{
		if (Input.touchCount > 0)
		{
			if (!canGetXY && UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("WorldCamMove"))
			{
				canGetXY = true;

				for (int i = 0; i < Input.touchCount; i++)
				{
					Touch touch = Input.GetTouch(i);
					if (touch.phase == TouchPhase.Began)
					{
						mouseTouchId = Input.GetTouch(i).fingerId;
						break;
					}
				}
			}
		}
		if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp("WorldCamMove"))
		{
			canGetXY = false;
		}

		if (canGetXY)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.fingerId == mouseTouchId)
				{
					// The values are that finger's per-frame screen delta scaled by sensitivity,
					// and they are zeroed while no finger is tracked.
					MouseX = Input.GetTouch(i).deltaPosition.x * sensitivityX;
					MouseY = Input.GetTouch(i).deltaPosition.y * sensitivityY;
					break;
				}
			}
		}
		else
		{
			MouseX = 0;
			MouseY = 0;
		}

		// Negative deltas move the view against the drag, and unscaledDeltaTime keeps panning
		// working when Time.timeScale is 0.
		transform.Translate(-MouseX * Time.unscaledDeltaTime, -MouseY * Time.unscaledDeltaTime, 0);
		// With orthographicSize 50, x is held in -500..500 and z in -200..200.
		_cacheTransform.localPosition = new Vector3(Mathf.Clamp(_cacheTransform.localPosition.x, -600 + (cam.orthographicSize * 2f), 600 - (cam.orthographicSize * 2f)),
								_cacheTransform.localPosition.y, Mathf.Clamp(_cacheTransform.localPosition.z, -250 + (cam.orthographicSize), 250 - (cam.orthographicSize)));
	}
}
