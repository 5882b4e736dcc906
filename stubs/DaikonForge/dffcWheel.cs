// Stand-in for the Daikon Forge wheel control dffcWheel (no Unity here): ResetOneShot() lets the wheel spin once more.
using UnityEngine;

public class dffcWheel : MonoBehaviour
{
    private bool oneShotUsed;

    public void ResetOneShot()
    {
        oneShotUsed = false;
    }
}
