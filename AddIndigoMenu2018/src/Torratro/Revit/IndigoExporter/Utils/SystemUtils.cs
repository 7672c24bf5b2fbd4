using System;

namespace Torratro.Revit.IndigoExporter.Utils
{
    class SystemUtils
    {
        /// <summary>
        /// Get bitness of current CPU architecture.
        /// </summary>
        /// <returns> 32 or 64</returns>
        internal static int GetSystemBitness()
        {
            // Pointer size gives process bitness: 8 bytes yields 64, 4 bytes yields 32.
            return IntPtr.Size * 8;
        }
    }
}
