// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// MonoBehaviour with its coroutines and Invoke, with only the members that the game's scripts call.
// The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj, false);

        public static void DestroyImmediate(Object obj) => Engine.Destroy(obj, true);

        /// <summary>
        /// A component passed here throws an invalid cast, while Unity keeps that component's
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        /// <summary>Copies the original's whole hierarchy; given a component, returns the copy's.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Engine.Instantiate(original, position, rotation);
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, keep;

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject made here gets a RectTransform, where Unity's constructor gives a
            // plain Transform.
            transform = Attach(new RectTransform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            component.OnCreate();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>This object first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null) break;
                if (child.gameObject.activeSelf) found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found == null && transform.parent != null ? transform.parent.gameObject.GetComponentInParent<T>() : found;
        }

        /// <summary>An active object in the scene by name; prefabs and inactive objects are missed.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        /// <summary>Runs when the component is added, or copied by Instantiate.</summary>
        internal virtual void OnCreate() { }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            // Only world position and rotation are kept here, and localScale stays as it was,
            // while Unity also keeps the world scale.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.ToWorld(localPosition);
            set => localPosition = parent == null ? value : parent.ToLocal(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.inverse * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        Vector3 ToWorld(Vector3 p)
        {
            Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? q : parent.ToWorld(q);
        }

        Vector3 ToLocal(Vector3 p)
        {
            Vector3 q = localRotation.inverse * ((parent == null ? p : parent.ToLocal(p)) - localPosition);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        /// <summary>Turns by these degrees about the object's own axes.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
            => localRotation = (localRotation * Quaternion.Euler(xAngle, yAngle, zAngle)).normalized;

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        readonly List<Routine> routines = new List<Routine>();
        readonly List<(string method, double at)> invokes = new List<(string, double)>();

        /// <summary>Runs the routine to its first yield at once; the rest runs after Update.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing, where Unity's StartCoroutine returns a Coroutine that can be
            // yielded or passed to StopCoroutine.
            var r = new Routine(routine);
            if (r.Advance()) routines.Add(r);
        }

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));

        /// <summary>Stops that same enumerator only.</summary>
        public void StopCoroutine(IEnumerator routine) => routines.RemoveAll(r => r.body == routine);

        /// <summary>Calls the method by name after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.now + time));

        public bool IsInvoking(string methodName) => invokes.Exists(i => i.method == methodName);

        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

        internal void RunScheduled()
        {
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.Due && !r.Advance()) routines.Remove(r);
            foreach (var i in invokes.ToList())
                if (Time.now >= i.at - Routine.Slack && invokes.Remove(i)) Engine.Call(this, i.method);
        }

        sealed class Routine
        {
            internal const double Slack = 1e-6;
            internal readonly IEnumerator body;
            double at;
            int frame;

            internal Routine(IEnumerator body) { this.body = body; }

            internal bool Due => Engine.frameCount >= frame && Time.now >= at - Slack;

            /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds waits scaled time.</summary>
            internal bool Advance()
            {
                if (!body.MoveNext()) return false;
                // Any yield other than WaitForSeconds, a nested IEnumerator included, waits only
                // one frame here, while Unity waits for a yielded IEnumerator or Coroutine to
                // finish.
                at = body.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
                frame = Engine.frameCount + 1;
                return true;
            }
        }
    }
}
