/*
 * Moves traffic without a NavMesh, sliding the object straight toward the current waypoint at
 * speed and turning it to face that point. The random car body is hidden beyond 200 units from the
 * player and shown within 200 unless the car has collided. Speed drops to 0 when another traffic
 * car is within 5 units ahead or after hitting the player, and resume or race_agent restores
 * default_speed.
 */
using UnityEngine;

public class car_traffic_lerp : MonoBehaviour
{
    public float speed;
    float default_speed;

    public int ray_length;
    public bool is_racing;
    public GameObject[] traffic_cars_prefabs;
    int rnd_car;
    GameObject player;
    bool colided;
    public Transform[] points;
    int destPoint;

    // Start is called before the first frame update
    void Start()
    {
        // Indices 0 to 12, so traffic_cars_prefabs needs at least 13 entries.
        rnd_car = Random.Range(0, 13);
        Instantiate(traffic_cars_prefabs[rnd_car], transform.position, transform.rotation, transform);
        colided = false;
        player = GameObject.FindGameObjectWithTag("Player");
        if (is_racing)
        {
            speed = Random.Range(20, 30);
        }
        // Saved after the racing override, so resume and race_agent restore the randomized racing
        // speed.
        default_speed = speed;
        // Start advances the index at once, so with three points the car first heads for
        // points[1].
        GotoNextPoint();
    }

    void GotoNextPoint()
    {
        if (points.Length == 0)
            return;

        destPoint = (destPoint + 1) % points.Length;
    }

    void FixedUpdate()
    {
        if (Vector3.Distance(transform.position, player.transform.position) > 200f)
        {
            foreach (Transform item in transform)
            {
                item.gameObject.SetActive(false);
            }
        }
        else if (!colided && Vector3.Distance(transform.position, player.transform.position) < 200f)
        {
            foreach (Transform item in transform)
            {
                item.gameObject.SetActive(true);
            }
        }

        // While stopped, the car doesn't skip to the next waypoint even if it is within 5 units.
        if (speed > 0f && Vector3.Distance(points[destPoint].position, transform.position) < 5f)
        {
            GotoNextPoint();
        }

        if (colided && Vector3.Distance(transform.position, player.transform.position) > 200f)
        {
            Destroy(gameObject);
        }

        RaycastHit hit;
        if (!colided && !is_racing && Physics.Raycast(transform.position, transform.forward, out hit, 5f) && hit.transform.tag == "traffic_car")
        {
            Debug.Log("3");
            speed = 0f;
            Invoke("resume", 3f);
        }
        // MoveTowards never goes past the waypoint, so the 5 unit check above is reached before
        // overshooting.
        transform.LookAt(points[destPoint]);
        transform.position = Vector3.MoveTowards(transform.position, points[destPoint].position, speed * Time.deltaTime);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (!is_racing)
            {
                colided = true;
            }
            // Normal traffic has no resume scheduled here, so it stays stopped until destroyed
            // unless a resume from an earlier blockage is still pending.
            speed = 0f;

            if (is_racing)
            {
                Invoke("race_agent", 0.3f);
            }
        }
    }

    void resume()
    {
        speed = default_speed;
    }

    void race_agent()
    {
        speed = default_speed;
    }
}
