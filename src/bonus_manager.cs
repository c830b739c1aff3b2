/*
 * Handles a pickup that grants one of three random rewards when the player reaches it. Start puts
 * the pickup child at a random entry of positions, and LateUpdate starts react whenever do_reward
 * has been set from outside. react shows the result image and sound for 2 seconds, applies the
 * reward, hides the image after 2 more seconds, and schedules regen. regen moves the pickup to a
 * position at least 100 units from the player and shows it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class bonus_manager : MonoBehaviour
{
    /// <summary>
    /// Set by another component when the player is close; react clears it.
    /// </summary>
    public bool do_reward;

    public Image result_image;
    Animator result_img_anim;

    public Sprite nitro_sprite;
    public Sprite armor_sprite;
    public Sprite gun_sprite;
    public AudioClip[] sounds;

    public Image nitro;
    public Image armor;
    public Color armor_color;

    Transform player;
    AudioSource ads;

    public short x;

    public Vector3[] positions;
    GameObject child;

    busted_wrecked_manager bwm;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        bwm = player.GetComponent<busted_wrecked_manager>();
        do_reward = false;
        ads = GetComponent<AudioSource>();
        child = transform.GetChild(0).gameObject;
        int rand = Random.Range(0, positions.Length);
        child.transform.position = positions[rand];
        child.SetActive(true);
        result_img_anim = result_image.GetComponent<Animator>();
    }

    void LateUpdate()
    {
        if (do_reward)
        {
            StartCoroutine(react());
        }
    }

    System.Collections.IEnumerator react()
    {
        // Cleared before the first wait so LateUpdate doesn't start a second react on the next
        // frame.
        do_reward = false;
        child.SetActive(false);
        result_image.gameObject.SetActive(true);
        // sounds needs at least four clips: index 0 for the draw and 1 to 3 for the three rewards.
        ads.clip = sounds[0];
        ads.Play();
        // Integer Range excludes 3, so x is 0 (gun), 1 (armor) or 2 (nitro).
        x = (short)Random.Range(0, 3);
        yield return new WaitForSeconds(2f);
        result_img_anim.enabled = false;
        ads.Stop();
        switch (x)
        {
            case 0:
                player.GetComponent<player_auto_gun>().enabled = true;
                // Cancelling first restarts the gun's 20 second time limit if the gun reward is
                // won again.
                CancelInvoke("stopper");
                Invoke("stopper", 20f);
                ads.clip = sounds[1];
                result_image.sprite = gun_sprite;
                break;
            case 1:
                armor.fillAmount = 1f;
                // Resetting this flag lets busted_wrecked_manager apply its low-armor color change
                // again the next time armor drops to 0.3.
                bwm.is_aprx_wrecked = false;
                armor.color = armor_color;
                ads.clip = sounds[2];
                result_image.sprite = armor_sprite;
                break;
            case 2:
                nitro.fillAmount = 1f;
                ads.clip = sounds[3];
                result_image.sprite = nitro_sprite;
                break;
        }
        ads.Play();
        yield return new WaitForSeconds(2f);
        result_image.gameObject.SetActive(false);
        result_img_anim.enabled = true;

        Invoke("regen", 10f);
    }

    void stopper()
    {
        player.GetComponent<player_auto_gun>().enabled = false;
    }

    void regen()
    {
        float value = 0;
        int rnd = 0;
        // With no spawn position 100 away from the player, it tries again later.
        if (System.Array.TrueForAll(positions, p => Vector3.Distance(p, player.position) < 100f)) { Invoke("regen", 10f); return; }
        // value starts at 0, so at least one draw happens, and the check above means some position
        // is 100 or more away, so the loop can finish.
        while (value < 100f)
        {
            rnd = Random.Range(0, positions.Length);
            value = Vector3.Distance(positions[rnd], player.position);
        }

        child.transform.position = positions[rnd];
        child.SetActive(true);
    }
}
