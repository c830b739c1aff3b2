/*
 * Selects one of several guns with the mouse wheel and shows it only while the right mouse button
 * is held. The index i is shared by the guns and gun_img arrays, so both must be ordered alike.
 * Scrolling is locked from right-button press to release.
 */
using UnityEngine;

public class FIRE_MANAGER : MonoBehaviour {
    public GameObject[] gun_img;
    
    public GameObject[] guns;
    public GameObject gun_canvas;
    public int i;
    bool can_scroll=true;
    // Use this for initialization
    void Start () {
        i = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // The clamp keeps i within 0 to 5 at the start of each frame. An index equal to
        // guns.Length is wrapped to 0 below, so with four guns, scrolling up from index 3 selects
        // index 0.
        i = Mathf.Clamp (i, 0, 5);
        if (can_scroll == true) {
            if (Input.GetAxis ("Mouse ScrollWheel") > 0f) {
                guns[i].SetActive(false);
                gun_img [i].SetActive (false);
                gun_canvas.SetActive (false);
                i++;
            }
            if (Input.GetAxis ("Mouse ScrollWheel") < 0f) {
                guns[i].SetActive(false);
                gun_img [i].SetActive (false);
                gun_canvas.SetActive (false);
                i--;
            }
        }
        if (i == guns.Length) {
            i = 0;
        }
        if (Input.GetMouseButtonDown (1)) {
            guns[i].GetComponent<player_gun>().can_fire=true;
            guns[i].SetActive (true);
            gun_img [i].SetActive (true);
            gun_canvas.SetActive (true);
            can_scroll=false;
        } 
       
        if (Input.GetMouseButtonUp (1)) {
            can_scroll=true;
            guns[i].SetActive(false);
             gun_img [i].SetActive (false);
             gun_canvas.SetActive (false);           
            if (guns[i]!=null) {
                guns[i].GetComponent<player_gun>().can_fire=true;
                guns[i].GetComponent<player_gun>().is_reloading=false;
            }
            
        }
        
	}
}
