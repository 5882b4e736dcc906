/*
 * Gives a fired projectile a lifetime and hit handling: it destroys itself after DestroyTime,
 * damages an enemy or pedestrian it touches with the damage of the player's currently equipped
 * weapon, and is removed on touching layer 14.
 */
using System.Collections;
using UnityEngine;

public class ProjectilePrefab : MonoBehaviour
{
    public float DestroyTime;
    // Use this for initialization
    void Start()
    {
        StartCoroutine("DestroyProjectile");
    }

    IEnumerator DestroyProjectile()
    {
        yield return new WaitForSeconds(DestroyTime);
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Enemy") || col.CompareTag("Pedestrian"))
        {
            if (col.GetComponent<EnemyAI_Alternate>())
            {
                EnemyAI_Alternate enemy = col.GetComponent<EnemyAI_Alternate>();
                GameManager GM = enemy.gameManager;

                PlayerScript PS = GM.playerObject.GetComponent<PlayerScript>();

                // Damage and blood come from whichever weapon is equipped at impact, read through
                // PlayerScript.
                int Damage = PS.PlayerWeapons[PS.CurrentEquippedWeapon].W_DamageAmount;
                bool showBlood = PS.PlayerWeapons[PS.CurrentEquippedWeapon].W_ShowBlood;

           
                enemy.GetHit(Damage, showBlood, true);

                // Destroy takes effect at the end of the frame, so the line after this block still
                // runs.
                Destroy(gameObject);
            }
            // Any tagged hit turns the collider off, even when no enemy script was found, so it
            // can't hit again.
            GetComponent<SphereCollider>().enabled = false;
        }
        if(col.gameObject.layer == 14)
        {
            Destroy(gameObject);
        }
    }
}
