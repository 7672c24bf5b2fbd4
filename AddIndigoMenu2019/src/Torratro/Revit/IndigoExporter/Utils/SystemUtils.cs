/*
 * Gives process bitness as pointer bytes times eight: 8 gives 64.
 */
using Autodesk.Revit.DB;
using System;

namespace Torratro.Revit.IndigoExporter.Utils
{
    class SystemUtils
    {
        internal static int GetSystemBitness()
        {
            return IntPtr.Size * 8;
        }
    }
}
