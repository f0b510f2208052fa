/*
 * Gives each test a newly built scene and its own PlayerPrefs file, which Dispose deletes, plus
 * helpers that look objects up by name. Parallel runs are turned off for the assembly because
 * PlayerPrefs.path and Scene are static and shared.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the start's scene in a new world, with PlayerPrefs in a file of its own.</summary>
public abstract class SceneTest : IDisposable {
  protected SceneTest() {
    // The GUID keeps each test's prefs file apart, and the path is set before Scene.Build runs.
    PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    Scene.Build();
  }

  public void Dispose() {
    File.Delete(PlayerPrefs.path);
  }

  protected static T Get<T>(string name) {
    return GameObject.Find(name).GetComponent<T>();
  }

  protected static Vector3 Position(string name) {
    return GameObject.Find(name).transform.position;
  }

  protected static bool Playing(string sound) {
    return Get<AudioSource>(sound).isPlaying;
  }

  protected static string Text(string name) {
    return Get<TextMesh>(name).text;
  }

  protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) {
    // The distance must be strictly under the tolerance, so with the 0.01 default, points exactly
    // 0.01 apart fail.
    Assert.True(Vector3.Distance(expected, actual) < tolerance, $"expected {expected}, was {actual}");
  }
}
