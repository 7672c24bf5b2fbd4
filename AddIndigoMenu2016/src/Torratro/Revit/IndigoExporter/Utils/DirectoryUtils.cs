/**
 * Some Directory Handling Utilities.
 */

using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace Torratro.Revit.IndigoExporter.Utils
{
    class DirectoryUtils
    {
        /// <summary>
        /// Cross-version. Returns a path to a directory where Revigo files are situated.
        /// </summary>
        public static String GetRevigoBaseDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Cross-version. Returns a path to a directory where all resource files are situated. These files are not needed to run Revigo
        /// but are specific to each Revit version and are maintained between versions (ex. plug-in images).
        /// </summary>
        public static String GetRevigoResourcesDirectory()
        {
            // The path is built with a literal backslash, so the base directory must not end in a
            // separator.
            return GetRevigoBaseDirectory() + @"\RevigoFiles";
        }

        /// <summary>
        /// Cross-Version. Deletes the given directory with all its contents and creates it anew.
        /// </summary>
        public static void DeleteDirectoryAndCreate(String directory)
        {
            int maxTryCount = 5;
            int currTryCount = 0;

            if (Directory.Exists(directory))
            {
                // Retries up to five times because a failed delete throws and is swallowed, and a
                // later attempt may succeed.
                while (Directory.Exists(directory) && currTryCount < maxTryCount)
                {
                    //even if we get the exception here, we may fail next time and it's  no harm....
                    try
                    {
                        //This actually seems to fail occasionally, usually due to a virus scanner interfering
                        Directory.Delete(directory, true);
                    }
                    catch (Exception) { }

                    currTryCount++;
                }

                // After five failed tries the directory is still there, so the caller gets an
                // exception instead of a folder with stale contents.
                if(Directory.Exists(directory))
                    throw new Exception("Failed to delete directory: " + directory + ".\n");
            }

            // Runs whether or not the directory existed before, so the caller always ends up with
            // an empty folder.
            Directory.CreateDirectory(directory);
        }

        /// <summary>
        /// Cross-version/Bit-version. Returns a path to the native assembly appropriate for the current
        /// version of Revit.
        /// </summary>
        internal static string GetRevigoNativeAssemblyLocation()
        {
            // Picks the native folder by process bitness; a value other than 64 falls through to
            // x86.
            if (SystemUtils.GetSystemBitness() == 64) return GetRevigoBaseDirectory() + @"\x64";
            else return GetRevigoBaseDirectory() + @"\x86";
        }
    }
}
