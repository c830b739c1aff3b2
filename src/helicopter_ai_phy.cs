/*
 * Flies a rigidbody toward the player in the horizontal plane and turns it to face them every
 * physics step. It stops pushing once the player is within 25 units.
 */
using System.Collections;
using UnityEngine;

public class helicopter_ai_phy : MonoBehaviour
{
    public int speed;
    public float rotation_speed;
    public float dist;
    Vector3 direction;
    Vector3 start_pos;
    Transform  player;
    Rigidbody rb;
    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        StartCoroutine(calculator());
    }

    void FixedUpdate()
    {
        // dist is refreshed only every 2 seconds by calculator, so this cutoff can react up to
        // that late.
        if (dist > 25) {
            // direction is not normalized, so speed grows with horizontal distance, and it holds
            // the previous step's value because rotation() refreshes it afterwards.
            rb.velocity = direction * speed * Time.deltaTime;
        }
        rotation();
    }

    void rotation()
    {
        direction = player.position - transform.position;
        direction.y = 0;
        Quaternion rotation = Quaternion.LookRotation(direction);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation,rotation_speed* Time.deltaTime);
    }
 IEnumerator calculator() {
			
     
	while (this.enabled)
    {
        dist = Vector3.Distance(transform.position, player.position);
        yield return new WaitForSeconds(2);
    }
   }
}
