// Stand-in for the Unity engine's scene manager and UI button (the rest is in UnityEngine.cs).
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;

        public void Click()
        {
            // Only interactable is checked; Unity's Button also ignores clicks while its object is
            // inactive.
            if (interactable)
                onClick?.Invoke();
        }
    }
}
