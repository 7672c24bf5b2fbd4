/*
 * Reports the running process's pointer width in bits: an IntPtr.Size of 4 gives 32.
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
