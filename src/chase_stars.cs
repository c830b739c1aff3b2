/*
 * Turns a penalty score into a chase level of 1 to 5 stars, colors the matching UI stars, and
 * starts stronger responses as the level rises. Penalty 1 to 20 colors the first star, and 21 to
 * 40, 41 to 60, 61 to 80 and above 80 set levels 2, 3, 4 and 5. Level 2 enables the helicopter,
 * level 3 allows airstrikes whenever the player's speed drops below 10, and level 4 enables the
 * mines. Other components read stars_number, for example to react once it reaches 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class chase_stars : MonoBehaviour
{
    public GameObject helicopter;
    public GameObject airstrike;
    public GameObject mines_group;
    bool can_airstrike;
    bool striking;

    public int stars_number = 1;
    short i;
    short j;

    public Image[] ui_stars;
    public Color cl_normal;
    public Color cl_chase;
    [Range(0, 200)]
    public int penality;
    bool done_1, done_2, done_3, done_4;
    Transform player;
    Turbo_manager turbo;


    void Start()
    {
        can_airstrike = false;
        striking = false;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        turbo = player.GetComponent<Turbo_manager>();
    }

    void LateUpdate()
    {
        if (stars_number == 2 && !helicopter.gameObject.activeInHierarchy)
        {
            helicopter.gameObject.SetActive(true);
        }

        // Once set, can_airstrike stays true in this class, so strikes keep coming after the level
        // changes.
        if (stars_number == 3 && !airstrike.gameObject.activeInHierarchy)
        {
            can_airstrike = true;
        }

        if (stars_number == 4 && !mines_group.gameObject.activeInHierarchy)
        {
            mines_group.gameObject.SetActive(true);
        }

        // The airstrike object deactivating clears striking, which allows the next strike.
        if (!airstrike.activeInHierarchy)
        {
            striking = false;
        }

        if (can_airstrike && !striking && turbo.car_speed < 10)
        {
            striking = true;
            airstrike.SetActive(true);
        }

        // i starts at 0 here, so penalties 1 to 20 color only ui_stars[0].
        if (penality > 0 && penality <= 20 && !done_1)
        {
            ui_stars[i].color = cl_chase;
            done_1 = true;
        }

        // Each done flag makes its band apply once; penalty 45 sets level 3 and colors stars 0 to
        // 2.
        if (penality > 20 && penality <= 40 && !done_2)
        {
            i = 2;
            stars_number = 2;
            for (j = 0; j < i; j++)
            {
                ui_stars[j].color = cl_chase;
            }
            done_2 = true;
        }

        if (penality > 40 && penality <= 60 && !done_3)
        {
            i = 3;
            stars_number = 3;
            for (j = 0; j < i; j++)
            {
                ui_stars[j].color = cl_chase;
            }
            done_3 = true;
        }

        if (penality > 60 && penality <= 80 && !done_4)
        {
            i = 4;
            stars_number = 4;
            for (j = 0; j < i; j++)
            {
                ui_stars[j].color = cl_chase;
            }
            done_4 = true;
        }

        // This band has no done flag and runs every frame, so ui_stars must hold at least five
        // images.
        if (penality > 80)
        {
            i = 5;
            stars_number = 5;
            for (j = 0; j < i; j++)
            {
                ui_stars[j].color = cl_chase;
            }
            i = 0;
        }
    }
}
