/*
 * Builds folder paths from the directory of the assembly that holds this code, and empties a
 * directory by deleting and recreating it.
 */
using System;
using System.IO;
using System.Reflection;

namespace Torratro.Revit.IndigoExporter.Utils
{
    internal class DirectoryUtils
    {
        public static string GetRevigoBaseDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        }

        public static string GetRevigoResourcesDirectory()
        {
            return GetRevigoBaseDirectory() + "\\RevigoFiles";
        }

        public static void DeleteDirectoryAndCreate(string directory)
        {
            // The delete is tried at most five times, and each failure is swallowed. If the
            // directory still exists afterwards, a generic exception is thrown. Otherwise it is
            // recreated empty, and a missing directory is simply created.
            var retries = 5;
            var numRetries = 0;
            if (Directory.Exists(directory))
            {
                while (Directory.Exists(directory)  && numRetries < retries)
                {
                    try
                    {
                        Directory.Delete(directory, recursive: true);
                    }
                    catch (Exception)
                    {
                    }
                    numRetries++;
                }
            }
            if (Directory.Exists(directory))
            {
                throw new Exception("Failed to delete directory: " + directory + ".\n");
            }
            Directory.CreateDirectory(directory);
        }

        internal static string GetRevigoNativeAssemblyLocation()
        {
            // A 64-bit process gets the x64 subfolder, and any other size falls back to x86.
            if (SystemUtils.GetSystemBitness() == 64)
            {
                return GetRevigoBaseDirectory() + @"\x64";

            }
            return GetRevigoBaseDirectory() + @"\x86";
        }
    }
}
