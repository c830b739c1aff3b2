/*
 * Runs an aiming turret that turns toward the player within max_fire_dist and fires one shell per
 * cadence period along its local -forward axis. Update does the aiming and, while fire_yes is set,
 * fires through inst or pool and then starts fire_rate. fire_rate clears fire_yes, waits
 * fire_cadence seconds, then sets it again, so at most one shot is fired per period. inst spawns a
 * new shell each time, while pool creates one clone on its first call and reuses it, and fire_rate
 * moves that clone back to the turret before the next shot.
 */
using UnityEngine;

public class artillery : MonoBehaviour
{
    /// <summary>
    /// Reused shell in pooling mode; fire_rate returns it to the turret position before each new
    /// shot.
    /// </summary>
    Rigidbody clone;
    Rigidbody shell;

    Transform player;
    public Rigidbody bullet;

    public bool custom_cadence;
    public float fire_cadence;

    /// <summary>
    /// Set once pool has created the clone, so later calls reuse it instead of instantiating again.
    /// </summary>
    private bool first;
    public bool pooling;

    int j;

    Vector3 lift;

    public int max_fire_dist;
    public int turrent_rot_speed;

    bool fire_yes;

    Vector3 direction;

    /// <summary>
    /// Starts as the prefab's trail and is switched to the clone's trail in pooling mode; fire_rate
    /// clears it so the reset shell leaves no streak.
    /// </summary>
    TrailRenderer tr;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        tr = bullet.gameObject.GetComponent<TrailRenderer>();
        j = 0;
        fire_yes = true;
        if (!custom_cadence)
        {
            // Without a custom cadence each turret gets its own period between 2 and 4 seconds, so
            // several turrets don't fire in step.
            fire_cadence = Random.Range(2f, 4f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(transform.position, player.position) < max_fire_dist)
        {
            // Points from the player to the turret, so LookRotation turns forward away from the
            // player, and shells fired along -forward travel toward the player; y is zeroed so the
            // turret only yaws.
            direction = transform.position - player.position;
            direction.y = 0;

            Quaternion rot = Quaternion.LookRotation(direction);

            // Slerp by turrent_rot_speed * deltaTime moves the rotation part of the way each frame
            // instead of snapping onto the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, turrent_rot_speed * Time.deltaTime);

            if (fire_yes)
            {
                if (!pooling)
                {
                    inst();
                }
                else
                {
                    pool();
                }
                // Started right after the shot, so fire_yes stays false for the whole wait.
                StartCoroutine(fire_rate());
            }
        }
    }

    System.Collections.IEnumerator fire_rate()
    {
        fire_yes = false;
        yield return new WaitForSeconds(fire_cadence);
        if (clone != null)
        {
            clone.transform.position = transform.position;
        }
        tr.Clear();
        fire_yes = true;
    }

    private void inst()
    {

        // Integer Range excludes 5, so j is 0 to 4; values 0 to 3 give a rising arc and 4 fires
        // flat.
        j = Random.Range(0, 5);

        if (j == 0)
        {
            lift = new Vector3(0f, 15f, 0);
        }
        else if (j == 1)
        {
            lift = new Vector3(0f, 10f, 0);
        }
        else if (j == 2)
        {
            lift = new Vector3(0f, 5f, 0);
        }
        else if (j == 3)
        {
            lift = new Vector3(0f, 3f, 0);
        }
        else
        {
            lift = Vector3.zero;
        }


        shell = Instantiate(bullet, transform.position, Quaternion.Euler(new Vector3(0f, 90f, 90f)));

        // Lift is added in local space before TransformDirection, so j = 0 gives (0, 15, -70)
        // locally: 70 toward the player and 15 upward.
        shell.velocity = transform.TransformDirection(-Vector3.forward * 70f + lift);
        // Each spawned shell is removed after 3 seconds whether or not it hits anything.
        Destroy(shell.gameObject, 3f);
    }

    private void pool()
    {
        j = Random.Range(0, 5);

        if (!first)
        {
            clone = Instantiate(bullet, transform.position, Quaternion.Euler(new Vector3(0f, 90f, 90f)));
            tr = clone.GetComponent<TrailRenderer>();
            first = true;
        }

        // The same clone is launched again from wherever fire_rate last placed it.
        clone.velocity = transform.TransformDirection(-Vector3.forward * 70f);
    }

    void OnEnable()
    {
        // Re-arms firing when the object is enabled again, since a coroutine stopped by disabling
        // may have left fire_yes false.
        fire_yes = true;
    }
}
