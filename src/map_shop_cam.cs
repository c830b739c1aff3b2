/*
 * Runs the map shop. Taps on the screen's side thirds step through maps, and the camera glides to
 * a viewpoint in front of the chosen map. The shop button either buys the map from the saved money
 * total or selects it and starts a level. Ownership is read from the same "<index>_map_purchased"
 * PlayerPrefs keys that map_class writes from sibling index.
 */
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class map_shop_cam : MonoBehaviour
{
    public Text button_text;//nurmal/buy/selected
    public Vector3 field;
    public int cam_fwd;
    public int cam_up;
    public Text total_money;
    public Transform[] maps;//maps in world
    public bool can_change = true;//deny spazz
    public short i;
    public string name;
    public GameObject warning_ui;

    void Start()
    {   Time.timeScale = 1f;
      // The 00000000 format pads to eight digits, e.g. 1234 shows as "00001234 $".
      total_money.text = PlayerPrefs.GetFloat("all_player_money").ToString("00000000") + " $";
    }

    void LateUpdate()
    {        total_money.text= PlayerPrefs.GetFloat("all_player_money").ToString("00000000") + " $";
           
        name = i + "_map_purchased";
        // A missing key reads as 0, so maps never bought show Buy.
        if (PlayerPrefs.GetInt(name) == 0) {button_text.text = "Buy";} else {button_text.text = "Select";}
        if (Input.GetMouseButtonDown(0)&& can_change)
        { 
            var third = Screen.width / 3;
            // Taps that land on UI elements are ignored, so pressing a button does not also switch
            // maps.
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                // The right third steps forward and the left third steps back, while the middle
                // third does nothing.
                if (Input.mousePosition.x > (Screen.width - third)) { i++; }
                if (Input.mousePosition.x < (third)) { i--; }
            }
        }
        moveto();
    }
    void moveto()
    {
        // Wraps i at both ends, e.g. stepping left from 0 lands on the last map.
        if (i >= maps.Length) { i = 0; }
        if (i < 0) { i = (short)(maps.Length - 1); }

        // The viewpoint is cam_fwd back along world z and cam_up above the map, and Lerp with 2 *
        // deltaTime closes part of the gap each frame.
        transform.position = Vector3.Lerp(transform.position, maps[i].position - (Vector3.forward * cam_fwd) + (Vector3.up * cam_up), 2f * Time.deltaTime);
        Vector3 direction = maps[i].position - transform.position;
        Quaternion rotation = Quaternion.LookRotation(direction);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 0.5f * Time.deltaTime);

        // New taps are accepted only once the camera is within 5 units of the viewpoint.
        if (Vector3.Distance(transform.position, maps[i].position - (Vector3.forward * cam_fwd) + (Vector3.up * cam_up))<5  ) {
            can_change = true;
        }
        else{ can_change = false; }
       
    }

    public void shop_buttons()
    {
        name = i + "_map_purchased";
        if (PlayerPrefs.GetInt(name) == 0)
        {
            if (PlayerPrefs.GetFloat("all_player_money") >= maps[i].GetComponent<map_class>().price)
            {
                float balance = PlayerPrefs.GetFloat("all_player_money") - maps[i].GetComponent<map_class>().price;
                PlayerPrefs.SetInt(name, 1);
                PlayerPrefs.SetFloat("all_player_money", balance);
                // This unpadded text is replaced by the padded form on the next LateUpdate.
                total_money.text = balance + " $";
            }
            else { warning_ui.SetActive(true); }
        }
        else {
     PlayerPrefs.SetString("selected_map", maps[i].name);
           int play_times= PlayerPrefs.GetInt("play_times");
           play_times=play_times+1;
            PlayerPrefs.SetInt("play_times",play_times);
            // play_times is raised before the check, so the first two selections load the tutorial
            // and the third and later ones load loading.
            if (play_times <3)
            {
                SceneManager.LoadScene("tutorial");
            }
            else { SceneManager.LoadScene("loading"); }

        }
    }

    public void btn_desactivator()
    {
        warning_ui.SetActive(false);
    }
    public void back()
    {
        SceneManager.LoadScene("car_shop_mobile");
    }


}
