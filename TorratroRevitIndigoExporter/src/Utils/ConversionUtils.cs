/*
 * Builds fresh Revit DoubleArray colour defaults: light grey at 0.8 with three or four components,
 * or pure white.
 */
using Autodesk.Revit.DB;

namespace Torratro.Revit.IndigoExporter.Utils
{
    class ConversionUtils
    {
        /// <summary>
        /// The fourth component is 0.0. Each call returns a new array, so callers can change it
        /// without affecting later defaults.
        /// </summary>
        internal static DoubleArray DefaultDoubleArray4dColor()
        {
            DoubleArray default_diff_tex = new DoubleArray();
            double one = 0.8;
            double two = 0.8;
            double three = 0.8;
            double four = 0.0;
            // Append takes its argument by ref, so each value has to sit in a local variable
            // first.
            default_diff_tex.Append(ref one);
            default_diff_tex.Append(ref two);
            default_diff_tex.Append(ref three);
            default_diff_tex.Append(ref four);
            return default_diff_tex;
        }

        internal static DoubleArray DefaultDoubleArray3dColor()
        {
            DoubleArray default_diff_tex = new DoubleArray();
            double one = 0.8;
            double two = 0.8;
            double three = 0.8;
            default_diff_tex.Append(ref one);
            default_diff_tex.Append(ref two);
            default_diff_tex.Append(ref three);
            return default_diff_tex;
        }

        /// <summary>
        /// Same three-component layout as DefaultDoubleArray3dColor, with 1.0 in place of 0.8.
        /// </summary>
        internal static DoubleArray DefaultDoubleArray3dColorPureWhite()
        {
            DoubleArray default_diff_tex = new DoubleArray();
            double one = 1.0;
            double two = 1.0;
            double three = 1.0;
            default_diff_tex.Append(ref one);
            default_diff_tex.Append(ref two);
            default_diff_tex.Append(ref three);
            return default_diff_tex;
        }
    }
}
