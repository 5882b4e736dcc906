/*
 * Runs a point of interest that reacts when a collider with an allowed tag enters. It checks
 * resource and level-objective requirements and, if they all pass, consumes the consumable
 * resources. It then opens a dialogue panel, locks the player and fires the configured events; if
 * any check fails, it shows an insufficient-resources panel instead. Each PointText entry goes to
 * Toni's bubble or the shared "others" bubble, chosen by a speaker prefix in the text. Start
 * preloads entry 0, UpdatePointText steps through the rest using storyIndex, and
 * ConversationCompleted_OK undoes the enter-time changes and activates the next point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Linq;

public class TriggerActionScript_Old : MonoBehaviour {

	public GameObject PointUI;

	//dialogue which trigger action has to say to the player
	public string[] PointText;
	/// <summary>
	/// Index of the next PointText entry UpdatePointText will show; Start leaves it at 1 because
	/// entry 0 is already loaded, and it wraps to 0 after the last entry.
	/// </summary>
	private int storyIndex;

	public bool UpdateSummaryPoint;
	/// <summary>
	/// Sent to GM.SummaryPointUpdate on OK when UpdateSummaryPoint is set, and on activation
	/// whenever PointText has exactly one entry, whatever the flag.
	/// </summary>
	public string SummaryPoint;

	//next Point of Interest being triggered on completion of this one
	public GameObject nextPOI;
	public Button nextButton;

	//tutorial point system allow in app guidance for the player
	public bool isTutorialPoint;

	public GameManager.ResourceRequirements[] POIRequirements;
	/// <summary>
	/// Prefix of the failure message; each unmet requirement appends " name: value".
	/// </summary>
	public string insufficientRequirementsText = "You need the following items to start this mission:";

	//lists of object tags that are allowed to trigger this POI
	public List <string> activatorTags;

	public bool disableControlsOnEnter = true;
	public bool lockPlayerOnEnter = true;
	public bool enableControlsOnOK = true;
	public bool unlockPlayerOnOK = true;

	/// <summary>
	/// When true, activation ends by deactivating this trigger's own GameObject, so it cannot fire
	/// again until re-enabled.
	/// </summary>
	public bool isAllowClosePoint;

	public bool UseFadeOnEnterEvents;

	[System.Serializable]
	public class TriggerEvents : UnityEvent { }
	[SerializeField]
	public TriggerEvents TriggerEnter_Events;
	[SerializeField]
	public TriggerEvents TriggerExit_Events;
	[SerializeField]
	public TriggerEvents Trigger_ConversationDone_OK;

	public UIController UIC;
	public GameManager GM;

	public bool DoNotCloseMiniMap;

	void Start()
	{
		// Requires an object named "GameManager" carrying a GameManager component; otherwise this
		// line throws.
		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		UIC = GM.uicontroller;



		if (PointUI)
		{
			if (PointText.Length > 0)
			{
				NullAllConvoText();
				// The speaker is picked by substring in the order Toni, Vasco, Thomas, so a line
				// containing two prefixes goes to the first match; only the story is set here,
				// PlayText is not started.
				if (PointText[0].Contains("Toni :")) {
					UIC.charImage_Toni.enabled = true;
					UIC.charImage_Toni.sprite = UIC.ToniChar;
					UIC.ToniConvoCloud.gameObject.SetActive(true);
					UIC.Toni_Convo.GetComponent<AutoType>().story = PointText[0];
				} else if (PointText[0].Contains("Vasco :")) {
					UIC.charImage_Others.enabled = true;
					UIC.charImage_Others.sprite = UIC.VascoChar;
					UIC.OtherConvoCloud.gameObject.SetActive(true);
					UIC.Others_Convo.GetComponent<AutoType>().story = PointText[0];
				} else if (PointText[0].Contains("Thomas :")) {
					UIC.charImage_Others.enabled = true;
					UIC.charImage_Others.sprite = UIC.Thomas;
					UIC.OtherConvoCloud.gameObject.SetActive(true);
					UIC.Others_Convo.GetComponent<AutoType>().story = PointText[0];
				} else if (isTutorialPoint) {
					PointUI.transform.GetComponentInChildren<AutoType>().story = PointText[0];
				}
			}

			// Passing true includes inactive children, so Next and OK buttons hidden by an earlier
			// run are found and shown again.
			Button[] childButtons = PointUI.transform.GetComponentsInChildren<Button>(true);
			foreach(Button childButton in childButtons){
				if (childButton.name == "Next" || childButton.name == "OK") {
					childButton.gameObject.SetActive(true);
				}
			}
		}	

		// Advances past entry 0 even when PointUI is unset, so the first UpdatePointText call
		// shows entry 1.
		storyIndex++;

	}
		
	/// <summary>
	/// Clears the story and visible text of both bubbles and hides both clouds; the string form of
	/// StopCoroutine matches the StartCoroutine("PlayText") calls in UpdatePointText.
	/// </summary>
	public void NullAllConvoText()
	{
		UIC.Toni_Convo.GetComponent<AutoType>().story = string.Empty;
		UIC.Toni_Convo.GetComponent<Text>().text = string.Empty;
		UIC.Toni_Convo.GetComponent<AutoType>().StopCoroutine("PlayText");

		UIC.Others_Convo.GetComponent<AutoType>().story = string.Empty;
		UIC.Others_Convo.GetComponent<Text>().text = string.Empty;
		UIC.Others_Convo.GetComponent<AutoType>().StopCoroutine("PlayText");

		UIC.OtherConvoCloud.gameObject.SetActive(false);
		UIC.ToniConvoCloud.gameObject.SetActive(false);

	} 

	/// <summary>
	/// With three entries, Start leaves the index at 1; the first call shows entry 1, and the
	/// second shows entry 2, reaches the length, hides Next and resets to 0. A call made when the
	/// index is already past the end does nothing.
	/// </summary>
	public void UpdatePointText()
	{
		if (storyIndex < PointText.Length)
		{
			if (PointText[storyIndex].Contains("Toni :"))
			{
				NullAllConvoText();

				UIC.charImage_Toni.enabled = true;
				UIC.charImage_Toni.sprite = UIC.ToniChar;
				UIC.ToniConvoCloud.gameObject.SetActive(true);
				UIC.Toni_Convo.GetComponent<AutoType>().story = PointText[storyIndex];
				UIC.Toni_Convo.GetComponent<AutoType>().StartCoroutine("PlayText");
			} else if (PointText[storyIndex].Contains("Vasco :"))
			{
				NullAllConvoText();

				UIC.charImage_Others.enabled = true;
				UIC.charImage_Others.sprite = UIC.VascoChar;
				UIC.OtherConvoCloud.gameObject.SetActive(true);
				UIC.Others_Convo.GetComponent<AutoType>().story = PointText[storyIndex];
				UIC.Others_Convo.GetComponent<AutoType>().StartCoroutine("PlayText");
			} else if (PointText[storyIndex].Contains("Thomas :"))
			{
				NullAllConvoText();

				UIC.charImage_Others.enabled = true;
				UIC.charImage_Others.sprite = UIC.Thomas;
				UIC.OtherConvoCloud.gameObject.SetActive(true);
				UIC.Others_Convo.GetComponent<AutoType>().story = PointText[storyIndex];
				UIC.Others_Convo.GetComponent<AutoType>().StartCoroutine("PlayText");
			} else if(isTutorialPoint)
			{
				PointUI.transform.GetComponentInChildren<AutoType>().story = PointText[0];
				PointUI.transform.GetComponentInChildren<AutoType>().story = string.Empty;
				// The tutorial branch clears the panel text and stops typing before loading and
				// playing the new line.
				PointUI.transform.GetComponentInChildren<Text>().text = string.Empty;
				PointUI.transform.GetComponentInChildren<AutoType>().StopCoroutine("PlayText");
				PointUI.transform.GetComponentInChildren<AutoType>().story = PointText[storyIndex];
				PointUI.transform.GetComponentInChildren<AutoType>().StartCoroutine("PlayText");
			}

			storyIndex++;
			if (storyIndex == PointText.Length)
			{
				// Transform.Find looks only among direct children by name, and this throws if no
				// child is called "Next".
				PointUI.transform.Find("Next").gameObject.SetActive(false);
				storyIndex = 0;
			}
		}
	}

	public void ActivateAction () {

		// The fade tween is toggled, the body runs, then it is toggled again, all within this one
		// call.
		if (UseFadeOnEnterEvents) {
			UIC.FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
			ActivateActionInside ();
			UIC.FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		} else {
			ActivateActionInside ();
		}


	}

	void ActivateActionInside()
	{




		// Hides the summary UI, puts away the ranged weapon and disables the minimap camera and
		// its GUIManager; ConversationCompleted_OK turns the minimap back on.
		if (!DoNotCloseMiniMap && GM) {
			UIC.SummaryPointUI.SetActive (false);
			GM.playerObject.GetComponent<PlayerScript> ().W_UseRangedWeapon (false);
			GM.minimapCam.SetActive (false);
			GM.minimapCam.GetComponent<GUIManager> ().enabled = false;
		}

		// Enter events fire after the minimap closes and before controls are hidden and the player
		// is locked.
		TriggerEnter_Events.Invoke ();

		if (disableControlsOnEnter) {
			GM.uicontroller.InGameUI.SetActive (false);
			GM.uicontroller.controls.SetActive (false);
		}

		if (lockPlayerOnEnter) {
			GM.LockUnlockPlayerMovement (true);
		}


		// Tutorial points leave PointUI's active state unchanged here.
		if (!isTutorialPoint && PointUI) {
			PointUI.SetActive (true);
		}

		if(PointText.Length==1)
		{
			GM.SummaryPointUpdate(SummaryPoint);
		}

		if (gameObject.GetComponent<AudioSource> ()) {
			gameObject.GetComponent<AudioSource> ().Play ();
		}



		// The OK button is made interactable again on every activation.
		if (PointUI && PointUI.transform.Find ("OK")) {
			PointUI.transform.Find ("OK").gameObject.GetComponent<Button> ().interactable = true;
		} 

		if (isAllowClosePoint) {
			gameObject.SetActive (false);
		}

	}

	public void OnTriggerEnter(Collider col) {

		if(activatorTags.Contains(col.gameObject.tag))
		{

			bool meetRequirements = true;
			string requirementsString = insufficientRequirementsText;

			// Every requirement is checked, so the message lists all unmet ones; for example, an
			// Overall need of Wood 5 against an inventory Wood 3 fails and appends " Wood: 5".
			for(int i=0; i<POIRequirements.Length; i++)
			{
				if(POIRequirements[i].requirementType == GameManager.ResourceRequirements.RequirementType.Overall)
				{
					// An Overall requirement fails when the resource is absent from the inventory or
					// its value is too low. SingleOrDefault throws if two inventory entries share
					// the name.
					if(GM.playerInventory.SingleOrDefault(x => (x.resourceName == POIRequirements[i].resourceName)) == null || GM.playerInventory.SingleOrDefault(x => (x.resourceName == POIRequirements[i].resourceName)).resourceValue < POIRequirements[i].requiredValue)
					{
						meetRequirements = false;
						requirementsString += " " + POIRequirements[i].resourceName + ": " + POIRequirements[i].requiredValue;
					}
				}
				else if(POIRequirements[i].requirementType == GameManager.ResourceRequirements.RequirementType.LevelBased)
				{
					// LevelBased requirements are skipped when no level is active (0 or below).
					if(GameManager.currentActiveLevel > 0)
					{
						// Fails only when the objective exists and its currentValue is below
						// requiredValue; an objective missing from the list does not block.
						if(GM.currentLevelManager.levelObjectives.Count > 0 && GM.currentLevelManager.levelObjectives.SingleOrDefault(x => (x.objectiveName == POIRequirements[i].resourceName)) != null && GM.currentLevelManager.levelObjectives.SingleOrDefault(x => (x.objectiveName == POIRequirements[i].resourceName)).currentValue < POIRequirements[i].requiredValue)
						{
							meetRequirements = false;
							requirementsString += " " + POIRequirements[i].resourceName + ": " + POIRequirements[i].requiredValue;
						}
					}
				}
			}

			if(meetRequirements)
			{
				requirementsString = string.Empty;
				// Resources are consumed only after every check passed, so a failed attempt never
				// spends anything.
				for(int i=0; i<POIRequirements.Length; i++)
				{
					// Only consumable Overall requirements are spent; LevelBased ones never are.
					if(POIRequirements[i].requirementType == GameManager.ResourceRequirements.RequirementType.Overall && POIRequirements[i].consumable)
					{
						if(GM.playerInventory.SingleOrDefault(x => (x.resourceName == POIRequirements[i].resourceName)) != null)
						{
							GM.UseResource(POIRequirements[i].resourceName, POIRequirements[i].requiredValue);
						}
					}
				}
				ActivateAction ();

			}
			else{
				// On failure, no events fire and the point is not activated.
				GM.uicontroller.insufficientResourcesPanelText.text = requirementsString;
				GM.uicontroller.insufficientResourcesPanel.SetActive(true);
			}
		}
	}

	public void OnTriggerExit(Collider col) {

		if(activatorTags.Contains(col.gameObject.tag))
		{
			// Exit events fire for any allowed tag, whether or not entering met the requirements.
			TriggerExit_Events.Invoke ();
		}

	}
		


	/// <summary>
	/// Run when the conversation is confirmed; it fires the completion events before the next point
	/// is activated and before controls, movement, the summary and the minimap are restored.
	/// </summary>
	public void ConversationCompleted_OK()
	{
		if (nextButton) {
			nextButton.gameObject.SetActive (true);

		}



		Trigger_ConversationDone_OK.Invoke ();

		if (nextPOI) {
			nextPOI.SetActive (true);
		}

		if (enableControlsOnOK) {
			GM.uicontroller.InGameUI.SetActive (true);
			GM.uicontroller.controls.SetActive (true);
		}

		if (unlockPlayerOnOK) {
			GM.LockUnlockPlayerMovement (false);
		}

		if (!isTutorialPoint) {
			PointUI.SetActive (false);
		}



		if (UpdateSummaryPoint && GM) {
			GM.SummaryPointUpdate (SummaryPoint);
		}

		// The minimap is turned back on unless GM.GameVideoMode is set, even for points that used
		// DoNotCloseMiniMap.
		if (!GM.GameVideoMode && GM) {
			GM.minimapCam.SetActive (true);
			GM.minimapCam.GetComponent<GUIManager> ().enabled = true;
		}

	}
}
