// Stand-in for Chronos: a small working replacement with named clocks whose time scale can be set or
// eased, and timelines that scale the frame's time by their clock.
using System.Collections.Generic;
using UnityEngine;

namespace Chronos {
  /// <summary>The scene's keeper of clocks; the last one to wake is the instance.</summary>
  public class Timekeeper : MonoBehaviour {
    public static Timekeeper instance;
    readonly Dictionary<string, Clock> clocks = new Dictionary<string, Clock>();

    void Awake() {
      instance = this;
    }

    public Clock Clock(string key) {
      if (!clocks.TryGetValue(key, out Clock clock)) clocks[key] = clock = new Clock();
      return clock;
    }

    void Update() {
      foreach (Clock clock in clocks.Values) clock.Advance(Time.deltaTime);
    }
  }

  public class Clock {
    float scale = 1, from, target, duration, elapsed;
    bool easing;

    public float localTimeScale {
      get { return scale; }
      set { scale = value; easing = false; }
    }

    /// <summary>Takes the time scale to target over duration seconds; at once for 0.</summary>
    public void LerpTimeScale(float target, float duration) {
      if (duration <= 0) {
        localTimeScale = target;
        return;
      }
      from = scale;
      this.target = target;
      this.duration = duration;
      elapsed = 0;
      easing = true;
    }

    internal void Advance(float deltaTime) {
      if (!easing) return;
      elapsed += deltaTime;
      scale = elapsed >= duration ? target : from + (target - from) * elapsed / duration;
      easing = elapsed < duration;
    }
  }

  public class Timeline : Behaviour {
    /// <summary>The name of the clock this timeline follows, set by the scene.</summary>
    public string clockKey;

    public float timeScale { get { return Timekeeper.instance.Clock(clockKey).localTimeScale; } }

    public float deltaTime { get { return Time.deltaTime * timeScale; } }
  }
}
