// Stand-in for the engine's 2D physics, camera, animation, effects and sound (UnityEngine) and for the
// packages that the scripts use: UnityEngine.UI, TMPro, UnityEngine.InputSystem and the YG ad plug-in.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>Turns with the object.</summary>
        public Vector2 offset;

        internal virtual Vector3 Extents => Vector3.zero;

        public Bounds bounds => new Bounds(transform.position + transform.rotation * offset, Extents);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        internal override Vector3 Extents => (Vector3)size * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius;

        internal override Vector3 Extents => new Vector3(radius, radius);
    }

    public static class Physics2D
    {
        /// <summary>The scene's colliders whose bounds come within radius of the point.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Engine.Live<Collider2D>().Where(collider =>
        {
            Bounds b = collider.bounds;
            var nearest = new Vector3(Math.Clamp(point.x, b.min.x, b.max.x), Math.Clamp(point.y, b.min.y, b.max.y));
            return Vector3.Distance(nearest, point) <= radius;
        }).ToArray();
    }

    public class Camera : Behaviour
    {
        /// <summary>The scene's first active camera.</summary>
        public static Camera main => Object.FindFirstObjectByType<Camera>();
    }

    public class Animator : Behaviour
    {
        private string state;

        /// <summary>The state becomes the trigger; a change is logged.</summary>
        public void SetTrigger(string trigger)
        {
            if (state != trigger)
                Debug.Log(name + " animation: " + trigger);
            state = trigger;
        }
    }

    public class ParticleSystem : Component
    {
        public void Play() => Debug.Log("effect: " + name);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip) =>
            Debug.Log("sound: " + clip.name + " at volume " + volume.ToString(CultureInfo.InvariantCulture));
    }

    public class ScriptableObject : Object { }

    public class Texture2D : Object { }
}

namespace UnityEngine.U2D
{
    internal class Namespace { }
}

namespace Unity.Collections.LowLevel.Unsafe
{
    internal class Namespace { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        private float fill = 1f;

        /// <summary>Kept between 0 and 1.</summary>
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>A 2D vector from four keys of the stand-in keyboard, zero until enabled.</summary>
    public class InputAction
    {
        private readonly KeyCode up, down, left, right;
        private bool enabled;

        public InputAction(KeyCode up, KeyCode down, KeyCode left, KeyCode right)
        {
            this.up = up;
            this.down = down;
            this.left = left;
            this.right = right;
        }

        public void Enable() => enabled = true;

        public T ReadValue<T>() where T : struct =>
            (T)(object)(enabled ? new Vector2(Key(right) - Key(left), Key(up) - Key(down)) : new Vector2());

        private static float Key(KeyCode key) => Input.held.Contains(key) ? 1f : 0f;
    }
}

namespace YG
{
    /// <summary>The ad service is not rebuilt: no ad is shown, the ask is logged.</summary>
    public static class YandexGame
    {
        public static void FullscreenShow() => UnityEngine.Debug.Log("ad: a fullscreen ad was asked for");
    }
}
