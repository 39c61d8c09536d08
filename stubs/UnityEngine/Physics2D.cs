// Stand-in for the Unity engine (UnityEngine): plain 2D physics. Forces change velocity, bodies move
// by velocity, circles that start to overlap are told so once; no gravity, bouncing or walls.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = new Vector2(velocity.x + force.x / mass * Time.deltaTime, velocity.y + force.y / mass * Time.deltaTime);
        }
    }

    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    internal static class Physics2D
    {
        internal static readonly HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        internal static void Step()
        {
            var colliders = new List<CircleCollider2D>();
            foreach (GameObject root in Loop.Roots.ToArray()) Collect(root, colliders);
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            var entered = new List<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (Vector3.Distance(Flat(a.transform.position), Flat(b.transform.position)) >= Radius(a) + Radius(b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            foreach (var (a, b) in entered)
            {
                Tell(a.gameObject, b.gameObject);
                Tell(b.gameObject, a.gameObject);
            }
        }

        private static void Collect(GameObject go, List<CircleCollider2D> colliders)
        {
            if (!go.activeSelf || !go.Alive) return;
            Rigidbody2D body = go.GetComponent<Rigidbody2D>();
            if (body != null) go.transform.position = go.transform.position + (Vector3)body.velocity * Time.deltaTime;
            CircleCollider2D circle = go.GetComponent<CircleCollider2D>();
            if (circle != null) colliders.Add(circle);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, colliders);
        }

        private static Vector3 Flat(Vector3 v) { return new Vector3(v.x, v.y); }

        private static float Radius(CircleCollider2D c)
        {
            Vector3 s = c.transform.lossyScale;
            return c.radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
        }

        private static void Tell(GameObject go, GameObject other)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.enabled) Loop.Call(b, "OnCollisionEnter2D", new Collision2D { gameObject = other });
        }
    }
}
