using UnityEngine;

/// <summary>
/// An NPC's striking part: a forearm (fists) or a melee weapon held in it. While the NPC's swing
/// is live (EnemyAI_Alternate.hitting, set by the attack animation together with the forearm
/// colliders), touching the player deals damage. A weapon also carries its swing settings, read by
/// MeleeWeapons and EnemyAI_Alternate.
/// </summary>
public class HitCheck : MonoBehaviour
{
    public enum AttackType
    {
        HandToHand,
        MeleeWeapon
    }

    public AttackType Attack_Type;
    public EnemyAI_Alternate eai;
    public int damage = 5;

    [Header("==================== Melee Weapon ====================")]
    public bool hasWeapon;
    // Pause before each swing, in seconds.
    public float Weapon_ReHit_Time = 1f;
    // The NPC stops this far from the player to swing.
    public float Weapon_Attack_Range = 1.5f;
    // Animator triggers, one picked at random per swing.
    public string[] MeleeWeapon_Animation = new string[0];

    private void OnTriggerEnter(Collider col)
    {
        if (!enabled)
        {
            return;
        }
        if (!eai)
        {
            eai = GetComponentInParent<EnemyAI_Alternate>();
        }
        if (eai && eai.hitting && !eai.isDead && col.CompareTag("Player"))
        {
            PlayerScript ps = col.GetComponent<PlayerScript>();
            if (ps)
            {
                ps.vtdc.CustomDamage(damage);
            }
        }
    }
}
