// Stand-in for the Unity engine (UnityEngine), which cannot run here: the host side. It loads the
// scene, runs frames at a fixed step, resumes coroutines and invokes, finds trigger overlaps and
// tells renderers when they come into or leave a camera's view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 60f;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static bool loaded;
        internal static int frame;
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Object> pendingDestroy = new List<Object>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static HashSet<Renderer> seen = new HashSet<Renderer>();
        static GameObject mouseTarget;

        /// <summary>Exceptions that scripts threw; Unity logs them and carries on.</summary>
        public static List<Exception> Errors = new List<Exception>();

        internal class Invocation
        {
            public MonoBehaviour owner; public string method; public float at, repeat;
            public Invocation(MonoBehaviour owner, string method, float at, float repeat) { this.owner = owner; this.method = method; this.at = at; this.repeat = repeat; }
        }

        /// <summary>Every object in the scene, parents before children, in the order made.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>();
            foreach (var r in roots.ToList().AsEnumerable().Reverse()) stack.Push(r.transform);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        /// <summary>Loads the scene: Awake and OnEnable for every active object, in order.</summary>
        public static void Load()
        {
            loaded = true;
            foreach (var r in roots.ToList()) r.Activate();
        }

        static List<MonoBehaviour> Live() => AllObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        public static void Frame()
        {
            frame++;
            Time.time += Step;
            foreach (var b in Live()) if (!b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) { b.started = true; b.Send("Start"); }
            Triggers();
            Mouse();
            foreach (var b in Live()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) b.Send("Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (i.owner) i.owner.Send(i.method);
            }
            foreach (var c in coroutines.ToList()) if (!c.stopped && frame >= c.resumeFrame && Time.time >= c.resumeAt - 1e-4f) Advance(c);
            foreach (var b in Live()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) b.Send("LateUpdate");
            Visibility();
            GUI.Drawn.Clear();
            // Here OnGUI runs once a frame, whereas Unity calls it once per GUI event, which is
            // several times a frame.
            foreach (var b in Live()) if (b.started) b.Send("OnGUI");
            foreach (var o in pendingDestroy.ToList()) Object.DestroyImmediate(o);
            pendingDestroy.Clear();
            Input.EndFrame();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                // Here only a destroyed owner ends a coroutine, whereas in Unity deactivating the
                // owner's GameObject also stops it.
                if (!c.owner || !c.routine.MoveNext()) { c.stopped = true; coroutines.Remove(c); return; }
            }
            catch (Exception e) { Debug.LogException(e); c.stopped = true; coroutines.Remove(c); return; }
            c.resumeFrame = frame + 1;
            // Here any yielded value other than WaitForSeconds, such as a nested coroutine or
            // WaitUntil, just resumes on the next frame, whereas Unity waits for it.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && (name == null || c.name == name)).ToList())
            {
                c.stopped = true;
                coroutines.Remove(c);
            }
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name) =>
            invokes.RemoveAll(i => i.owner == owner && (name == null || i.method == name));

        static IEnumerable<Collider> LiveColliders() =>
            AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

        // OnTriggerEnter to both objects' scripts, disabled ones included, when two colliders
        // begin to overlap.
        static void Triggers()
        {
            var boxes = LiveColliders().Select(c => (c, min: c.Min, max: c.Max)).OrderBy(b => b.min.z).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count && boxes[j].min.z < boxes[i].max.z; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if (a.c.gameObject == b.c.gameObject) continue;
                    // Here an overlap needs no Rigidbody and ignores isTrigger, and OnTriggerStay
                    // and OnTriggerExit are never sent. Unity fires OnTriggerEnter only when one
                    // collider is a trigger and a Rigidbody is involved.
                    if (a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y)
                        now.Add(a.c.GetHashCode() < b.c.GetHashCode() ? (a.c, b.c) : (b.c, a.c));
                }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !a.enabled || !b.enabled) continue;
                foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) s.Send("OnTriggerEnter", b);
                foreach (var s in b.gameObject.components.OfType<MonoBehaviour>().ToList()) s.Send("OnTriggerEnter", a);
            }
            touching = now;
        }

        internal static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            var dir = direction.normalized;
            float best = maxDistance;
            foreach (var c in LiveColliders())
            {
                Vector3 min = c.Min, max = c.Max;
                if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z) continue;
                float near = 0f, far = best;
                if (Slab(origin.x, dir.x, min.x, max.x, ref near, ref far) && Slab(origin.y, dir.y, min.y, max.y, ref near, ref far)
                    && Slab(origin.z, dir.z, min.z, max.z, ref near, ref far) && near <= best)
                {
                    best = near;
                    hit = new RaycastHit { collider = c, distance = near, point = origin + dir * near };
                }
            }
            return hit.collider != null;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        // OnMouseDown to the collider under the mouse as Camera.main sees it, then OnMouseDrag
        // each frame while the button is held.
        static void Mouse()
        {
            if (Input.GetMouseButtonDown(0))
            {
                mouseTarget = null;
                var cam = Camera.main;
                if (cam != null && cam.ScreenRay(Input.mousePosition, out var origin, out var dir) && Raycast(origin, dir, cam.farClipPlane, out var hit))
                {
                    mouseTarget = hit.collider.gameObject;
                    mouseTarget.SendMessage("OnMouseDown");
                }
            }
            else if (Input.GetMouseButton(0) && mouseTarget && mouseTarget.activeInHierarchy) mouseTarget.SendMessage("OnMouseDrag");
            // Here no OnMouseUp, OnMouseUpAsButton, OnMouseEnter or OnMouseExit is sent, unlike in
            // Unity.
            if (Input.GetMouseButtonUp(0)) mouseTarget = null;
        }

        static void Visibility()
        {
            var cams = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToList();
            var now = new HashSet<Renderer>(AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Renderer>())
                .Where(r => r.enabled && cams.Any(c => c.Sees(r.transform.position))));
            foreach (var r in seen.Where(r => !now.Contains(r)).ToList()) Notify(r, "OnBecameInvisible");
            foreach (var r in now.Where(r => !seen.Contains(r)).ToList()) Notify(r, "OnBecameVisible");
            seen = now;
        }

        static void Notify(Renderer r, string message)
        {
            if (r.destroyed) return;
            foreach (var s in r.gameObject.components.OfType<MonoBehaviour>().ToList()) s.Send(message);
        }

        /// <summary>The renderers in view of an active camera at the end of the last frame.</summary>
        public static IEnumerable<Renderer> Visible => seen;

        /// <summary>Is this renderer shown and in view of an active camera now?</summary>
        public static bool IsVisible(Renderer r) => r.enabled && r.gameObject.activeInHierarchy && AllObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Camera>()).Any(c => c.enabled && c.Sees(r.transform.position));

        /// <summary>A click on a button: the first active object whose enabled script has the handler gets it.</summary>
        public static bool Click(string handler, params object[] args)
        {
            var script = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .FirstOrDefault(b => b.enabled && b.Handles(handler));
            script?.Send(handler, args);
            return script != null;
        }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Here both values are always the fixed step, whereas Unity's vary with each frame's real
        /// duration.
        /// </summary>
        public static float deltaTime => Engine.Step;
        public static float smoothDeltaTime => Engine.Step;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Engine.Raycast(origin, direction, maxDistance, out hitInfo);
    }
}
