// Stand-in for Invector's Invector.vCharacter (no Invector asset here): the health part of the player's controller.
using UnityEngine;
using UnityEngine.Events;

namespace Invector
{
    public class vCharacter : MonoBehaviour
    {
        public float maxHealth = 100f;
        public float currentHealth { get; set; }

        protected Animator animator;
        protected bool ragdolled;

        // the character's death event, wired in the scene
        public UnityEvent onDead = new UnityEvent();

        // takes the damage off the current health, never below 0; reaching 0 is death
        public void CustomDamage(int damage)
        {
            if (currentHealth <= 0f)
                return;
            currentHealth = Mathf.Max(0f, currentHealth - damage);
            if (currentHealth <= 0f)
                onDead.Invoke();
        }
    }
}
