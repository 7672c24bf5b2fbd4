using System.IO;
using Autodesk.Revit.UI;
using Torratro.Revit.IndigoExporter.Utils;
using Autodesk.Revit.DB;

namespace AddIndigoMenu2019
{
    public partial class CsAddPanel : IExternalApplication
    {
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
        /// Nothing is released at shutdown, so this always reports success.
        /// </summary>
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        private const string INDIGO_RIBBON_NAME = "Indigo Renderer";
    }
}
