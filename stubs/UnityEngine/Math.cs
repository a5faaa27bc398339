// Stand-in for the game engine (UnityEngine): vectors, rotations, colours and maths helpers, in the
// engine's left-handed, y-up convention. Not the engine itself.
using System;

namespace UnityEngine {
  public struct Vector2 {
    public float x, y;

    public Vector2(float x, float y) {
      this.x = x;
      this.y = y;
    }

    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

    public static float Angle(Vector2 from, Vector2 to) {
      float product = from.magnitude * to.magnitude;
      if (product < 1e-15f) return 0;
      return (float)(Math.Acos(Mathf.Clamp((from.x * to.x + from.y * to.y) / product, -1, 1)) * Mathf.Rad2Deg);
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
    /// <summary>
    /// Two vectors count as equal here when they lie within 0.001 of each other, a far looser
    /// tolerance than Unity's, which is about 1e-5.
    /// </summary>
    public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-3f; }
    public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
    public override bool Equals(object other) { return other is Vector2 && this == (Vector2)other; }
    /// <summary>
    /// Every vector hashes to 0 in this stub, unlike Unity, which hashes the components; hashed
    /// collections still work, but all keys share one bucket.
    /// </summary>
    public override int GetHashCode() { return 0; }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
  }

  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 up { get { return new Vector3(0, 1, 0); } }
    public static Vector3 right { get { return new Vector3(1, 0, 0); } }
    public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

    public float sqrMagnitude { get { return x * x + y * y + z * z; } }
    public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

    public Vector3 normalized {
      get {
        float length = magnitude;
        return length > 1e-5f ? this / length : zero;
      }
    }

    public void Normalize() {
      this = normalized;
    }

    public static float Dot(Vector3 a, Vector3 b) {
      return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    public static Vector3 Cross(Vector3 a, Vector3 b) {
      return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    /// <summary>
    /// Equality here allows a squared distance below 1e-8, about 1e-4 apart, which is looser than
    /// Unity's tolerance of about 1e-5.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-8f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
    public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
    public override int GetHashCode() { return 0; }
    public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
  }

  public struct Quaternion {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    public static Quaternion AngleAxis(float angle, Vector3 axis) {
      Vector3 n = axis.normalized;
      double half = angle * Mathf.Deg2Rad / 2;
      float s = (float)Math.Sin(half);
      return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
    }

    /// <summary>Turns about z, then x, then y, as the engine does.</summary>
    public static Quaternion Euler(float x, float y, float z) {
      return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    }

    public static Quaternion Euler(Vector3 euler) {
      return Euler(euler.x, euler.y, euler.z);
    }

    public Vector3 eulerAngles {
      get {
        float m12 = 2 * (y * z - w * x);
        float ex, ey, ez;
        if (Math.Abs(m12) > 0.99999f) {
          ex = m12 < 0 ? 90 : -90;
          ey = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)) * Mathf.Rad2Deg;
          ez = 0;
        } else {
          ex = (float)Math.Asin(-m12) * Mathf.Rad2Deg;
          ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg;
          ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg;
        }
        return new Vector3(positive(ex), positive(ey), positive(ez));
      }
    }

