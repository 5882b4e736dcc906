/*
 * Holds a weapon's stats and burst counters, which RangedWeapons reads and changes.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour
{
    public int damage;
    public float Weapon_Attack_Range;
	public int attack_Per_Busts;
	public int remainingBurst;
	public float fireRate;
	public bool hasWeapon;
	public GameObject projectile_prefab;
	public AudioClip fireSound;
	public GameObject muzzleFlash;
	public ParticleSystem HitParticle;



    void Start ()
    {
		

	}
    /// <summary>
    /// Each effect is optional: the sound plays only with an AudioSource here, the flash only if
    /// assigned.
    /// </summary>
    public void Fire()
    {
		if(GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().PlayOneShot(fireSound);
		}
		if(muzzleFlash)
		{
			muzzleFlash.GetComponent<ParticleSystem>().Play();
		}

    }
}
