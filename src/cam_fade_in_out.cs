/*
 * Each frame keeps the field of view at or above 60 and then lowers it by speed; once it reaches
 * 60 it settles at 60 minus speed, for example 58 with speed 2.
 */
using UnityEngine;

public class cam_fade_in_out : MonoBehaviour
{
    Camera cm;

    [Range(0.5f, 5f)]
    public float speed;

    void Start()
    {
        cm = GetComponent<Camera>();
    }

    void LateUpdate()
    {
        cm.fieldOfView = Mathf.Clamp(cm.fieldOfView, 60f, cm.fieldOfView);
        cm.fieldOfView -= speed;
    }
}
