/*
 * Revit external command that loads the project's stored Indigo materials into a MaterialDatabase,
 * lets the user edit them in MaterialEditorForm, and on OK writes them back inside a transaction.
 * Execute stores the command data in a static field first, so other code can read it through
 * CommandData while the command runs. Errors put their text in message and return Cancelled, and
 * closing the dialog without OK returns Failed.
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
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for the command, so Execute starts
    /// its own before writing.
    /// </summary>
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class MaterialsCommand : IExternalCommand
    {
        /// <summary>
        /// Shared by every run of this command and replaced on each Execute; it is null until the
        /// first one.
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
                MaterialDatabase database = new MaterialDatabase();
                // Stored materials that cannot be read are not shown, so OK cannot overwrite them.
                string stored_message = "";
                // The stop applies only when reading fails and the per-document parameter is
                // non-empty; a failed read with nothing stored goes on with the new, unfilled
                // database.
                if (!database.DeserializeMaterialDatabase(m_commandData) && RevigoUtils.getPerDocParameter(new Guid(RevigoConstants.ParamMaterialsGuid), m_commandData, ref stored_message).Length > 0)
                    throw new Exception("The stored Indigo materials could not be read, so they are left unchanged.");

                    using (MaterialEditorForm materialEditorForm = new MaterialEditorForm(database, m_commandData))
                    {
                        materialEditorForm.StartPosition = FormStartPosition.CenterParent;
                        if (materialEditorForm.ShowDialog() == DialogResult.OK)
                        {
                            using (Transaction transaction = new Transaction(commandData.Application.ActiveUIDocument.Document, "Indigo Materials"))
                            // Saving materials changes the project, so it runs only inside a
                            // started transaction and is committed afterwards; one left
                            // uncommitted by an error is rolled back when it is disposed.
                            if (transaction.Start() == TransactionStatus.Started)
                            {
                                // Stores the form's allRevitMaterials list through the database
                                // object; the commit two lines down makes the change part of the
                                // project.
                                database.SerializeMaterialDatabase(materialEditorForm.allRevitMaterials, m_commandData);
                                materialEditorForm.Dispose();
                                transaction.Commit();
                                return Result.Succeeded;
                            }
                            else
                            {
                                throw new Exception("Starting transaction failed");
                            }
                        }
                        else
                        {
                            materialEditorForm.Dispose();
                        }
                    }

            }
            catch (Exception ex)
            {
                // The exception text is handed back to Revit through message.
                message = ex.Message;
                return Result.Cancelled;
            }
            // Reached only when the dialog closes without OK.
            return Result.Failed;
        }
    }
}
