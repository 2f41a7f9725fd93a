// Stand-in for the Unity engine: rigidbodies, sphere triggers and the trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// On the first frame two spheres overlap, with a Rigidbody on one of their objects, both
        /// objects' behaviours get OnTriggerEnter with the other's collider.
        /// </summary>
        internal static void Step()
        {
            List<SphereCollider> all = Object.FindObjectsOfType<SphereCollider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for(int i = 0; i < all.Count; i++)
                for(int j = i + 1; j < all.Count; j++)
                {
                    SphereCollider a = all[i], b = all[j];
                    if(a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    // Unlike Unity, neither collider has to be a trigger here: an overlap with a
                    // Rigidbody on either object is enough.
                    if(a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    now.Add((a, b));
                    if(touching.Contains((a, b))) continue;
                    foreach(Component c in a.gameObject.components.ToList()) Engine.Send(c, "OnTriggerEnter", b);
                    foreach(Component c in b.gameObject.components.ToList()) Engine.Send(c, "OnTriggerEnter", a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
