/*
 * Invokes the enter or exit UnityEvent when a collider with a tag in activatorTags crosses this
 * trigger. The handlers are public, so other scripts can also call them directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class TriggerEnterExitEvents : MonoBehaviour
{
	[Serializable]
	public class TriggerEvents : UnityEngine.Events.UnityEvent
	{
	}

	public List<string> activatorTags;
	[SerializeField]
	public TriggerEvents TriggerEnter_Events;
	[SerializeField]
	public TriggerEvents TriggerExit_Events;

	public void OnTriggerEnter(Collider col)
	{
		if (activatorTags.Contains(col.gameObject.tag))
		{
			TriggerEnter_Events.Invoke();
		}
	}

	public void OnTriggerExit(Collider col)
	{
		if (activatorTags.Contains(col.gameObject.tag))
		{
			TriggerExit_Events.Invoke();
		}
	}
}
