/*
 * Holds two inspector values for hand-to-hand attack range and speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandToHandCombat : MonoBehaviour {

	public float Hand2Hand_AttackRange;
	public float Hand2Hand_Attack_Speed = 3;
}
