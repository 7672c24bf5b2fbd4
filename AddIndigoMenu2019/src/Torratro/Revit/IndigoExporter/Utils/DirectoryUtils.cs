/*
 * Finds the add-in's folders from the location of the running assembly: the base folder, a
 * resources subfolder under it, and an x64 or x86 subfolder picked by SystemUtils bitness. It also
 * recreates a directory empty, and throws if the old one cannot be removed.
 */
using System;
using System.IO;

namespace Torratro.Revit.IndigoExporter.Utils
{
    class DirectoryUtils
    {
        public static String GetRevigoBaseDirectory()
        {
            return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        }

        public static String GetRevigoResourcesDirectory()
        {
            return DirectoryUtils.GetRevigoBaseDirectory() + "\\RevigoFiles";
        }


        /**
	    * Try to create directory, if it exists already, delete it.
	    * Tries to delete the directory at most 5 times.
	    * @param directory
	    */
        public static void DeleteDirectoryAndCreate(String directory)
        {
            int numAttempts = 5, i = 0;

            if (Directory.Exists(directory))
            {
                // Delete errors are swallowed, and the loop ends once the folder is gone or after
                // five tries.
                for (; Directory.Exists(directory) && i < numAttempts; i++)
                {
                    try
                    {
                        Directory.Delete(directory, true);
                    }
                    catch (Exception)
                    {
                    }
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
            // A 64-bit process, where IntPtr.Size is 8, gets x64, and any other size gets x86.
            if (SystemUtils.GetSystemBitness() == 64)
                return DirectoryUtils.GetRevigoBaseDirectory() + "\\x64";
            else
                return DirectoryUtils.GetRevigoBaseDirectory() + "\\x86";
        }
    }
}
