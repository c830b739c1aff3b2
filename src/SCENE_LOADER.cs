/*
 * Asynchronously loads the map whose name is stored in PlayerPrefs under selected_map, showing
 * progress on a fill bar and percent text while a loading label pulses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SCENE_LOADER : MonoBehaviour {
    public Image sl;
    public Text number_txt,loading_text;
	// Use this for initialization
	void Start () {
        StartCoroutine(scenesloader(PlayerPrefs.GetString("selected_map")));
	}
	
	IEnumerator scenesloader (string scene_name) {
        AsyncOperation operation = SceneManager.LoadSceneAsync(scene_name);
        while (!operation.isDone) {
            // Unity reports progress up to 0.9 while loading, so dividing by 0.9 maps that to a
            // full bar; for example, 0.45 shows as 50%.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            sl.fillAmount = progress;
            number_txt.text = progress * 100f + "%";
            loading_text.color = new Color(loading_text.color.r,loading_text.color.g,loading_text.color.b, Mathf.PingPong(Time.time, 1));
            
            yield return null;
        }
    }
}
