/*
 * Registers a Revit add-in whose startup first appends the bitness-specific native folder beside
 * this assembly to the process PATH, then builds a ribbon tab and a panel of the same name holding
 * three push buttons. Each button names a command class in the exporter DLL from the same base
 * directory. The PATH step runs before any button exists, so libraries that those commands load
 * later can be resolved. Shutdown does nothing.
 */
using System;
using System.IO;
using Autodesk.Revit.UI;
using Torratro.Revit.IndigoExporter.Utils;

namespace AddIndigoMenu2017
{
    public partial class CsAddPanel : IExternalApplication
    {
        const string INDIGO_RIBBON_NAME = "Indigo Renderer";

        private static void AddEnvironmentPaths(string[] paths)
        {
            var path = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;

            // New entries go after the existing ones, so earlier folders keep priority. An empty
            // PATH gives a leading semicolon, and repeated calls add duplicates.
            path = path + ";" + string.Join(";", paths);

            Environment.SetEnvironmentVariable("PATH" , path);
        }

        /// <summary>
        /// Revit calls this when it loads the add-in: the Render, Materials and Settings commands
        /// of the exporter beside this assembly go on a ribbon tab and panel of their own.
        /// </summary>
        public Result OnStartup(UIControlledApplication application)
        {
            AddEnvironmentPaths(new string[] { DirectoryUtils.GetRevigoNativeAssemblyLocation() });
            string assembly = Path.Combine(DirectoryUtils.GetRevigoBaseDirectory(), "TorratroRevitIndigoExporter.dll");
            // The tab must exist before a panel can be created under its name.
            application.CreateRibbonTab(INDIGO_RIBBON_NAME);
            RibbonPanel panel = application.CreateRibbonPanel(INDIGO_RIBBON_NAME, INDIGO_RIBBON_NAME);
            panel.AddItem(new PushButtonData("Render", "Render", assembly, "Torratro.Revit.IndigoExporter.Commands.RenderCommand"));
            panel.AddItem(new PushButtonData("Materials", "Materials", assembly, "Torratro.Revit.IndigoExporter.Commands.MaterialsCommand"));
            panel.AddItem(new PushButtonData("Settings", "Settings", assembly, "Torratro.Revit.IndigoExporter.Commands.SettingsCommand"));
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        } 
    }
}
