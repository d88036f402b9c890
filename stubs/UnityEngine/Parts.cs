// Stand-in for the Unity engine: the animator with clip events, and the parts that only keep state
// (renderers, particles, camera, canvas, audio). Nothing is drawn; audio prints a line instead.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the animator, renderers, particles, camera, canvas, audio, inspector attributes,
    /// events and UI parts, mostly as plain state. The animator steps through clip events found by
    /// trigger name.
    /// </summary>
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        // The clip that each trigger plays; its events call methods on this object's behaviours.
        public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        [NonSerialized] AnimationClip playing;
        [NonSerialized] float playTime;
        [NonSerialized] int startFrame, fired;

        public string trigger { get; private set; }

        public string parameters
        {
            get
            {
                List<string> shown = new List<string>();
                foreach (KeyValuePair<string, object> pair in values)
                {
                    shown.Add(pair.Key + "=" + (pair.Value is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : pair.Value));
                }
                return string.Join(" ", shown);
            }
        }

        public void SetBool(string name, bool value) { values[name] = value; }
        public bool GetBool(string name) { return values.TryGetValue(name, out object v) && (bool)v; }
        public void SetFloat(string name, float value) { values[name] = value; }

        public void SetTrigger(string name)
        {
            trigger = name;
            if (clips.TryGetValue(name, out AnimationClip clip))
            {
                playing = clip;
                playTime = 0f;
                fired = 0;
                startFrame = Host.frame;
            }
        }

        internal void Step()
        {
            if (playing == null)
            {
                return;
            }
            if (Host.frame > startFrame)
            {
                playTime += Time.deltaTime * speed;
            }
            AnimationClip clip = playing;
            while (playing == clip && fired < clip.events.Length && clip.events[fired].time <= playTime + 1e-4f)
            {
                Host.SendMessage(gameObject, clip.events[fired++].functionName);
            }
            if (playing == clip && fired >= clip.events.Length && playTime >= clip.length)
            {
                playing = null;
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Behaviour
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MaterialPropertyBlock
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) { colors[name] = value; }

        public override string ToString()
        {
            List<string> shown = new List<string>();
            foreach (KeyValuePair<string, Color> pair in colors)
            {
                shown.Add(pair.Key + "=" + pair.Value);
            }
            return string.Join(" ", shown);
        }
    }

    public class MeshRenderer : Renderer
    {
        public string sortingLayerName = "Default";
        public MaterialPropertyBlock propertyBlock { get; private set; }

        public void SetPropertyBlock(MaterialPropertyBlock properties) { propertyBlock = properties; }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public float startLifetime = 1f;
        public bool loop;
        [NonSerialized] bool started;
        [NonSerialized] float startTime;

        public struct MinMaxCurve
        {
            public float constant;
        }

        public struct MainModule
        {
            public float duration;
            public MinMaxCurve startLifetime;
        }

        /// <summary>
        /// Returns a fresh copy built from the fields, so writing to its duration or startLifetime
        /// changes nothing here, unlike Unity, whose main module writes through to the system.
        /// </summary>
        public MainModule main
        {
            get { return new MainModule { duration = duration, startLifetime = new MinMaxCurve { constant = startLifetime } }; }
        }

        public bool isStopped { get { return !IsAlive(); } }

        public void Play()
        {
            started = true;
            startTime = Time.time;
        }

        public void Stop() { started = false; }

        // Alive while emitting, and while the last particles live out their lifetime.
        public bool IsAlive()
        {
            return started && (loop || Time.time - startTime < duration + startLifetime);
        }
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// This is a component beside the transform, whereas Unity's RectTransform is itself the
    /// transform, and anchoredPosition here ignores anchors and pivot.
    /// </summary>
    public class RectTransform : Component
    {
        // The position within the parent, kept on the object's transform.
        public Vector2 anchoredPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen is fixed at 1280 by 720, where Unity uses the real screen size. The camera is
        /// always treated as orthographic and unrotated: with size 5, viewport x 1 maps to the
        /// camera's x plus about 8.89.
        /// </summary>
        const float ScreenWidth = 1280f, ScreenHeight = 720f;
        public float orthographicSize = 5f;

        // The active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                GameObject go = Host.objects.Find(o => o.activeInHierarchy && o.tag == "MainCamera" && o.GetComponent<Camera>() is Camera c && c.enabled);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        Vector2 Extent { get { return new Vector2(orthographicSize * ScreenWidth / ScreenHeight, orthographicSize); } }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - 0.5f) * 2f * Extent.x, at.y + (position.y - 0.5f) * 2f * Extent.y, at.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(((position.x - at.x) / (2f * Extent.x) + 0.5f) * ScreenWidth,
                ((position.y - at.y) / (2f * Extent.y) + 0.5f) * ScreenHeight, position.z - at.z);
        }
    }

    public class AudioClip : Object
    {
    }

    // Stands in for the speakers: each sound and each piece of music prints a line.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play()
        {
            Host.Print("music " + clip.name + " " + volume.ToString("0.##", CultureInfo.InvariantCulture));
        }

        public void PlayOneShot(AudioClip clip)
        {
            Host.Print("sound " + clip.name + " " + volume.ToString("0.##", CultureInfo.InvariantCulture));
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class ExecuteInEditModeAttribute : Attribute
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { new List<UnityAction>(listeners).ForEach(l => l()); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0) { new List<UnityAction<T0>>(listeners).ForEach(l => l(arg0)); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        // Setting the value keeps it within the slider's range of 0 to 1 and calls the listeners
        // with it, as moving the slider does.
        public float value
        {
            get { return current; }
            set
            {
                current = Mathf.Clamp(value, 0f, 1f);
                // Listeners are called even when the clamped value is unchanged, where Unity's
                // slider skips the call.
                onValueChanged.Invoke(current);
            }
        }
    }
}
