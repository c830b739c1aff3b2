/*
 * Auto-fires bullets at the closest police car or tank within 50 units. Each LateUpdate rebuilds
 * the target list. When the cooldown allows, nearest picks the closest target and calls fire, and
 * fire_rate then blocks the next shot for 0.1 seconds of real time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class player_auto_gun : MonoBehaviour
{

    public Rigidbody bullet;
    float fire_cadence;
    bool fire_yes;
    Transform near_tr;
    Vector3 direction;
    List<Transform> police_list = new List<Transform>();

    void Start()
	{
        fire_cadence = 0.1f;
        fire_yes = true;
    }
    void LateUpdate()
    {
        find_targets();
        if (fire_yes && police_list.Count != 0)
        {
            nearest();
            StartCoroutine(fire_rate());
        }
    }

    IEnumerator fire_rate()
    {
        fire_yes = false;
        // A realtime wait keeps the cadence independent of Time.timeScale.
        yield return new WaitForSecondsRealtime(fire_cadence);
        fire_yes = true;
    }

    void fire()
    {  Rigidbody thisProjectile = Instantiate(bullet, transform.position + Vector3.up, Quaternion.Euler(new Vector3(0, 90f, 90f)));
        if (near_tr != null)
        {
            // direction is not normalized, so bullet speed grows with range, e.g. a target 20
            // units away gives speed 1000.
            thisProjectile.velocity = direction * 50;
        }
        Destroy(thisProjectile.gameObject, 3f);
    }

    void nearest()
    {
        // An object with several colliders is added once per collider, and Distinct keeps one
        // entry for each.
        police_list = police_list.Distinct().ToList();
        near_tr = police_list[0];
        // Distances are cut to whole units, so of two targets in the same unit band the earlier
        // entry wins.
        float dist1 = (int)Vector3.Distance(transform.position, police_list[0].position);
        for (int p = 1; p < police_list.Count; p++)
        {
            int dist2 = (int)Vector3.Distance(transform.position, police_list[p].position);
            if (dist2 < dist1)
            {
                near_tr = police_list[p];
                dist1 = dist2;
            }
        }
        direction = near_tr.position- transform.position;
        fire();
    }

    void find_targets()
    {

        police_list.Clear();
        near_tr = null;
        Collider[] hit = Physics.OverlapSphere(transform.position, 50);
        foreach (var col in hit)
        {
            if (col.gameObject.tag == "Police" || col.gameObject.tag == "tank")
            {
                police_list.Add(col.transform);

            }
        }
    }

    void OnEnable()
	{
        fire_yes = true;
    }
}
