using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small court-math helpers used both as extensions and as plain static calls.
/// </summary>
public static class ExtensionMethods
{
    public static Vector3 FloorPosition(this Vector3 v)
    {
        v.y = 0f;
        return v;
    }

    public static float FloorDistance(this Vector3 a, Vector3 b)
    {
        return Vector3.Distance(a.FloorPosition(), b.FloorPosition());
    }

    /// <summary>
    /// Normalized copy; a zero vector stays zero.
    /// </summary>
    public static Vector3 Norm(this Vector3 v)
    {
        return v == Vector3.zero ? Vector3.zero : v.normalized;
    }

    /// <summary>
    /// Yaw-only rotation looking from one point at another.
    /// </summary>
    public static Quaternion LookRotationY(this Vector3 from, Vector3 to)
    {
        Vector3 dir = (to - from).FloorPosition();
        return dir == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(dir);
    }

    /// <summary>
    /// Angle in degrees (0 to 180) at centre between the floor directions to a and b.
    /// </summary>
    public static float AbsAngleAxisXZ(this Vector3 centre, Vector3 a, Vector3 b)
    {
        Vector3 da = (a - centre).FloorPosition();
        Vector3 db = (b - centre).FloorPosition();
        float mag = da.magnitude * db.magnitude;
        if (mag == 0f) return 0f;
        return (float)(Math.Acos(Mathf.Clamp(Vector3.Dot(da, db) / mag, -1f, 1f)) * 180.0 / Math.PI);
    }

    /// <summary>
    /// Lerp with a parabolic arc: the path is lob higher than the straight line at t = 0.5; a negative
    /// lob dips, 0 is a straight line.
    /// </summary>
    public static Vector3 CLerp(this Vector3 from, Vector3 to, float lob, float t)
    {
        t = Mathf.Clamp01(t);
        return Vector3.Lerp(from, to, t) + Vector3.up * (lob * 4f * t * (1f - t));
    }

    public static float GetPosNeg(this float value)
    {
        return value >= 0f ? 1f : -1f;
    }

    public static bool Exist<T>(this T[] array, T item)
    {
        return Array.IndexOf(array, item) >= 0;
    }

    public static void Shuffle<T>(this List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }
}
