// Stand-in for Invector's v3rdPersonCamera (no Invector asset here): the player camera keeps its state name and orbit angles.
using UnityEngine;

public class v3rdPersonCamera : MonoBehaviour
{
    public string currentStateName = "Default";
    public bool isCull;
    public float mouseX, mouseY;
    public Transform lockTarget;

    public void ChangeState(string stateName, bool hasSmooth)
    {
        currentStateName = stateName;
    }

    // adds the input to the orbit angles and turns the camera to them
    public void RotateCamera(float x, float y)
    {
        mouseX += x;
        mouseY += y;
        transform.rotation = Quaternion.Euler(mouseY, mouseX, 0);
    }
}
