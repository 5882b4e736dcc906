/*
 * Switches this object's Light on while a Player-tagged collider is inside its trigger, and off
 * when it leaves.
 */
using UnityEngine;

public class streetLight : MonoBehaviour
{

	// Use this for initialization
	private void Start()
	{

	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag("Player"))
		{
			gameObject.GetComponent<Light>().enabled = true;
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col.gameObject.CompareTag("Player"))
		{
			gameObject.GetComponent<Light>().enabled = false;
		}
	}
}
