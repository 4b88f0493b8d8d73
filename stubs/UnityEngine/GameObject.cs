// Stand-in for Unity's engine: UnityEngine.GameObject (active state, components, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_isAsset;
        internal bool m_dontDestroy;
        readonly Transform m_transform;

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_transform.m_awakened = true;
            m_components.Add(m_transform);
            // If this runs inside EngineLoop.BuildAsset, the object becomes an asset outside the
            // scene. In Unity, a new GameObject always goes into the active scene.
            EngineLoop.Register(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get { return !m_isAsset && !m_destroyed && ActiveChain(); }
        }

        // Active up to the root (for assets too, where activeInHierarchy is false as in Unity).
        internal bool ActiveChain()
        {
            for (Transform t = m_transform; (object)t != null; t = t.m_parent)
                if (!t.m_gameObject.m_activeSelf)
                    return false;
            return true;
        }

        public void SetActive(bool value)
        {
            EngineLoop.SetActive(this, value);
        }

        public static GameObject Find(string name)
        {
            return EngineLoop.Find(name);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)EngineLoop.AddComponent(this, typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return EngineLoop.AddComponent(this, componentType);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T && !c.m_destroyed)
                    return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c) && !c.m_destroyed)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
                if (c is T && !c.m_destroyed)
                    list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !(go.m_isAsset ? go.ActiveChain() : go.activeInHierarchy))
                return;
            foreach (Component c in go.m_components)
                if (c is T && !c.m_destroyed)
                    list.Add((T)(object)c);
            foreach (Transform child in go.m_transform.m_children)
                Collect(child.m_gameObject, includeInactive, list);
        }
    }
}
