// Stand-in for DOTween (DG.Tweening): a small working replacement with the tweens the scripts use.
// Tweens advance each frame from a component of its own, by Time.deltaTime times their timeScale,
// and take their start values when their delay has passed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening {
  public delegate void TweenCallback();

  /// <summary>
  /// Only four eases exist here; DOTween's Ease has many more, such as InOutSine.
  /// </summary>
  public enum Ease { Linear, InSine, OutSine, OutQuad }

  /// <summary>
  /// Only CatmullRom here; DOTween's PathType also offers Linear.
  /// </summary>
  public enum PathType { CatmullRom }

  public enum PathMode { Full3D }

  /// <summary>
  /// An empty component here; DOTween Pro's path component carries its own waypoints and settings.
  /// </summary>
  public class DOTweenPath : MonoBehaviour { }

  public class Tween {
    public object id;
    public float timeScale = 1;
    internal float? lookAhead;
    internal bool killed, paused;
    readonly float duration;
    readonly Func<Tween, Action<float>> begin;
    Action<float> apply;
    float delay;
    Ease ease = Ease.OutQuad;
    bool autoKill = true, complete;
    TweenCallback onPlay, onComplete;
    double elapsed;

    internal Tween(float duration, Func<Tween, Action<float>> begin) {
      this.duration = duration;
      this.begin = begin;
      DOTween.Runner.tweens.Add(this);
    }

    public Tween SetDelay(float delay) { this.delay = delay; return this; }

    public Tween SetEase(Ease ease) { this.ease = ease; return this; }

    /// <summary>On a path, faces the point lookAhead (a fraction of the path) further along.</summary>
    public Tween SetLookAt(float lookAhead) {
      this.lookAhead = lookAhead;
      return this;
    }

    public Tween SetAutoKill(bool autoKill = true) { this.autoKill = autoKill; return this; }

    public Tween OnPlay(TweenCallback callback) { onPlay = callback; return this; }

    public Tween OnComplete(TweenCallback callback) { onComplete = callback; return this; }

    internal void Advance(float deltaTime) {
      if (paused || killed || complete) return;
      elapsed += deltaTime * timeScale;
      if (elapsed < delay) return;
      Play();
      double played = elapsed - delay;
      if (played >= duration - 1e-6) Finish();
      else apply(Eased((float)(played / duration)));
    }

    internal void Finish() {
      if (killed || complete) return;
      Play();
      apply(1);
      complete = true;
      DOTween.Runner.tweens.Remove(this);
      onComplete?.Invoke();
      if (autoKill) killed = true;
    }

    void Play() {
      if (apply != null) return;
      apply = begin(this);
      onPlay?.Invoke();
    }

    float Eased(float t) {
      switch (ease) {
        case Ease.Linear: return t;
        case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
        case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
        default: return 1 - (1 - t) * (1 - t);
      }
    }
  }

  public static class DOTween {
    static DOTweenComponent runner;

    internal static DOTweenComponent Runner {
      get {
        if (runner == null || GameObject.Find("[DOTween]") != runner.gameObject) {
          runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
        }
        return runner;
      }
    }

    /// <summary>
    /// Does nothing and returns nothing here, where the runner object is made on first use.
    /// DOTween's Init sets DOTween up and returns an object for further setup.
    /// </summary>
    public static void Init() { }

    public static int Pause(object id) {
      Tween[] tweens = Runner.tweens.Where(t => Equals(t.id, id)).ToArray();
      foreach (Tween tween in tweens) tween.paused = true;
      return tweens.Length;
    }
  }

  public class DOTweenComponent : MonoBehaviour {
    internal readonly List<Tween> tweens = new List<Tween>();

    void Update() {
      foreach (Tween tween in tweens.ToArray()) tween.Advance(Time.deltaTime);
    }
  }

  public static class TweenExtensions {
    /// <summary>
    /// Takes no complete argument, unlike DOTween's Kill(bool complete = false), so a tween cannot
    /// be finished as it is killed.
    /// </summary>
    public static void Kill(this Tween tween) {
      if (tween == null || tween.killed) return;
      tween.killed = true;
      DOTween.Runner.tweens.Remove(tween);
    }

    public static void Complete(this Tween tween) {
      if (tween != null) tween.Finish();
    }
  }

  public static class ShortcutExtensions {
    public static Tween DOScale(this Transform target, float endValue, float duration) {
      return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
    }

    public static Tween DOScale(this Transform target, Vector3 endValue, float duration) {
      return new Tween(duration, tween => {
        Vector3 start = target.localScale;
        return t => target.localScale = Vector3.Lerp(start, endValue, t);
      });
    }

    public static Tween DOLocalMoveY(this Transform target, float endValue, float duration) {
      return new Tween(duration, tween => {
        float start = target.localPosition.y;
        return t => target.localPosition = new Vector3(target.localPosition.x, start + (endValue - start) * t, target.localPosition.z);
      });
    }

    /// <summary>Catmull-Rom through the current position and the waypoints, at even speed along the
    /// curve as measured with resolution points a segment.</summary>
    public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution) {
      return new Tween(duration, tween => {
        Vector3[] points = new[] { target.position }.Concat(path).ToArray();
        List<Vector3> curve = new List<Vector3> { points[0] };
        for (int i = 0; i < points.Length - 1; i++) {
          Vector3 p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, points.Length - 1)];
          for (int step = 1; step <= resolution; step++) {
            float s = (float)step / resolution;
            curve.Add(0.5f * (2 * p1 + (p2 - p0) * s + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (s * s) + (3 * p1 - p0 - 3 * p2 + p3) * (s * s * s)));
          }
        }
        float[] lengths = new float[curve.Count];
        for (int i = 1; i < curve.Count; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(curve[i - 1], curve[i]);
        Func<float, Vector3> at = t => {
          float length = Math.Clamp(t, 0f, 1f) * lengths[lengths.Length - 1];
          int i = 1;
          while (i < lengths.Length - 1 && lengths[i] < length) i++;
          float span = lengths[i] - lengths[i - 1];
          return Vector3.Lerp(curve[i - 1], curve[i], span > 0 ? (length - lengths[i - 1]) / span : 1);
        };
        return t => {
          target.position = at(t);
          if (tween.lookAhead == null) return;
          Vector3 ahead = at(t + tween.lookAhead.Value) - target.position;
          if (ahead.magnitude > 1e-4f) target.rotation = Quaternion.LookRotation(ahead);
        };
      });
    }
  }
}
