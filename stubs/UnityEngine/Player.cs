/*
 * Stand-in for the Unity engine, not the engine itself: the frame loop, coroutines, scene loads
 * and a plain physics of axis-aligned boxes. Player is the part the host drives (Unity's player
 * in the real game, the example here); the rest has only the members the game's scripts call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        sealed class Routine { public MonoBehaviour owner; public IEnumerator steps; public float resumeAt; }

        internal static readonly List<GameObject> destroying = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int? pendingScene;

        // Drops every object, prefab, scene and input, for a new start.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray()) Remove(go);
            destroying.Clear();
            routines.Clear();
            scenes.Clear();
            Resources.prefabs.Clear();
            Input.axes.Clear();
            pendingScene = null;
            Time.time = 0f;
            Screen.width = 1280;
            Screen.height = 720;
        }

        public static void AddScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        // The prefab leaves the scene and is served by Resources.Load.
        public static void AddPrefab(string path, GameObject prefab)
        {
            Resources.prefabs[path] = prefab;
            foreach (Transform t in Tree(prefab)) GameObject.all.Remove(t.gameObject);
        }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--) Frame();
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            MonoBehaviour[] behaviours = GameObject.all.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in behaviours) {
                if (!b.started && Runs(b)) {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate runs exactly once a frame with the frame's deltaTime, whereas Unity runs
            // it zero or more times a frame on its own fixed timestep.
            foreach (MonoBehaviour b in behaviours) if (b.started && Runs(b)) Send(b, "FixedUpdate");
            Physics.Step();
            foreach (MonoBehaviour b in behaviours) if (b.started && Runs(b)) Send(b, "Update");
            foreach (Routine r in routines.ToArray()) {
                // A coroutine is dropped here only when its owner is destroyed, so deactivating
                // the object leaves it running, whereas Unity stops it.
                if (r.owner == null || (Time.time + 1e-4f >= r.resumeAt && !Advance(r))) routines.Remove(r);
            }
            foreach (MonoBehaviour b in behaviours) if (b.started && Runs(b)) Send(b, "LateUpdate");
            foreach (GameObject go in destroying) Remove(go);
            destroying.Clear();
            if (pendingScene is int index) {
                pendingScene = null;
                foreach (GameObject go in GameObject.all.ToArray()) {
                    if (go.transform.parent is null && !go.kept) Remove(go);
                }
                scenes[index]();
            }
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static IEnumerable<Transform> Tree(GameObject go)
        {
            return new[] { go.transform }.Concat(go.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));
        }

        static void Remove(GameObject go)
        {
            foreach (Transform t in Tree(go).ToArray()) {
                t.gameObject.destroyed = true;
                foreach (Component c in t.gameObject.components) c.destroyed = true;
                GameObject.all.Remove(t.gameObject);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        // Messages are found by name, private or public, with or without their one argument.
        static void Send(Component target, string message, object argument = null)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
            // An exception thrown by a message escapes Frame and abandons the rest of that frame,
            // whereas Unity logs it and goes on with the other scripts.
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        internal static void SendToObject(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, argument);
        }

        // Runs to the first yield at once; resumes after WaitForSeconds, or the next frame.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            if (Advance(routine)) routines.Add(routine);
        }

        static bool Advance(Routine routine)
        {
            if (!routine.steps.MoveNext()) return false;
            routine.resumeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime / 2);
            return true;
        }
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static HashSet<(BoxCollider, BoxCollider)> triggering = new HashSet<(BoxCollider, BoxCollider)>();

        static BoxCollider[] Colliders()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).ToArray();
        }

        static void Bounds(BoxCollider box, Vector3 offset, out Vector3 min, out Vector3 max)
        {
            Vector3 center = box.transform.TransformPoint(box.center) + offset;
            Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) / 2f;
            half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
            min = center - half;
            max = center + half;
        }

        static bool Overlap(BoxCollider a, Vector3 offset, BoxCollider b)
        {
            Bounds(a, offset, out Vector3 aMin, out Vector3 aMax);
            Bounds(b, Vector3.zero, out Vector3 bMin, out Vector3 bMax);
            for (int i = 0; i < 3; i++) {
                if (aMax[i] <= bMin[i] || bMax[i] <= aMin[i]) return false;
            }
            return true;
        }

        // A body moves by its velocity unless its solid boxes would overlap another solid box; then
        // it stops, and a new contact sends OnCollisionEnter to both objects.
        internal static void Step()
        {
            BoxCollider[] colliders = Colliders();
            var touchingNow = new HashSet<(BoxCollider, BoxCollider)>();
            var triggeringNow = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (Rigidbody body in GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => !(r is null)).ToArray()) {
                BoxCollider[] own = colliders.Where(c => c.gameObject.GetComponentInParent<Rigidbody>() == body).ToArray();
                BoxCollider[] others = colliders.Except(own).ToArray();
                if (!body.isKinematic) {
                    Vector3 before = body.velocity, step = before * Time.deltaTime;
                    var contacts = (from a in own from b in others where !a.isTrigger && !b.isTrigger && Overlap(a, step, b) select (a, b)).ToArray();
                    if (contacts.Length == 0) {
                        body.transform.position += step;
                    } else {
                        // A blocked body stops dead and loses its whole velocity, whereas Unity
                        // resolves the contact and keeps the motion along the surface.
                        body.velocity = Vector3.zero;
                    }
                    foreach ((BoxCollider a, BoxCollider b) in contacts) {
                        touchingNow.Add((a, b));
                        // Only OnCollisionEnter is ever sent, never the OnCollisionStay or
                        // OnCollisionExit that Unity also sends.
                        if (touching.Contains((a, b))) continue;
                        Player.SendToObject(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject, before));
                        Player.SendToObject(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject, before));
                    }
                }
                foreach (BoxCollider a in own) {
                    foreach (BoxCollider b in others) {
                        if ((a.isTrigger || b.isTrigger) && Overlap(a, Vector3.zero, b)) triggeringNow.Add((a, b));
                    }
                }
            }
            // Only OnTriggerEnter and OnTriggerExit are sent here, with no OnTriggerStay while the
            // overlap lasts, unlike Unity.
            foreach ((BoxCollider a, BoxCollider b) in triggeringNow.Except(triggering).ToArray()) {
                Player.SendToObject(a.gameObject, "OnTriggerEnter", b);
                Player.SendToObject(b.gameObject, "OnTriggerEnter", a);
            }
            foreach ((BoxCollider a, BoxCollider b) in triggering.Except(triggeringNow).Where(p => p.Item1 != null && p.Item2 != null).ToArray()) {
                Player.SendToObject(a.gameObject, "OnTriggerExit", b);
                Player.SendToObject(b.gameObject, "OnTriggerExit", a);
            }
            touching = touchingNow;
            triggering = triggeringNow;
        }

        // The nearest box along the ray among active colliders in the mask (by default every layer
        // but "Ignore Raycast"), skipping a box that holds the origin; a miss leaves hitInfo empty.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = ~(1 << 2))
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Colliders()) {
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Bounds(box, Vector3.zero, out Vector3 min, out Vector3 max);
                float near = 0f, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3 && near <= far; i++) {
                    inside &= min[i] < origin[i] && origin[i] < max[i];
                    if (Math.Abs(d[i]) < 1e-9f) {
                        if (origin[i] < min[i] || origin[i] > max[i]) near = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && (hitInfo.collider is null || near < hitInfo.distance)) {
                    hitInfo = new RaycastHit { distance = near, collider = box };
                }
            }
            return !(hitInfo.collider is null);
        }
    }

    public struct RaycastHit
    {
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public sealed class Collision
    {
        internal Collision(GameObject gameObject, Vector3 relativeVelocity) { this.gameObject = gameObject; this.relativeVelocity = relativeVelocity; }

        public GameObject gameObject { get; }
        public Vector3 relativeVelocity { get; }
    }

    /// <summary>
    /// Only two of Unity's four modes exist here, because Acceleration and Impulse are absent.
    /// </summary>
    public enum ForceMode { Force = 0, VelocityChange = 2 }

    // A body of mass 1, with no gravity of its own: the lander's script applies it.
    public sealed class Rigidbody : Component
    {
        bool kinematic;

        public Vector3 velocity;

        public bool isKinematic {
            get { return kinematic; }
            set { kinematic = value; if (value) velocity = Vector3.zero; }
        }

        // No effect on a kinematic body.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!kinematic) velocity += mode == ForceMode.VelocityChange ? force : force * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    // Axis-aligned around TransformPoint(center), whatever the rotation.
    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame: every object not kept by DontDestroyOnLoad goes, then the
        // host's builder for that index runs.
        public static void LoadScene(int sceneBuildIndex) { Player.pendingScene = sceneBuildIndex; }
    }
}
