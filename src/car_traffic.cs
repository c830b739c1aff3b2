/*
 * Spawns a random car body as a child and drives it with a NavMeshAgent through a looping list of
 * waypoints. FixedUpdate turns the body on near the player, moves to the next waypoint within 5
 * units, and pauses normal traffic for 3 seconds when another car or the player is just ahead. A
 * collision with the player disables the agent; racing cars get it back after 0.3 seconds, while
 * normal traffic is destroyed once the player is more than 200 units away.
 */
using UnityEngine;
using UnityEngine.AI;

public class car_traffic : MonoBehaviour
{
    public int ray_length;
    public bool is_racing;
    public GameObject[] traffic_cars_prefabs;
    int rnd_car;
    GameObject player;
    bool colided;
    public Transform[] points;
    int destPoint;
    NavMeshAgent agent;
    public Vector3 pos_stabilizer = new Vector3(0f, -1f, 0f);

    // Start is called before the first frame update
    void Start()
    {
        // Integer Range gives indices 0 to 12, so traffic_cars_prefabs must hold at least 13
        // prefabs.
        rnd_car = Random.Range(0, 13);
        // Subtracting the default stabilizer (0, -1, 0) raises the spawned body by one unit.
        Instantiate(traffic_cars_prefabs[rnd_car], transform.position - pos_stabilizer, transform.rotation, transform);
        colided = false;
        player = GameObject.FindGameObjectWithTag("Player");
        agent = GetComponent<NavMeshAgent>();
        agent.autoBraking = false;
        if (is_racing)
        {
            agent.speed = Random.Range(20, 30);
            agent.acceleration = Random.Range(25, 40);
            agent.angularSpeed = Random.Range(135, 165);
            // Racing cars get random speed and handling and brake at each waypoint; normal traffic
            // keeps autoBraking off so it flows through points.
            agent.autoBraking = true;
        }
        if (!is_racing)
        {
            // A lower avoidance priority value makes other agents steer around normal traffic.
            agent.avoidancePriority = 10;
        }
        GotoNextPoint();
    }

    void GotoNextPoint()
    {
        if (points.Length == 0)
            return;

        // The destination is set before the index advances, so destPoint always holds the waypoint
        // after the current target.
        agent.destination = points[destPoint].position;

        destPoint = (destPoint + 1) % points.Length;
    }

    void FixedUpdate()
    {
        if (!colided && Vector3.Distance(transform.position, player.transform.position) < 190f)
        {
            foreach (Transform item in transform)
            {
                item.gameObject.SetActive(true);
            }
        }

        // Checking enabled and isOnNavMesh first keeps remainingDistance from being read on an
        // agent that was disabled by a collision.
        if (agent.enabled && agent.isOnNavMesh && !agent.pathPending && agent.remainingDistance < 5f)
        {
            GotoNextPoint();
        }

        if (colided && Vector3.Distance(transform.position, player.transform.position) > 200f)
        {
            Destroy(gameObject);
        }

        RaycastHit hit;
        // The ray is 5 units long; each step it still sees a blocker, another 3 second resume is
        // scheduled.
        if (!colided && !is_racing && Physics.Raycast(transform.position, transform.forward, out hit, 5f))
        {
            if (hit.transform.tag == "traffic_car" || hit.transform.tag == "Player")
            {
                agent.Stop();
                agent.updatePosition = false;
                agent.updateRotation = false;
                Invoke("resume", 3f);
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (!is_racing)
            {
                colided = true;
            }
            // With the agent off, the car is moved only by the collision physics; racing cars
            // rejoin their route after 0.3 seconds.
            agent.enabled = false;
            if (is_racing)
            {
                Invoke("race_agent", 0.3f);
            }
        }
    }

    void resume()
    {
        // If the agent was disabled by a collision during the pause, it stays stopped.
        if (agent.enabled)
        {
            agent.updatePosition = true;
            agent.updateRotation = true;
            agent.Resume();
        }
    }

    void race_agent()
    {
        agent.enabled = true;
    }
}
