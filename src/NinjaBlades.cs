using UnityEngine;

/// <summary>
/// Marks a thrown blade prefab. PlayerWeaponObject.ThrowProjectile and
/// PlayerWeaponScript.ThrowBladeAttack only test for it, and give a blade a straight 20 units per
/// second flight instead of the lobbed throw.
/// </summary>
public class NinjaBlades : MonoBehaviour
{
}
