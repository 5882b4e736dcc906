/*
 * Waits for the end of the first frame after Start, then runs the assigned EasyTween's open/close
 * animation.
 */
using System.Collections;
using UnityEngine;

public class ActivateOnEnable : MonoBehaviour {

	public EasyTween EasyTweenStart;

	IEnumerator Start()
	{
			yield return new WaitForEndOfFrame ();
			EasyTweenStart.OpenCloseObjectAnimation ();
	}
}
