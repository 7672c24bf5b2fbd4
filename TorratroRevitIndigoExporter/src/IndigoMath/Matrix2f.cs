/*
 * A 2x2 float matrix stored row-major in four public fields. It can multiply a Vec2f or another
 * matrix, and it prints its fields as space-separated numbers in a form that does not depend on
 * the current culture.
 */
using System.Globalization;
using Autodesk.Revit.DB;

namespace Torratro.Revit.IndigoExporter.IndigoMath
{
    /// <summary>
    /// 2x2 float matrix.
    /// Used for bump-mapping.
    /// </summary>
    public class Matrix2f
    {
        public float m00, m01, m10, m11;

        /// <summary>
        /// Construct a matrix to be the identity matrix.
        /// </summary>
        public Matrix2f()
        {
            m00 = 1.0f; m01 = 0.0f;
            m10 = 0.0f; m11 = 1.0f;
        }

        /// <summary>
        /// Construct a matrix mm where mm[0][0] = m00.
        /// </summary>
        public Matrix2f(float m00_, float m01_, float m10_, float m11_)
        {
            m00 = m00_; m01 = m01_;
            m10 = m10_; m11 = m11_;
        }

        /// <summary>
        /// Treats v as a column vector, where row 0 gives x and row 1 gives y. For example,
        /// (0,-1,1,0) times (1,0) gives (0,1).
        /// </summary>
        public static Vec2f operator *(Matrix2f m, Vec2f v)
        {
            return new Vec2f(m.m00 * v.x + m.m01 * v.y,
                            m.m10 * v.x + m.m11 * v.y);
        }

        /// <summary>
        /// Row-by-column product. Applying c1*c2 to a vector is the same as applying c2 first and
        /// then c1.
        /// </summary>
        public static Matrix2f operator *(Matrix2f c1, Matrix2f c2)
        {
            return new Matrix2f(c1.m00 * c2.m00 + c1.m01 * c2.m10,
                                c1.m00 * c2.m01 + c1.m01 * c2.m11,

                                c1.m10 * c2.m00 + c1.m11 * c2.m10,
                                c1.m10 * c2.m01 + c1.m11 * c2.m11);
        }

        public override string ToString()
        {
            return m00.ToString(CultureInfo.InvariantCulture) + " " + m01.ToString(CultureInfo.InvariantCulture) + " " + m10.ToString(CultureInfo.InvariantCulture) + " " + m11.ToString(CultureInfo.InvariantCulture);
        }
    }
}
