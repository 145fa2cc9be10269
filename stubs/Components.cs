// Stand-in for the Unity engine's built-in components (UnityEngine): renderers, 2D colliders and
// bodies, the camera, text, audio. Boxes are centred on the transform's position, sized by its
// localScale (a blank unit sprite); nothing is drawn, played or simulated.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    // A blank placeholder with a name.
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Collider2D : Component
    {
        internal bool Holds(Vector2 point)
        {
            Vector3 c = transform.position, half = transform.localScale * 0.5f;
            return point.x >= c.x - half.x && point.x <= c.x + half.x && point.y >= c.y - half.y && point.y <= c.y + half.y;
        }
    }

    /// <summary>
    /// Holds no data in this stub, unlike Unity's Collision2D, which reports the other collider,
    /// body and contact points.
    /// </summary>
    public class Collision2D
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
    }

    public static class Physics2D
    {
        // The newest active collider whose box holds the point.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            for (int i = Engine.Objects.Count - 1; i >= 0; i--)
            {
                Collider2D c = Engine.Objects[i].GetComponent<Collider2D>();
                if (c != null && Engine.Objects[i].activeInHierarchy && c.Holds(point))
                    return c;
            }
            return null;
        }
    }

    // Orthographic, on a 480 by 800 screen.
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (go.GetComponent<Camera>() is Camera cam)
                        return cam;
                return null;
            }
        }

        float halfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x + halfWidth) / (2 * halfWidth) * Screen.width,
                               (p.y - c.y + orthographicSize) / (2 * orthographicSize) * Screen.height, p.z - c.z);
        }

        /// <summary>
        /// Camera rotation is ignored here, unlike Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + s.x / Screen.width * 2 * halfWidth - halfWidth,
                               c.y + s.y / Screen.height * 2 * orthographicSize - orthographicSize, c.z + s.z);
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true after Play in this stub, since nothing plays or ends; in Unity it
        /// turns false when the clip finishes.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
