using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Script which allows to rotate an object by pressing the left mouse button and moving your mouse.
/// You also need a collider on the object and a rigidbody with the following settings:
/// Mass: 1000
/// Angular Drag: 100
/// No gravity
/// No Constraints
/// </summary>


public class PhysicsRotator : MonoBehaviour
{
    public ObjectRotationMode e_ObjectRotationMode;
    private Rigidbody rb_rotatedObject;

    [Tooltip("The speed of the object rotation when dragging.")]
    public int f_RotationSpeed = 1000;
    public Vector3 v3_RotationAxis = Vector3.right;


    public void Start()
    {
        rb_rotatedObject = transform.GetComponent<Rigidbody>();
        if (rb_rotatedObject == null)
            Debug.LogError("PhysicsRotator needs a rigidbody and collider attached. Make sure the mass, angular drag, collider bounds and contraints are set up proper too.");
    }

    public void OnMouseDown()
    {
        TargetManager.b_SwipeDisabledGlobally = true;
    }

    public void OnMouseDrag()
    {
        if (e_ObjectRotationMode == ObjectRotationMode.OneFingerOneAxis)
        {
            // Both mouse axes drive the same axis, with X negated. Torque per unit of mouse delta
            // is speed times fixed step, e.g. 1000 * 0.02 = 20.
            rb_rotatedObject.AddTorque(v3_RotationAxis * Input.GetAxis("Mouse X") * -f_RotationSpeed * Time.fixedDeltaTime);
            rb_rotatedObject.AddTorque(v3_RotationAxis * Input.GetAxis("Mouse Y") * +f_RotationSpeed * Time.fixedDeltaTime);
        }
        else if (e_ObjectRotationMode == ObjectRotationMode.OneFingerAllAxis)
        {
            // AddTorque works in world space, so horizontal drags turn about world Z and vertical
            // drags about world X.
            rb_rotatedObject.AddTorque(Vector3.forward * Input.GetAxis("Mouse X") * -f_RotationSpeed * Time.fixedDeltaTime);
            rb_rotatedObject.AddTorque(Vector3.right * Input.GetAxis("Mouse Y") * +f_RotationSpeed * Time.fixedDeltaTime);
        }
    }

    public void OnMouseUp()
    {
        StartCoroutine(EnableGlobalSwipe());
    }

    IEnumerator EnableGlobalSwipe()
    {
        // Waiting one frame keeps swiping disabled for the rest of the release frame.
        yield return null;
        TargetManager.b_SwipeDisabledGlobally = false;
    }
}
