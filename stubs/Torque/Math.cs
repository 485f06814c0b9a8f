// Stand-in for the engine's utilities: asserts, log2, the 3D box and matrix rows.
using System;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.Util
{
    public static class Assert
    {
        public static void Fatal(bool condition, string message)
        {
            if (!condition)
                Console.Error.WriteLine("Assert: " + message);
        }
    }

    public static class TorqueUtil
    {
        public static float GetLog2(float value)
        {
            return (float)Math.Log(value, 2.0);
        }
    }
}

namespace RenveBex.Torque.MathUtil
{
    public struct Box3F
    {
        public Vector3 Min;
        public Vector3 Max;

        public Box3F(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
        {
            Min = new Vector3(minX, minY, minZ);
            Max = new Vector3(maxX, maxY, maxZ);
        }

        public static Box3F Transform(ref Box3F box, ref Matrix m)
        {
            Vector3 min = new Vector3(float.MaxValue), max = new Vector3(float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 c = new Vector3((i & 1) == 0 ? box.Min.X : box.Max.X, (i & 2) == 0 ? box.Min.Y : box.Max.Y, (i & 4) == 0 ? box.Min.Z : box.Max.Z);
                c = Vector3.Transform(c, m);
                min = Vector3.Min(min, c);
                max = Vector3.Max(max, c);
            }
            return new Box3F(min.X, min.Y, min.Z, max.X, max.Y, max.Z);
        }
    }

    public static class MatrixUtil
    {
        public static Vector3 MatrixGetRow(int row, ref Matrix m)
        {
            switch (row)
            {
                case 0: return new Vector3(m.M11, m.M12, m.M13);
                case 1: return new Vector3(m.M21, m.M22, m.M23);
                case 2: return new Vector3(m.M31, m.M32, m.M33);
                default: return new Vector3(m.M41, m.M42, m.M43);
            }
        }
    }
}
