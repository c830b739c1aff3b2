/*
 * Steers a NavMeshAgent toward a point offset from the player. A bullet hit switches navigation
 * off and hands the craft to gravity so it falls.
 */
using UnityEngine;
using UnityEngine.AI;

public class helicopter_ai : MonoBehaviour {
GameObject player;
Vector3 x_z_player_pos;
NavMeshAgent agent;
public float stopping_dist;
	Rigidbody rb;
	// Use this for initialization
	void Start () {
player=GameObject.FindGameObjectWithTag("Player");
		agent = GetComponent<NavMeshAgent>();
		rb = GetComponent<Rigidbody>();


	}
	
	// Update is called once per frame
	void Update () {

		// The goal is set stopping_dist back on both x and z at height 0, e.g. player (100, 5, 40)
		// with 10 gives (90, 0, 30).
		x_z_player_pos = new Vector3(player.transform.position.x - stopping_dist,0,player.transform.position.z - stopping_dist);
		if (agent.enabled) { agent.SetDestination(x_z_player_pos); }
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Bullet")
		{
			Debug.Log("aaaaaa");
			agent.enabled=false;
            rb.isKinematic = false;
            rb.useGravity = true;
		}
	}
}
