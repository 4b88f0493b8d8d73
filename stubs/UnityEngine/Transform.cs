// Stand-in for Unity's engine: Transform (hierarchy, local position/scale/angles; no rotation maths).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps parent and child links with local position, scale and Euler angles; world position and
    /// scale here combine only the parents' scales and offsets and ignore rotation, unlike Unity.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        Vector3 WorldScale
        {
            get { return (object)m_parent == null ? localScale : Scale(m_parent.WorldScale, localScale); }
        }

        Vector3 WorldPosition
        {
            get { return (object)m_parent == null ? localPosition : m_parent.WorldPosition + Scale(m_parent.WorldScale, localPosition); }
        }

        static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        /// <summary>Setting it keeps the world position and scale, as in Unity.</summary>
        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        internal void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == (object)m_parent)
                return;
            Vector3 pos = WorldPosition, scale = WorldScale;
            if ((object)m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = p;
            if ((object)p != null)
                p.m_children.Add(this);
            if (worldPositionStays && (object)p != null)
            {
                localPosition = Div(pos - p.WorldPosition, p.WorldScale);
                localScale = Div(scale, p.WorldScale);
            }
            else if (worldPositionStays)
            {
                localPosition = pos;
                localScale = scale;
            }
        }

        public Transform GetChild(int index) { return m_children[index]; }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }
    }
}
