/*
 * Pointer size in bytes times eight: 8 gives 64, 4 gives 32.
 */
using System;

namespace Torratro.Revit.IndigoExporter.Utils
{
    internal class SystemUtils
    {
        internal static int GetSystemBitness()
        {
            return IntPtr.Size * 8;
        }
    }
}
