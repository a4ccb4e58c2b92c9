// Stand-in for the Unity engine, written from this project's calls: a rotation, handed on to System.Numerics.
using Numerics = System.Numerics;

namespace UnityEngine;

public struct Quaternion
{
    private Numerics.Quaternion value;

    private Quaternion(Numerics.Quaternion value) { this.value = value; }

    public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

    // Degrees; turns around z, then x, then y, as in the engine.
    public static Quaternion Euler(float x, float y, float z) =>
        new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

    public static Quaternion LookRotation(Vector3 forward)
    {
        Vector3 z = forward.normalized;
        Vector3 x = Vector3.Cross(Vector3.up, z).normalized;
        if (x == Vector3.zero) x = Vector3.right;
        Vector3 y = Vector3.Cross(z, x);
        Numerics.Matrix4x4 basis = new Numerics.Matrix4x4(x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, 0, 0, 0, 1);
        return new Quaternion(Numerics.Quaternion.CreateFromRotationMatrix(basis));
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(Numerics.Quaternion.Slerp(a.value, b.value, Mathf.Clamp01(t)));
    public static Quaternion Inverse(Quaternion rotation) => new Quaternion(Numerics.Quaternion.Inverse(rotation.value));
    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        Numerics.Vector3 turned = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation.value);
        return new Vector3(turned.X, turned.Y, turned.Z);
    }
}
