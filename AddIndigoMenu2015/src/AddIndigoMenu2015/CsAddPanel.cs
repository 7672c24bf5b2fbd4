using System;
using System.IO;
using Autodesk.Revit.UI;
using Torratro.Revit.IndigoExporter.Utils;
using Autodesk.Revit.DB;
using System.Windows.Interop;
using System.Windows;

namespace AddIndigoMenu2015
{
    public partial class CsAddPanel : IExternalApplication
    {
        private const String INDIGO_RIBBON_NAME = "Indigo Renderer";

        /// <summary>
        /// Revit calls this when it loads the add-in: the Render, Materials and Settings commands
        /// of the exporter beside this assembly go on a ribbon tab and panel of their own.
        /// </summary>
        public Result OnStartup(UIControlledApplication application)
        {
            string assembly = Path.Combine(DirectoryUtils.GetRevigoBaseDirectory(), "TorratroRevitIndigoExporter.dll");
            application.CreateRibbonTab(INDIGO_RIBBON_NAME);
            RibbonPanel panel = application.CreateRibbonPanel(INDIGO_RIBBON_NAME, INDIGO_RIBBON_NAME);
            panel.AddItem(new PushButtonData("Render", "Render", assembly, "Torratro.Revit.IndigoExporter.Commands.RenderCommand"));
            panel.AddItem(new PushButtonData("Materials", "Materials", assembly, "Torratro.Revit.IndigoExporter.Commands.MaterialsCommand"));
            panel.AddItem(new PushButtonData("Settings", "Settings", assembly, "Torratro.Revit.IndigoExporter.Commands.SettingsCommand"));
            return Result.Succeeded;
        }

        /// <summary>
        /// Revit calls this when it closes; there is nothing to release here, so it only reports
        /// success.
        /// </summary>
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

    }
}
