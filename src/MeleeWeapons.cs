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

		// There is no break, so every owned weapon is switched on and the last owned one in the
		// list becomes the equipped weapon.
		for(int i = 0; i < AvailableMeleeWeapon.Count; i ++)
		{
			if(AvailableMeleeWeapon[i].hasWeapon)
			{
				Current_Equipped_Weapon = AvailableMeleeWeapon[i];
				Current_Equipped_Weapon.gameObject.SetActive(true);
				eai.nma.stoppingDistance = Current_Equipped_Weapon.Weapon_Attack_Range;
			}
		}

	}
}
