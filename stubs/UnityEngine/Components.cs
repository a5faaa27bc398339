// Stand-in for the game engine (UnityEngine): the built-in components as plain data (nothing is
// drawn or heard), the camera's rays, time, touch input and the screen. Not the engine itself.
using System.Collections.Generic;

namespace UnityEngine {
  public class Camera : Behaviour {
    public float orthographicSize = 5;

    /// <summary>An orthographic ray: the origin moves with the screen point, the direction is forward.</summary>
    public Ray ScreenPointToRay(Vector3 position) {
      float unit = 2 * orthographicSize / Screen.height;
      Vector3 origin = transform.position + transform.right * ((position.x - Screen.width / 2f) * unit) + transform.up * ((position.y - Screen.height / 2f) * unit);
      return new Ray(origin, transform.forward);
    }

    /// <summary>
    /// This is always an orthographic projection, like ScreenPointToRay here, whereas a Unity
    /// camera is perspective unless made orthographic.
    /// </summary>
    public Vector3 WorldToScreenPoint(Vector3 position) {
      float unit = 2 * orthographicSize / Screen.height;
      Vector3 offset = position - transform.position;
      return new Vector3(Vector3.Dot(offset, transform.right) / unit + Screen.width / 2f, Vector3.Dot(offset, transform.up) / unit + Screen.height / 2f, Vector3.Dot(offset, transform.forward));
    }
  }

  public class Light : Behaviour {
    public float intensity = 1;
  }

  public class Texture : Object {
  }

  public class Texture2D : Texture {
    /// <summary>
    /// The size is ignored here; Unity's constructor makes a texture of that width and height.
    /// </summary>
    public Texture2D(int width, int height) {
    }
  }

  public class Material : Object {
    public Color color = Color.white;

    public Material() {
    }

    public Material(Material source) {
      name = source.name;
      color = source.color;
    }
  }

  public class Renderer : Component {
    public Material sharedMaterial;
    Material instance;

    public bool enabled {
      get { return isEnabled; }
      set { isEnabled = value; }
    }

    /// <summary>Reading gives this renderer its own copy of the shared material.</summary>
    public Material material {
      get {
        if (!instance) instance = sharedMaterial ? new Material(sharedMaterial) : new Material();
        return instance;
      }
      set { instance = value; }
    }
  }

  public class MeshRenderer : Renderer {
  }

  public class TrailRenderer : Renderer {
  }

  public class LineRenderer : Renderer {
    public Vector3[] positions = new Vector3[2];

    public void SetPosition(int index, Vector3 position) {
      positions[index] = position;
    }
  }

  public enum MeshTopology {
    Triangles,
    Lines
  }

  public class Mesh : Object {
    public Vector3[] vertices = new Vector3[0];
    public Vector2[] uv = new Vector2[0];
    int[] indices = new int[0];
    MeshTopology topology;

    /// <summary>
    /// The submesh index is ignored, so the mesh holds one index list; Unity keeps one per submesh.
    /// </summary>
    public void SetIndices(int[] indices, MeshTopology topology, int submesh) {
      this.indices = indices;
      this.topology = topology;
    }

    public int[] GetIndices(int submesh) {
      return indices;
    }

    public MeshTopology GetTopology(int submesh) {
      return topology;
    }
  }

  public class MeshFilter : Component {
    public Mesh mesh;
  }

  public class Animation : Behaviour {
    public bool isPlaying { get; private set; }
    /// <summary>
    /// This always returns true and plays; Unity's Play returns false when there is no default
    /// animation to play.
    /// </summary>
    public bool Play() { return isPlaying = true; }
    public void Stop() { isPlaying = false; }
  }

  public class AudioClip : Object {
  }

  public class AudioSource : Behaviour {
    public AudioClip clip;
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
  }

  public class ParticleSystem : Component {
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
  }

  /// <summary>One frame is 0.02 s of game time.</summary>
  public static class Time {
    static double elapsed;
    public static float time { get; private set; }
    public static float deltaTime { get { return 0.02f * timeScale; } }
    public static float timeScale = 1;

    internal static void advance() {
      elapsed += deltaTime;
      time = (float)elapsed;
    }
  }

  public static class Screen {
    public static int width = 1280;
    public static int height = 720;
  }

  public enum TouchPhase {
    Began,
    Moved,
    Stationary,
    Ended,
    Canceled
  }

  public struct Touch {
    public int fingerId;
    public Vector2 position;
    public Vector2 deltaPosition;
    public TouchPhase phase;
  }

  /// <summary>The start and the tests set the touches frame by frame with SetTouches.</summary>
  public static class Input {
    static Touch[] current = new Touch[0];

