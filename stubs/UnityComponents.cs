// Stand-in for Unity's built-in components (Camera, renderers, ParticleSystem, Collider2D, audio) and
// its UI and EventSystems: only the members that the game's scripts call. Nothing is drawn or heard;
// each keeps the state that the scripts set and read.
using UnityEngine.UI;

namespace UnityEngine
{
    public sealed class Camera : Component
    {
        public float orthographicSize = 5;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Engine.FindAll<Camera>().Find(c => c.gameObject.tag == "MainCamera");

        /// <summary>Maps a screen pixel to the world for an orthographic camera that looks down z.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - Screen.width / 2f) * unit, at.y + (position.y - Screen.height / 2f) * unit, at.z + position.z);
        }
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Collider2D : Component { }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public sealed class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
    }

    public enum FontStyle
    {
        Normal,
        Bold,
    }

    public enum ParticleSystemCurveMode
    {
        Constant,
    }

    public struct MinMaxCurve
    {
        public ParticleSystemCurveMode mode;
        public float constant;

        public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
    }

    /// <summary>
    /// Plays from its creation until Stop or Pause; one that does not loop stops by itself once its
    /// duration of scaled time has passed. No particles are simulated.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5;
        MinMaxCurve startRotation;
        Vector3 startSize = new Vector3(1, 1, 1);
        bool playing;
        double startedAt, elapsed;

        internal override void OnCreate()
        {
            playing = true;
            startedAt = Time.now;
        }

        public bool isPlaying => playing && (loop || Time.now - startedAt < duration);

        public MainModule main => new MainModule(this);

        public void Play()
        {
            if (isPlaying) return;
            startedAt = Time.now - (playing ? 0 : elapsed);
            elapsed = 0;
            playing = true;
        }

        public void Pause()
        {
            if (isPlaying) elapsed = Time.now - startedAt;
            playing = false;
        }

        public void Stop()
        {
            playing = false;
            elapsed = 0;
        }

        /// <summary>Removes the particles shown; none are simulated.</summary>
        public void Clear() { }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxCurve startRotation { get => system.startRotation; set => system.startRotation = value; }
            public float startSizeX { set => system.startSize.x = value; }
            public float startSizeY { set => system.startSize.y = value; }
            public float startSizeZ { set => system.startSize.z = value; }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1);

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public sealed class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public FontStyle fontStyle;
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite;
    }

    public sealed class Slider : Component
    {
        public float value;
    }

    public sealed class Button : Component { }
}

namespace UnityEngine.EventSystems
{
    public sealed class EventSystem : Component
    {
        public int pixelDragThreshold = 10;
    }
}
