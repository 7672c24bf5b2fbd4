using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB;

using Torratro.Revit.IndigoExporter;


namespace AddIndigoMenu2016
{
    /// <summary>
    /// Revit loads this as the add-in entry point.
    /// </summary>
    public class CsAddPanel : IExternalApplication
    {
        /// <summary>
        /// Ribbon label for the renderer panel.
        /// </summary>
        const string INDIGO_RIBBON_NAME = "Indigo Renderer";
        // Handle UIApplication shutdown...
        public Result OnShutdown(UIControlledApplication application)
        {
            // Nothing to release on shutdown.
            return Result.Succeeded;
        }

    }

}
