/*
 * Stops a pedestrian while vehicles or other pedestrians are inside its trigger sphere and lets it
 * walk on once none remain. The object's name picks the setup: "HighSpeedVehicleDetector" gets
 * radius 2, anything else gets radius 1 that grows to 1.2 while occupied, and only "AICarDector"
 * objects react to triggers. When the pedestrian's eai.isProstitute flag is set, the sphere pulses
 * while enabled and a trigger entry can start a fade sequence that moves the pedestrian into the
 * current car.
 */
using UnityEngine;
using System.Collections;

public class DetectingObstacles : MonoBehaviour {
	public float _fColliderRadius = 1f;
	private float _fColliderRadiusHighSpeed = 2;
	public SphereCollider _sphereCollier;
	public float _fLargeColliderSize;

	/// <summary>
	/// Enter and exit events from layer-19 or "Pedestrian"-tagged colliders raise and lower this
	/// count.
	/// </summary>
	public int _i_noOfEntitiesInThisCollider;

	public OptimizedPedestrians _opP;

	void Awake () {
		// Awake runs before OnEnable, so the collider is fetched before OnEnable moves it.
		InitializingParameter ();

	}

	void OnEnable()
	{
		if (_opP.eai.isProstitute ) {
			_sphereCollier.transform.localPosition = new Vector3 ( 0f , 0.5f , 0f );

			// Started by name so the matching StopCoroutine string in OnDisable can end it.
			StartCoroutine ("BigUpAndSmallDownTheCollider");
		}
	}

	void OnDisable()
	{
		if (_opP.eai.isProstitute ) {
			_sphereCollier.transform.localPosition = new Vector3 ( 0f , 0.5f , 0f );
			StopCoroutine ("BigUpAndSmallDownTheCollider");
		}
	}

	void InitializingParameter() {
		if (name.Contains ("HighSpeedVehicleDetector")) {
			gameObject.layer = 29;
			_sphereCollier = GetComponent<SphereCollider> ();
			_sphereCollier.radius = _fColliderRadiusHighSpeed;
			_sphereCollier.isTrigger = true;
		} else {
			gameObject.layer = 29;
			_fColliderRadius = 1f;
			_fLargeColliderSize = _fColliderRadius * 1.2f;
			_sphereCollier = GetComponent<SphereCollider> ();
			_sphereCollier.radius = _fColliderRadius;
			_sphereCollier.isTrigger = true;
		}
	}

	/// <summary>
	/// Swaps the radius between 0.1 and 0.35 every 0.2 real-time seconds, ignoring Time.timeScale,
	/// until stopped.
	/// </summary>
	IEnumerator BigUpAndSmallDownTheCollider() {
		while (true) {
			yield return new WaitForSecondsRealtime (0.2f);
			_sphereCollier.radius = 0.1f;
			yield return new WaitForSecondsRealtime (0.2f);
			_sphereCollier.radius = 0.35f;
		}
	}


	void OnFacingTrafficAhead(Collider other ){
		_opP.StopYourself ();
		// For example, the radius goes from 1 to 1.2 while occupied.
		_sphereCollier.radius = _fLargeColliderSize ;	
		_i_noOfEntitiesInThisCollider ++;
	}

	void OnLeavingraficBehind(Collider other ){
		_i_noOfEntitiesInThisCollider --;
		// The radius returns to normal and walking resumes only once the last entity has left.
		if (_i_noOfEntitiesInThisCollider <= 0) {
			_opP.ContinueWalking ();
			_sphereCollier.radius = _fColliderRadius;
		}
	}
	void OnUltaChalnaFunctionality(){
		if (_i_noOfEntitiesInThisCollider <= 0) {
			_opP.UltaChalJao ();
			_sphereCollier.radius = _fColliderRadius;
		}
	}
	public void SitThroughtAFunction() { 
		_opP.StopYourself ();

		if (_opP.isSomeOneWantsMeToSitIn)
		{ 
			_opP.isSomeOneWantsMeToSitIn = false;
			// The flag is cleared first, so later trigger entries don't start a second sitting
			// sequence.
			StartCoroutine( "SittingInACarie");
				}
	}

	void OnTriggerEnter (Collider other){
		if (!name.Contains ("HighSpeedVehicleDetector") && name.Contains ("AICarDector")) {
			if (_opP.eai.isProstitute) {
				SitThroughtAFunction ();
			}

			if (other.gameObject.layer == 19 || other.CompareTag("Pedestrian")) {
				if(_opP._b_IsmyjumpingIsComplete)
					OnFacingTrafficAhead (other);
			}
		}
	}

	IEnumerator SittingInACarie()
	{
		// The fade toggles here and again at the end, and the car handover happens between the
		// two, one scaled second later.
		_opP.wm.gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			yield return new WaitForSeconds( 1f);

		_opP.gameObject.SetActive (false);
		_opP._cacheTransform.parent = _opP.wm.gm.currentCar.transform;
		_opP.wm.gm.uicontroller.vehicleControls.SetActive (true);
		_opP.wm.prostituteManager.OnSittingInsideEvents ();
		_opP.wm.gm.CurrentCarDreaggFinish();
		_opP.wm.gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

	}

	void OnTriggerExit(Collider other){ 
		if (name.Contains ("AICarDector")) {
			if (other.gameObject.layer == 19 || other.CompareTag ("Pedestrian")) {
				if(_opP._b_IsmyjumpingIsComplete)
					OnLeavingraficBehind (other);
			}
		}
	}
}
