/*
 * Tracks the "busted" condition: each physics step it counts Police colliders within 10 units, and
 * while any are near and the player's speed is below 20 it flashes damage_img, plays the siren
 * source and increments i. busted_wrecked_manager reads i and ends the run as busted once it goes
 * above 400. stop resets the sound, color and counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class busted_col : MonoBehaviour
{
    public Color flashColour_red = new Color(1f, 0f, 0f, 0.1f);
    public Color flashColour_blue = new Color(1f, 0f, 0f, 0.1f);
    public Color lerpedColor;
    Color init_color;

    public Image damage_img;

    public float i;
    Transform player;
    AudioSource ads;

    int number;

    busted_wrecked_manager bwm;

    void Start()
    {
        ads = GetComponent<AudioSource>();
        ads.enabled = false;
        ads.volume = 0.25f;
        init_color = damage_img.color;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        bwm = player.GetComponent<busted_wrecked_manager>();
    }

    void FixedUpdate()
    {
        // After either ending the flash is turned off and i is held at 0.
        if (bwm.is_busted || bwm.is_wrecked)
        {
            stop();
        }
        else
        {
            number = 0;
            // The sphere is centered on this object, so Police colliders count only within 10
            // units of it.
            foreach (var hitCollider in Physics.OverlapSphere(transform.position, 10.0f))
            {
                if (hitCollider.gameObject.tag == "Police")
                {
                    number++;
                }
            }
            if (number > 0)
            {
                // With police near but speed at 20 or more, nothing changes: i keeps its value and
                // the sound and color stay as they are.
                if (player.GetComponent<Turbo_manager>().car_speed < 20)
                {
                    ads.enabled = true;
                    // PingPong(Time.time * 2, 1) goes from 0 to 1 and back once per second,
                    // swapping between the two colors.
                    lerpedColor = Color.Lerp(flashColour_red, flashColour_blue, Mathf.PingPong(Time.time * 2f, 1f));
                    damage_img.color = lerpedColor;
                    // Counts physics steps spent slow near police; more than 400 steps is read as
                    // busted.
                    i++;
                }
            }
            else
            {
                stop();
                number = 0;
            }
        }
    }

    /// <summary>
    /// Any step with no police nearby resets i, so the player must stay slow beside police without
    /// a break to be busted.
    /// </summary>
    void stop()
    {
        ads.enabled = false;
        damage_img.color = init_color;
        i = 0;
    }
}
