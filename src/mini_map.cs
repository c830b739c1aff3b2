/*
 * Zooms the minimap camera out while Up arrow is held and back in otherwise, by update_view_rate
 * per physics step, kept within min_view and max_view.
 */
using UnityEngine;

public class mini_map : MonoBehaviour
{
    Camera cam;
    public float update_view_rate;
    public float max_view;
    public float min_view;

    void Start()
    {
        cam = GetComponent<Camera>();
    }

    void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            cam.fieldOfView = cam.fieldOfView + update_view_rate;
        }
        else
		{
            cam.fieldOfView = cam.fieldOfView - update_view_rate;
		}
        cam.fieldOfView = Mathf.Clamp(cam.fieldOfView, min_view, max_view);
		}
}
