// Stand-in for the Unity engine's rendering side (renderers, sprites, fonts, Camera, Canvas,
// ParticleSystem): own code written from the game's callers. Nothing is drawn; the values are kept.
namespace UnityEngine
{
    /// <summary>
    /// Art placeholder: a blank object that only has its name.
    /// </summary>
    public sealed class Sprite : Object
    {
        internal Sprite() { }
    }

    public sealed class Font : Object
    {
        internal Font() { }
    }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace,
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public bool overrideSorting;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>
        /// A Screen Space - Camera canvas stays on screen as in Unity: after LateUpdate it takes its
        /// camera's x and y. Its scale is the prefab's own.
        /// </summary>
        internal static void FollowCameras()
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                Canvas canvas = go.GetComponent<Canvas>();
                if (canvas != null && canvas.renderMode == RenderMode.ScreenSpaceCamera && canvas.worldCamera != null)
                {
                    Vector3 cameraPosition = canvas.worldCamera.transform.position;
                    go.transform.position = new Vector3(cameraPosition.x, cameraPosition.y, go.transform.position.z);
                }
            }
        }
    }

    /// <summary>
    /// An orthographic camera looking along +z, its rotation ignored; the screen is Screen.width by
    /// Screen.height pixels with (0,0) at the bottom left.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The first enabled camera on an active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.objects)
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera camera = go.GetComponent<Camera>();
                        if (camera != null && camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        public int pixelWidth { get { return Screen.width; } }

        public int pixelHeight { get { return Screen.height; } }

        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (position.x / pixelWidth - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (position.y / pixelHeight - 0.5f) * 2 * orthographicSize,
                c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                ((position.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * pixelWidth,
                ((position.y - c.y) / (2 * orthographicSize) + 0.5f) * pixelHeight,
                position.z - c.z);
        }
    }

    public sealed class ParticleSystem : Component
    {
        private MinMaxGradient startColor = new MinMaxGradient(Color.white);

        public MainModule main { get { return new MainModule(this); } }

        /// <summary>
        /// A view of the system's settings; writes go to the system, as in Unity.
        /// </summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor
            {
                get { return system.startColor; }
                set { system.startColor = value; }
            }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public Color color { get; set; }
        }
    }
}
