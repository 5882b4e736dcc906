/*
 * When a collider whose name contains "Cousin" enters and changeRotation is set, this snaps the
 * collider's local rotation to x, y, z and makes its Rigidbody kinematic so physics no longer
 * moves it.
 */
using UnityEngine;

public class Rotate_Axis : MonoBehaviour
{
	public float x, y, z;
	public bool isNPCAlone, changeRotation;

	// Start is called before the first frame update
	void Start()
	{

	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name.Contains("Cousin") && changeRotation)
		{
			col.gameObject.transform.localEulerAngles = new Vector3(x, y, z);
			col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
		}
	}
}
