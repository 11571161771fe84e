// Stand-in for Unity's GameObject: name, tag, active state, components and the scene searches
// (Find with "a/b" paths, FindGameObjectWithTag, FindGameObjectsWithTag; active objects only).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool dontDestroyOnLoad;
        internal bool isPrefabRoot;

        /// <summary>
        /// A plain field, so any string can be set, where Unity throws for a tag not defined in its
        /// tag manager.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.Register(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        public bool activeSelf => activeSelfField;

        public bool activeInHierarchy => activeSelfField && (transform.parentField == null || transform.parentField.gameObject.activeInHierarchy);

        // Part of a prefab asset: never found, updated or woken.
        internal bool IsAsset => transform.root.gameObject.isPrefabRoot;

        public void SetActive(bool value)
        {
            if (activeSelfField != value)
            {
                activeSelfField = value;
                Host.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            if (typeof(Transform).IsAssignableFrom(typeof(T)))
            {
                if (typeof(T) == typeof(RectTransform))
                {
                    EnsureRectTransform();
                }
                return transform as T;
            }
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            Host.Added(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObjectField = this;
            components.Add(component);
            if (component.NeedsRectTransform)
            {
                EnsureRectTransform();
            }
        }

        internal void EnsureRectTransform()
        {
            if (!(transform is RectTransform))
            {
                ReplaceTransform(new RectTransform());
            }
        }

        // Swaps the Transform for a RectTransform, keeping its place in the hierarchy and its values.
        internal void ReplaceTransform(Transform replacement)
        {
            Transform old = transform;
            replacement.gameObjectField = this;
            replacement.localPosition = old.localPosition;
            replacement.localRotation = old.localRotation;
            replacement.localScale = old.localScale;
            replacement.parentField = old.parentField;
            if (old.parentField != null)
            {
                List<Transform> siblings = old.parentField.children;
                siblings[siblings.IndexOf(old)] = replacement;
            }
            foreach (Transform child in old.children)
            {
                child.parentField = replacement;
                replacement.children.Add(child);
            }
            components[components.IndexOf(old)] = replacement;
            transform = replacement;
            old.destroyed = true;
        }

        /// <summary>
        /// A T that is neither a Component type nor an interface just gives default here; Unity
        /// throws an ArgumentException for it.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        // Self first, then up the parents; objects inactive in the hierarchy are skipped, as in Unity.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentField)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T found = t.gameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default;
        }

        // Self first, then the children depth first; active objects only.
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children)
            {
                CollectInChildren(child.gameObject, includeInactive, found);
            }
        }

        // Calls the named method on every script of this object, converting the argument to the
        // method's parameter type (int, float, string) when needed.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    Host.Send(c, methodName, value);
                }
            }
        }

        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject go in Host.SceneList())
            {
                if (go.name == path[0] && go.activeInHierarchy && (!name.StartsWith("/") || go.transform.parentField == null))
                {
                    Transform t = go.transform;
                    for (int i = 1; i < path.Length && t != null; i++)
                    {
                        t = t.children.Find(c => c.gameObject.name == path[i] && c.gameObject.activeInHierarchy);
                    }
                    if (t != null)
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, where Unity throws.
            return Host.SceneList().FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
