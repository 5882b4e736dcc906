// Stand-in for Daikon Forge GUI's dfAtlas (no Unity here): a sprite atlas, only passed around.
using UnityEngine;

public class dfAtlas : MonoBehaviour
{
}