    public static Touch[] touches { get { return (Touch[])current.Clone(); } }
    public static int touchCount { get { return current.Length; } }
    public static Vector3 mousePosition { get; private set; }

    public static void SetTouches(params Touch[] touches) {
      current = touches;
      if (touches.Length > 0) mousePosition = touches[0].position;
    }
  }

  public class Collider : Component {
    public bool isTrigger;

    public bool enabled {
      get { return isEnabled; }
      set { isEnabled = value; }
    }

    public Rigidbody attachedRigidbody {
      get {
        for (var t = transform; t != null; t = t.parent) {
          var body = t.GetComponent<Rigidbody>();
          if (body) return body;
        }
        return null;
      }
    }

    internal virtual Vector3 min { get { return transform.position; } }
    internal virtual Vector3 max { get { return transform.position; } }
  }

  /// <summary>Its world box follows the position and ignores the rotation.</summary>
  public class BoxCollider : Collider {
    public Vector3 center;
    public Vector3 size = Vector3.one;

    /// <summary>
    /// The box ignores the transform's scale too, whereas Unity scales it with the object.
    /// </summary>
    internal override Vector3 min { get { return transform.position + center - size / 2; } }
    internal override Vector3 max { get { return transform.position + center + size / 2; } }
  }

  /// <summary>Mass 1, no gravity: forces change the velocity over the step, the position follows it.</summary>
  public class Rigidbody : Component {
    public Vector3 velocity;

    public void AddForce(Vector3 force) {
      velocity += force * Time.deltaTime;
    }
  }

  public struct RaycastHit {
    public Vector3 point;
    public float distance;
    public Collider collider;
  }

  public static class Physics {
    static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

    static List<Collider> colliders() {
      var found = new List<Collider>();
      foreach (var c in Scene.components) {
        var collider = c as Collider;
        if (collider != null && collider.isEnabled && collider.gameObject.activeInHierarchy) found.Add(collider);
      }
      return found;
    }

    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) {
      hit = new RaycastHit();
      float nearest = float.MaxValue;
      foreach (var collider in colliders()) {
        if ((layerMask & (1 << collider.gameObject.layer)) == 0) continue;
        float distance;
        if (!intersect(ray, collider.min, collider.max, out distance) || distance > maxDistance || distance >= nearest) continue;
        nearest = distance;
        hit = new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance, collider = collider };
      }
      return hit.collider != null;
    }

    static bool intersect(Ray ray, Vector3 min, Vector3 max, out float distance) {
      float enter = float.MinValue, exit = float.MaxValue;
      float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
      float[] low = { min.x, min.y, min.z }, high = { max.x, max.y, max.z };
      for (int axis = 0; axis < 3; axis++) {
        if (System.Math.Abs(d[axis]) < 1e-8f) {
          if (o[axis] < low[axis] || o[axis] > high[axis]) enter = float.MaxValue;
          continue;
        }
        float t1 = (low[axis] - o[axis]) / d[axis], t2 = (high[axis] - o[axis]) / d[axis];
        enter = System.Math.Max(enter, System.Math.Min(t1, t2));
        exit = System.Math.Min(exit, System.Math.Max(t1, t2));
      }
      distance = enter;
      return enter <= exit && enter >= 0;
    }

    static bool overlap(Collider a, Collider b) {
      Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
      return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
    }

    /// <summary>
    /// Moves the bodies, then sends OnTriggerEnter, Stay or Exit to both objects of each pair
    /// where one collider is a trigger.
    /// </summary>
    internal static void step() {
      foreach (var c in Scene.components.ToArray()) {
        var body = c as Rigidbody;
        if (body != null && body.gameObject.activeInHierarchy) body.transform.position += body.velocity * Time.deltaTime;
      }
      var now = new HashSet<KeyValuePair<Collider, Collider>>();
      var all = colliders();
      for (int i = 0; i < all.Count; i++) {
        for (int j = i + 1; j < all.Count; j++) {
          // A pair counts without either object having a Rigidbody; Unity sends trigger messages
          // only when at least one of the two has one.
          if ((all[i].isTrigger || all[j].isTrigger) && overlap(all[i], all[j])) now.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
        }
      }
      foreach (var pair in now) tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
      foreach (var pair in touching) {
        if (!now.Contains(pair) && pair.Key && pair.Value) tell(pair, "OnTriggerExit");
      }
      touching = now;
    }

    static void tell(KeyValuePair<Collider, Collider> pair, string message) {
      foreach (var c in pair.Key.gameObject.components.ToArray()) Scene.send(c, message, pair.Value);
      foreach (var c in pair.Value.gameObject.components.ToArray()) Scene.send(c, message, pair.Key);
    }
  }
}
