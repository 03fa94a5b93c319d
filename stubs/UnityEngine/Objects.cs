// Stand-in for Unity's engine (UnityEngine), which runs only inside the Unity editor or player:
// its objects, components and scripts, with no rendering, physics or sound. Written from the
// game's calls; the frame loop that drives them is in Engine.cs.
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

        public static void Destroy(Object obj) => Destroy(obj, 0);
        /// <summary>
        /// Only a GameObject can be destroyed here, since any other Object fails the cast; Unity's
        /// Destroy also removes a single component or asset.
        /// </summary>
        public static void Destroy(Object obj, float t) => Engine.Destroy((GameObject)obj, t);
        public static void DestroyObject(Object obj) => Destroy(obj);

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Component =>
            Engine.Objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object obj) => !(obj is null) && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Any string can be set as a tag here, whereas Unity throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour) Engine.Wake(this);
            return component;
        }

        public void SetActive(bool value) => Engine.SetActive(this, value);

        // Calls the method on every script of this object, enabled or not, as Unity's SendMessage.
        public void SendMessage(string methodName, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList()) Engine.Call(script, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                // Enabling calls no OnEnable here, unlike Unity.
                if (on == value) return;
                on = value;
                if (!value && this is MonoBehaviour script && script.awake && gameObject.activeInHierarchy) Engine.Call(script, "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Job { owner = this, routine = routine });
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Jobs.Add(new Engine.Job { owner = this, method = methodName, due = Engine.Clock + time, rate = repeatRate });
        public void CancelInvoke(string methodName) => Engine.Jobs.RemoveAll(j => j.owner == this && j.method == methodName);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Position and rotation are kept exactly as set and do not move with a parent, unlike
        /// Unity, where a child's world position follows its parent.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            rotation = Quaternion.Euler((float)(Math.Asin(-d.y / d.magnitude) * Mathf.Rad2Deg), (float)(Math.Atan2(d.x, d.z) * Mathf.Rad2Deg), 0);
        }

        public void DetachChildren()
        {
            foreach (var child in children.ToList()) child.SetParent(null);
        }
    }

    // Components that only keep what the scripts set, so that a run can read it back.
    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }
    public class Rigidbody : Component { public bool isKinematic; }
    public class Material : Object { }
    public class Renderer : Component { public Material sharedMaterial; }
    public class Animator : Behaviour { public string lastTrigger; public void SetTrigger(string name) => lastTrigger = name; }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
