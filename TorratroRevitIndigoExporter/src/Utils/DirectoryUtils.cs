/*
 * Resolves the add-in's directories from the running assembly's location, chooses the native
 * subfolder by process bitness, and resets a working directory by deleting and recreating it.
 */
using System;
using System.IO;
using System.Reflection;

namespace Torratro.Revit.IndigoExporter.Utils
{
    class DirectoryUtils
    {
        // The directory containing RevigoSDK.dll and similar files
        public static string GetRevigoBaseDirectory()
        {
            // The executing assembly's folder is used, not the current working directory.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public static string GetRevigoResourcesDirectory()
        {
            return GetRevigoBaseDirectory() + "\\RevigoFiles";
        }

        public static void DeleteDirectoryAndCreate(string directory)
        {
            // Delete is tried up to five times while the folder still exists, and each failure is
            // swallowed so the loop can retry.
            int max_num_dir_clear_attempts = 5;
            int i = 0;
            if(Directory.Exists(directory))
            {
                for(; Directory.Exists(directory) && i < max_num_dir_clear_attempts; i++)
                {
                    try
                    {
                        Directory.Delete(directory, true);
                    }
                    catch(Exception)
                    {
                    }
                }
            }

            // A folder that survives every attempt throws instead of being reused with old
            // contents.
            if(Directory.Exists(directory))
            {
                throw new Exception("Failed to delete directory: " + directory + ".\n");
            }

            Directory.CreateDirectory(directory);
        }

        internal static string GetRevigoNativeAssemblyLocation()
        {
            // Chooses x64 when pointers are 8 bytes, and x86 otherwise.
            if (SystemUtils.GetSystemBitness() ==64)
            {
                return GetRevigoBaseDirectory() + "\\x64";
            }
            return GetRevigoBaseDirectory() + "\\x86";
        }
    }
}
