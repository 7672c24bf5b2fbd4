using System.Globalization;

namespace Torratro.Revit.IndigoExporter.IndigoMath
{
    /// <summary>
    /// Vector with three double components, written as "x y z".
    /// </summary>
    public class Vector
    {
        public double X, Y, Z;

        public Vector(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public override string ToString()
        {
            return X.ToString(CultureInfo.InvariantCulture) + " " + Y.ToString(CultureInfo.InvariantCulture) + " " + Z.ToString(CultureInfo.InvariantCulture);
        }
    }
}
