/*
 * Keeps the first menu music object alive and playing across scene loads. It is torn down once a
 * scene with build index above 7 loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_music : MonoBehaviour
{
    static int awake_count=0;
    static GameObject me = null;

    void Awake()

    {Shader.WarmupAllShaders();
        // The static counter lets only the first instance start the music and persist.
        if (awake_count == 0)
        {
            me = gameObject;
            me.GetComponent<AudioSource>().Play();
            DontDestroyOnLoad(me);
        }

        awake_count = awake_count + 1;
    }

    void OnLevelWasLoaded(int level)
    {
        if (level > 7)
        {
            Destroy(me);
            awake_count = 0;
            Destroy(gameObject);
        }
    }
}
