using UnityEngine;

/// <summary>
/// The minimap's on-screen drawing, on the minimap camera; the UI only switches it on and off.
/// </summary>
public class GUIManager : MonoBehaviour
{
}
