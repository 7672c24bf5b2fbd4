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
    /// Manual transaction mode means Revit opens no transaction for this command, so any write to
    /// the project must go through the one started below.
    /// </summary>
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class MaterialsCommand : IExternalCommand
    {
        /// <summary>
        /// Holds the command data of the latest Execute call and stays set after it returns, so the
        /// static CommandData property can hand it out.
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
                // Stored before the database is read, so CommandData already holds this call's
                // data during loading and editing.
                m_commandData = commandData;
                MaterialDatabase database = new MaterialDatabase();
                database.DeserializeMaterialDatabase(m_commandData);

                    using (MaterialEditorForm materialEditorForm = new MaterialEditorForm(database, m_commandData))
                    {
                        materialEditorForm.StartPosition = FormStartPosition.CenterParent;
                        if (materialEditorForm.ShowDialog() == DialogResult.OK)
                        {
                            Transaction transaction = new Transaction(commandData.Application.ActiveUIDocument.Document, "Indigo Materials");
                            // Saving materials changes the project, so it runs only inside a
                            // started transaction and is committed afterwards.
                            if (transaction.Start() == TransactionStatus.Started)
                            {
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
            catch (Exception)
            {
                return Result.Cancelled;
            }
            // Reached only when the editor is closed without OK.
            return Result.Failed;
        }
    }
}
