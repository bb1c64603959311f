// Stand-in for UnityEngine's physics: a Rigidbody moves by its velocity, and a Collider is a box of a
// given size around its object's position. In the frame in which two enabled colliders on active objects
// begin to overlap, OnTriggerEnter(the other collider) is sent to the scripts on both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Acceleration }

    public enum RigidbodyConstraints { FreezeRotation }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, useGravity = true;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * Time.deltaTime;
    }

    public class Collider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        public static Vector3 gravity;
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            List<GameObject> scene = Engine.Scene().ToList();
            foreach (Rigidbody body in scene.SelectMany(o => o.components.OfType<Rigidbody>()))
                if (!body.isKinematic)
                {
                    if (body.useGravity)
                        body.velocity += gravity * Time.deltaTime;
                    body.transform.position += body.velocity * Time.deltaTime;
                }
            List<Collider> colliders = scene.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            var entered = now.Where(pair => !touching.Contains(pair)).ToList();
            touching = now;
            foreach (var (a, b) in entered)
            {
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 gap = a.transform.position - b.transform.position;
            return Math.Abs(gap.x) * 2 < a.size.x + b.size.x && Math.Abs(gap.y) * 2 < a.size.y + b.size.y && Math.Abs(gap.z) * 2 < a.size.z + b.size.z;
        }
    }
}
