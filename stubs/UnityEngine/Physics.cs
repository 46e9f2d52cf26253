// Stand-in for the Unity engine's camera and physics: an orthographic camera that maps screen
// pixels through its viewport rect, and box colliders tested by point, with no simulation.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        /// <summary>The scene's first active camera.</summary>
        public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }

        /// <summary>A pixel point in world space; z is the camera's z plus the given z.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float w = rect.width * Screen.width, h = rect.height * Screen.height;
            float vx = (p.x - rect.x * Screen.width) / w - 0.5f, vy = (p.y - rect.y * Screen.height) / h - 0.5f;
            Vector3 c = transform.position;
            return new Vector3(c.x + vx * 2 * orthographicSize * w / h, c.y + vy * 2 * orthographicSize, c.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public static class Physics
    {
        /// <summary>The nearest active box collider along the ray (a ray along +z).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            BoxCollider box = Object.FindObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>()
                .Where(b => Holds(b.transform.position, b.size, ray.origin) && b.transform.position.z + b.size.z / 2 >= ray.origin.z)
                .OrderBy(b => b.transform.position.z).FirstOrDefault();
            hit = new RaycastHit { collider = box };
            return box != null;
        }

        internal static bool Holds(Vector3 centre, Vector2 size, Vector2 p)
        {
            return System.Math.Abs(p.x - centre.x) <= size.x / 2 && System.Math.Abs(p.y - centre.y) <= size.y / 2;
        }
    }

    public static class Physics2D
    {
        /// <summary>The nearest active 2D box collider that holds the point.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Object.FindObjectsOfType(typeof(BoxCollider2D)).Cast<BoxCollider2D>()
                .Where(b => Physics.Holds(b.transform.position, b.size, point))
                .OrderBy(b => b.transform.position.z).FirstOrDefault();
        }
    }
}
