/*
 * Three floats used as a point, direction or RGB colour, built from Revit XYZ, Color or
 * DoubleArray values. It supports scalar and component-wise products, and its equality compares
 * each component through MathUtil.nearlyEqual rather than exactly.
 */
using System;
using System.Globalization;
using Autodesk.Revit.DB;

namespace Torratro.Revit.IndigoExporter.IndigoMath
{
    /// <summary>
    /// Vector with three float components.
    /// Used to represent points, colors and vectors.
    /// </summary>
    /// 
    [Serializable]
    public class Vec3f
    {
        public float x, y, z;

        public Vec3f(float x_, float y_, float z_)
        {
            x = x_;
            y = y_;
            z = z_;
        }

        public Vec3f(float v)
        {
            x = v;
            y = v;
            z = v;
        }

        public Vec3f(XYZ v)
        {
            x = (float)v.X;
            y = (float)v.Y;
            z = (float)v.Z;
        }

        /// <summary>
        /// Maps each 0–255 channel to 0–1, so a Red of 255 becomes 1.0 and a Red of 128 becomes
        /// about 0.502.
        /// </summary>
        public Vec3f(Autodesk.Revit.DB.Color color)
        {
            x = color.Red / 255.0f;
            y = color.Green / 255.0f;
            z = color.Blue / 255.0f;
        }

        /// <summary>
        /// Takes the first three entries when there are at least three and ignores any more.
        /// Shorter arrays fall back to a uniform 0.8 grey.
        /// </summary>
        public Vec3f(DoubleArray color)
        {
            if (color.Size >= 3)
            {
                x = (float)color[0];
                y = (float)color[1];
                z = (float)color[2];
            }
            else
            {
                x = y = z = 0.8f;
            }
        }

        /// <summary>
        /// Invariant culture keeps '.' as the decimal separator, so 0.5 is written as 0.5 even
        /// where the system locale would write 0,5.
        /// </summary>
        public override string ToString()
        {
            return x.ToString(CultureInfo.InvariantCulture) + " " + y.ToString(CultureInfo.InvariantCulture) + " " + z.ToString(CultureInfo.InvariantCulture);
        }

        public static Vec3f operator *(Vec3f lhs, float rhs)
        {
            return new Vec3f(lhs.x * rhs, lhs.y * rhs, lhs.z * rhs);
        }

        /// <summary>
        /// This is a component-wise product, not a dot or cross product: (1,2,3)*(2,2,2) gives
        /// (2,4,6).
        /// </summary>
        public static Vec3f operator *(Vec3f lhs, Vec3f rhs)
        {
            return new Vec3f(lhs.x * rhs.x, lhs.y * rhs.y, lhs.z * rhs.z);
        }

        public static bool operator !=(Vec3f lhs, Vec3f rhs)
        {
            return !IsEqual(lhs, rhs);
        }

        public static bool operator ==(Vec3f lhs, Vec3f rhs)
        {
            return IsEqual(lhs,rhs);
        }

        /// <summary>
        /// Two vectors count as equal only when all three components pass the tolerance test, so
        /// one differing component is enough for != to be true.
        /// </summary>
        private static bool IsEqual(Vec3f lhs, Vec3f rhs)
        {
            if (Torratro.Revit.IndigoExporter.Utils.MathUtil.nearlyEqual(lhs.x, rhs.x, Torratro.Revit.IndigoExporter.Utils.MathUtil.FloatEpsilon)
                    && Torratro.Revit.IndigoExporter.Utils.MathUtil.nearlyEqual(lhs.y, rhs.y, Torratro.Revit.IndigoExporter.Utils.MathUtil.FloatEpsilon)
                    && Torratro.Revit.IndigoExporter.Utils.MathUtil.nearlyEqual(lhs.z, rhs.z, Torratro.Revit.IndigoExporter.Utils.MathUtil.FloatEpsilon))
            {
                return true;
            }
            return false;
        }

    }
}
