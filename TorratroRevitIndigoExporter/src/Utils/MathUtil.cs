using System;

namespace Torratro.Revit.IndigoExporter.Utils
{
    class MathUtil
    {
        public const float FloatEpsilon = 0.00001f;

        /// <summary>
        /// True when a and b differ by at most epsilon relative to their size, or by at most
        /// epsilon absolutely when both are close to zero.
        /// </summary>
        public static bool nearlyEqual(float a, float b, float epsilon)
        {
            float diff = Math.Abs(a - b);
            return diff <= epsilon || diff <= epsilon * Math.Max(Math.Abs(a), Math.Abs(b));
        }

        public static double RadToDeg(double rad)
        {
            return rad * 180.0 / Math.PI;
        }

        public static double DegToRad(double deg)
        {
            return deg * Math.PI / 180.0;
        }

        public static double Lerp(double a, double b, double t)
        {
            return a + (b - a) * t;
        }
    }
}
