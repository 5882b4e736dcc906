using System.Collections.Generic;
using UnityEngine;

public class MeleeWeapons : MonoBehaviour {
	public EnemyAI_Alternate eai;
	public List<HitCheck> AvailableMeleeWeapon;
	public HitCheck Current_Equipped_Weapon;

	public void EquipMeleeWeapon()
	{
		if(eai.Current_Attack_Type != EnemyAI_Alternate.ATTACK_TYPE.MeleeWeapon)
		{
			eai.Current_Attack_Type = EnemyAI_Alternate.ATTACK_TYPE.MeleeWeapon;
		}

		// There is no break, so the last owned one in the list becomes the equipped weapon; the
		// one equipped before it is switched off.
		for(int i = 0; i < AvailableMeleeWeapon.Count; i ++)
		{
			if(AvailableMeleeWeapon[i].hasWeapon)
			{
				if(Current_Equipped_Weapon && Current_Equipped_Weapon != AvailableMeleeWeapon[i])
				{
					Current_Equipped_Weapon.gameObject.SetActive(false);
				}
				Current_Equipped_Weapon = AvailableMeleeWeapon[i];
				Current_Equipped_Weapon.gameObject.SetActive(true);
				eai.nma.stoppingDistance = Current_Equipped_Weapon.Weapon_Attack_Range;
			}
		}

	}
}
