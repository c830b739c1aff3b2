// Stand-in for Unity's UI, event system and scene manager (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement): components that keep their text, colour and values; scenes are the
// host's build list in Engine.scenes.
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Scrollbar : MonoBehaviour
    {
        float position;
        public float value { get => position; set => position = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        void OnEnable() => current = this;
        /// <summary>Whether the host has the pointer over a UI element (Engine.pointerOverUI).</summary>
        public bool IsPointerOverGameObject() => Engine.pointerOverUI;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, or at once when called between frames.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Engine.inFrame) Engine.pendingScene = sceneBuildIndex;
            else Engine.Load(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            int index = Engine.scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it is not in the build list");
            else LoadScene(index);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }
}

namespace UnityEngine
{
    /// <summary>A scene load that rises over a few frames, stops at 0.9 until the scene activates, then is done.</summary>
    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal void Tick()
        {
            if (progress < 0.9f) { progress = Mathf.Min(progress + 0.3f, 0.9f); return; }
            Engine.loads.Remove(this);
            progress = 1f;
            isDone = true;
            SceneManagement.SceneManager.LoadScene(scene);
        }
    }
}
