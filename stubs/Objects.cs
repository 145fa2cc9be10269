// Stand-in for the Unity engine (UnityEngine): objects, components, the transform tree and
// MonoBehaviour. A plain stand-in: the frames and the lifecycle run in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Finders see active scene objects only.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Objects)
                if (go.activeInHierarchy && go.GetComponent<T>() is T found)
                    return found;
            return null;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.destroys.Add(obj);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)", false);
            copy.tag = original.tag;
            // Unlike Unity, only the original's own components are copied, each by a shallow
            // MemberwiseClone. Child objects are not cloned, a copied field that pointed at the
            // original's components still points there, and the copy is always active.
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
                if (!(c is Transform))
                    copy.Attach(c.Copy());
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool prefab, destroyed;
        bool active = true;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            this.prefab = prefab;
            transform = AddComponent<Transform>();
            if (!prefab)
                Engine.Objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !prefab && !destroyed
            && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            List<GameObject> tree = new List<GameObject>();
            transform.Collect(tree);
            List<bool> before = tree.ConvertAll(go => go.activeInHierarchy);
            active = value;
            for (int i = 0; i < tree.Count; i++)
                if (tree[i].activeInHierarchy != before[i])
                    Engine.Activated(tree[i], tree[i].activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !Engine.loading)
                Engine.Enable(mb);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default;
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        // Calls the named method, public or private, on every behaviour of an active object.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour)
                    Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        /// <summary>
        /// This is a plain field. Unlike Unity's world rotation, it never combines with the
        /// parent's rotation.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform _parent;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                // Unity's parent setter keeps the world position. This one keeps localPosition
                // instead, so reparenting moves the object by the new parent's position.
                _parent = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only parent positions are summed. Unlike Unity, a parent's rotation and scale never
            // change a child's world position.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        // A path of child names such as "a/b"; inactive children are found too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        internal void Collect(List<GameObject> tree)
        {
            tree.Add(gameObject);
            foreach (Transform child in children)
                child.Collect(tree);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal List<Engine.Routine> routines = new List<Engine.Routine>();

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Runs the method up to its first yield at once.
        public void StartCoroutine(string methodName)
        {
            Engine.Routine r = new Engine.Routine { name = methodName, body = (IEnumerator)Engine.Call(this, methodName, null) };
            if (r.body != null && Engine.Step(r))
                routines.Add(r);
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(r => r.name == methodName);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            copy.routines = new List<Engine.Routine>();
            return copy;
        }
    }
}
