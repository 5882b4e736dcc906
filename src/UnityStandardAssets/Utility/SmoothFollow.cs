/*
 * Keeps this camera behind and above a target. Each LateUpdate eases the camera's yaw and height
 * toward the target's, places it distance units behind along the eased yaw, and then turns it to
 * look at the target. ChangeHeight and ChangeDistance take effect on the next LateUpdate.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
		[SerializeField]
		private float rotationDamping;
		[SerializeField]
		private float heightDamping;
		[SerializeField]
		private float distance = 10.0f;
		[SerializeField]
		private float height = 5.0f;

		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void LateUpdate()
		{
			// Early out if we don't have a target
			if (!target)
				return;

			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;

			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;

			// LerpAngle goes the short way around 360 degrees. With damping 2 and a 0.02 s frame,
			// each frame closes 4% of the remaining gap.
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

			Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

			transform.position = target.position;
			transform.position -= currentRotation * Vector3.forward * distance;

			transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

			transform.LookAt(target);
		}

		public void ChangeHeight(float _fHeight)
		{
			height = _fHeight;
		}

		public void ChangeDistance(float _fDistance)
		{
			distance = _fDistance;
		}
	}
}
