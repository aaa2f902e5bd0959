// Stand-in for Unity's UnityEngine.UI and UnityEngine.SceneManagement (not Unity itself).
using System;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        // What the scene wires to the button; the host calls it on a click.
        [NonSerialized] public Action onClick;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
    }
}
