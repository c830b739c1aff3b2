/*
 * Backs UI buttons for loading scenes, pausing, resuming, opening links and quitting, with most of
 * them playing the attached click sound. A start panel is hidden 10 seconds after load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class multi_purpose_btn : MonoBehaviour
{
    public GameObject in_gamee_canvas;
    public GameObject pause_canvas;
    public GameObject start_canvas;
    AudioSource ads;


    void Start()
    {
        ads = GetComponent<AudioSource>();
        if (start_canvas != null) { StartCoroutine(hide_start_panel()); }
    }
    IEnumerator hide_start_panel()
    {
        // WaitForSeconds uses scaled time, so a pause keeps the panel on screen longer.
        yield return new WaitForSeconds(10f);
        start_canvas.gameObject.SetActive(false);
    }

    public void scene_loader(string index)
    {
        ads.Play();
        SceneManager.LoadScene(index);
    }

    public void retry()
    {
        ads.Play();
        SceneManager.LoadScene("loading");
    }
    
    public void pause()
    {ads.Play();
        AudioListener.volume = 0f;
        Time.timeScale = 0f;
        in_gamee_canvas.gameObject.SetActive(false);
        pause_canvas.gameObject.SetActive(true);
    }

    public void resume()
    {ads.Play();
        // Volume returns only when the audio preference is 1, so a muted setting stays muted after
        // resume.
        if (PlayerPrefs.GetInt("audio") == 1)
        {
            AudioListener.volume = 1f;
        }
        // Resuming sets game speed to 1.5 rather than 1.
        Time.timeScale = 1.5f;

        in_gamee_canvas.gameObject.SetActive(true);
        pause_canvas.gameObject.SetActive(false);
    }
    public void home()
    {SceneManager.LoadScene(0);
    }
    public void link(string url)
    {Application.OpenURL(url);
    }
    public void exit()
    {
        ads.Play();
        Application.Quit();
       
    }

    void OnDestroy()
    {
        // Undoes a pause's freeze on scene change, and its mute again only when audio is set to 1.
        Time.timeScale = 1f;
        if (PlayerPrefs.GetInt("audio") == 1)
        {
            AudioListener.volume = 1f;
        }
    }
}
