// Stand-in for Unity's built-in components and services (Unity cannot run here): transforms, colliders,
// the character controller, animator, audio, prefs, scene loading, UI, input events and navigation,
// with only the members that the game, the example and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        // World values follow the parent; the local ones are kept.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            // World position ignores localScale here, whereas Unity scales local positions by the
            // parents' scale.
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        // Keeps the world position and rotation.
        public void SetParent(Transform p)
        {
            var (pos, rot) = (position, rotation);
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            (position, rotation) = (pos, rot);
        }

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void LookAt(Vector3 target)
        {
            Vector3 d = (target - position).normalized;
            rotation = Quaternion.Euler(new Vector3(-MathF.Asin(d.y) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0));
        }
    }

    /// <summary>Every collider is a sphere of this radius at its position.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        /// <summary>The ground is the plane y = 0 over a square of this half side; off it a body falls.</summary>
        public static float groundHalfSide = 100;
        public bool isGrounded;

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            // A body lands only when a move crosses y = 0 from above inside the square, whereas
            // Unity's controller collides with the scene's colliders.
            isGrounded = p.y <= 0 && transform.position.y >= 0 && MathF.Max(MathF.Abs(p.x), MathF.Abs(p.z)) <= groundHalfSide;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
        internal Collision(GameObject other, Vector3 normal)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { normal = normal } };
        }
    }

    public enum RigidbodyConstraints { None, FreezeAll }

    /// <summary>Holds its settings; there is no rigid-body physics here.</summary>
    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public bool useGravity = true, isKinematic;
        /// <summary>
        /// This is empty here, so nothing is pushed; in Unity it pushes the body away from
        /// position.
        /// </summary>
        public void AddExplosionForce(float force, Vector3 position, float radius) { }
    }

    public class AudioClip : Object { }

    /// <summary>Plays no sound.</summary>
    public class AudioSource : Behaviour
    {
        public void Play() { }
        public void PlayOneShot(AudioClip clip, float volume) { }
    }

    /// <summary>Records the state played and the parameters set.</summary>
    public class Animator : Behaviour
    {
        public string state;
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void Play(string stateName) => state = stateName;
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.sceneToLoad = index;
    }

    public static class Debug
    {
        /// <summary>
        /// This prints to standard output, where Unity writes to its log and console.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public enum TextAnchor { MiddleCenter, MiddleRight }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public TextAnchor alignment;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination, on its own level, while not stopped.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        Vector3? destination;
        bool stopped;

        /// <summary>
        /// This is the straight distance on the xz plane, or 0 with no destination, whereas Unity
        /// measures along the computed path.
        /// </summary>
        public float remainingDistance => destination.HasValue ? Flat(destination.Value - transform.position).magnitude : 0;
        public void SetDestination(Vector3 target) => destination = target;
        public void Stop() => stopped = true;
        public void Resume() => stopped = false;

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

        void Update()
        {
            if (stopped || !destination.HasValue) return;
            Vector3 way = Flat(destination.Value - transform.position);
            velocity = way.normalized * speed;
            // The agent moves straight at speed, ignoring obstacles, and stops exactly on the
            // destination because the step is clamped to the remaining way; Unity follows a path
            // over the navmesh.
            transform.position += Vector3.ClampMagnitude(velocity * Time.deltaTime, way.magnitude);
        }
    }
}
