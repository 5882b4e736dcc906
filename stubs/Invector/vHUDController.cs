// Stand-in for Invector's vHUDController (no Invector asset here): the player HUD keeps the health it shows and its prompt texts.
using UnityEngine;

namespace Invector
{
    public class vHUDController : MonoBehaviour
    {
        public float health;
        public bool showInteractiveText, showEquipText, showDragBoxText;
        public string actionText, equipText, dragBoxText;

        public void GetHealth(float value)
        {
            health = value;
        }

        /// <summary>
        /// This stub only stores the message and sets its flag, ignoring canUse; it draws nothing
        /// on screen, whereas Invector's HUD shows the prompt in its UI.
        /// </summary>
        public void ShowActionText(string message, bool canUse)
        {
            actionText = message;
            showInteractiveText = true;
        }

        public void HideActionText()
        {
            showInteractiveText = false;
        }

        /// <summary>
        /// meleeType and side are ignored here: only the text and its flag are kept.
        /// </summary>
        public void ShowEquipText(string message, vMeleeWeapon.MeleeType meleeType, int side)
        {
            equipText = message;
            showEquipText = true;
        }

        public void HideEquipText()
        {
            showEquipText = false;
        }

        public void ShowDragBoxText(string message, bool canUse)
        {
            dragBoxText = message;
            showDragBoxText = true;
        }

        public void HideDragBoxText()
        {
            showDragBoxText = false;
        }
    }
}
