using UnityEngine;

public class RotateLoading : MonoBehaviour
{
	public float speed;

	// Update is called once per frame
	void Update()
	{
		// This is per frame, not per second, so the spin speed follows the frame rate. A speed of
		// 75 gives 1 degree per frame.
		transform.Rotate(0, 0, speed / 75);
	}
}
