using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Watches a trigger zone to drive two buttons. An object whose tag is in targetTags becomes
/// currentTarget and makes Special_button interactable. An object whose name contains "D_" becomes
/// currentTarget_Dynamic and shows Action_button. That happens only when no pick is already offered
/// and the PlayerScript on Player_parent is neither in a dynamic action nor crouching.
/// </summary>
public class SpecialAttackZoneScript : MonoBehaviour
{
    public List<string> targetTags;
    public GameObject currentTarget;
    public GameObject currentTarget_Dynamic;
    public Button Special_button;
    public Button Action_button;
    public GameObject Player_parent;
    public enum InteractionType
    {
        None = 0,
        allowPick = 1
    }

    public InteractionType interactionType = InteractionType.None;

    private void Start()
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        if (targetTags.Contains(col.gameObject.tag))
        {
            // A later tagged object replaces the earlier one, so when the first object leaves, the
            // button stays enabled.
            currentTarget = col.gameObject;
            Special_button.interactable = true;
        }
        else if(col.gameObject.name.Contains("D_") && interactionType == InteractionType.None)
        {
            if(!Player_parent.GetComponent<PlayerScript>().inDynamicAction && !Player_parent.GetComponent<PlayerScript>().vtdc.crouch)
            {
                interactionType = InteractionType.allowPick;
                Action_button.gameObject.SetActive(true);
                currentTarget_Dynamic = col.gameObject;
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject == currentTarget)
        {
            currentTarget = null;
            Special_button.interactable = false;
        }
        // Any exiting "D_" object clears the offer, not only currentTarget_Dynamic. An exit while
        // inDynamicAction is true leaves the button, the target and allowPick unchanged.
        if (col.gameObject.name.Contains("D_") && interactionType == InteractionType.allowPick && !Player_parent.GetComponent<PlayerScript>().inDynamicAction)
        {
            Action_button.gameObject.SetActive(false);
            interactionType = InteractionType.None;
            currentTarget_Dynamic = null;
        }
    }
}
