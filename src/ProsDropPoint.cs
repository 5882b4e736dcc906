/*
 * When a driven player car enters, shows the drop panel, stops the car and hides the vehicle
 * controls, then reverses all three on exit.
 */
using UnityEngine;

public class ProsDropPoint : MonoBehaviour
{
	public GameObject PimpDropPanel;
    public GameManager _gm;

	void OnTriggerEnter (Collider col)
	{
		// Only counts the tagged player car, and only while it is being driven.
		if (col.gameObject.tag == "PlayerCar" && col.GetComponentInParent<CarScript> ().isDriving)
		{
			PimpDropPanel.SetActive (true);
			_gm.StopCurrentCar ();
			_gm.uicontroller.vehicleControls.SetActive (false);
		}
	}

	void OnTriggerExit (Collider col)
	{
		if (col.gameObject.tag == "PlayerCar" && col.GetComponentInParent<CarScript> ().isDriving)
		{
			PimpDropPanel.SetActive (false);
			_gm.CurrentCarDreaggFinish ();
			_gm.uicontroller.vehicleControls.SetActive (true);
		}
	}
}
