/*
 * Runs an enemy's ranged attacks. Equipping picks the weapon and sets the agent's stopping
 * distance. FireAnimCall restarts the FireW coroutine, which sweeps a sphere forward from
 * RayCast_Pos, damages a hit player or player car and plays the weapon's effects. While burst
 * shots remain it restarts itself after fireRate. Once the burst runs out it waits 1.5 seconds,
 * refills the burst, then clears isFiring and the AI's inAttack. FireWeapon repeats that loop in a
 * shorter form, and both write their results into the shared hit field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RangedWeapons : MonoBehaviour 
{
	public EnemyAI_Alternate eai;
	public List<WeaponScript> AvailableRangedWeapons;
	public WeaponScript Current_Equipped_Weapon;
	public bool lookingAtEnemy = true;

	public GameObject RayCast_Pos;

	private LineRenderer weaponAimLineRenderer;

	public List<string> captiveTags;
	public List<string> enemyTags;

	public LayerMask hitLayers;
	public bool lookingAtCaptive;
	public bool isFiring;
	public GameObject lastTarget;
	RaycastHit hit;

	/// <summary>
	/// There is no break, so the last owned weapon in the list is equipped and sets the agent's
	/// stopping distance; the others are put away.
	/// </summary>
	public void EquipRangedWeapon()
	{
		
		if(eai.Current_Attack_Type != EnemyAI_Alternate.ATTACK_TYPE.RangedWeapon)
		{
			eai.Current_Attack_Type = EnemyAI_Alternate.ATTACK_TYPE.RangedWeapon;
		}

		for(int i = 0; i < AvailableRangedWeapons.Count; i ++)
		{
			if(AvailableRangedWeapons[i].hasWeapon)
			{
				// The weapon equipped before is put away, so only the one equipped shows.
				if(Current_Equipped_Weapon && Current_Equipped_Weapon != AvailableRangedWeapons[i])
				{
					Current_Equipped_Weapon.gameObject.SetActive(false);
				}
				Current_Equipped_Weapon = AvailableRangedWeapons[i];
				Current_Equipped_Weapon.gameObject.SetActive(true);
				eai.nma.stoppingDistance = Current_Equipped_Weapon.Weapon_Attack_Range;
			}
		}

	}

	/// <summary>
	/// After 3 seconds this makes every later refill a one-shot burst. It clears lastTarget only
	/// when lookingAtEnemy was still true, and it always ends with lookingAtEnemy false.
	/// </summary>
	public IEnumerator ResetBurstLimit()
	{
		yield return new WaitForSeconds(3f);
		Current_Equipped_Weapon.attack_Per_Busts = 1;

		if(lookingAtEnemy)
		{
			lastTarget = null;
		}

		lookingAtEnemy = false;
	}

	/// <summary>
	/// Waits 2 seconds and acts only if lookingAtCaptive is still set by then.
	/// </summary>
	IEnumerator StillLookingAtCaptive(RaycastHit hit)
	{
		yield return new WaitForSeconds(2);
		if(lookingAtCaptive)
		{
			LookingAtCaptiveAction(hit);
		}
	}
	public void LookingAtCaptiveAction(RaycastHit hit)
	{


	
	}
			

	public void FireTrigger()
	{
		GetComponent<Animator>().SetTrigger("Fire");
	}

	public void FireAnimCall()
	{
		// Stopping by name ends any running FireW chain before a new one starts, so shots never
		// overlap. The burst count is not reset here, so a restarted chain continues from what is
		// left.
		StopCoroutine("FireW");
		StartCoroutine("FireW");
	
	}
		
	public IEnumerator FireW()
	{
		if(Current_Equipped_Weapon)
		{
			isFiring = true;

			// The sphere has radius 0.2, reaches 500 units and sees only hitLayers. A hit counts
			// only if its tag is in enemyTags and is also "Player" or "PlayerCar".
			if (Physics.SphereCast(RayCast_Pos.transform.position, 0.2f, RayCast_Pos.transform.forward, out hit, 500, hitLayers))
			{

				if (enemyTags.Contains(hit.collider.tag))
				{
					if (hit.collider.CompareTag("Player"))
					{
						hit.transform.GetComponent<PlayerScript>().vtdc.CustomDamage(Current_Equipped_Weapon.damage);
					}
					else if (hit.collider.CompareTag("PlayerCar"))
					{
						// Cars take a fixed 2 damage, not the weapon's damage value.
						hit.transform.GetComponentInParent<CarScript>().CarDamageHit(2);

						if (Current_Equipped_Weapon.HitParticle)
						{
							Current_Equipped_Weapon.HitParticle.transform.position = hit.point;
							Current_Equipped_Weapon.HitParticle.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
							Current_Equipped_Weapon.HitParticle.Play();
						}
					}
				}
			}

			// Every shot uses up the burst and plays the fire effects, hit or miss.
			Current_Equipped_Weapon.remainingBurst--;
			Current_Equipped_Weapon.Fire();
			if (Current_Equipped_Weapon.remainingBurst <= 0)
			{
				Current_Equipped_Weapon.remainingBurst = 0;
			}

			// With attack_Per_Busts at 3 this gives three shots fireRate apart, then a 1.5-second
			// pause, then a refill to 3.
			if (Current_Equipped_Weapon.remainingBurst > 0)
			{
				yield return new WaitForSeconds(Current_Equipped_Weapon.fireRate);
				// Restarting by name lets FireAnimCall's StopCoroutine reach every link of the
				// chain.
				StartCoroutine("FireW");
			}
			else
			{
				yield return new WaitForSeconds(1.5f);
				isFiring = false;

				Current_Equipped_Weapon.remainingBurst = Current_Equipped_Weapon.attack_Per_Busts;
				eai.inAttack = false;
			}
		}

	}

	/// <summary>
	/// Sweeps 100 units on every layer. The burst counts down on every shot, hit or miss.
	/// </summary>
	public IEnumerator FireWeapon()
	{
		if(Current_Equipped_Weapon)
		{
			Current_Equipped_Weapon.Fire();
			// Here the count is not clamped, so it can drop below zero. The else branch below then
			// refills it.
			Current_Equipped_Weapon.remainingBurst--;
			// This sweep reaches 100 units and is not limited to hitLayers, and cars take no
			// damage from it.
			if (Physics.SphereCast(RayCast_Pos.transform.position, 0.2f, RayCast_Pos.transform.forward, out hit, 100))
			{

				if (enemyTags.Contains(hit.collider.tag))
				{
					if (hit.collider.CompareTag("Player"))
					{
						hit.transform.GetComponent<PlayerScript>().vtdc.CustomDamage(Current_Equipped_Weapon.damage);
					}
				}
			}
		}

		if(Current_Equipped_Weapon && Current_Equipped_Weapon.remainingBurst > 0)
		{
			yield return new WaitForSeconds(Current_Equipped_Weapon.fireRate);
			StartCoroutine("FireWeapon");
		}
		else if(Current_Equipped_Weapon)
		{
			yield return new WaitForSeconds(1.5f);
			isFiring = false;
			eai.inAttack = false;
			Current_Equipped_Weapon.remainingBurst = Current_Equipped_Weapon.attack_Per_Busts;
		}
	}
				

			
	public void Instantiate_Projectile()
	{
		GameObject pr = Instantiate(Current_Equipped_Weapon.projectile_prefab, RayCast_Pos.transform.position, RayCast_Pos.transform.rotation);
		// The projectile gets a fixed speed of 20 along the spawn point's forward direction.
		pr.GetComponent<Rigidbody>().velocity = pr.transform.forward * 20;
	}
	public void SetAnimatorFireBoolFalse()
	{
	}
}
