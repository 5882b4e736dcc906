/*
 * Moves a shop camera toward a selected item and back, easing rotation, field of view and position
 * a little each frame. LookAtTarget aims a helper transform at Target and starts movement toward
 * Target's height and depth. It sets the zoom goal to 60 and then, 0.1 seconds later, to
 * ZoomValue, and movement stops 2 seconds after it starts. zoomOutCam sets the zoom goal back to
 * 60 and points Target at a saved copy of the starting pose. Update reads the goal fields that
 * these methods write.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMoveShop : MonoBehaviour
{

    public Transform Target;
    public float speed = 0.2f;

    Camera cam;

    public float ZoomValue;
    public Transform tempObject;

    private Transform targetRotation;
    private Transform currentRotation;
    private Transform startingRotation;

    public float lerpZoomSpeed;

    public float currentValZoom;
    public float targetValueZoom;

    private float zoomOut = 60f;
    private bool isZooming;

    public bool isRotating;
    public bool isMovement;

    private Transform currentPos;

    // Start is called before the first frame update
    void Start()
    {
        cam = GetComponent<Camera>();
        currentRotation = this.gameObject.transform;
        // Holds the camera's starting position and rotation on a separate object, so zoomOutCam
        // can send movement back to it.
        startingRotation = Instantiate(new GameObject()).transform;
        startingRotation.position = this.gameObject.transform.position;
        startingRotation.rotation = this.gameObject.transform.rotation;
        targetRotation = currentRotation;
        currentValZoom = cam.fieldOfView;
        targetValueZoom = currentValZoom;
    }

    // Update is called once per frame
    void Update()
    {
        if (currentRotation != targetRotation && isRotating)
        {
            // The start of the lerp is the camera's own rotation, read again every frame, so the
            // camera eases toward the goal and slows as it closes in.
            transform.localRotation = Quaternion.Lerp(currentRotation.localRotation, targetRotation.localRotation, Time.deltaTime * speed);
        }

        if (currentValZoom != targetValueZoom)
        {
            cam.fieldOfView = Mathf.Lerp(currentValZoom, targetValueZoom, Time.deltaTime * lerpZoomSpeed);
            // Storing the new value makes the next frame lerp onward from it.
            currentValZoom = cam.fieldOfView;
        }

        if (isMovement)
        {
            // x stays fixed. y and z each move the fraction Time.deltaTime * speed of the
            // remaining gap: with speed 0.2 and 0.02 s frames, that is 0.4% per frame.
            this.gameObject.transform.position = new Vector3(currentPos.position.x, Mathf.Lerp(currentPos.position.y, Target.position.y, Time.deltaTime * speed), Mathf.Lerp(currentPos.position.z, Target.position.z, Time.deltaTime * speed));
        }

        currentPos = this.gameObject.transform;
    }

    public void LookAtTarget()
    {
        tempObject.LookAt(Target.position);
        targetRotation = tempObject.transform;
        isRotating = false;
        isMovement = true;
        StartCoroutine("WaitForZoomOut");
        StartCoroutine("waitForCloseLerping");
    }

    IEnumerator waitForCloseLerping()
    {
        yield return new WaitForSeconds(2);
        isMovement = false;
    }

    IEnumerator WaitForZoomOut()
    {
        isZooming = true;
        targetValueZoom = zoomOut;

        yield return new WaitForSeconds(0.1f);
        targetValueZoom = ZoomValue;

    }

    public void zoomOutCam()
    {
        targetValueZoom = zoomOut;
        targetRotation.localRotation = Quaternion.identity;
        isMovement = true;
        Target = this.startingRotation;
    }
}
