// Stand-in for the Unity engine's components, UI, scene manager and ads namespace (a host, not
// rebuilt): plain data with only the members the scripts and the host use.
namespace UnityEngine
{
    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }
    public class Animator : Behaviour { }
    public class Rigidbody : Component { public float mass = 1; }
    public class Texture : Object { }
    public class Material : Object { }
    public class Renderer : Component { public Material material; }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth, pixelHeight;
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
    public class Button : Component { public bool interactable = true; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadSceneAsync(string sceneName) { Engine.Load(sceneName); }
    }
}

namespace UnityEngine.Advertisements { }
