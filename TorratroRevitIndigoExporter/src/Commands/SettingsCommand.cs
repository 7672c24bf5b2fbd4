/*
 * Revit command that reads the project's stored render settings, shows them in SettingsForm, and
 * on OK stores the form's settings back inside a transaction. It turns on tracing and logs its
 * start before loading. Any exception puts its text in message and returns Cancelled, and closing
 * the form without OK returns Failed.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Torratro.Revit.IndigoExporter.Databases;
using Torratro.Revit.IndigoExporter.Forms;

namespace Torratro.Revit.IndigoExporter.Commands
{
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class SettingsCommand : IExternalCommand
    {
        /// <summary>
        /// Static, so it outlives each call; every Execute replaces it, and it stays null before
        /// the first.
        /// </summary>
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
            try
            {
                m_commandData = commandData;
                // START TRACE
                RevigoUtils.EnableTrace();
                System.Diagnostics.Trace.TraceInformation("----------Started logging SettingsCommand.Execute()----------");
                // Loaded before the form opens; the form is built from this object, and what is
                // saved later is read back from settingsForm.settings.
                RevigoRenderSettingsV2 settings = SettingsDatabase.DeserializeSettingsDatabase(commandData);

                        using (SettingsForm settingsForm = new SettingsForm(settings))
                        {
                            
                            settingsForm.StartPosition = FormStartPosition.CenterParent;
                            if (settingsForm.ShowDialog() == DialogResult.OK)
                            {
                                using (Transaction transaction = new Transaction(commandData.Application.ActiveUIDocument.Document, "Indigo Settings"))
                                // Storing settings changes the project, so it happens only inside
                                // a started transaction, which is committed right after; one left
                                // uncommitted by an error is rolled back when it is disposed.
                                if (transaction.Start() == TransactionStatus.Started)
                                {
                                // Serializes into the project while the transaction is open; the
                                // commit on the next line makes it stick.
                                SettingsDatabase.SerializeSettingsDatabase(settingsForm.settings, commandData);
                                transaction.Commit();

                                return Result.Succeeded;
                                }
                                else
                                {
                                    throw new Exception("Starting transaction failed");
                                }
                            }
                        }
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Cancelled;
            }
            // Reached only when the form closes without OK, so nothing was written.
            return Result.Failed;
        }
    }
}
