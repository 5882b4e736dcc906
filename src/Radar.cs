using UnityEngine;

/// <summary>
/// A point shown on the radar (GameManager.Story_RadarPoint); LevelManager switches off the
/// scripts on its object.
/// </summary>
public class Radar : MonoBehaviour
{
}
