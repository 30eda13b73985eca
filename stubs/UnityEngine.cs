// Stand-in for the rest of Unity's engine API that the game's scripts call (UnityEngine: physics,
// rendering, audio, animation, camera, settings, prefs, time, resources): plain, with no collision
// detection and no rendering; written for this stand-in. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }

    public class Rigidbody : Component
    {
        internal Vector3? _movePosition;
        internal Quaternion? _moveRotation;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        // Applied in the next physics step.
        public void MovePosition(Vector3 position) => _movePosition = position;
        public void MoveRotation(Quaternion rotation) => _moveRotation = rotation;

        // Forces do nothing to a kinematic body; a Force acts over one physics step. Bodies weigh 1.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                velocity += force * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1f);
            }
        }

        // Falls off linearly to nothing at the radius (a radius of 0 reaches everywhere); the
        // upwards modifier lowers the centre it pushes from.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 away = position - (explosionPosition + Vector3.down * upwardsModifier);
            float distance = Vector3.Distance(position, explosionPosition);
            if (explosionRadius > 0 && distance > explosionRadius)
            {
                return;
            }
            float falloff = explosionRadius > 0 ? 1f - distance / explosionRadius : 1f;
            AddForce(away.normalized * explosionForce * falloff, mode);
        }

        internal void Step()
        {
            Vector3 position = _movePosition ?? transform._position;
            if (_movePosition == null && !isKinematic)
            {
                if (useGravity)
                {
                    velocity += Physics.gravity * Time.fixedDeltaTime;
                }
                position += velocity * Time.fixedDeltaTime;
            }
            transform.Place(position, _moveRotation ?? transform._rotation, true);
            _movePosition = null;
            _moveRotation = null;
        }
    }

    public class PhysicMaterial
    {
        internal Collider _owner;

        public float bounciness { get; set; }
        public float dynamicFriction { get; set; }
    }

    public class Collider : Component
    {
        PhysicMaterial _material;

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t._parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        // Each collider gets its own copy, so a change stays on this collider.
        public PhysicMaterial material
        {
            get
            {
                if (_material?._owner != this)
                {
                    _material = new PhysicMaterial { _owner = this, bounciness = _material?.bounciness ?? 0, dynamicFriction = _material?.dynamicFriction ?? 0.6f };
                }
                return _material;
            }
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
    }

    public class CharacterJoint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.attachedRigidbody != null ? collider.attachedRigidbody.gameObject : collider.gameObject;
    }

    public class Material : Object
    {
        internal Component _owner;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            renderQueue = source.renderQueue;
        }

        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public int renderQueue { get; set; } = 2000;
    }

    public class MeshRenderer : Component
    {
        Material[] _materials = new Material[0];

        public Material material
        {
            get => materials.Length > 0 ? materials[0] : null;
            set => materials = new[] { value };
        }

        // The renderer's own copies, made on first use, so a colour set through them stays here.
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < _materials.Length; i++)
                {
                    if (_materials[i]._owner != this)
                    {
                        _materials[i] = new Material(_materials[i]) { _owner = this };
                    }
                }
                return (Material[])_materials.Clone();
            }
            set => _materials = (Material[])value.Clone();
        }
    }

    // A perspective camera looking down +Z with a 60 degree view on a 9:16 portrait screen.
    public class Camera : Behaviour
    {
        public static Camera main => Host._objects.Find(o => o.activeInHierarchy && o.tag == "MainCamera" && o.GetComponent<Camera>() != null)?.GetComponent<Camera>();

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * (float)Math.Tan(Math.PI / 6);
            Vector3 local = new Vector3((position.x - 0.5f) * 2 * halfHeight * 9f / 16f, (position.y - 0.5f) * 2 * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Animator : Behaviour
    {
        // Every trigger set, in order, for the host to read.
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        // Opens nothing: the URL is printed and kept for the host.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
            Host.urls.Add(url);
        }
    }

    public static class QualitySettings
    {
        public static int maxQueuedFrames { get; set; } = 2;
        public static int vSyncCount { get; set; } = 1;
    }

    // Kept in memory for one scene.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => _ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => _ints[key] = value;
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
            Host.errors.Add(message.ToString());
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => fixedDeltaTime;
        public static float fixedDeltaTime => Host.FrameLength;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Reads Resources/<path>.* beside the running assembly.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.GetFiles(folder, Path.GetFileName(path) + ".*");
            return files.Length == 0 ? null : new TextAsset { name = path, text = File.ReadAllText(files[0]) } as T;
        }
    }
}
