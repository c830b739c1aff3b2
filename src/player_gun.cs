using System.Collections;
using UnityEngine;

/// <summary>
/// Hand gun shown by FIRE_MANAGER. The left mouse button fires a bullet along the gun's forward,
/// then the gun reloads for reload_time before it can fire again.
/// </summary>
public class player_gun : MonoBehaviour
{
    public Rigidbody bullet;
    public float bullet_speed;
    public float reload_time;
    public bool can_fire;
    public bool is_reloading;

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && can_fire && !is_reloading)
        {
            Rigidbody thisProjectile = Instantiate(bullet, transform.position, transform.rotation);
            thisProjectile.velocity = transform.forward * bullet_speed;
            Destroy(thisProjectile.gameObject, 3f);
            StartCoroutine(reload());
        }
    }

    IEnumerator reload()
    {
        is_reloading = true;
        can_fire = false;
        yield return new WaitForSeconds(reload_time);
        is_reloading = false;
        can_fire = true;
    }
}
