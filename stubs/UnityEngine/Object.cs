/*
 * Stand-in for the Unity engine, not the engine itself: objects, components and the transform
 * hierarchy, with only the members that the game's scripts and its start call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o && this == o; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        // Clones the whole hierarchy; references inside it are pointed at the clones.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var clones = new Dictionary<Object, Object>();
            GameObject copy = Clone((GameObject)original, parent, clones);
            foreach (Object clone in clones.Values) {
                if (clone is MonoBehaviour behaviour) Repoint(behaviour, clones);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> clones)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            clones[original] = copy;
            Transform from = original.transform, to = copy.transform;
            clones[from] = to;
            to.parent = parent;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            foreach (Component component in original.components) {
                if (component is Transform) continue;
                // MemberwiseClone copies every field, private ones included. Unity copies only
                // serialized fields and leaves the others at their initial values.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                clones[component] = clone;
            }
            foreach (Transform child in from.children) Clone(child.gameObject, to, clones);
            return copy;
        }

        static void Repoint(MonoBehaviour behaviour, Dictionary<Object, Object> clones)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object value = field.GetValue(behaviour);
                    if (value is Object reference && clones.TryGetValue(reference, out Object clone)) {
                        field.SetValue(behaviour, clone);
                    } else if (value is Object[] list) {
                        var copy = (Object[])list.Clone();
                        for (int i = 0; i < copy.Length; i++) {
                            if (!(copy[i] is null) && clones.TryGetValue(copy[i], out clone)) copy[i] = clone;
                        }
                        field.SetValue(behaviour, copy);
                    }
                }
            }
        }

        // The object goes at the end of the frame, with its children.
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be passed here, since a component fails the cast. Unity's
            // Destroy also accepts a component and removes just that component.
            Player.destroying.Add((GameObject)obj);
        }

        /// <summary>
        /// Takes only a GameObject. Unity also accepts a component and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        internal bool activeInHierarchy {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>()
        {
            foreach (Component component in components) {
                if (component is T found) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent) {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// Inactive objects are searched too, whereas Unity's overload without includeInactive
        /// returns only components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children) {
                if (found != null) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// Matches the whole name only. Unity also reads a name containing / as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return all.Find(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.Find(g => g.tag == tag && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Player.StartCoroutine(this, routine); }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Quaternion local = Quaternion.identity;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        // Kept normalized, as rotations add up.
        public Quaternion localRotation { get { return local; } set { local = value.Normalized(); } }

        // Keeps the world position and rotation, as Unity does.
        public Transform parent {
            get { return parentTransform; }
            // Only position and rotation are kept. localScale stays as it was, whereas Unity also
            // adjusts it to keep the world scale.
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position {
            get { return parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation {
            get { return parentTransform is null ? local : parentTransform.rotation * local; }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        internal Vector3 lossyScale {
            get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + local * Vector3.Scale(localScale, point);
            return parentTransform is null ? p : parentTransform.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            if (!(parentTransform is null)) point = parentTransform.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(local) * (point - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

        // Moves along the object's own axes.
        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void Rotate(Vector3 eulers) { localRotation = local * Quaternion.Euler(eulers); }
    }
}
