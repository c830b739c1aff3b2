using UnityEngine;
using UnityEngine.AI;

public class get_the_car : MonoBehaviour
{
    NavMeshAgent agent;
    GameObject player;
    float dst;
    float pl_spd;
    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void LateUpdate()
    {
        dst = Vector3.Distance(player.transform.position, transform.position);
        pl_spd=player.GetComponent<Turbo_manager>().car_speed;
        // Chases only while the player is within 25 units and slower than 15.
        if (dst < 25&& pl_spd<15) { agent.SetDestination(player.transform.position); }


    }
    void OnCollisionEnter(Collision collision)
    {
        // Removed on player contact only when its own path is nearly finished.
        if (collision.gameObject.tag == "Player" && agent.remainingDistance < 5) {
           Destroy(gameObject);
            }
    }
}
