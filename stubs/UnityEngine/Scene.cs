// Stand-in for the game engine (UnityEngine): the frame loop, messages, coroutines, Destroy and
// Instantiate. Extra members for the start and the tests: Scene.Run, RunSeconds, Clear, loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public static class Scene {
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Component> components = new List<Component>();
    static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
    static readonly List<Routine> routines = new List<Routine>();
    static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
    static int frameCount;

    /// <summary>Exceptions thrown by scripts; the loop logs them and goes on, as the engine does.</summary>
    public static readonly List<Exception> errors = new List<Exception>();

    /// <summary>Called with the scene's name after a recorded Application.LoadLevel emptied the scene.</summary>
    public static Action<string> loaded;

    class Routine {
      public MonoBehaviour owner;
      public IEnumerator body;
      public float wakeAt;
      public int frame;
    }

    public static void Run(int frames) {
      for (int i = 0; i < frames; i++) frame();
    }

    public static void RunSeconds(float seconds) {
      Run(Mathf.CeilToInt(seconds / 0.02f - 0.001f));
    }

    /// <summary>
    /// Empties the scene at once: every object goes (OnDisable and OnDestroy run), as does what the
    /// frame had queued.
    /// </summary>
    public static void Clear() {
      foreach (var o in objects.Where(o => o.transform.parent == null).ToArray()) o.destroyNow();
      foreach (var o in Object.all.ToArray()) if (!Resources.loaded.ContainsValue(o)) o.destroyNow();
      destroys.Clear();
      routines.Clear();
      Input.SetTouches();
      GUI.reset();
    }

    static void frame() {
      frameCount++;
      Time.advance();
      startAll();
      // FixedUpdate runs exactly once per frame here, whereas Unity runs it as many times as the
      // fixed timestep fits into the frame's time.
      each("FixedUpdate");
      Physics.step();
      // No LateUpdate is sent in this stub; Unity sends it after Update each frame.
      each("Update");
      runRoutines();
      GUI.beginFrame();
      each("OnGUI");
      destroyDue();
      string level = Application.levelToLoad;
      if (level != null) {
        Application.levelToLoad = null;
        Clear();
        if (loaded != null) loaded(level);
      }
    }

    static bool live(Component c) {
      return !c.destroyed && c.isEnabled && c.gameObject.activeInHierarchy;
    }

    static void startAll() {
      for (int round = 0; round < 10; round++) {
        var waiting = components.Where(c => c is MonoBehaviour && !c.started && live(c)).ToArray();
        if (waiting.Length == 0) return;
        foreach (var c in waiting) {
          if (c.started || !live(c)) continue;
          c.started = true;
          send(c, "Start");
        }
      }
    }

    static void each(string message) {
      foreach (var c in components.ToArray()) {
        if (c is MonoBehaviour && c.started && live(c)) send(c, message);
      }
    }

    internal static void awake(Component c) {
      if (c.awoken || !c.gameObject.activeInHierarchy) return;
      c.awoken = true;
      send(c, "Awake");
      if (c is Behaviour && c.isEnabled && !c.destroyed) send(c, "OnEnable");
    }

    internal static void activationChanged(GameObject o, bool nowActive) {
      foreach (var c in o.components.ToArray()) {
        if (nowActive && !c.awoken) {
          awake(c);
        } else if (nowActive && c is Behaviour && c.isEnabled) {
          send(c, "OnEnable");
        } else if (!nowActive && c.awoken && c is Behaviour && c.isEnabled) {
          send(c, "OnDisable");
        }
      }
      foreach (Transform child in o.transform.children.ToArray()) {
        if (child.gameObject.activeSelf) activationChanged(child.gameObject, nowActive);
      }
    }

    static MethodInfo method(Type type, string name, int arguments) {
      string key = type.FullName + "." + name + "/" + arguments;
      MethodInfo found;
      if (methods.TryGetValue(key, out found)) return found;
      for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
        found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
          .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
      }
      methods[key] = found;
      return found;
    }

    internal static void send(Component c, string message, params object[] arguments) {
      if (!(c is MonoBehaviour)) return;
      MethodInfo m = method(c.GetType(), message, arguments.Length);
      if (m == null) return;
      try {
        // The return value is discarded, so an IEnumerator Start or other message does not run as
        // a coroutine here, unlike Unity.
        m.Invoke(c, arguments);
      } catch (TargetInvocationException e) {
        report(e.InnerException, c.GetType().Name + "." + message);
      }
    }

    static void report(Exception e, string where) {
      errors.Add(e);
      Console.Error.WriteLine("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
    }

    internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator body) {
      var routine = new Routine { owner = owner, body = body };
      if (step(routine)) routines.Add(routine);
      return new Coroutine();
    }

    static bool step(Routine routine) {
      try {
        if (!routine.body.MoveNext()) return false;
      } catch (Exception e) {
        report(e, routine.owner.GetType().Name + " coroutine");
        return false;
      }
      // Any yielded value other than WaitForSeconds, such as a nested Coroutine, resumes on the
      // next frame here. Unity waits for a yielded Coroutine to finish.
      var wait = routine.body.Current as WaitForSeconds;
      routine.wakeAt = wait == null ? 0 : Time.time + wait.seconds;
      routine.frame = frameCount;
      return true;
    }

    static void runRoutines() {
      foreach (var routine in routines.ToArray()) {
        if (!routine.owner || !routine.owner.gameObject.activeInHierarchy) {
          routines.Remove(routine);
        } else if (routine.frame < frameCount && Time.time >= routine.wakeAt && !step(routine)) {
          routines.Remove(routine);
        }
      }
    }

    internal static void destroyLater(Object o, float due) {
      destroys.Add(new KeyValuePair<Object, float>(o, due));
    }

    static void destroyDue() {
      foreach (var pending in destroys.ToArray()) {
        if (pending.Value > Time.time) continue;
        destroys.Remove(pending);
        pending.Key.destroyNow();
      }
    }

    internal static Object instantiate(Object original, Vector3 position, Quaternion rotation) {
      if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
      GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
      var map = new Dictionary<Object, Object>();
      GameObject clone = cloneTree(source, null, map);
      clone.name = source.name + "(Clone)";
      clone.transform.position = position;
      clone.transform.rotation = rotation;
      foreach (var pair in map) {
        if (pair.Key is Component && !(pair.Key is Transform)) copyFields(pair.Key, pair.Value, map);
      }
      foreach (var pair in map.ToArray()) {
        if (pair.Value is Component) awake((Component)pair.Value);
      }
      return map[original];
    }

    static GameObject cloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
      var clone = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
      map[source] = clone;
      map[source.transform] = clone.transform;
      clone.transform.setParent(parent, false);
      clone.transform.localPosition = source.transform.localPosition;
      clone.transform.localRotation = source.transform.localRotation;
      foreach (var c in source.components) {
        if (c is Transform) continue;
        var copy = (Component)Activator.CreateInstance(c.GetType(), true);
        copy.isEnabled = c.isEnabled;
        clone.attach(copy);
        map[c] = copy;
      }
      foreach (Transform child in source.transform.children) cloneTree(child.gameObject, clone.transform, map);
      return clone;
    }

    /// <summary>
    /// Copies public fields as serialization would: lists and arrays become new copies, references
    /// into the cloned hierarchy point to the clone's part; delegates and dictionaries are left.
    /// </summary>
    static void copyFields(Object source, Object copy, Dictionary<Object, Object> map) {
      // Only public fields are copied here; Unity's Instantiate also copies private fields marked
      // SerializeField.
      foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
        if (field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType) || typeof(IDictionary).IsAssignableFrom(field.FieldType)) continue;
        field.SetValue(copy, copyValue(field.GetValue(source), map));
      }
    }

    static object copyValue(object value, Dictionary<Object, Object> map) {
      Object reference = value as Object;
      Object counterpart;
      if (!ReferenceEquals(reference, null)) return map.TryGetValue(reference, out counterpart) ? counterpart : reference;
      var array = value as Array;
      if (array != null) {
        var arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
        for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(copyValue(array.GetValue(i), map), i);
        return arrayCopy;
      }
      var list = value as IList;
      if (list != null) {
        var listCopy = (IList)Activator.CreateInstance(value.GetType());
        foreach (var item in list) listCopy.Add(copyValue(item, map));
        return listCopy;
      }
      return value;
    }
  }
}
