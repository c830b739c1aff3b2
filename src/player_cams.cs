/*
 * Lets the player peek through the back, left or right camera while holding 8, 4 or 6 on the
 * number row or keypad. The main camera is switched off during the peek and back on at release.
 */
using UnityEngine;


public class player_cams : MonoBehaviour
{
    public GameObject back_cam;
    public GameObject right_cam;
    public GameObject left_cam;
    GameObject main_cam;

    void Start()
    {
        // The main camera is cached here because a tag lookup does not find inactive objects, and
        // this script deactivates it.
        main_cam=GameObject.FindGameObjectWithTag("MainCamera");
        // All peek cameras start off so only the main camera renders.
        back_cam.SetActive(false);
        right_cam.SetActive(false);
        left_cam.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha8)||Input.GetKeyDown(KeyCode.Keypad8))
        {
            main_cam.SetActive(false);
            back_cam.SetActive(true);
        }
        // Releasing any peek key reactivates the main camera, even while another peek key is still
        // held.
        if (Input.GetKeyUp(KeyCode.Alpha8) || Input.GetKeyUp(KeyCode.Keypad8))
        {
            main_cam.SetActive(true);
            back_cam.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
        {
            main_cam.SetActive(false);
            left_cam.SetActive(true);
        }
        if (Input.GetKeyUp(KeyCode.Alpha4) || Input.GetKeyUp(KeyCode.Keypad4))
        {
            main_cam.SetActive(true);
            left_cam.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6))
        {
            main_cam.SetActive(false);
            right_cam.SetActive(true);
        }
        if (Input.GetKeyUp(KeyCode.Alpha6) || Input.GetKeyUp(KeyCode.Keypad6))
        {
            main_cam.SetActive(true);
            right_cam.SetActive(false);
        }
    }
}
