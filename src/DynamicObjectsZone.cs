/*
 * Collects objects whose names contain "D_" into the crates list as they enter this trigger. After
 * each add it fires the enter events if both list counts exactly match their targets. Each one
 * that leaves is removed and fires the exit events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class DynamicObjectsZone : MonoBehaviour {
	public List<GameObject> crates;
	public List<GameObject> cars;
	public int Requiredcrates;
	int currentCrates;
	public int requiredCars;
	int currentCars;

	[SerializeField]public TriggerEvents TriggerEnterEvents;
	[SerializeField]public TriggerEvents TriggerExitEvents;
	[System.Serializable]
	public class TriggerEvents : UnityEvent{};


	void Start () {
		
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name.Contains("D_"))
		{
			AddCrates(col);
		}
	}
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.name.Contains("D_"))
		{
			RemoveCrates(col);
		}

	}
	public void AddCrates(Collider col)
	{
		crates.Add(col.gameObject);
		CheckZoneRequirements();
	}
	public void RemoveCrates(Collider col)
	{
		Debug.Log("Remove Crates");
		// Removes one occurrence and fires the exit events; if the object is absent nothing changes.
		if (crates.Remove(col.gameObject))
			TriggerExitEvents.Invoke();
	}

	public void CheckZoneRequirements()
	{
		// The counts must be equal, not at least. With Requiredcrates at 3, a fourth crate gives a
		// count of 4 and no event. This check runs only on add, so dropping back to 3 by a removal
		// does not fire it.
		if(crates.Count == Requiredcrates && cars.Count == requiredCars)
		{
			TriggerEnterEvents.Invoke();
		}
	}
}
