/*
 * Stores the project's material list as one Base64 string in a per-document parameter and loads it
 * back into a dictionary keyed by material name. SerializeMaterialDatabase wraps each item's
 * non-null revigoMat in a SerializableList, binary-serializes it and writes it with
 * RevigoUtils.setPerDocParameter. DeserializeMaterialDatabase reads the same GUID back, decodes it
 * through the Binder and adds the materials to the dictionary that Database exposes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Autodesk.Revit.DB;
using Torratro.Revit.IndigoExporter.MaterialClasses;

namespace Torratro.Revit.IndigoExporter.Databases
{
    public class MaterialDatabase
    {
        public MaterialDatabase()
        {
            material_database = new Dictionary<string, RevigoSDKExtrasMaterial>();
        }

        // Deserialize from database
        public bool DeserializeMaterialDatabase(Autodesk.Revit.UI.ExternalCommandData commandData)
        {
            string err = "";
            // The GUID must match the one used in SerializeMaterialDatabase, or the stored list is
            // not found.
            string serialized_db = RevigoUtils.getPerDocParameter(new Guid(RevigoConstants.ParamMaterialsGuid), commandData, ref err);
            // An empty parameter value returns false and leaves the dictionary as it was.
            if(serialized_db.Length == 0)
            {
                return false;
            }

            SerializableList db = null;

            try
            {
                System.IO.MemoryStream stream = new System.IO.MemoryStream(Convert.FromBase64String(serialized_db));

                stream.Position = 0;

                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Context = new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone);
                // The Binder resolves only this assembly's types plus List<string> and
                // List<object>; any other stored type throws SerializationException, which the
                // catch below turns into a false result.
                formatter.Binder = new Binder();
                
                db = (SerializableList)formatter.Deserialize(stream);

                stream.Close();
            }
            catch (Exception)
            {
                // Bad Base64, a refused type or a cast failure all end here, before any material
                // is added.
                return false;
            }

            foreach (object obj in db.ObjectList)
            {
                RevigoSDKExtrasMaterial mat = (RevigoSDKExtrasMaterial) obj;

                try
                {
                    // The dictionary is not cleared first, so names already present stay and a
                    // repeated name throws on Add; the catch keeps the first material seen with
                    // that name.
                    material_database.Add(mat.GetName(), mat);
                }

                catch (Exception)
                {
                    // Catch duplication in dictionary
                }
            }

            return true;
        }

        // Serialize to database
        public void SerializeMaterialDatabase(List<RevigoSDKExtrasMaterialItem> materials, Autodesk.Revit.UI.ExternalCommandData commandData)
        {
            SerializableList db = new SerializableList();

            foreach (RevigoSDKExtrasMaterialItem item in materials)
            {
                // Items without a revigoMat are skipped, so they are absent from the dictionary
                // after the next load.
                if(item.revigoMat != null)
                {
                    db.ObjectList.Add(item.revigoMat);
                }
            }

            // Serialize DB to a base64 string
            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();

            formatter.Serialize(stream, db);
            // Rewinding is needed because Serialize leaves the position at the end, and Read would
            // otherwise copy nothing.
            stream.Position = 0;

            int length_int = (int)stream.Length;
            byte[] data = new byte[length_int];

            stream.Read(data, 0, length_int);

            string serialized_database = Convert.ToBase64String(data);

            stream.Close();

            // Set project param
            string err = "";
            RevigoUtils.setPerDocParameter(RevigoConstants.ParamMaterialsName, new Guid(RevigoConstants.ParamMaterialsGuid),
                serialized_database, commandData, ref err);
        }

        /// <summary>
        /// Returns the live dictionary, so changes made by callers and by later loads are shared.
        /// </summary>
        public Dictionary<string, RevigoSDKExtrasMaterial> Database
        {
            get { return material_database; }
        }

        /// <summary>
        /// Wrapping the list gives the stream one root type, which is nested in this assembly so
        /// the Binder can resolve it.
        /// </summary>
        [Serializable]
        class SerializableList
        {
            public SerializableList()
            {
                ObjectList = new List<object>();
            }

            public List<object> ObjectList { get; set; }
        }

        private Dictionary<string, RevigoSDKExtrasMaterial> material_database;
    }
}
