using UnityEngine;

public class PooledTrack : MonoBehaviour
{
	public int trackSpeed;
	public float moveDelta;

	// Start is called before the first frame update
	private void Start()
	{

	}

	// Update is called once per frame
	private void Update()
	{
		transform.Translate(0.0f, 0f, trackSpeed * Time.deltaTime);

		// Carries the overshoot into the next track. For example, z = 103 gives moveDelta 3, so
		// the new track starts at local z 3.
		if (transform.localPosition.z >= 100)
		{
			moveDelta = transform.localPosition.z - 100;
			// This must happen before Shoot, so this same track can be handed out again when no
			// other is free.
			gameObject.SetActive(false);
			TrafficPool.SharedInstance.Shoot(moveDelta, transform.localPosition.x);
		}
	}
}
