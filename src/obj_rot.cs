/*
 * Spins the object about any mix of enabled axes at speed degrees per second, with each enabled
 * flag adding its own rotation every physics step.
 */
using UnityEngine;
using UnityEngine.UI;

public class obj_rot : MonoBehaviour
{
    public bool right_rotation;
    public bool left_rotation;
    public bool up_rotation;
    public bool forward_rotation;

    public int speed;



    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if(forward_rotation) {
            transform.Rotate(Vector3.forward * Time.deltaTime * speed);
        }
        if (up_rotation) {
            transform.Rotate(Vector3.up * Time.deltaTime * speed);
        }
        if (left_rotation) {
            // Left and right are opposite axes, so enabling both cancels out.
            transform.Rotate(Vector3.left * Time.deltaTime * speed);
        }
        if (right_rotation) {
            transform.Rotate(Vector3.right * Time.deltaTime * speed);
        }
    }

}
