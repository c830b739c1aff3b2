/*
 * Shows the running score breakdown once a second and banks the total when destroyed. upd reads
 * money from the money script and drift from Turbo_manager, and freezes the displayed values once
 * the player is busted or wrecked. OnDestroy adds the last computed total to the saved
 * all_player_money.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class STATS : MonoBehaviour {
    public GameObject money_obj;
    money money_script;
    int total_destroyed_police_cars;
    long total_drift;
    Turbo_manager turbo_script;
    busted_wrecked_manager busted_script;
    public Text time_money,drift_money,casulties_money,total_drift_counter_text,total_casualties,total_money_text;
    int t_money,d_money;long p_money;
    int start_time;
    GameObject player;
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        turbo_script = player.GetComponent<Turbo_manager>();
        busted_script = player.GetComponent<busted_wrecked_manager>();
        money_script = money_obj.GetComponent<money> ();
        start_time = (int)Time.time;
        StartCoroutine(upd());
    }
    IEnumerator upd()
    {
        while (enabled)
        {
            if (busted_script.is_busted == false && busted_script.is_wrecked == false)
            {
                // Destroyed cars are counted as money divided by 10, so 150 money shows 15.
                total_destroyed_police_cars = (int)money_script.total_game_money/10;
                total_casualties.text = total_destroyed_police_cars + string.Empty;
                total_drift = turbo_script.total_drift;
                total_drift_counter_text.text = total_drift / 1000 + "K PTS";            
                p_money = money_script.total_game_money;
                casulties_money.text = p_money + " $";
                // The cast truncates to whole minutes before multiplying, so 150 seconds gives 2
                // minutes and 500.
                t_money = (int)((Time.time -start_time) / 60f )* 250;
                time_money.text = t_money+ " $";            
                d_money = (int)(total_drift / 1000);
                drift_money.text = d_money + " $";           
                // The numeric terms are added before the string is appended, so 4, 500 and 120
                // show as 624 $.
                total_money_text.text = d_money + t_money + p_money + " $";
            }
            yield return new WaitForSeconds(1f);
        }    
    }
   private void OnDestroy() {
        PlayerPrefs.SetFloat("all_player_money", PlayerPrefs.GetFloat("all_player_money") + d_money + t_money + p_money);
   }
}
