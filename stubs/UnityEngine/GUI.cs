// Stand-in for the game engine (UnityEngine): GUI and GUILayout record what each frame shows, one
// line a control, and take a press by a control's text (GUI.Press); Gizmos record the cubes drawn.
// Nothing is drawn. Not the engine itself.
using System.Collections.Generic;

namespace UnityEngine {
  public class GUIContent {
    public string text = "";
    public Texture image;

    public GUIContent() {
    }

    public GUIContent(string text) {
      this.text = text;
    }

    public GUIContent(string text, Texture image) {
      this.text = text;
      this.image = image;
    }

    internal string shown() {
      if (!string.IsNullOrEmpty(text)) return text;
      return image ? image.name : "";
    }
  }

  public class GUIStyleState {
    public Color textColor = Color.white;
  }

  public class GUIStyle {
    public GUIStyleState normal = new GUIStyleState();
  }

  public class GUISkin : Object {
    public GUIStyle label = new GUIStyle();
  }

  public class GUILayoutOption {
  }

  public static class GUI {
    public delegate void WindowFunction(int id);

    static GUISkin current;
    static GUISkin defaultSkin = new GUISkin();
    static string pending;
    static string pressing;

    /// <summary>What the last frame showed: "kind: text" a control.</summary>
    public static readonly List<string> shown = new List<string>();

    public static GUISkin skin {
      get { return current ? current : defaultSkin; }
      set { current = value; }
    }

    /// <summary>The first control showing this text in the next frame is pressed.</summary>
    public static void Press(string text) {
      pending = text;
    }

    internal static void reset() {
      pending = pressing = null;
      current = null;
      defaultSkin = new GUISkin();
      shown.Clear();
    }

    internal static void beginFrame() {
      shown.Clear();
      pressing = pending;
      pending = null;
    }

    internal static bool control(string kind, string text) {
      shown.Add(kind + ": " + text);
      if (pressing == null || pressing != text || kind == "label" || kind == "box" || kind == "window") return false;
      pressing = null;
      return true;
    }

    internal static int grid(int selected, string[] texts) {
      int result = selected;
      for (int i = 0; i < texts.Length; i++) {
        if (control("item", texts[i]) && result == selected) result = i;
      }
      return result;
    }

    public static void Label(Rect position, string text) {
      control("label", text);
    }

    public static void Box(Rect position, Texture image) {
      control("box", new GUIContent("", image).shown());
    }

    public static bool Button(Rect position, string text) {
      return control("button", text);
    }

    public static bool Button(Rect position, Texture image) {
      return control("button", new GUIContent("", image).shown());
    }

    public static bool Button(Rect position, GUIContent content) {
      return control("button", content.shown());
    }
  }

  public static class GUILayout {
    public static void Label(string text, params GUILayoutOption[] options) {
      GUI.control("label", text);
    }

    public static void Label(GUIContent content, params GUILayoutOption[] options) {
      GUI.control("label", content.shown());
    }

    public static void Box(string text, params GUILayoutOption[] options) {
      GUI.control("box", text);
    }

    public static void Box(Texture image, params GUILayoutOption[] options) {
      GUI.control("box", new GUIContent("", image).shown());
    }

    public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) {
      return GUI.grid(selected, texts);
    }

    public static int SelectionGrid(int selected, GUIContent[] contents, int xCount, params GUILayoutOption[] options) {
      return GUI.grid(selected, System.Array.ConvertAll(contents, c => c.shown()));
    }

    public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) {
      // The window function runs at once and the given rectangle is returned as is, whereas
      // Unity's layout window resizes to fit its contents.
      GUI.control("window", text);
      func(id);
      return screenRect;
    }

    public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) {
      // The scroll position comes back unchanged; Unity returns it after any scrolling the user
      // did.
      return scrollPosition;
    }

    public static void EndScrollView() {
    }

    public static void BeginArea(Rect screenRect) {
    }

    public static void EndArea() {
    }

    public static void BeginHorizontal(params GUILayoutOption[] options) {
    }

    public static void EndHorizontal() {
    }

    public static void BeginVertical(params GUILayoutOption[] options) {
    }

    public static void EndVertical() {
    }

    public static void FlexibleSpace() {
    }

    public static void Space(float pixels) {
    }

    /// <summary>
    /// Height and Width give empty options, so no size is applied, unlike Unity's fixed-size layout
    /// options.
    /// </summary>
    public static GUILayoutOption Height(float height) {
      return new GUILayoutOption();
    }

    public static GUILayoutOption Width(float width) {
      return new GUILayoutOption();
    }
  }

  public static class Gizmos {
    public struct Cube {
      public Vector3 center, size;
      public Color color;
    }

    public static Color color = Color.white;

    /// <summary>Every cube drawn so far; the tests empty it.</summary>
    public static readonly List<Cube> drawn = new List<Cube>();

    public static void DrawCube(Vector3 center, Vector3 size) {
      drawn.Add(new Cube { center = center, size = size, color = color });
    }
  }
}
