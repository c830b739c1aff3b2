/*
 * Runs the end-of-run logic for the player car, using armor_img.fillAmount as health. Collisions
 * and triggers lower the fill by a set amount per tag, and Update turns a fill of 0 into "Wrecked"
 * and busted_col.i above 400 into "Busted". Either ending calls next_game once, guarded by
 * reloaded, which shows the end screen, may request an interstitial ad and slows time. The class
 * also pushes hit police or traffic cars aside when ramming fast, and resets the car if it stays
 * upside down.
 */
using UnityEngine;
using UnityEngine.UI;

public class busted_wrecked_manager : MonoBehaviour
{
    public GameObject adver_manager;
    public GameObject police_object;
    public bool able_toforce;
    public int force_apllied_for_others;
    public float police_damage_value;
    public float bullet_damage_value;
    UnityStandardAssets.ImageEffects.Blur blur_script;

    public GameObject end_canvas;
    public GameObject in_game_canvas;

    public bool reloaded;

    public GameObject expl_sound;

    public Text drift_text;

    public bool is_aprx_wrecked;
    VehicleNitro veh_nitro_script;
    EVP.VehicleController vc;
    public bool is_wrecked;
    public bool is_busted;
    public GameObject box;
    busted_col busted_col_script;
    player_auto_gun pag;
    string ending;
    public Text wrecked_busted_text;

    public Image armor_img;
    bool is_flipping;

    void Start()
    {
        // Gameplay runs at 1.5 times normal speed until next_game lowers it.
        Time.timeScale = 1.5f;
        is_flipping = false;
        is_aprx_wrecked = false;
        is_busted = false;
        is_wrecked = false;
        veh_nitro_script = GetComponent<VehicleNitro>();
        vc = GetComponent<EVP.VehicleController>();
        pag = GetComponent<player_auto_gun>();
        busted_col_script = box.GetComponent<busted_col>();
        blur_script = Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Blur>();
        armor_img.fillAmount = 1f;
    }


    void Update()
    {

        // One-time warning tint at 30 percent armor; bonus_manager clears is_aprx_wrecked when it
        // refills the armor.
        if (!is_aprx_wrecked && armor_img.fillAmount <= 0.3)
        {
            is_aprx_wrecked = true;
            armor_img.color = new Color32(255, 163, 163, 255);
        }

        // The !is_busted check, together with !is_wrecked below, stops an already busted run from
        // also counting as wrecked, and the reverse.
        if (armor_img.fillAmount <= 0f && !is_busted)
        {
            ending = "Wrecked";
            is_wrecked = true;
            expl_sound.gameObject.SetActive(true);
            // reloaded is set inside next_game, so the end sequence runs only once even though
            // these conditions stay true every frame.
            if (!reloaded)
            {
                next_game();
            }
        }

        if (busted_col_script.i > 400f && !is_wrecked)
        {
            ending = "Busted";
            is_busted = true;
            if (!reloaded)
            {
                next_game();
            }
        }

        // Blur iterations grow by one each frame after the run ends, so the end screen gets
        // steadily blurrier.
        if (reloaded)
        {
            blur_script.enabled = true;
            blur_script.iterations++;
        }

        // A positive dot product between the car's up vector and world down means it is tilted
        // past 90 degrees; is_flipping keeps more than one check from running at once.
        if (!is_flipping && vc.speed < 10 && Vector3.Dot(transform.up, Vector3.down) > 0f)
        {
            is_flipping = true;
            StartCoroutine(flipper());
        }

    }

    /// <summary>
    /// Only an object in front of the car (positive local z) is pushed, and only above speed 30
    /// while not reversing. Its velocity is zeroed first, then an impulse along (direction + up)
    /// scaled by force_apllied_for_others * speed is applied, so faster rams throw harder.
    /// </summary>
    void push(Rigidbody rigid, Collision col)
    {
        if (able_toforce)
        {
            int speed = GetComponent<Turbo_manager>().car_speed;
            if (speed > 30 && GetComponent<EVP.VehicleController>().throttleInput >= 0f)
            {
                if (transform.InverseTransformPoint(col.transform.position).z > 0)
                {
                    rigid.velocity = Vector3.zero;
                    Vector3 forceDirection = (col.transform.position - transform.position).normalized;
                    rigid.AddForce((forceDirection + Vector3.up) * force_apllied_for_others * speed, ForceMode.Impulse);
                }
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!is_busted)
        {
            switch (collision.gameObject.tag)
            {
                case "Police":
                    // Saved car indices 3 and below take half police damage; with
                    // police_damage_value 0.2 that is 0.1 per hit instead of 0.2.
                    if (PlayerPrefs.GetInt("selected_car") <= 3)
                    {
                        armor_img.fillAmount -= police_damage_value / 2f;
                    }
                    else
                    {
                        armor_img.fillAmount -= police_damage_value;
                    }
                    push(collision.rigidbody, collision);
                    break;
                case "tank":
                    armor_img.fillAmount -= police_damage_value * 2f;
                    break;
                case "Bullet":
                    armor_img.fillAmount -= bullet_damage_value;
                    break;
                case "Missle":
                    // Missiles deal five times bullet damage and tanks twice police damage;
                    // Image.fillAmount stays within 0 to 1, so the full-value hits below leave it
                    // at 0.
                    armor_img.fillAmount -= bullet_damage_value * 5f;
                    break;
                case "train":
                    armor_img.fillAmount -= 1f;
                    break;
                case "traffic_car":
                    armor_img.fillAmount -= 0.001f;
                    push(collision.rigidbody, collision);
                    break;
                case "mines":
                    armor_img.fillAmount -= 1f;
                    break;

            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "train")
        {
            // A train trigger empties the armor at once, which Update then treats as wrecked.
            armor_img.fillAmount = 0f;
        }
    }

    System.Collections.IEnumerator flipper()
    {
        // The car is reset only if it is still upside down after 5 seconds, giving it time to
        // right itself.
        yield return new WaitForSeconds(5f);
        if (Vector3.Dot(transform.up, Vector3.down) > 0f)
        {
            vc.ResetVehicle();
        }
        is_flipping = false;
    }

    void next_game()
    {
        reloaded = true;
        wrecked_busted_text.text = ending;
        veh_nitro_script.enabled = false;
        pag.enabled = false;
        in_game_canvas.gameObject.SetActive(false);

        police_object.SetActive(false);

        //for Ads

        int ad_timer = PlayerPrefs.GetInt("ads_timer");
        // The counter is saved across runs, so an ad is requested on every second ending: counts
        // 1, 2, 3, 4 give ads at 2 and 4.
        ad_timer++;
        PlayerPrefs.SetInt("ads_timer", ad_timer);

        if (ad_timer % 2 == 0)
        {
            adver_manager.GetComponent<ads_manager>().inter_ads();
        }

        end_canvas.gameObject.SetActive(true);
        // Slows the game behind the end screen to 0.3 of normal speed.
        Time.timeScale = 0.3f;
    }
}
