// Stand-in for the Unity engine's built-in components: each only holds what the scripts set, for the
// host to show. Nothing is drawn, simulated or heard.
namespace UnityEngine {
  public class Material {
    public Color color = Color.white;
  }

  public class Renderer : Component {
    public bool enabled = true;
    public Material material { get; } = new Material();
  }

  public class MeshRenderer : Renderer { }

  public class LineRenderer : Renderer {
    public Vector3[] positions = new Vector3[2];
    public float width;

    public void SetWidth(float start, float end) { width = start; }

    public void SetPosition(int index, Vector3 position) { positions[index] = position; }
  }

  public class TextMesh : Component {
    public string text = "";
    public int fontSize;
  }

  public class Mesh {
    public Vector3[] vertices = new Vector3[0];
    public Color[] colors = new Color[0];
  }

  public class MeshFilter : Component {
    public Mesh mesh = new Mesh();
  }

  public class Collider : Component {
    public bool enabled = true;
  }

  public class BoxCollider : Collider { }

  public class WheelCollider : Collider { }

  public class Rigidbody : Component {
    public bool isKinematic;
  }

  public class Animator : Behaviour {
    public float speed = 1;
  }

  public class AudioSource : Behaviour {
    public bool isPlaying { get; private set; }

    public void Play() { isPlaying = true; }

    public void Stop() { isPlaying = false; }
  }
}
