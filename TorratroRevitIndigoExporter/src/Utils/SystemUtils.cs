/*
 * Reports process bitness from pointer size: 4 bytes give 32, 8 give 64.
 */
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
