// Stand-in for the Unity engine (UnityEngine), which cannot run here: the built-in components the
// game's scripts use. Art and sound are blank placeholders.
using System;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here, whereas Unity takes a clip's length from its audio
        /// data.
        /// </summary>
        public float length = 1f;
        public AudioClip(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture2D mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public Vector4 lightmapScaleOffset = new Vector4(1, 1, 0, 0);
        internal override void OnCloned() { material = new Material { color = material.color, mainTexture = material.mainTexture }; }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Mesh : Object
    {
        public Vector2[] uv2 = new Vector2[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 Min => transform.position;
        internal virtual Vector3 Max => transform.position;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Here the box ignores the transform's scale and rotates only the center, not the extents,
        /// unlike Unity, whose bounds enclose the scaled, rotated box.
        /// </summary>
        internal override Vector3 Min => transform.position + transform.rotation * center - size / 2f;
        internal override Vector3 Max => transform.position + transform.rotation * center + size / 2f;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        /// <summary>Forces and torques added since the scene loaded; nothing is simulated.</summary>
        public Vector3 addedForce, addedTorque;
        public void AddForce(Vector3 force) => addedForce += force;
        public void AddTorque(Vector3 torque) => addedTorque += torque;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Here isPlaying stays true until Stop is called, whereas in Unity a system that does not
        /// loop finishes on its own.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public float volume = 1f;
        float startedAt = float.NaN;
        /// <summary>The clip last played through PlayOneShot.</summary>
        public AudioClip lastOneShot;

        public bool isPlaying => !float.IsNaN(startedAt) && clip != null && (loop || Time.time - startedAt < clip.length);
        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = float.NaN;
        public void PlayOneShot(AudioClip oneShot) => lastOneShot = oneShot;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var g in Engine.AllObjects())
                    if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        float Aspect => (float)Screen.width / Screen.height;
        float HalfHeight(float depth) => orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(local.z);
            return new Vector3(0.5f + local.x / (h * Aspect) / 2f, 0.5f + local.y / h / 2f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z);
            var local = new Vector3((v.x - 0.5f) * 2f * h * Aspect, (v.y - 0.5f) * 2f * h, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));

        internal bool ScreenRay(Vector3 screen, out Vector3 origin, out Vector3 direction)
        {
            var v = ScreenToViewportPoint(screen);
            origin = orthographic ? ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)) : transform.position;
            direction = orthographic ? transform.forward : ViewportToWorldPoint(new Vector3(v.x, v.y, 1f)) - transform.position;
            return true;
        }

        internal bool Sees(Vector3 p)
        {
            var v = WorldToViewportPoint(p);
            return v.z >= nearClipPlane && v.z <= farClipPlane && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
        }
    }
}