    static float positive(float angle) {
      angle %= 360;
      return angle < -1e-4f ? angle + 360 : Math.Max(angle, 0);
    }

    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
      Vector3 f = forward.normalized;
      Vector3 r = Vector3.Cross(upwards, f).normalized;
      if (r.sqrMagnitude < 1e-6f) return FromTo(f);
      Vector3 u = Vector3.Cross(f, r);
      float trace = r.x + u.y + f.z;
      Quaternion q;
      if (trace > 0) {
        float s = (float)Math.Sqrt(trace + 1) * 2;
        q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
      } else if (r.x > u.y && r.x > f.z) {
        float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
        q = new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
      } else if (u.y > f.z) {
        float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
        q = new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
      } else {
        float s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
        q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
      }
      return q.normalized;
    }

    static Quaternion FromTo(Vector3 f) {
      Vector3 axis = Vector3.Cross(Vector3.forward, f);
      float angle = Vector2.Angle(new Vector2(1, 0), new Vector2(f.z, axis.magnitude));
      return axis.sqrMagnitude < 1e-9f ? (f.z >= 0 ? identity : AngleAxis(180, Vector3.up)) : AngleAxis(angle, axis);
    }

    public static Quaternion LookRotation(Vector3 forward) {
      return LookRotation(forward, Vector3.up);
    }

    Quaternion normalized {
      get {
        float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
        return new Quaternion(x / n, y / n, z / n, w / n);
      }
    }

    public static Quaternion Inverse(Quaternion q) {
      return new Quaternion(-q.x, -q.y, -q.z, q.w);
    }

    public static float Dot(Quaternion a, Quaternion b) {
      return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    }

    public static float Angle(Quaternion a, Quaternion b) {
      float dot = Math.Min(Math.Abs(Dot(a, b)), 1);
      return dot > 0.999999f ? 0 : (float)(Math.Acos(dot) * 2 * Mathf.Rad2Deg);
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
      t = Mathf.Clamp(t, 0, 1);
      float dot = Dot(a, b);
      if (dot < 0) {
        b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
        dot = -dot;
      }
      float wa = 1 - t, wb = t;
      if (dot < 0.9995f) {
        double theta = Math.Acos(dot);
        double sin = Math.Sin(theta);
        wa = (float)(Math.Sin((1 - t) * theta) / sin);
        wb = (float)(Math.Sin(t * theta) / sin);
      }
      return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb).normalized;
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

    /// <summary>
    /// Because of the Abs, q and -q count as equal here; Unity compares the signed dot product, so
    /// it treats the two as different.
    /// </summary>
    public static bool operator ==(Quaternion a, Quaternion b) { return Math.Abs(Dot(a, b)) > 0.999999f; }
    public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
    public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
  }

  public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1) {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public static Color red { get { return new Color(1, 0, 0); } }
    public static Color green { get { return new Color(0, 1, 0); } }
    public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
    public static Color white { get { return new Color(1, 1, 1); } }

    public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
    public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
    public static Color operator *(Color x, float d) { return new Color(x.r * d, x.g * d, x.b * d, x.a * d); }
    /// <summary>
    /// This stub counts colours as equal when their summed channel differences fall below 1e-4;
    /// Unity compares them as Vector4 values, with a much tighter tolerance.
    /// </summary>
    public static bool operator ==(Color x, Color y) { return Math.Abs(x.r - y.r) + Math.Abs(x.g - y.g) + Math.Abs(x.b - y.b) + Math.Abs(x.a - y.a) < 1e-4f; }
    public static bool operator !=(Color x, Color y) { return !(x == y); }
    public override bool Equals(object other) { return other is Color && this == (Color)other; }
    public override int GetHashCode() { return 0; }
    public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
  }

  public struct Rect {
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height) {
      this.x = x;
      this.y = y;
      this.width = width;
      this.height = height;
    }
  }

  public struct Ray {
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) {
      this.origin = origin;
      this.direction = direction.normalized;
    }
  }

  public static class Mathf {
    public const float Deg2Rad = (float)(Math.PI / 180);
    public const float Rad2Deg = (float)(180 / Math.PI);

    public static float Abs(float f) { return Math.Abs(f); }
    public static int Abs(int i) { return Math.Abs(i); }
    public static float Min(float a, float b) { return Math.Min(a, b); }
    public static int Min(int a, int b) { return Math.Min(a, b); }
    public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    public static int RoundToInt(float f) { return (int)Math.Round(f); }
    public static float Sign(float f) { return f >= 0 ? 1 : -1; }
    public static float Sin(float f) { return (float)Math.Sin(f); }
  }

  public static class Random {
    static System.Random generator = new System.Random();

    /// <summary>
    /// A seed gives System.Random's sequence here, not the numbers Unity's own generator yields for
    /// the same seed.
    /// </summary>
    public static void InitState(int seed) {
      generator = new System.Random(seed);
    }

    /// <summary>
    /// Max itself is never returned here, since NextDouble stays below 1; Unity's float Range
    /// includes max.
    /// </summary>
    public static float Range(float min, float max) {
      return min + (float)generator.NextDouble() * (max - min);
    }

    public static int Range(int min, int max) {
      return max <= min ? min : generator.Next(min, max);
    }
  }
}
