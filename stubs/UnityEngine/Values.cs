// A plain stand-in for the Unity engine's Vector3 and Quaternion: only what the scripts and the host call.
using N = System.Numerics;

namespace UnityEngine;

/// <summary>
/// Equality here is exact, while Unity's == counts vectors within 1e-5 as equal.
/// </summary>
public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new(0, 0, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

// Angles in degrees, turned about z, then x, then y, as System.Numerics' yaw, pitch and roll.
public struct Quaternion
{
    internal N.Quaternion q;

    internal Quaternion(N.Quaternion q) => this.q = q;

    internal static Quaternion Euler(Vector3 e) =>
        new(N.Quaternion.CreateFromYawPitchRoll(e.y * MathF.PI / 180, e.x * MathF.PI / 180, e.z * MathF.PI / 180));

    internal Vector3 Turn(Vector3 v)
    {
        var t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q);
        return new(t.X, t.Y, t.Z);
    }

    public Vector3 eulerAngles
    {
        get
        {
            Vector3 forward = Turn(new(0, 0, 1)), right = Turn(new(1, 0, 0)), up = Turn(new(0, 1, 0));
            return new(Degrees(MathF.Asin(Math.Clamp(-forward.y, -1, 1))), Degrees(MathF.Atan2(forward.x, forward.z)), Degrees(MathF.Atan2(right.y, up.y)));
        }
    }

    internal static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;
}
