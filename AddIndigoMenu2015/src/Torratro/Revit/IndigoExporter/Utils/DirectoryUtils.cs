/*
 * Resolves folders relative to the directory that holds the executing assembly: the base folder, a
 * RevigoFiles subfolder, and an x64 or x86 subfolder chosen by pointer width. It also empties a
 * folder by deleting it, retrying if needed, and then recreating it.
 */
using System;
using System.IO;
using System.Reflection;

namespace Torratro.Revit.IndigoExporter.Utils
{
    class DirectoryUtils
    {
        public static string GetRevigoBaseDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public static string GetRevigoResourcesDirectory()
        {
            return GetRevigoBaseDirectory() + @"\RevigoFiles";
        }

        public static void DeleteDirectoryAndCreate(string directory)
        {
            int maxDeleteRetries = 5;
            int deleteRetryCnt = 0;
            if (Directory.Exists(directory))
            {
                // Makes up to five delete attempts and ignores each failure. The loop stops early
                // once the directory is gone.
                while (Directory.Exists(directory) && deleteRetryCnt < maxDeleteRetries)
                {
                    try
                    {
                        Directory.Delete(directory, true);
                    }
                    catch (Exception)
                    {
                    }
                    deleteRetryCnt++;
                }
            }

            // If the directory survives every retry, this throws instead of creating it.
            if (Directory.Exists(directory))
                throw new Exception("Failed to delete directory: " + directory + ".\n");

            Directory.CreateDirectory(directory);
        }

        internal static string GetRevigoNativeAssemblyLocation()
        {
            // The process pointer width picks the folder: an 8-byte IntPtr gives 64, so x64.
            if (SystemUtils.GetSystemBitness() == 64)
                return GetRevigoBaseDirectory() + @"\x64";
            else
                return GetRevigoBaseDirectory() + @"\x86";
        }
    }
}
