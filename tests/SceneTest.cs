using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and fails if a script threw while the loop ran it.
/// </summary>
public abstract class SceneTest : IDisposable {
  protected SceneTest() {
    Scene.Clear();
    Scene.errors.Clear();
    Scene.loaded = null;
    PlayerPrefs.DeleteAll();
    Performances.enemies = 0;
    Performances.towers = 0;
    Application.openedURLs.Clear();
    Gizmos.drawn.Clear();
  }

  public void Dispose() {
    var errors = Scene.errors.ToArray();
    Scene.Clear();
    Assert.Empty(errors);
  }

  protected static T make<T>(string name = null) where T : Component {
    return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
  }

  protected static T prototype<T>(string name = null) where T : Component {
    return Scenes.prototype<T>(name ?? typeof(T).Name);
  }

  protected static BoxCollider body(Component c, bool trigger = false) {
    var box = c.gameObject.AddComponent<BoxCollider>();
    box.isTrigger = trigger;
    return box;
  }

  protected static T[] all<T>() where T : Component {
    return Resources.FindObjectsOfTypeAll(typeof(T)).Cast<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
  }

  /// <summary>Holds one finger at the screen point for the given frames, lifts it, then runs 3 frames.</summary>
  protected static void touch(float x, float y, int frames) {
    for (int i = 0; i <= frames; i++) {
      Input.SetTouches(new Touch { position = new Vector2(x, y), phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
      Scene.Run(1);
    }
    Input.SetTouches();
    Scene.Run(3);
  }

  protected static void tap(Camera lens, Vector3 world) {
    Vector3 point = lens.WorldToScreenPoint(world);
    touch(point.x, point.y, 8);
  }

  protected static void press(string text) {
    GUI.Press(text);
    Scene.Run(1);
  }
}
