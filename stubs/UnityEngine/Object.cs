// Stand-in for Unity's Object: a name, a destroyed object that compares equal to null, Destroy at
// the end of the frame, DontDestroyOnLoad, and Instantiate (a deep clone of a GameObject hierarchy
// with its public and [SerializeField] fields copied and references inside the clone remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        private string _name = "";

        internal readonly int id = ++_nextId;
        internal bool destroyed;
        internal bool destroyQueued;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => id;

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Host.QueueDestroy(obj);
            }
        }

        // Marks the object's whole GameObject (its root) to survive scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.dontDestroyOnLoad = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, (position, rotation));
        }
    }

    // Instantiate's deep copy, as Unity's serialization round trip does it.
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, (Vector3 position, Quaternion rotation)? pose)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = pose.HasValue ? pose.Value.position : source.transform.position;
            copy.transform.localRotation = pose.HasValue ? pose.Value.rotation : source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    foreach (FieldInfo field in CopiedFields(from.GetType()))
                    {
                        field.SetValue(pair.Value, CopyValue(field.GetValue(from), map));
                    }
                }
            }
            Host.Created(copy);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelfField = source.activeSelfField;
            if (source.transform is RectTransform rect)
            {
                go.ReplaceTransform(new RectTransform { sizeDelta = rect.sizeDelta });
            }
            Transform t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (parent != null)
            {
                t.parentField = parent;
                parent.children.Add(t);
            }
            map[source] = go;
            map[source.transform] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b)
                {
                    ((Behaviour)n).enabledField = b.enabledField;
                }
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, t, map);
            }
            return go;
        }

        // Engine components keep all their state except [NonSerialized] runtime fields; scripts keep
        // their public and [SerializeField] fields of types Unity serializes.
        private static FieldInfo[] CopiedFields(Type type)
        {
            if (_fields.TryGetValue(type, out FieldInfo[] cached))
            {
                return cached;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        continue;
                    }
                    if (engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType)))
                    {
                        list.Add(f);
                    }
                }
            }
            return _fields[type] = list.ToArray();
        }

        private static bool Serialized(Type t)
        {
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && SerializedElement(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return SerializedElement(t.GetGenericArguments()[0]);
            }
            return SerializedElement(t);
        }

        private static bool SerializedElement(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || typeof(UnityEvent).IsAssignableFrom(t) || (t.IsValueType && t.Assembly == typeof(Object).Assembly);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case UnityEvent e:
                    return e.Clone();
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        listCopy.Add(CopyValue(item, map));
                    }
                    return listCopy;
                default:
                    return value;
            }
        }
    }
}
