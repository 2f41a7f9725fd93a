// Stand-in for the Unity engine: the transform hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Transform parent { get => m_Parent; set => SetParent(value); }
        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;
        public void SetAsFirstSibling()
        {
            m_Parent.children.Remove(this);
            m_Parent.children.Insert(0, this);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            m_Parent?.children.Remove(this);
            m_Parent = newParent;
            newParent?.children.Add(this);
            // Only world position and rotation are kept in this stub; Unity also adjusts the local
            // scale so that the world scale stays the same.
            if(worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
            set
            {
                if(m_Parent == null)
                {
                    m_LocalPosition = value;
                    return;
                }
                Vector3 s = m_Parent.lossyScale;
                Vector3 local = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
                m_LocalPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
            }
        }
        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public void Rotate(Vector3 eulers) => m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
