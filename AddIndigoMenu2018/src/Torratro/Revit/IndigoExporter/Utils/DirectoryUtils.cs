/*
 * Resolves folders relative to the folder holding the running assembly, and rebuilds a directory
 * empty. The resources and native-library paths both append a subfolder to that base folder.
 */
using System;
using System.IO;
using System.Windows;

namespace Torratro.Revit.IndigoExporter.Utils
{
    class DirectoryUtils
    {
        public static string GetRevigoBaseDirectory()
        {
            return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        }

        public static string GetRevigoResourcesDirectory()
        {
            return GetRevigoBaseDirectory() + @"\RevigoFiles";
        }

        public static void DeleteDirectoryAndCreate(string directory)
        {
            int MAX_ITERS = 5; // try 5 times
            int num_iters = 0;
            if (System.IO.Directory.Exists(directory))
            {
                // Up to five recursive delete attempts. Exceptions are swallowed so that a
                // transient lock can clear before a later pass, and the loop stops as soon as the
                // directory is gone.
                while (System.IO.Directory.Exists(directory) && num_iters < MAX_ITERS)
                {
                    try
                    {
                        System.IO.Directory.Delete(directory, true);
                    }
                    catch (Exception)
                    {
                    }
                    num_iters++;
                }
            }
            // If the directory still exists after the fifth attempt, it throws instead of creating
            // over the old contents.
            if (System.IO.Directory.Exists(directory))
            {
                throw new Exception("Failed to delete directory: " + directory + ".\n");
            }

            System.IO.Directory.CreateDirectory(directory);
        }

        internal static string GetRevigoNativeAssemblyLocation()
        {
            // The bitness is the pointer size of the current process, so a 64-bit process (8 bytes
            // × 8 = 64) selects x64.
            if (SystemUtils.GetSystemBitness() == 64)
                return GetRevigoBaseDirectory() + @"\x64";
            else
                return GetRevigoBaseDirectory() + @"\x86";
        }
    }
}
