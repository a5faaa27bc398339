// The start: does the engine's part. It builds a scene (Menu, Mimas or a level), runs frames, turns
// typed gestures into touches and GUI presses, and prints what the GUI shows and which objects
// appeared or went.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
  /// <summary>
  /// The active root objects of the last report; each report prints the difference from it, so the
  /// first report lists every root object.
  /// </summary>
  static HashSet<GameObject> seen = new HashSet<GameObject>();

  public static void Main(string[] args) {
    Scene.loaded = name => {
      Console.WriteLine("loading scene " + name);
      Scenes.build(name);
    };
    Scenes.build(args.Length > 0 ? args[0] : "Menu");
    Scene.Run(2);
    var eye = Resources.FindObjectsOfTypeAll(typeof(PlayerEye)).FirstOrDefault() as PlayerEye;
    // (0, 10, 0) is the top centre of the terrain's collider box, which spans -50..50 on x and z
    // and 0..10 on y; the Menu scene has no PlayerEye, so nothing is printed there.
    if (eye) Console.WriteLine("terrain centre on screen: " + eye.lens.WorldToScreenPoint(new Vector3(0, 10, 0)));
    report();
    string line;
    while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
      perform(line.Trim().Split(' '));
      report();
    }
  }

  static Touch finger(int id, Vector2 position, Vector2 delta, TouchPhase phase) {
    return new Touch { fingerId = id, position = position, deltaPosition = delta, phase = phase };
  }

  /// <summary>Holds one finger still for the given frames, then lifts it.</summary>
  static void press(Vector2 at, int frames) {
    // No Ended phase is sent; the touch ends when the list goes empty. A tap takes 1 + 8 + 5 = 14
    // frames, a hold 1 + 30 + 5 = 36.
    Input.SetTouches(finger(0, at, new Vector2(), TouchPhase.Began));
    Scene.Run(1);
    for (int i = 0; i < frames; i++) {
      Input.SetTouches(finger(0, at, new Vector2(), TouchPhase.Stationary));
      Scene.Run(1);
    }
    Input.SetTouches();
    Scene.Run(5);
  }

  /// <summary>Moves two fingers from their start to their end over 10 frames, then lifts them.</summary>
  static void twoFingers(Vector2 a0, Vector2 a1, Vector2 b0, Vector2 b1) {
    Input.SetTouches(finger(0, a0, new Vector2(), TouchPhase.Began), finger(1, b0, new Vector2(), TouchPhase.Began));
    Scene.Run(1);
    for (int i = 1; i <= 10; i++) {
      // Frame i is i tenths of the way, so frame 10 lands on the end; for a0 (0, 0) and a1 (50,
      // 0), frame 3 gives (15, 0) with delta (5, 0).
      Vector2 a = a0 + (a1 - a0) * (i / 10f), b = b0 + (b1 - b0) * (i / 10f);
      Input.SetTouches(finger(0, a, (a1 - a0) / 10, TouchPhase.Moved), finger(1, b, (b1 - b0) / 10, TouchPhase.Moved));
      Scene.Run(1);
    }
    Input.SetTouches();
    Scene.Run(5);
  }

  static void perform(string[] words) {
    // A word that is not a number reads as 0, so "tap 10 x" taps at (10, 0).
    var n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0).ToArray();
    switch (words[0]) {
      case "tap":
        press(new Vector2(n[0], n[1]), 8);
        break;
      case "hold":
        press(new Vector2(n[0], n[1]), 30);
        break;
      case "drag":
        Vector2 from = new Vector2(n[0], n[1]), to = new Vector2(n[2], n[3]);
        Input.SetTouches(finger(0, from, new Vector2(), TouchPhase.Began));
        Scene.Run(1);
        for (int i = 1; i <= 20; i++) {
          Input.SetTouches(finger(0, from + (to - from) * (i / 20f), (to - from) / 20, TouchPhase.Moved));
          Scene.Run(1);
        }
        Input.SetTouches();
        Scene.Run(5);
        break;
      case "pinch":
        // The fingers start 100 pixels either side of the centre and each moves D/2 outward:
        // "pinch 640 360 100" goes from x 540 and 740 to 490 and 790, and a negative D pinches in.
        Vector2 centre = new Vector2(n[0], n[1]), spread = new Vector2(100, 0), grow = new Vector2(n[2] / 2, 0);
        twoFingers(centre - spread, centre - spread - grow, centre + spread, centre + spread + grow);
        break;
      case "twist":
        Vector2 pivot = new Vector2(n[0], n[1]), arm = new Vector2(100, 0);
        // The end arm is the start arm turned by -A degrees about the axis out of the screen; the
        // second finger's path mirrors the first's through the pivot.
        Vector2 turned = (Vector2)(Quaternion.AngleAxis(-n[2], Vector3.forward) * (Vector3)arm);
        twoFingers(pivot - arm, pivot - turned, pivot + arm, pivot + turned);
        break;
      case "press":
        // The words are joined back with single spaces, so a control text that holds spaces can be
        // pressed.
        GUI.Press(string.Join(" ", words.Skip(1)));
        Scene.Run(5);
        break;
      case "wait":
        Scene.RunSeconds(n[0]);
        break;
      default:
        Console.WriteLine("commands: tap X Y, hold X Y, drag X1 Y1 X2 Y2, pinch X Y D, twist X Y A, press TEXT, wait SECONDS, quit");
        break;
    }
  }

  static void report() {
    foreach (var line in GUI.shown) Console.WriteLine("  " + line);
    var now = new HashSet<GameObject>(Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().Where(o => o.activeInHierarchy && o.transform.parent == null));
    // More than three new objects of one name print as a count, "+ 5 x Iron"; fewer print one line
    // each with the position.
    foreach (var group in now.Where(o => !seen.Contains(o)).GroupBy(o => o.name)) {
      Console.WriteLine(group.Count() > 3 ? "+ " + group.Count() + " x " + group.Key : string.Join("\n", group.Select(o => "+ " + o.name + " " + o.transform.position)));
    }
    foreach (var group in seen.Where(o => !now.Contains(o)).GroupBy(o => o.name)) Console.WriteLine("- " + (group.Count() > 1 ? group.Count() + " x " : "") + group.Key);
    seen = now;
    var selection = GameObject.Find("/Selection");
    var eye = GameObject.FindWithTag("Player");
    if (selection && eye && selection.transform.position.y < 100) {
      var lens = eye.GetComponentInChildren<Camera>();
      // The selection and its children are listed with screen points, except its first child,
      // which Scenes.level makes the Highlighter.
      Console.WriteLine("selection on screen: " + string.Join(", ", selection.GetComponentsInChildren<Transform>().Where(t => t != selection.transform.GetChild(0))
        .Select(t => t.name + " " + (Vector2)lens.WorldToScreenPoint(t.position))));
    }
  }
}
