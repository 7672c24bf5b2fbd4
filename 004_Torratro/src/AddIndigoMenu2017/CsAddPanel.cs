using System;
using Autodesk.Revit.UI;

namespace AddIndigoMenu2017
{
    public partial class CsAddPanel : IExternalApplication
    {
        const string INDIGO_RIBBON_NAME = "Indigo Renderer";

        /// <summary>
        /// Appends the given folders to this process's PATH, so they are searched after the
        /// existing entries. Only the current process sees the change.
        /// </summary>
        private static void AddEnvironmentPaths(string[] paths)
        {
            // A missing PATH becomes empty, which leaves a leading ';' in the result.
            var path = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;

            path = path + ";" + string.Join(";", paths);

            Environment.SetEnvironmentVariable("PATH" , path);
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        } 
    }
}
