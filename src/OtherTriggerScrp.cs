/*
 * Hands camera and vehicle control to a jetski while a tagged collider is inside this trigger. On
 * entry the enter events fire, SmoothFollow is aimed at the jetski mesh, the
 * DriveCurrentWaterVehicle gets the jetski controller and manager, and the follow distance and
 * height come from the pair matching vehicleType; on exit all three links are cleared.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
public class OtherTriggerScrp : MonoBehaviour
{
	[Serializable]
	public class TriggerEvents : UnityEngine.Events.UnityEvent
	{
	}

	public enum VehicleType
	{
		Boat,
		Jetski
	}

	public VehicleType vehicleType;

	[Header("BOAT parameters")]
	public float _f_BoatHeight;

	public float _f_BoatDistance;

	[Header("JETSKI parameter")]
	public float _f_JetskiHeight;

	public float _f_JetskiDistance;
	[Space(10f)]
	public System.Collections.Generic.List<string> activatorTags;
	[SerializeField]
	public TriggerEvents TriggerEnter_Events;
	[SerializeField]
	public TriggerEvents TriggerExit_Events;

	public UnityStandardAssets.Utility.SmoothFollow _smoothFollow;
	public JetskiController _JC;
	public DriveCurrentWaterVehicle _DCV;
	public JetSkiManager _JM;

	public void OnTriggerEnter(Collider col)
	{
		// Tags are matched exactly against activatorTags, and colliders with any other tag are
		// ignored.
		if (activatorTags.Contains(col.gameObject.tag))
		{
			TriggerEnter_Events.Invoke();
			_smoothFollow.target = _JC.jetskiMesh.transform;
			_DCV._JC = _JC;
			_DCV._JM = _JM;
			if (vehicleType == VehicleType.Boat)
			{
				_smoothFollow.ChangeDistance(_f_BoatDistance);
				_smoothFollow.ChangeHeight(_f_BoatHeight);
			}
			else if (vehicleType == VehicleType.Jetski)
			{
				_smoothFollow.ChangeDistance(_f_JetskiDistance);
				_smoothFollow.ChangeHeight(_f_JetskiHeight);
			}
		}
	}

	public void OnTriggerExit(Collider col)
	{
		if (activatorTags.Contains(col.gameObject.tag))
		{
			TriggerExit_Events.Invoke();
			// With no target, SmoothFollow's LateUpdate returns early, so the camera stays where
			// it was left.
			_smoothFollow.target = null;
			_DCV._JC = null;
			_DCV._JM = null;
		}
	}

}
