// Stand-in for the Unity engine (not Unity's code): physics bodies that move by velocity, drag and
// gravity, colliders, and renderers, lights, audio, particles and animation that keep what
// they are told and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1;
        /// <summary>Linear drag: each step the velocity is divided by 1 + step × drag.</summary>
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        /// <summary>
        /// With no mass here, the force acts as on mass 1 over the whole frame; Unity divides it by
        /// the body's mass.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force * Engine.frameTime; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }
    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public class AreaEffector2D : Behaviour
    {
        public float forceMagnitude { get; set; }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Material(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector2[] uv { get; set; }
        public int[] triangles { get; set; }
        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        /// <summary>
        /// Reading material gives the shared one here; Unity's Renderer.material instead hands each
        /// renderer its own copy the first time it is read.
        /// </summary>
        public Material material { get { return mats.Length > 0 ? mats[0] : null; } set { mats = new[] { value }; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get { return mats; } set { mats = value; } }
        public Material[] sharedMaterials { get { return mats; } set { mats = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class LineRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.CompareTag("MainCamera") && c.enabled) return c; return null; }
        }
        // The screen is the world plane: x and y pass through unchanged.
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip c) { }
    }

    public class ParticleSystem : Component
    {
        public Color startColor { get; set; }
        public float startSize { get; set; }
        public float emissionRate { get; set; }
        /// <summary>
        /// Always 0 here, since Emit and Play make no particles; Unity's counts live ones.
        /// </summary>
        public int particleCount { get; private set; }
        public void Emit(int count) { }
        public void Play() { }
        public void Stop() { }
    }

    public class Animation : Behaviour
    {
        public void Play() { }
        public void Play(string clip) { }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        // Animation events: the method a clip started by a trigger calls on this object when it plays.
        public Dictionary<string, string> events = new Dictionary<string, string>();
        public void SetTrigger(string trigger)
        {
            triggers.Add(trigger);
            // The event method runs at once, inside SetTrigger; Unity calls it later, when the
            // clip reaches the event's time.
            if (events.TryGetValue(trigger, out string method)) gameObject.SendMessage(method);
        }
        public void SetFloat(string key, float value) { floats[key] = value; }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject root) { }
    }
}
