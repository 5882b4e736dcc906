/*
 * Lets the player board and leave a raft through the same door-button UI as cars. Its trigger
 * points both the enter and exit buttons at this raft. EnterExitRaft starts a coroutine that sets
 * the fade to 0.7 s, runs it, applies the enter or exit object lists, and then calls DriveMode.
 * DriveMode swaps the SmoothFollow and third-person cameras, moves the minimap camera and toggles
 * the raft controllers. Each transition ends by setting the fade duration back to 3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;

public class EnterRaft : MonoBehaviour
{
	public UIController uicontroller;
	public GameManager gm;
	public GameObject[] raftControllers;
	public GameObject[] enabledObjects_Enter;
	public GameObject[] disabledObjects_Enter;
	public GameObject[] enabledObjects_Exit;
	public GameObject[] disabledObjects_Exit;

	void Start()
	{
		
	}

	public void OnTriggerEnter(Collider col)
	{
		// Enter accepts Player or PlayerCar tags, and exit clears the UI for the same tags.
		if (col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("PlayerCar"))
		{
			uicontroller.EnterCarDoor_UI.SetActive(true);
			uicontroller.EnterCarDoor_UI.GetComponent<UnityEngine.UI.Button>().interactable = true;
			uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = gameObject;
			// Only the enter button's car is cleared on trigger exit, so the exit button keeps
			// pointing at this raft.
			uicontroller.ExitCarDoor_UI.GetComponent<CarDoorButton>().currentCar = gameObject;
		}
	}
	public void OnTriggerExit(Collider col)
	{
		if (col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("PlayerCar"))
		{
			uicontroller.EnterCarDoor_UI.SetActive(false);
			uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = null;
		}
	}

	
	public void EnterExitRaft(bool enter)
	{
		// Started by name, so this string has to match the raft's own EnterExit_Car_Transition
		// coroutine.
		StartCoroutine("EnterExit_Car_Transition", enter);
	}

	public void DriveMode(GameObject car, bool enter)
	{
		if (enter)
		{
			gm.playerObject.SetActive(false);
			gm.player_Cam.GetComponent<v3rdPersonCamera>().enabled = false;
			// Both the car camera and the minimap follow a child named CameraFollowTransform; Find
			// returns null if the raft has no such child.
			gm.car_Cam.GetComponent<SmoothFollow>().target = car.transform.Find("CameraFollowTransform");
			gm.car_Cam.GetComponent<SmoothFollow>().enabled = true;
			gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget = car.transform.Find("CameraFollowTransform");
			gm.minimapCam.transform.parent = null;
			// The minimap camera rides on the raft at its origin, looking straight down at a pitch
			// of 90°; exit reattaches it to the player camera 15 units ahead at a pitch of 34°.
			gm.minimapCam.transform.parent = car.transform;
			gm.minimapCam.transform.localPosition = new Vector3(0, 0, 0);
			gm.minimapCam.transform.localEulerAngles = new Vector3(90, 0, 0);
			
			for (int i = 0; i < raftControllers.Length; i++)
			{
				raftControllers[i].SetActive(true);
			}
		}

		else
		{
			gm.playerObject.SetActive(true);
			gm.minimapCam.transform.parent = null;
			gm.minimapCam.transform.parent = gm.player_Cam.transform;
			gm.minimapCam.transform.localPosition = new Vector3(0, 0, 15);
			gm.minimapCam.transform.localEulerAngles = new Vector3(34, 0, 0);
			gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget = gm.playerObject.transform;
			for (int i = 0; i < raftControllers.Length; i++)
			{
				raftControllers[i].SetActive(false);
			}

			gm.car_Cam.GetComponent<SmoothFollow>().enabled = false;
			gm.player_Cam.GetComponent<v3rdPersonCamera>().enabled = true;
			
		}
	}

	IEnumerator EnterExit_Car_Transition(bool enter)
	{
		if (enter)
		{
			gm.minimapCam.SetActive(false);
			// 0.7 s matches the WaitForSeconds below, so one full fade run completes before the
			// lists change.
			uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(0.7f);
			uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			yield return new WaitForSeconds(0.7f);
			gm.minimapCam.SetActive(true);

			foreach (GameObject x in enabledObjects_Enter)
			{
				if(x.GetComponent<EasyTween>() != null)
				{
					x.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				}
				else
				{
					x.SetActive(true);
				}
			}

			foreach (GameObject x in disabledObjects_Enter)
			{
				if(x.GetComponent<EasyTween>() != null)
				{
					x.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				}
				else
				{
					x.SetActive(false);
				}
			}

			uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			// Parenting the hidden player to the raft carries it along; exit unparents it before
			// DriveMode re-enables it.
			gm.playerObject.transform.parent = transform;
			// transform.root is passed, so the top of this hierarchy is treated as the raft and
			// searched for CameraFollowTransform.
			DriveMode(transform.root.gameObject, true);
			yield return new WaitForSeconds(0.7f);
			// The 3 s duration is restored only after the second fade has had its 0.7 s.
			uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(3f);
		}

		else
		{
			gm.minimapCam.SetActive(false);
			uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(0.7f);
			uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			yield return new WaitForSeconds(0.7f);
			gm.minimapCam.SetActive(true);

			foreach (GameObject x in enabledObjects_Exit)
			{
				if(x.GetComponent<EasyTween>() != null)
				{
					x.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				}
				else
				{
					x.SetActive(true);
				}
			}

			foreach (GameObject x in disabledObjects_Exit)
			{
				if(x.GetComponent<EasyTween>() != null)
				{
					x.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				}
				else
				{
					x.SetActive(false);
				}
			}

			uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			gm.playerObject.transform.parent = null;
			DriveMode(transform.root.gameObject, false);
			yield return new WaitForSeconds(0.7f);
			uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(3f);
		}
	}
}
