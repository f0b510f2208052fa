// Stand-in for the Unity engine's value types and maths: Vector3, Quaternion (Euler angles in the
// engine's order, z then x then y), Color, Mathf and Random.
using System;

namespace UnityEngine {
  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 up { get { return new Vector3(0, 1, 0); } }
    public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
    public static Vector3 right { get { return new Vector3(1, 0, 0); } }
    public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

    public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

    public static Vector3 Normalize(Vector3 v) {
      float length = v.magnitude;
      return length > 1e-5f ? v / length : zero;
    }

    /// <summary>
    /// Unlike Unity, which clamps t to 0..1 in Vector3.Lerp, this stub extrapolates for t outside
    /// that range.
    /// </summary>
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

    public static Vector3 Cross(Vector3 a, Vector3 b) {
      return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
    public static Vector3 operator *(float f, Vector3 v) { return v * f; }
    public static Vector3 operator /(Vector3 v, float f) { return new Vector3(v.x / f, v.y / f, v.z / f); }

    public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
  }

  public struct Quaternion {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    public static Quaternion AngleAxis(float angle, Vector3 axis) {
      Vector3 n = Vector3.Normalize(axis);
      double half = angle * Math.PI / 360.0;
      float s = (float)Math.Sin(half);
      return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
    }

    public static Quaternion Euler(float x, float y, float z) {
      return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    }

    public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

    public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

    /// <summary>The rotation whose forward is the given direction, kept upright; identity for none.</summary>
    public static Quaternion LookRotation(Vector3 forward) {
      Vector3 f = Vector3.Normalize(forward);
      if (f.magnitude == 0) return identity;
      Vector3 r = Vector3.Normalize(Vector3.Cross(Vector3.up, f));
      if (r.magnitude == 0) r = Vector3.right;
      Vector3 u = Vector3.Cross(f, r);
      float trace = r.x + u.y + f.z;
      if (trace > 0) {
        float s = (float)Math.Sqrt(trace + 1) * 2;
        return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
      }
      if (r.x > u.y && r.x > f.z) {
        float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
        return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
      }
      if (u.y > f.z) {
        float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
        return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
      }
      float t = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
      return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
    }

    public Vector3 eulerAngles {
      get {
        float m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y), m12 = 2 * (y * z - w * x);
        float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
        float m20 = 2 * (x * z - w * y), m00 = 1 - 2 * (y * y + z * z);
        double pitch = Math.Asin(Math.Clamp(-m12, -1f, 1f));
        double yaw, roll = 0;
        if (Math.Abs(m12) < 0.9999f) {
          yaw = Math.Atan2(m02, m22);
          roll = Math.Atan2(m10, m11);
        } else {
          yaw = Math.Atan2(-m20, m00);
        }
        return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
      }
    }

    static float Degrees(double radians) {
      double degrees = radians * 180.0 / Math.PI % 360.0;
      return (float)(degrees < 0 ? degrees + 360.0 : degrees + 0.0);
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
      return new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
      Vector3 u = new Vector3(q.x, q.y, q.z);
      Vector3 t = 2 * Vector3.Cross(u, v);
      return v + q.w * t + Vector3.Cross(u, t);
    }
  }

  public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public static Color red { get { return new Color(1, 0, 0, 1); } }
    public static Color green { get { return new Color(0, 1, 0, 1); } }
    public static Color white { get { return new Color(1, 1, 1, 1); } }

    public static Color Lerp(Color from, Color to, float t) {
      t = Math.Clamp(t, 0f, 1f);
      return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }

    public override string ToString() { return $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})"; }
  }

  public static class Mathf {
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
  }

  public static class Random {
    static readonly System.Random random = new System.Random();

    /// <summary>
    /// This stub never returns max, since NextDouble stays below 1, whereas Unity's float Range may
    /// return max.
    /// </summary>
    public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
  }
}
