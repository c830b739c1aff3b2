/*
 * Plays a random launch sound when a projectile spawns and stops the projectile on hitting an
 * untagged object.
 */
using UnityEngine;

public class bulet : MonoBehaviour
{
    public GameObject smoke;
    public AudioClip[] impact_sound_ground;
    public AudioClip[] impact_sound_car;
    public AudioClip[] bullet_start_sound;

    AudioSource ad_s;
    int rnd;
    Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        ad_s = GetComponent<AudioSource>();
        ad_s.volume = 1f;
        // Integer Range excludes the upper bound, so rnd is always a valid index into
        // bullet_start_sound.
        rnd = Random.Range(0,bullet_start_sound.Length);
        ad_s.clip = bullet_start_sound[rnd];
        ad_s.Play();
    }

    void OnCollisionEnter(Collision collision)
    {
        // Only untagged surfaces stop the projectile; tagged objects such as cars leave its
        // velocity as it is.
        if(collision.gameObject.tag == "Untagged")
        {
            rb.velocity = Vector3.zero;
        }
    }
}
