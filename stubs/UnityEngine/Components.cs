// Stand-in for the Unity engine: renderers, camera, animator, audio and 2D physics. Nothing is drawn, no sound device. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>
        /// In this stub, bounds is an empty box at the transform's position, unlike Unity, whose
        /// renderer bounds enclose what is drawn.
        /// </summary>
        public Bounds bounds { get { return new Bounds { center = transform.position }; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                GameObject tagged = GameObject.Live().FirstOrDefault(g => g.tag == "MainCamera");
                return tagged == null ? null : tagged.GetComponent<Camera>();
            }
        }

        // A fixed screen of 1280 x 720 pixels.
        public Rect pixelRect { get { return new Rect(0, 0, 1280, 720); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            float halfHeight = orthographicSize, halfWidth = halfHeight * pixelRect.width / pixelRect.height;
            return new Vector3(at.x + (position.x / pixelRect.width * 2 - 1) * halfWidth,
                               at.y + (position.y / pixelRect.height * 2 - 1) * halfHeight, position.z);
        }
    }

    // Keeps the parameters set and gives them back; no clip plays.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public int GetInteger(string name) { return Get<int>(name); }
        public float GetFloat(string name) { return Get<float>(name); }

        T Get<T>(string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) ? (T)value : default(T);
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, pan;

        // The stand-in's speaker.
        public void Play() { Console.WriteLine("play " + clip.name); }
    }

    public class Collider2D : Behaviour { }

    // An axis-aligned box of size, centred on the transform.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Rotation and scale are ignored in this stub, unlike Unity's BoxCollider2D, which turns
        /// and scales with its transform.
        /// </summary>
        internal bool Contains(Vector2 point)
        {
            Vector2 d = point - (Vector2)transform.position;
            return Mathf.Abs(d.x) < size.x / 2 && Mathf.Abs(d.y) < size.y / 2;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force) { velocity += force * (Time.fixedDeltaTime / mass); }
    }

    public struct ContactPoint2D
    {
        public Vector2 point, normal;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public static class Physics2D
    {
        static HashSet<Tuple<BoxCollider2D, BoxCollider2D>> touching = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();

        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            return Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Contains(point));
        }

        static List<BoxCollider2D> Colliders()
        {
            return GameObject.Live().SelectMany(g => g.GetComponents<BoxCollider2D>()).Where(c => c.enabled).ToList();
        }

        // Moves the bodies by their velocity, then tells both objects of each overlap that has just begun.
        internal static void Simulate()
        {
            // In this stub, bodies feel no gravity and pass through each other, unlike Unity's
            // dynamic bodies, which fall and are pushed apart on contact.
            List<Rigidbody2D> bodies = GameObject.Live().SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList();
            foreach (Rigidbody2D body in bodies)
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            HashSet<Tuple<BoxCollider2D, BoxCollider2D>> now = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
            List<BoxCollider2D> colliders = Colliders();
            foreach (BoxCollider2D a in colliders.Where(c => c.rigidbody2D != null))
                foreach (BoxCollider2D b in colliders.Where(c => c.gameObject != a.gameObject))
                {
                    Vector2 pa = a.transform.position, pb = b.transform.position;
                    float left = Math.Max(pa.x - a.size.x / 2, pb.x - b.size.x / 2), right = Math.Min(pa.x + a.size.x / 2, pb.x + b.size.x / 2);
                    float bottom = Math.Max(pa.y - a.size.y / 2, pb.y - b.size.y / 2), top = Math.Min(pa.y + a.size.y / 2, pb.y + b.size.y / 2);
                    if (left >= right || bottom >= top || a.destroyed || b.destroyed || !a.enabled || !b.enabled)
                        continue;
                    Tuple<BoxCollider2D, BoxCollider2D> pair = Tuple.Create(a, b);
                    now.Add(pair);
                    if (touching.Contains(pair))
                        continue;
                    Vector2 point = new Vector2((left + right) / 2, (bottom + top) / 2);
                    Vector2 normal = right - left < top - bottom ? new Vector2(Math.Sign(pb.x - pa.x), 0) : new Vector2(0, Math.Sign(pb.y - pa.y));
                    Tell(a, b, point, -normal);
                    Tell(b, a, point, normal);
                }
            // Only OnCollisionEnter2D is ever sent in this stub; Unity also sends
            // OnCollisionStay2D and OnCollisionExit2D.
            touching = now;
        }

        static void Tell(Collider2D to, Collider2D other, Vector2 point, Vector2 normal)
        {
            Collision2D collision = new Collision2D { collider = other, gameObject = other.gameObject, contacts = new[] { new ContactPoint2D { point = point, normal = normal } } };
            foreach (MonoBehaviour b in to.GetComponents<MonoBehaviour>())
                GameObject.Call(b, "OnCollisionEnter2D", collision);
        }
    }
}
