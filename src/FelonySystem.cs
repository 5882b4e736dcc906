using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's wanted (heat) level. Crimes raise it up to max_HeatLevel; it drops one whole level
/// after each coolDownTime seconds in which no policeman is chasing the player. Heat stays a whole
/// number because every change is 1 or 2, which the police checks (== 1, >= 2) rely on.
/// </summary>
public class FelonySystem : MonoBehaviour
{
    public float current_heatLevel;
    public float max_HeatLevel = 5f;
    // Seconds without a chasing policeman for the heat to drop one level.
    public float coolDownTime = 30f;
    // While true, NPCs ignore the player (EnemyAI_Alternate.PlayerDetected).
    public bool InConversation;
    public List<EnemyAI_Alternate> _PoliceMenBehindTony = new List<EnemyAI_Alternate>();

    private float coolDownTimer;

    public void IncreaseHeatLevel(float val)
    {
        current_heatLevel = Mathf.Min(current_heatLevel + val, max_HeatLevel);
        coolDownTimer = 0;
    }

    public void AddThisPoliceMan(EnemyAI_Alternate police)
    {
        if (!_PoliceMenBehindTony.Contains(police))
        {
            _PoliceMenBehindTony.Add(police);
        }
    }

    public void RemoveThisPoliceMan(EnemyAI_Alternate police)
    {
        _PoliceMenBehindTony.Remove(police);
    }

    /// <summary>
    /// A pedestrian phoned the police: one level of heat.
    /// </summary>
    public void PedestrianCallReport()
    {
        if (current_heatLevel < max_HeatLevel)
        {
            IncreaseHeatLevel(1f);
        }
    }

    void Update()
    {
        // Police that were deactivated (despawned, pooled) without dying no longer chase.
        _PoliceMenBehindTony.RemoveAll(p => p == null || !p.gameObject.activeInHierarchy || p.isDead || !p.playerDetected);

        if (current_heatLevel > 0 && _PoliceMenBehindTony.Count == 0)
        {
            coolDownTimer += Time.deltaTime;
            if (coolDownTimer >= coolDownTime)
            {
                coolDownTimer = 0;
                current_heatLevel = Mathf.Max(current_heatLevel - 1f, 0f);
            }
        }
        else
        {
            coolDownTimer = 0;
        }
    }
}
