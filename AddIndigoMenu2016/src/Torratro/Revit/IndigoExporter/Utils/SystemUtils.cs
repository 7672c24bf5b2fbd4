using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using System.Windows.Interop;

using Torratro.Revit.IndigoExporter.Utils;

namespace Torratro.Revit.IndigoExporter.Utils
{
    class SystemUtils
    {
        /// <summary>
        /// Cross-version. Returns the bitness of the computer system.
        /// </summary>
        /// <returns>32 for 32-bit and 64 for 64-bit</returns>
        internal static int GetSystemBitness()
        {
            // IntPtr is 4 bytes in a 32-bit process and 8 in a 64-bit one, so this gives the
            // process bitness rather than the OS bitness.
            return IntPtr.Size * 8;
        }
    }
}
