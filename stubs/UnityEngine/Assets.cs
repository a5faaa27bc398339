// Stand-in for the game engine (UnityEngine): Resources, terrains, Application and PlayerPrefs.
// Resources.Load reads Resources/<path>.<ext> next to the program (.png a Texture2D, .terrain a
// TerrainData). Not the engine itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
  public static class Resources {
    internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

    public static Object Load(string path) {
      Object asset;
      if (loaded.TryGetValue(path, out asset)) return asset;
      string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
      string folder = Path.GetDirectoryName(full);
      string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
      if (file == null) return null;
      asset = file.EndsWith(".png") ? new Texture2D(1, 1) : (Object)TerrainData.read(file);
      asset.name = Path.GetFileName(path);
      loaded[path] = asset;
      return asset;
    }

    /// <summary>Every live object of the type: scene objects, prototypes and assets.</summary>
    public static Object[] FindObjectsOfTypeAll(Type type) {
      return Object.all.Where(o => type.IsInstanceOfType(o)).ToArray();
    }
  }

  public class TerrainData : Object {
    public Vector3 size;
    float[,] heights = new float[1, 1];

    /// <summary>Heights are normalised (0..1 of size.y), indexed [z, x].</summary>
    public void SetHeights(int xBase, int yBase, float[,] heights) {
      this.heights = (float[,])heights.Clone();
    }

    /// <summary>A text file: the size on the first line, then rows of normalised heights.</summary>
    internal static TerrainData read(string file) {
      var rows = File.ReadAllLines(file).Where(l => l.Trim().Length > 0)
        .Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray()).ToArray();
      var data = new TerrainData { size = new Vector3(rows[0][0], rows[0][1], rows[0][2]) };
      var heights = new float[rows.Length - 1, rows[1].Length];
      for (int z = 1; z < rows.Length; z++) for (int x = 0; x < rows[z].Length; x++) heights[z - 1, x] = rows[z][x];
      data.heights = heights;
      return data;
    }

    internal float heightAt(float x, float z) {
      int rows = heights.GetLength(0), columns = heights.GetLength(1);
      float u = size.x > 0 ? Mathf.Clamp(x / size.x, 0, 1) * (columns - 1) : 0;
      float v = size.z > 0 ? Mathf.Clamp(z / size.z, 0, 1) * (rows - 1) : 0;
      int u0 = (int)u, v0 = (int)v, u1 = Math.Min(u0 + 1, columns - 1), v1 = Math.Min(v0 + 1, rows - 1);
      float fu = u - u0, fv = v - v0;
      float near = heights[v0, u0] * (1 - fu) + heights[v0, u1] * fu;
      float far = heights[v1, u0] * (1 - fu) + heights[v1, u1] * fu;
      return (near * (1 - fv) + far * fv) * size.y;
    }
  }

  public class Terrain : Behaviour {
    public TerrainData terrainData;

    /// <summary>The height under the point, relative to the terrain's position.</summary>
    public float SampleHeight(Vector3 worldPosition) {
      if (!terrainData) return 0;
      Vector3 local = worldPosition - transform.position;
      return terrainData.heightAt(local.x, local.z);
    }
  }

  public static class Application {
    public static string loadedLevelName = "";
    internal static string levelToLoad;

    /// <summary>Every url asked for; nothing is opened.</summary>
    public static readonly List<string> openedURLs = new List<string>();

    /// <summary>Recorded now; the scene is emptied at the end of the frame.</summary>
    public static void LoadLevel(string name) {
      loadedLevelName = name;
      levelToLoad = name;
    }

    public static void OpenURL(string url) {
      openedURLs.Add(url);
    }
  }

  /// <summary>Kept in PlayerPrefs.txt in the working folder.</summary>
  public static class PlayerPrefs {
    static Dictionary<string, string> values;
    const string file = "PlayerPrefs.txt";

    static Dictionary<string, string> all() {
      if (values == null) {
        values = new Dictionary<string, string>();
        if (File.Exists(file)) {
          foreach (var line in File.ReadAllLines(file)) {
            int tab = line.IndexOf('\t');
            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
          }
        }
      }
      return values;
    }

    public static string GetString(string key) {
      string value;
      return all().TryGetValue(key, out value) ? value : "";
    }

    public static void SetString(string key, string value) {
      all()[key] = value;
    }

    public static void Save() {
      File.WriteAllLines(file, all().Select(p => p.Key + "\t" + p.Value));
    }

    public static void DeleteAll() {
      all().Clear();
      File.Delete(file);
    }
  }
}

namespace UnityEditor {
  /// <summary>Stand-in for the editor: a prefab is a prototype kept out of the scene.</summary>
  public static class PrefabUtility {
    public static UnityEngine.GameObject CreatePrefab(string path, UnityEngine.GameObject go) {
      go.transform.root.gameObject.prototype = true;
      return go;
    }
  }
}
