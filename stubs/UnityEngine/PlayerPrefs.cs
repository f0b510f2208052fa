// Stand-in for the Unity engine's PlayerPrefs: whole numbers kept by key in a text file, one
// "key=value" a line, so that they last from run to run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
  public static class PlayerPrefs {
    /// <summary>The file the values are kept in: a setting, so a test can use its own.</summary>
    public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
    static string loadedPath;
    static Dictionary<string, int> values;

    static Dictionary<string, int> Values {
      get {
        if (loadedPath != path) {
          loadedPath = path;
          values = File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        }
        return values;
      }
    }

    public static int GetInt(string key) { return Values.TryGetValue(key, out int value) ? value : 0; }

    public static void SetInt(string key, int value) { Values[key] = value; }

    public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value)); }
  }
}
