// Stand-in for Unity, written from this project's calls: what shows, what sounds, keys, time and log.
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override string Show() =>
            enabled && sprite != null ? "sprite=" + sprite.name + (color.Equals(Color.white) ? "" : " color=" + color) : null;
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        internal override string Show() => "line=" + string.Join("-", positions.Select(p => ((Vector2)p).ToString()));
    }

    public class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    // Plays until its clip's length has passed or Stop; each Play writes the clip's name.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double endsAt = -1;

        public bool isPlaying => Engine.time < endsAt;

        public void Play()
        {
            endsAt = Engine.time + clip.length;
            Engine.Output.WriteLine("play " + clip.name);
        }

        public void Stop() => endsAt = -1;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// The aspect is fixed at 16:9 in this stub, where Unity takes it from the camera's screen
        /// or target size.
        /// </summary>
        const float aspect = 16f / 9f;

        public static Camera main => Engine.objects.Where(go => go.activeInHierarchy && go.tag == "MainCamera")
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2f * orthographicSize) + 0.5f, p.z - c.z);
        }

        internal override string Show() => "size=" + orthographicSize.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
    }

    public enum KeyCode
    {
        None, Space, Escape, KeypadEnter, Alpha1, Alpha2, Alpha3, A, D, E, Q, S, W,
        UpArrow, DownArrow, LeftArrow, RightArrow, RightControl,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
    }

    // The host gives the keys held in each frame.
    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.heldBefore.Contains(key);

        /// <summary>
        /// An axis the host has not set gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException.
        /// </summary>
        public static float GetAxisRaw(string axisName) =>
            Engine.axes.TryGetValue(axisName, out var axis) ? (GetKey(axis.positive) ? 1f : 0f) - (GetKey(axis.negative) ? 1f : 0f) : 0f;
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds in this stub, where Unity measures how long the
        /// last frame took.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output.WriteLine(message);
    }
}
