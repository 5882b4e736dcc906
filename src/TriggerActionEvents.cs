/*
 * Fires inspector-wired UnityEvents when a collider whose tag is in activatorTags enters or leaves
 * this trigger.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TriggerActionEvents : MonoBehaviour
{
	/// <summary>
	/// A concrete, non-generic UnityEvent subclass marked Serializable so Unity can show and store
	/// the event lists in the inspector.
	/// </summary>
	[Serializable]
	public class TriggerEvents : UnityEngine.Events.UnityEvent
	{
	}

	public List<string> activatorTags;
	[SerializeField]
	public TriggerEvents TriggerEnter_Events;
	[SerializeField]
	public TriggerEvents TriggerExit_Events;

	void OnTriggerEnter(Collider col)
	{
		if (activatorTags.Contains(col.gameObject.tag))
		{
			TriggerEnter_Events.Invoke();
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (activatorTags.Contains(col.gameObject.tag))
		{
			TriggerExit_Events.Invoke();
		}
	}
}
