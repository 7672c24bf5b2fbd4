/*
 * Revit command that renders the active project with Indigo: it turns on tracing, logs its start,
 * calls RevigoUtils.CheckIndigoVersion, then has IndigoSceneFileExporter export the document.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Torratro.Revit.IndigoExporter.Databases;
using Torratro.Revit.IndigoExporter.Forms;
using Torratro.Revit.IndigoExporter.NewExport;

namespace Torratro.Revit.IndigoExporter.Commands
{
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class RenderCommand : IExternalCommand
    {
        private static ExternalCommandData m_commandData;
        public static ExternalCommandData CommandData
        {
            get
            {
                return m_commandData;
            }
        }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Kept in a static field so other code can read it through CommandData.
            m_commandData = commandData;
            
            // START TRACE
            RevigoUtils.EnableTrace();
            System.Diagnostics.Trace.TraceInformation("----------Started logging RenderCommand.Execute()----------");
            try
            {
            // Runs before the export inside the try, so any exception it throws stops the export.
            RevigoUtils.CheckIndigoVersion(3, 8);
             IndigoSceneFileExporter.ExportDocument(commandData);
            }
            catch (Exception ex)
            {
                // The error goes to the user in a dialog with its message and stack trace instead
                // of through Revit's message parameter.
                RevigoUtils.ErrorMessage("Scene could not be rendered:\n" + "\n" + ex.Message + "\n" + "\nStack Trace:\n" + ex.StackTrace, "");
                return Result.Cancelled;
            }
            return Result.Succeeded;
        }
    }
}
