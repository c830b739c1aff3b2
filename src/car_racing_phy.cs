/*
 * Drives a vehicle around a loop of waypoints at full throttle, steering it toward the current
 * point each frame. When the car comes within 25 units of that point it moves to the next one, and
 * after the last point the index wraps back to the first.
 */
using UnityEngine;

public class car_racing_phy : MonoBehaviour
{
    int destPoint;
    public Transform[] points;
    EVP.VehicleController vc;
    public float rot_speed;

    void Start()
    {
        vc = GetComponent<EVP.VehicleController>();
    }

    void Update()
    {
        move_on();
        if (Vector3.Distance(points[destPoint].position, transform.position) < 25f)
        {
            GotoNextPoint();
        }
    }

    void move_on()
    {
        look();
        vc.brakeInput = 0f;
        vc.throttleInput = 1f;
    }

    void GotoNextPoint()
    {
        if (points.Length == 0)
            return;

        // The modulo wraps the index, so with 4 points index 3 goes back to 0.
        destPoint = (destPoint + 1) % points.Length;
    }

    void look()
    {
        Vector3 direction = points[destPoint].position - transform.position;
        direction.y = 0;

        Quaternion rot = Quaternion.LookRotation(direction);

        transform.rotation = Quaternion.Slerp(transform.rotation, rot, rot_speed * Time.deltaTime);
    }
}
