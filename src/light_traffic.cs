/*
 * Loops three light objects through green, orange, red, orange, and shows exactly one at a time.
 */
using UnityEngine;
using System.Collections;

public class light_traffic : MonoBehaviour {
    public int time;
    public int orange_life;
    int _timer;
    public GameObject red_light;
    public GameObject orange_light;
    public GameObject green_light;
    // Use this for initialization
    void Start () {
        // Green and red each last time minus orange_life seconds, and both orange phases last
        // orange_life. For example, time 10 and orange_life 2 give 8, 2, 8, 2 seconds.
        _timer = time - orange_life ;   
        StartCoroutine(loop()); 
    }

    IEnumerator loop() {
        while (this.enabled)
        {
            //green
            green_light.gameObject.SetActive(true);
            orange_light.gameObject.SetActive(false);
            red_light.gameObject.SetActive(false);
            yield return new WaitForSeconds(_timer);
            green_light.gameObject.SetActive(false);
            orange_light.gameObject.SetActive(true);
            red_light.gameObject.SetActive(false);
            // time - _timer works out to orange_life.
            yield return new WaitForSeconds(time -_timer);
            green_light.gameObject.SetActive(false);
            orange_light.gameObject.SetActive(false);
            red_light.gameObject.SetActive(true);
            yield return new WaitForSeconds(_timer);
            green_light.gameObject.SetActive(false);
            orange_light.gameObject.SetActive(true);
            red_light.gameObject.SetActive(false);
            yield return new WaitForSeconds(time - _timer);

        }
            }
}
