using UnityEngine;


/// <summary>
/// Water is active only while this renderer is seen by some camera; the paper particles show only
/// while it is unseen. Either one may be left unset.
/// </summary>
public class WaterCullOptimize : MonoBehaviour 
{

	
	public GameObject _go_water;
	public GameObject _paperParticle;
	
	//Case:
	//OnBecameVisible: when the renderer became visible by any camera
	//OnBecameInvisible: when the renderer is no longer visible by any camera

	void OnBecameVisible() 
	{
		Debug.Log ("OnBecameVisible bhago");
        if (_go_water) {
            _go_water.SetActive (true);
			
		}

        if (_paperParticle) {
            _paperParticle.SetActive (false);
          
		}

	}

	void OnBecameInvisible() 
	{

		Debug.Log ("OnBecameInvisible bhago");
		if (_go_water ) {
			_go_water.SetActive (false);

		}

		if (_paperParticle) {
			_paperParticle.SetActive (true);

		}
	}
}
