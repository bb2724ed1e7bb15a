// Stands in for the Unity engine: the value types (Vector2, Vector3, Quaternion, Color) and the
// Mathf and Random helpers. A Quaternion here keeps its Euler angles.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Value types and math helpers with no engine behind them: Vector2 and Vector3 convert into
    /// each other by dropping or zeroing z, both Lerps clamp their factor to 0..1, and Random draws
    /// from one System.Random that InitState replaces.
    /// </summary>
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float iX, float iY)
        {
            x = iX;
            y = iY;
        }

        public static implicit operator Vector3(Vector2 iValue)
        {
            return new Vector3(iValue.x, iValue.y, 0f);
        }

        public static implicit operator Vector2(Vector3 iValue)
        {
            return new Vector2(iValue.x, iValue.y);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2})", x, y);
        }
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float iX, float iY, float iZ)
        {
            x = iX;
            y = iY;
            z = iZ;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 iA, Vector3 iB) { return new Vector3(iA.x + iB.x, iA.y + iB.y, iA.z + iB.z); }
        public static Vector3 operator -(Vector3 iA, Vector3 iB) { return new Vector3(iA.x - iB.x, iA.y - iB.y, iA.z - iB.z); }
        public static Vector3 operator -(Vector3 iA) { return new Vector3(-iA.x, -iA.y, -iA.z); }
        public static Vector3 operator *(Vector3 iA, float iK) { return new Vector3(iA.x * iK, iA.y * iK, iA.z * iK); }
        public static Vector3 operator *(float iK, Vector3 iA) { return iA * iK; }
        public static Vector3 operator /(Vector3 iA, float iK) { return new Vector3(iA.x / iK, iA.y / iK, iA.z / iK); }
        public static bool operator ==(Vector3 iA, Vector3 iB) { return (iA - iB).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 iA, Vector3 iB) { return !(iA == iB); }

        public override bool Equals(object iOther)
        {
            return iOther is Vector3 lOther && this == lOther;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
        }

        /// <summary>
        /// Goes from iA to iB as iT goes from 0 to 1; iT is clamped.
        /// </summary>
        public static Vector3 Lerp(Vector3 iA, Vector3 iB, float iT)
        {
            return iA + (iB - iA) * Mathf.Clamp01(iT);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    [Serializable]
    public struct Quaternion
    {
        private Vector3 mEuler;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(Vector3 iEuler)
        {
            Quaternion lResult = new Quaternion();
            lResult.mEuler = iEuler;
            return lResult;
        }

        public Vector3 eulerAngles
        {
            get { return mEuler; }
            set { mEuler = value; }
        }
    }

    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float iR, float iG, float iB, float iA)
        {
            r = iR;
            g = iG;
            b = iB;
            a = iA;
        }

        public Color(float iR, float iG, float iB) : this(iR, iG, iB, 1f)
        {
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

        public override string ToString()
        {
            return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Sin(float iValue) { return (float)Math.Sin(iValue); }
        public static float Abs(float iValue) { return Math.Abs(iValue); }
        public static int Abs(int iValue) { return Math.Abs(iValue); }
        public static float Min(float iA, float iB) { return Math.Min(iA, iB); }
        public static int Min(int iA, int iB) { return Math.Min(iA, iB); }

        public static int Max(params int[] iValues)
        {
            int lResult = iValues.Length > 0 ? iValues[0] : 0;
            foreach (int lValue in iValues)
                lResult = Math.Max(lResult, lValue);
            return lResult;
        }

        public static float Clamp01(float iValue)
        {
            return Math.Clamp(iValue, 0f, 1f);
        }

        public static float Lerp(float iA, float iB, float iT)
        {
            return iA + (iB - iA) * Clamp01(iT);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int iSeed)
        {
            // A seed gives System.Random's sequence, not the numbers Unity's own generator yields
            // for that seed, so seeded runs match each other but not Unity.
            generator = new System.Random(iSeed);
        }

        /// <summary>
        /// iMin included, iMax excluded; iMin when the range is empty.
        /// </summary>
        public static int Range(int iMin, int iMax)
        {
            return iMax <= iMin ? iMin : generator.Next(iMin, iMax);
        }

        /// <summary>
        /// Both ends included.
        /// </summary>
        public static float Range(float iMin, float iMax)
        {
            return iMin + generator.Next(0, (1 << 24) + 1) / (float)(1 << 24) * (iMax - iMin);
        }
    }
}
