// Stand-in for Invector's Invector.vCharacter (no Invector asset here): the health part of the player's controller.
using UnityEngine;

namespace Invector
{
    public class vCharacter : MonoBehaviour
    {
        public float maxHealth = 100f;
        public float currentHealth { get; set; }

        protected Animator animator;
        protected bool ragdolled;

        // takes the damage off the current health, never below 0
        public void CustomDamage(int damage)
        {
            currentHealth = Mathf.Max(0f, currentHealth - damage);
        }
    }
}
