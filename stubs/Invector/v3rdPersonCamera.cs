// Stand-in for Invector's v3rdPersonCamera (no Invector asset here): the player camera keeps its state name and orbit angles,
// and follows its target (the player) at its orbit offset.
using UnityEngine;

public class v3rdPersonCamera : MonoBehaviour
{
    public string currentStateName = "Default";
    public bool isCull;
    public float mouseX, mouseY;
    public Transform lockTarget, target;
    public float defaultDistance = 2.5f, height = 1.4f;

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

    // turned to the orbit angles, it stays that far behind a point that high above its target
    void LateUpdate()
    {
        if (target == null) return;
        transform.rotation = Quaternion.Euler(mouseY, mouseX, 0);
        transform.position = target.position + Vector3.up * height - transform.forward * defaultDistance;
    }
}
