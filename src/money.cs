/*
 * Keeps the level's money total by adding a fixed amount for each waypoint tag that
 * levels_gameplay passes in, and refreshes the on-screen text.
 */
using UnityEngine;
using UnityEngine.UI;

public class money : MonoBehaviour
{
    long current_money;
    public long total_game_money;
    public GameObject money_canvas;
    Text money_text;
static int police_car_trans = 10;
static int bonus_trans=200;
    chase_stars stars_scripts;
    public GameObject stars_manager;
    void Start()
    {
        money_text = money_canvas.GetComponentInChildren<Text>();
        stars_scripts = stars_manager.GetComponent<chase_stars>();
    }

    public void transactions(string deal)
    {
        // police_car adds 10 and raises the chase stars penality by 1, and bonus adds 200. Any
        // other tag changes nothing but still refreshes the display.
        switch (deal)
        {
            case "police_car" :
                current_money = current_money + police_car_trans;
                stars_scripts.penality = stars_scripts.penality + 1;
                break;
            case "bonus":
                current_money = current_money + bonus_trans; 
                break;
        }
        // total_game_money is a public copy of current_money.
        total_game_money = current_money;
        if (money_text != null) { money_text.text = current_money.ToString("00000000") + " $"; }

    }

}
