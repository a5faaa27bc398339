// Stand-in for the game engine (UnityEngine), which can't be had here: objects, components and the
// scene hierarchy, written from how the game's scripts use them. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public class Object {
    internal static readonly List<Object> all = new List<Object>();
    internal bool destroyed;
    string objectName = "";

    public Object() {
      all.Add(this);
    }

    public virtual string name {
      get { return objectName; }
      set { objectName = value; }
    }

    public static implicit operator bool(Object o) {
      return !ReferenceEquals(o, null) && !o.destroyed;
    }

    public static bool operator ==(Object a, Object b) {
      bool aNull = !a, bNull = !b;
      if (aNull || bNull) return aNull && bNull;
      return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) {
      return !(a == b);
    }

    public override string ToString() {
      return name;
    }

    public static void Destroy(Object obj, float t = 0) {
      if (obj) Scene.destroyLater(obj, Time.time + t);
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
      return Scene.instantiate(original, position, rotation);
    }

    internal virtual void destroyNow() {
      destroyed = true;
      all.Remove(this);
    }
  }

  public sealed class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal bool prototype;
    internal bool active = true;
    internal bool dying;
    public string tag = "Untagged";
    public int layer;
    public Transform transform { get; }

    public GameObject(string name = "New Game Object") {
      this.name = name;
      transform = new Transform();
      attach(transform);
      Scene.objects.Add(this);
    }

    internal void attach(Component component) {
      component.gameObject = this;
      components.Add(component);
      Scene.components.Add(component);
    }

    public bool activeSelf { get { return active; } }

    public bool activeInHierarchy {
      get {
        if (!active || destroyed) return false;
        return transform.parent == null ? !prototype : transform.parent.gameObject.activeInHierarchy;
      }
    }

    public void SetActive(bool value) {
      if (active == value) return;
      bool was = activeInHierarchy;
      active = value;
      if (was != activeInHierarchy) Scene.activationChanged(this, !was);
    }

    public bool CompareTag(string tag) {
      return this.tag == tag;
    }

    public T AddComponent<T>() where T : Component {
      return (T)AddComponent(typeof(T));
    }

    /// <summary>
    /// RequireComponent attributes on the type are not read here, so no required components are
    /// added; Unity adds them along with the component.
    /// </summary>
    public Component AddComponent(Type type) {
      var component = (Component)Activator.CreateInstance(type, true);
      attach(component);
      Scene.awake(component);
      return component;
    }

    public Component GetComponent(Type type) {
      return components.FirstOrDefault(c => type.IsInstanceOfType(c));
    }

    public T GetComponent<T>() where T : Component {
      return components.OfType<T>().FirstOrDefault();
    }

    public T[] GetComponents<T>() where T : Component {
      return components.OfType<T>().ToArray();
    }

    public T GetComponentInChildren<T>() where T : Component {
      return GetComponentsInChildren<T>().FirstOrDefault();
    }

    public T[] GetComponentsInChildren<T>() where T : Component {
      var found = new List<T>(GetComponents<T>());
      foreach (Transform child in transform.children) {
        if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
      }
      return found.ToArray();
    }

    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public Collider collider { get { return GetComponent<Collider>(); } }
    public Camera camera { get { return GetComponent<Camera>(); } }
    public AudioSource audio { get { return GetComponent<AudioSource>(); } }

    /// <summary>
    /// Calls the named method on every script of this object, as the editor or engine would.
    /// </summary>
    public void SendMessage(string methodName) {
      // A message that no script handles passes silently here; Unity, by default, logs an error
      // that the message has no receiver.
      foreach (var component in components.ToArray()) Scene.send(component, methodName);
    }

    static IEnumerable<GameObject> live() {
      return Scene.objects.Where(o => o.activeInHierarchy).ToArray();
    }

    /// <summary>
    /// A name with a slash anywhere but the start is compared whole here, unlike Unity, which
    /// treats it as a path through the hierarchy.
    /// </summary>
    public static GameObject Find(string name) {
      if (name.StartsWith("/")) return live().FirstOrDefault(o => o.transform.parent == null && o.name == name.Substring(1));
      return live().FirstOrDefault(o => o.name == name);
    }

    /// <summary>
    /// A tag that is not defined simply matches nothing in this stub, unlike Unity, which throws
    /// for an undefined tag.
    /// </summary>
    public static GameObject FindWithTag(string tag) {
      return live().FirstOrDefault(o => o.tag == tag);
    }

    public static GameObject[] FindGameObjectsWithTag(string tag) {
      return live().Where(o => o.tag == tag).ToArray();
    }

    internal override void destroyNow() {
      if (dying) return;
      dying = true;
      foreach (Transform child in transform.children.ToArray()) child.gameObject.destroyNow();
      foreach (var component in components.ToArray()) component.destroyNow();
      transform.setParent(null, false);
      Scene.objects.Remove(this);
      base.destroyNow();
    }
  }

  public class Component : Object {
    internal bool isEnabled = true;
    internal bool awoken;
    internal bool started;

    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }

    public override string name {
      get { return gameObject.name; }
      set { gameObject.name = value; }
    }

    public string tag {
      get { return gameObject.tag; }
      set { gameObject.tag = value; }
    }

    public bool CompareTag(string tag) {
      return gameObject.CompareTag(tag);
    }

    public T GetComponent<T>() where T : Component {
      return gameObject.GetComponent<T>();
    }

    public T[] GetComponents<T>() where T : Component {
      return gameObject.GetComponents<T>();
    }

    public T GetComponentInChildren<T>() where T : Component {
      return gameObject.GetComponentInChildren<T>();
    }

    public T[] GetComponentsInChildren<T>() where T : Component {
      return gameObject.GetComponentsInChildren<T>();
    }

    public Renderer renderer { get { return gameObject.renderer; } }
    public Collider collider { get { return gameObject.collider; } }
    public Camera camera { get { return gameObject.camera; } }
    public AudioSource audio { get { return gameObject.audio; } }

    internal override void destroyNow() {
      if (gameObject == null) {
        base.destroyNow();
        return;
      }
      // Destroying a Transform on its own is ignored silently here; Unity refuses it with an
      // error.
      if (destroyed || this is Transform && !gameObject.dying) return;
      if (awoken) {
        if (isEnabled && this is Behaviour && gameObject.activeInHierarchy) Scene.send(this, "OnDisable");
        Scene.send(this, "OnDestroy");
      }
      gameObject.components.Remove(this);
      Scene.components.Remove(this);
      base.destroyNow();
    }
  }

  public class Behaviour : Component {
    public bool enabled {
      get { return isEnabled; }
      set {
        if (isEnabled == value) return;
        isEnabled = value;
        if (awoken && gameObject.activeInHierarchy) Scene.send(this, value ? "OnEnable" : "OnDisable");
      }
    }
  }

  public class MonoBehaviour : Behaviour {
    /// <summary>
    /// This starts the routine even on an inactive object, whereas Unity refuses with an error. The
    /// returned Coroutine is empty and cannot be used to stop it.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine) {
      return Scene.startCoroutine(this, routine);
    }
  }

  public class Coroutine {
  }

  public class WaitForSeconds {
    internal readonly float seconds;

    public WaitForSeconds(float seconds) {
      this.seconds = seconds;
    }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class RequireComponent : Attribute {
    public Type m_Type0;

    public RequireComponent(Type type) {
      m_Type0 = type;
    }
  }

  public class Transform : Component {
    Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    public Transform parent {
      get { return parentTransform; }
      set { setParent(value, true); }
    }

    internal void setParent(Transform value, bool keepWorldPose) {
      // A parent that would make a cycle is ignored silently here; Unity logs an error instead.
      for (var t = value; t != null; t = t.parentTransform) if (t == this) return;
      Vector3 worldPosition = position;
      Quaternion worldRotation = rotation;
      if (parentTransform != null) parentTransform.children.Remove(this);
      parentTransform = value;
      if (value != null) value.children.Add(this);
      if (keepWorldPose) {
        position = worldPosition;
        rotation = worldRotation;
      }
    }

    public Vector3 position {
      get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
      set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
    }

    public Quaternion rotation {
      get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
      set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
    }

    public Vector3 eulerAngles {
      get { return rotation.eulerAngles; }
      set { rotation = Quaternion.Euler(value); }
    }

    public Vector3 localEulerAngles {
      get { return localRotation.eulerAngles; }
      set { localRotation = Quaternion.Euler(value); }
    }

    public Transform root {
      get { return parentTransform == null ? this : parentTransform.root; }
    }

    public int childCount { get { return children.Count; } }

    public Transform GetChild(int index) {
      return children[index];
    }

    public Vector3 up { get { return rotation * Vector3.up; } }
    public Vector3 right { get { return rotation * Vector3.right; } }
    public Vector3 forward { get { return rotation * Vector3.forward; } }

    public void Translate(Vector3 translation) {
      position += rotation * translation;
    }

    public void Translate(float x, float y, float z) {
      Translate(new Vector3(x, y, z));
    }

    public void Rotate(Vector3 eulerAngles) {
      localRotation = localRotation * Quaternion.Euler(eulerAngles);
    }

    public void Rotate(float x, float y, float z) {
      Rotate(new Vector3(x, y, z));
    }

    public void RotateAround(Vector3 point, Vector3 axis, float angle) {
      Quaternion turn = Quaternion.AngleAxis(angle, axis);
      position = point + turn * (position - point);
      rotation = turn * rotation;
    }

    public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
      Vector3 direction = worldPosition - position;
      if (direction.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(direction, worldUp);
    }

    public void LookAt(Transform target) {
      LookAt(target.position, Vector3.up);
    }
  }
}
