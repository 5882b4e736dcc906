/*
 * Counts rings and fires OnRingsComplete once the count reaches RingsToAchieve.
 */
using System;
using UnityEngine;

public class RingCounter : MonoBehaviour
{
	public int RingsToAchieve, RingsAchieved;
	[Serializable]
	public class CounterEvents : UnityEngine.Events.UnityEvent
	{
	}

	[SerializeField]
	public CounterEvents OnRingsComplete;

	public void AddRingCount()
	{
		RingsAchieved++;
		// Because of >=, calls past the target fire again: with target 3, calls three and four
		// both fire.
		if (RingsAchieved >= RingsToAchieve)
		{
			OnRingsComplete.Invoke();
		}
	}
}
