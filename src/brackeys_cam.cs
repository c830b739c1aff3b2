/*
 * Each physics step, moves the camera part of the way toward target plus offset and turns it to
 * face the target.
 */
using UnityEngine;

public class brackeys_cam : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    public float smoothSpeed = 0.125f;

    void FixedUpdate()
    {
        Vector3 desiredPosition = target.position + offset;
        // With smoothSpeed 0.125 the camera covers one eighth of the remaining gap each physics
        // step.
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
        transform.position = smoothedPosition;

        transform.LookAt(target);
    }
}
