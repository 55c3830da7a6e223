// Stand-in for the Unity packages that src/ imports (UI, events, scenes, social platforms, visual
// scripting, Cinemachine), written from this project's calls.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float maxValue = 1f;
        float current;

        // Held between 0 and maxValue.
        public float value { get => current; set => current = System.Math.Clamp(value, 0f, maxValue); }

        internal override string Show() => "value=" + current + "/" + maxValue;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
        internal override string Show() => "text=\"" + text + "\"";
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        internal override string Show() => "image=" + (sprite == null ? "none" : sprite.name) + " color=" + color;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    // Both load at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static void LoadSceneAsync(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.SocialPlatforms
{
    // An empty namespace does not survive into the assembly; this marker keeps it.
    internal class Marker { }
}

namespace Unity.VisualScripting
{
    public class WaitForNextFrameUnit { }
}

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public LensSettings m_Lens = new LensSettings { OrthographicSize = 5f };
    }
}
