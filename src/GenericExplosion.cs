using UnityEngine;

/// <summary>
/// Marks a thrown explosive prefab and says what kind it is. The throw code reads itemType: a smoke
/// bomb is dropped where it spawns, napalm and explosions are lobbed at 45 degrees. Damage on
/// contact comes from ProjectilePrefab on the same prefab, not from here.
/// </summary>
public class GenericExplosion : MonoBehaviour
{
    public enum ItemType
    {
        SmokeBomb,
        Napalm,
        Explosion
    }

    public ItemType itemType;
}
