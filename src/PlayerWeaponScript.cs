using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player weapon. Fire() does an instant raycast hit and ThrowBladeAttack() spawns a projectile.
/// Both spend roundLeft and write it to the UI.
/// </summary>
public class PlayerWeaponScript : MonoBehaviour
{
    public List<string> enemyTags;                                      //List used to determine which objects the weapon will hit.
    public int damage;                                                  //Amount of damage the weapon causes.
    public AudioClip fireSound;                                         //Sound the weapon makes when fired.
    public int maxRounds;                                          //Maximum number of rounds before the gun needs to reload. 
    public int roundLeft;                                               //Number of rounds remaining before the gun needs to reload.
    public GameObject muzzleFlash;                                      //GameObject of the muzzle flash effect.
    public GameObject hitMark;
    public GameObject projectileWeapon_prefab;
    public Transform fireRaycastOrigin;
    private GameManager gm;
    private AudioSource audiosource;
    public int ThrowAnim_ID;
    public int WeaponShootAnim_ID;
    private RaycastHit hit;
    public Sprite weaponSprite;
    public bool isAvailable;
    void Start()
    {
        // Needs a scene object named exactly "GameManager" with a GameManager component, or Start
        // throws here.
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        audiosource = GetComponent<AudioSource>();
    }

    public void Fire()
    {
        // Check if the weapon has rounds to fire.
        if (roundLeft > 0)
        {
            audiosource.PlayOneShot(fireSound);                         // Play sound effect of the muzzle flash.
            muzzleFlash.SetActive(true);                                // Activate muzzle flash gameObject.
            // Detect if the weapon fires a raycast.                    

            if (Physics.Raycast(fireRaycastOrigin.position, fireRaycastOrigin.forward, out hit))
            {
                if (enemyTags.Contains(hit.collider.tag))               // Check if the hit gameObject has a tag that is included in the list.
                {
                    if (hit.collider.CompareTag("Enemy"))
                    {
                        // Assumes every collider tagged "Enemy" carries EnemyAI_Alternate on the
                        // same GameObject.
                        hit.collider.gameObject.GetComponent<EnemyAI_Alternate>().GetHit(damage, true, false);
                    }
                    else if (hit.collider.CompareTag("Pedestrian"))
                    {
                    }
                }
                else if (hit.collider.isTrigger == false)
                {
                }
            }
            roundLeft = roundLeft - 1;                                  // Subtract round ammount.
        }
        else
        {
            // Also pulls a count that went negative back to zero.
            roundLeft = 0;                                              // If no rounds are left make sure round ammount is zero.
        }

        // The ammo text is refreshed on every call, including empty trigger pulls.
        gm.uicontroller.gunAmmo_Count_UI.text = roundLeft.ToString();
    }

    public void ThrowBladeAttack(float distance)
    {
        GameObject projectile = Instantiate(projectileWeapon_prefab, fireRaycastOrigin.transform.position, fireRaycastOrigin.transform.rotation);
        if (projectile.GetComponent<NinjaBlades>())
        {
            // Blades fly straight along the spawn forward at 20 units per second, with no arc.
            projectile.GetComponent<Rigidbody>().velocity = projectile.transform.forward * 20;
        }
        if (projectile.GetComponent<GenericExplosion>() && projectile.GetComponent<GenericExplosion>().itemType != GenericExplosion.ItemType.SmokeBomb)
        {
            // 45-degree range formula v = sqrt(g * R), with 1.5 taken off the distance. For
            // example, distance 11.5 gives sqrt(9.8 * 10), about 9.9. As an impulse this equals
            // that speed only for a body of mass 1. A distance below 1.5 gives NaN.
            float Vu = Mathf.Sqrt( 9.8f * (distance - 1.5f)/1);
            // The origin is tilted up 45 degrees only to get the launch direction. It is reset
            // right after, because Fire() raycasts along the same forward.
            fireRaycastOrigin.localRotation = Quaternion.Euler(-45, 0, 0);
            projectile.GetComponent<Rigidbody>().AddForce(fireRaycastOrigin.forward * Vu, ForceMode.Impulse);
            fireRaycastOrigin.localRotation = Quaternion.Euler(0, 0, 0);
        }
        // There is no zero check, so callers must test roundLeft before throwing.
        roundLeft = roundLeft - 1;

        gm.uicontroller.throw_Count_UI.text = roundLeft.ToString();
        // Donot Execute Standard Weapons Fire code here.
    }
}
