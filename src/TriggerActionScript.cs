/*
 * Toggles configured objects when a collider with a listed tag enters or leaves this trigger, and
 * steps through a sequence of UI texts. Enter and exit each pair an object array with a parallel
 * Action array, and each can deactivate this trigger object afterwards so it fires only once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class TriggerActionScript : MonoBehaviour
{

	public enum Action
	{
		Enable,
		Disable
	}
	public GameObject PointUI;
	public string[] PointText;
	int text_Index;
	public List<string> activatorTags;
	public GameObject[] triggerEnterActionObjects;
	public Action[] trtriggerEnterActionList;
	public bool disableOnTriggerEnter;
	public GameObject[] triggerExitActionObjects;
	public Action[] trtriggerExitActionList;
	public bool disableOnTriggerExit;
	public GameManager gameManager;

	// Use this for initialization
	void Start()
	{

	}

	/// <summary>
	/// Plays the button sound, then writes the next PointText entry into the child named PointText
	/// and hides the Next child on reaching the last one. With three texts, the first two calls
	/// show entries 1 and 2, and later calls only play the sound.
	/// </summary>
	public void UpdatePointText()
	{
		gameManager.uicontroller.gameObject.GetComponent<AudioSource>().PlayOneShot(gameManager.uicontroller.buttonPress);
		if (text_Index < PointText.Length - 1)
		{
			text_Index++;
			PointUI.transform.Find("PointText").GetComponent<UnityEngine.UI.Text>().text = PointText[text_Index];
			if (text_Index == PointText.Length - 1)
			{
				PointUI.transform.Find("Next").gameObject.SetActive(false);
			}
		}
	}
	public void OnTriggerEnter(Collider col)
	{
		if (activatorTags.Contains(col.gameObject.tag))
		{
			// The Action array must be at least as long as the object array. An object that
			// carries an EasyTween is tweened, and its Action entry is ignored.
			for (int i = 0; i < triggerEnterActionObjects.Length; i++)
			{
				if (triggerEnterActionObjects[i].GetComponent<EasyTween>() != null)
				{
					gameManager.playerObject.GetComponent<Invector.vThirdPersonMotor>().timeScale = 0f;
					triggerEnterActionObjects[i].GetComponent<EasyTween>().OpenCloseObjectAnimation();
					Debug.Log("" + col.gameObject.name);
				}
				else if (trtriggerEnterActionList[i] == Action.Enable)
				{
					triggerEnterActionObjects[i].SetActive(true);
				}
				else if (trtriggerEnterActionList[i] == Action.Disable)
				{
					triggerEnterActionObjects[i].SetActive(false);
				}
			}
			if (disableOnTriggerEnter)
			{
				gameObject.SetActive(false);
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (activatorTags.Contains(col.gameObject.tag))
		{
			for (int i = 0; i < triggerExitActionObjects.Length; i++)
			{
				if (trtriggerExitActionList[i] == Action.Enable)
				{
					triggerExitActionObjects[i].SetActive(true);
				}
				else if (trtriggerExitActionList[i] == Action.Disable)
				{
					triggerExitActionObjects[i].SetActive(false);
				}
			}
			if (disableOnTriggerExit)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
