using UnityEngine;

/// <summary>
/// A jet-ski; jetskiMesh is the visible body the follow camera targets.
/// </summary>
public class JetskiController : MonoBehaviour
{
    public GameObject jetskiMesh;
}
