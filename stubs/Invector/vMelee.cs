// Stand-in for Invector Melee's vMeleeWeapon, vCollectableMelee, vMeleeManager and HitboxFrom (no Invector asset here).
using UnityEngine;

namespace Invector
{
    public enum HitboxFrom { RightArm }

    public class vDamage
    {
        public int value;
    }

    public class vMeleeWeapon : MonoBehaviour
    {
        public enum MeleeType { OneHand, Defense, All }
        public enum HandEquip { RightHand, BothHand, LeftHand }

        public MeleeType meleeType;
        public HandEquip handEquip;
        public bool useTwoHand;
        public vDamage damage = new vDamage();
        public int defenseRate;
        public float staminaCost;
    }

    public class vCollectableMelee : MonoBehaviour
    {
        public string message;
        public vMeleeWeapon _meleeWeapon;
    }

    // holds the weapons in the player's hands
    public class vMeleeManager : MonoBehaviour
    {
        public vMeleeWeapon currentMeleeWeaponRA, currentMeleeWeaponLA;

        /// <summary>
        /// hitboxFrom is ignored: the right-hand weapon is returned whatever hitbox is asked for.
        /// </summary>
        public vMeleeWeapon CurrentMeleeAttack(HitboxFrom hitboxFrom)
        {
            return currentMeleeWeaponRA;
        }

        public vMeleeWeapon CurrentMeleeDefense()
        {
            // the left hand only takes Defense or All weapons
            return currentMeleeWeaponLA;
        }

        /// <summary>
        /// Only the reference to the first vMeleeWeapon under the collectable is recorded; the
        /// weapon object is not moved into the hand.
        /// </summary>
        public void SetRightWeaponHandler(vCollectableMelee collectable)
        {
            currentMeleeWeaponRA = collectable.GetComponentInChildren<vMeleeWeapon>();
        }

        public void SetLeftWeaponHandler(vCollectableMelee collectable)
        {
            currentMeleeWeaponLA = collectable.GetComponentInChildren<vMeleeWeapon>();
        }

        /// <summary>
        /// Dropping only clears the reference; the weapon object stays where it is.
        /// </summary>
        public void DropRightWeapon()
        {
            currentMeleeWeaponRA = null;
        }

        public void DropLeftWeapon()
        {
            currentMeleeWeaponLA = null;
        }
    }
}
