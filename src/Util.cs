/*
 * GetNoise finds the unit cell around the point, looks up a fixed hash value at each of its eight
 * corners, and blends them with smoothstep weights along x, then y, then z.
 */
using UnityEngine;

/// <summary>
/// Shared helpers; Noise is a smooth 3D value noise in [0, 1].
/// </summary>
public static class Util
{
    public static class Noise
    {
        public static float GetNoise(float x, float y, float z)
        {
            // Floor rather than truncation, so negative inputs pick the lower corner: x = -0.25
            // gives x0 = -1 and a fraction of 0.75.
            int x0 = (int)System.Math.Floor(x), y0 = (int)System.Math.Floor(y), z0 = (int)System.Math.Floor(z);
            float fx = Smooth(x - x0), fy = Smooth(y - y0), fz = Smooth(z - z0);

            float a = Mathf.Lerp(Lattice(x0, y0, z0), Lattice(x0 + 1, y0, z0), fx);
            float b = Mathf.Lerp(Lattice(x0, y0 + 1, z0), Lattice(x0 + 1, y0 + 1, z0), fx);
            float c = Mathf.Lerp(Lattice(x0, y0, z0 + 1), Lattice(x0 + 1, y0, z0 + 1), fx);
            float d = Mathf.Lerp(Lattice(x0, y0 + 1, z0 + 1), Lattice(x0 + 1, y0 + 1, z0 + 1), fx);
            return Mathf.Lerp(Mathf.Lerp(a, b, fy), Mathf.Lerp(c, d, fy), fz);
        }

        static float Smooth(float t)
        {
            // Smoothstep 3t² − 2t³ maps 0 to 0, 0.5 to 0.5 and 1 to 1, with zero slope at both
            // ends, so neighbouring cells join without creases.
            return t * t * (3f - 2f * t);
        }

        // A fixed pseudo-random value in [0, 1] for each lattice point.
        static float Lattice(int x, int y, int z)
        {
            // Overflowing products wrap here instead of throwing, even when checked arithmetic is
            // enabled.
            unchecked
            {
                uint h = (uint)(x * 73856093 ^ y * 19349663 ^ z * 83492791);
                h ^= h >> 13;
                h *= 0x5bd1e995;
                h ^= h >> 15;
                // Keeps the low 24 bits and divides by their maximum, which gives a value from 0
                // to 1 inclusive.
                return (h & 0xffffff) / (float)0xffffff;
            }
        }
    }
}
