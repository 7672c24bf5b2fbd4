/*
 * Holds a pair of floats built from two values, from one value copied to both, or from a Revit UV
 * whose double U and V are narrowed to float. It prints them as two space-separated
 * invariant-culture numbers.
 */
using System.Globalization;
using Autodesk.Revit.DB;

namespace Torratro.Revit.IndigoExporter.IndigoMath
{
    /// <summary>
    /// Vector with two float components.
    /// Used in bump-mapping for example.
    /// </summary>
    /// 
    public class Vec2f
    {
        public float x, y;

        public Vec2f(float x_, float y_)
        {
            x = x_;
            y = y_;
        }

        public Vec2f(float v)
        {
            x = v;
            y = v;
        }

        public Vec2f(UV uv)
        {
            x = (float)uv.U;
            y = (float)uv.V;
        }

        public override string ToString()
        {
            return x.ToString(CultureInfo.InvariantCulture) + " " + y.ToString(CultureInfo.InvariantCulture);
        }
    }
}
