/*
 * Scrolls a credits scrollbar down by scroll_speed every frame. The back button plays the attached
 * click sound and then loads the main_menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class credits_control : MonoBehaviour
{
    public Scrollbar scrollbar;
    public float scroll_speed;
    private AudioSource ads;

    void Start()
    {
        ads = GetComponent<AudioSource>();
    }

    void LateUpdate()
    {
        // The step is applied per frame, not per second, so the scroll rate follows the frame
        // rate.
        scrollbar.value -= scroll_speed;
    }

    public void back()
    {
        ads.Play();
        SceneManager.LoadScene("main_menu");
    }

}
