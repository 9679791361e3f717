// Stand-in for the Unity engine (UnityEngine): objects, components and scripts. Not the engine; only
// what the scripts, the example and the tests call, doing what the engine does with it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        public override string ToString() { return name; }

        static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || Gone(a) && Gone(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        // Removed at the end of the frame.
        public static void Destroy(Object obj) { if (!Gone(obj)) Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

        public static GameObject Instantiate(GameObject original) { return original.Copy(original.transform.position); }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) { return original.Copy(position); }

        // The first live component of that type on an active object in the scene.
        public static Object FindObjectOfType(System.Type type)
        {
            foreach (var c in Engine.Live<Component>()) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        internal virtual void Remove() { destroyed = true; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();

        // A new object is in the scene; Engine.Prefab takes one out.
        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { active = value; }

        public bool CompareTag(string value) { return tag == value; }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components) if (c is T found) return found;
            return null;
        }

        // Awake runs at once, except while the host builds a scene or for a prefab.
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.building && Engine.objects.Contains(this)) Engine.Awake(c);
            return c;
        }

        // An active object in the scene by name, else null.
        public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }

        internal GameObject Copy(Vector3 position)
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, active = active };
            copy.transform.position = position;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (var c in components)
            {
                if (c is Transform) continue;
                var clone = c.CopyTo(copy);
                if (clone is MonoBehaviour m) m.awoken = m.started = false;
                copy.components.Add(clone);
            }
            foreach (var c in copy.components.ToArray()) Engine.Awake(c);
            return copy;
        }

        internal override void Remove()
        {
            base.Remove();
            foreach (var c in components) c.destroyed = true;
            foreach (var child in transform.children.ToArray()) child.gameObject.Remove();
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        public bool CompareTag(string value) { return gameObject.tag == value; }

        // A copy with the same field values, for Instantiate.
        internal Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Calls the method after that much game time.
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.gameTime + time }); }

        public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, body = routine }); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public void Rotate(Vector3 eulers) { eulerAngles += eulers; }

        public void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this);
            parent = p;
            if (p != null) p.children.Add(this);
        }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }
}
