/*
 * Drives a physics car around waypoints with EVP inputs until it touches anything other than the
 * ground, after which it brakes. A coroutine every 2 seconds hides the chosen body beyond 150
 * units from the player and returns a touched car to its start position and first waypoint once
 * the player is over 250 units away. When the chase level in chase_stars reaches 3, Update
 * disables the script, and the coroutine's while (enabled) loop stops at its next check.
 */
using UnityEngine;

public class car_traffic_phy : MonoBehaviour
{
    Transform player;
    float distance;
    int rnd;
    public bool touched;

    int destPoint;
    public Transform[] points;

    public GameObject[] car_list;

    Vector3 start_pos;

    EVP.VehicleController vc;

    Rigidbody rb;

    public float rot_speed;

    public chase_stars cs;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        vc = GetComponent<EVP.VehicleController>();
        // Only one entry of car_list is activated as this car's visible body.
        rnd = Random.Range(0, car_list.Length);
        car_list[rnd].SetActive(true);
        player = GameObject.FindGameObjectWithTag("Player").transform;
        start_pos = transform.position;
        StartCoroutine(calculator());
    }

    void Update()
    {
        if (cs.stars_number < 3)
        {
            if (!touched)
            {
                move_on();
                // Reaching a waypoint brakes for that frame only; the next frame move_on sets
                // throttle again toward the new point.
                if (Vector3.Distance(points[destPoint].position, transform.position) < 5f)
                {
                    GotoNextPoint();
                    stop();
                }
            }
            else
            {
                // A touched car holds full brake until calculator resets it.
                stop();
            }
        }
        else
        {
            this.enabled = false;
        }
    }

    System.Collections.IEnumerator calculator()
    {
        while (enabled)
        {
            distance = Vector3.Distance(transform.position, player.position);

            if (distance > 150f)
            {
                car_list[rnd].transform.GetComponent<MeshRenderer>().enabled = false;
            }
            else
            {
                car_list[rnd].transform.GetComponent<MeshRenderer>().enabled = true;
            }

            if (touched && distance > 250f)
            {
                // The reset happens only when the player is far enough away not to see the car
                // jump.
                transform.position = start_pos;
                touched = false;

                destPoint = 0;
            }
            yield return new WaitForSeconds(2f);
        }
    }

    public void push_me()
    {
        // Uses the default force mode, pushing the car backward and upward.
        rb.AddForce((-transform.forward + Vector3.up) * 10000f);
    }

    void stop()
    {
        vc.brakeInput = 1f;
        vc.throttleInput = 0f;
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

        destPoint = (destPoint + 1) % points.Length;
    }

    void look()
    {
        Vector3 direction = points[destPoint].position - transform.position;
        direction.y = 0;

        Quaternion rot = Quaternion.LookRotation(direction);

        transform.rotation = Quaternion.Slerp(transform.rotation, rot, rot_speed * Time.deltaTime);
    }

    void OnCollisionEnter(Collision collision)
    {
        // Any contact other than the ground, such as another car or a wall, sets touched.
        if (collision.gameObject.tag != "ground")
        {
            touched = true;
        }
    }
}
