using UnityEngine;

/// <summary>
/// One of an NPC's vision triggers (under its EnemyVision object). While the player is inside
/// (castLine), a line is cast each frame from here to the player; when nothing solid is in between,
/// the NPC has seen the player. The NPC clears castLine when it stops looking.
/// </summary>
public class PlayerDetected : MonoBehaviour
{
    public EnemyAI_Alternate eai;
    public bool castLine;
    // Aims the line at the player's chest rather than the feet.
    public float targetHeight = 1f;

    private Transform target;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            target = col.transform;
            castLine = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            castLine = false;
        }
    }

    private void Update()
    {
        if (!castLine || !target)
        {
            return;
        }
        if (!eai)
        {
            eai = GetComponentInParent<EnemyAI_Alternate>();
        }

        Vector3 from = transform.position;
        Vector3 to = target.position + Vector3.up * targetHeight;
        RaycastHit[] hits = Physics.RaycastAll(from, to - from, (to - from).magnitude, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore);

        // The NPC's own colliders don't block its view; the nearest other collider decides.
        float nearest = Mathf.Infinity;
        Transform seen = null;
        foreach (RaycastHit hit in hits)
        {
            if (eai && hit.transform.IsChildOf(eai.transform))
            {
                continue;
            }
            if (hit.distance < nearest)
            {
                nearest = hit.distance;
                seen = hit.transform;
            }
        }

        if (seen == null || seen == target || seen.IsChildOf(target))
        {
            castLine = false;
            if (eai)
            {
                eai.PlayerDetected();
            }
        }
    }
}
