// Stand-in for Unity's 2D physics (UnityEngine): bodies moved by velocity and gravity each fixed
// step, and box colliders that send OnCollisionEnter2D or OnTriggerEnter2D to both objects when
// they begin to overlap. Overlaps are not pushed apart.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Pulls along y only and cannot be changed, unlike Unity's settable Physics2D.gravity
        /// vector.
        /// </summary>
        public const float gravity = 9.81f;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Step(float dt)
        {
            List<GameObject> active = Engine.Active();
            foreach (Rigidbody2D body in active.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null && b.bodyType != RigidbodyType2D.Static))
            {
                body.velocity.y -= gravity * body.gravityScale * dt;
                body.transform.position = body.transform.position + (Vector3)body.velocity * dt;
            }
            BoxCollider2D[] boxes = active.SelectMany(o => o.components).OfType<BoxCollider2D>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                    if (Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                Contact(a, b);
                Contact(b, a);
            }
            touching = now;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) return false;
            Vector3 d = a.transform.position - b.transform.position;
            // Sizes are compared unscaled, while Unity multiplies a box's size by its transform's
            // scale.
            return Mathf.Abs(d.x) < (a.size.x + b.size.x) / 2 && Mathf.Abs(d.y) < (a.size.y + b.size.y) / 2;
        }

        static void Contact(BoxCollider2D self, BoxCollider2D other)
        {
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (self.isTrigger || other.isTrigger) Engine.Send(m, "OnTriggerEnter2D", other);
                else Engine.Send(m, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
            }
        }
    }
}
