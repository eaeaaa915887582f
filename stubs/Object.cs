// Stand-in for UnityEngine's Object: name, destroyed-reads-as-null comparisons, Instantiate (cloning a whole
// hierarchy and pointing references into it at the clone's counterparts), Destroy, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal string m_Name;
        internal bool m_Destroyed, m_Dying;
        internal int m_Serial = Engine.NextSerial();

        public Object() { }

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value;

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a), lb = Alive(b);
            return la && lb ? ReferenceEquals(a, b) : la == lb;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// This is plain reference equality, so a destroyed object's Equals(null) is false here. In
        /// Unity, Equals treats a destroyed object as equal to null, as == does.
        /// </summary>
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original) => Clone(original, null, null, null);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, position, rotation);

        public static void Destroy(Object obj) => Engine.DestroyLater(obj);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // The flag is set on any GameObject, child or root. Unity honours DontDestroyOnLoad
            // only for root GameObjects and logs a warning otherwise.
            if (go != null) go.m_DontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in Engine.s_Components.ToArray())
                if (c is T found && Alive(c) && !c.m_GameObject.IsAsset && c.m_GameObject.activeInHierarchy
                    && (!(c is Behaviour b) || b.enabled))
                    return found;
            return null;
        }

        // ---- cloning ----
        static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                // This is a shallow copy, so list, array and other reference fields stay shared
                // with the original. Unity instead copies the object's serialized data.
                var copy = (Object)original.MemberwiseClone();
                copy.m_Serial = Engine.NextSerial();
                copy.m_Name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            var root = CloneTree(srcRoot, map, pairs);
            root.m_Name = srcRoot.m_Name + "(Clone)";
            var t = root.transform;
            if (parent != null) Engine.Reparent(t, parent, false);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            else if (parent == null) { t.position = srcRoot.transform.position; t.rotation = srcRoot.transform.rotation; }
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
            if (!Engine.Building && root.activeInHierarchy) Engine.ActivationChanged(root, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.m_Name) { m_ActiveSelf = src.m_ActiveSelf, m_Tag = src.m_Tag };
            var st = src.transform; var t = go.transform;
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            map[src] = go; map[st] = t;
            foreach (var c in src.m_Components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in st.m_Children)
                Engine.Reparent(CloneTree(child.gameObject, map, pairs).transform, t, false);
            return go;
        }

        static readonly Type[] s_Bookkeeping = { typeof(Object), typeof(Component), typeof(MonoBehaviour) };

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (var type = src.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (Array.IndexOf(s_Bookkeeping, type) >= 0) continue;
                // Every instance field is copied here, private and non-serialized ones included.
                // Unity's Instantiate copies only serialized fields and leaves the rest at their
                // initial values.
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, Remap(f.GetValue(src), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var counterpart) ? counterpart : o;
                case UnityEventBase e:
                    return e.CloneWith(d => d.Target is Object target && map.TryGetValue(target, out var m)
                        ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d);
                case Array a when a.Rank == 1:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Remap(item, map));
                    return copy;
                default:
                    return value;
            }
        }
    }
}
