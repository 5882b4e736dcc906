// Stand-in for Invector's vThirdPersonInput (no Invector asset here): a component on the player that forwards pause/resume to the motor.
using UnityEngine;

public class vThirdPersonInput : MonoBehaviour
{
    public enum InputType { CrossPlatformInput, MouseKeyboard, Controler }

    // 0 = pause, 1 = resume; the motor on the same object does the work
    public void PauseGame(int val)
    {
        GetComponent<Invector.vThirdPersonMotor>().PauseGame(val);
    }
}
