/*
 * Stores the render settings inside the Revit document as two per-document parameters. One holds
 * the settings, binary-serialized and Base64-encoded; the other holds a version tag. Saving always
 * writes the V2 class and the tag "2". Loading reads the tag first and picks the matching class:
 * an empty tag means the older format, which is then upgraded to V2. Any other tag value makes
 * loading return null.
 */
namespace Torratro.Revit.IndigoExporter.Databases
{
    using Autodesk.Revit.UI;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;


    public class SettingsDatabase
    {
        /// <summary>
        /// Decodes the Base64 text and binary-deserializes it as T, using the Clone streaming
        /// context and a Binder instance. Any exception, including bad Base64 or a failed cast to
        /// T, is traced and turned into a null result.
        /// </summary>
        static T DeserializeAnyVersion<T>(string version, string serializedSettings) where T: class
        {
            T ret = null;
            Trace.TraceInformation("DeserializeAnyVersion()");

            try
            {
                MemoryStream stream = new MemoryStream(Convert.FromBase64String(serializedSettings));
                stream.Position = 0;
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Context = new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone);
                formatter.Binder = new Binder();
                // The cast to T runs inside the try, so data of the wrong type also ends as null
                // rather than as an exception.
                ret = (T)formatter.Deserialize(stream);
                stream.Close();
            }
            catch (Exception e)
            {
                Trace.TraceInformation("Failed to deserialise:");
                Trace.TraceInformation("\t" + e.Message);
                return null;
            }
            return ret;
        }
        /// <summary>
        /// Returns V2 settings. When the tag is empty, a failed read still gives a default V2
        /// object, because the upgrading constructor accepts null. When the tag is "2" and the read
        /// fails, the result is null.
        /// </summary>
        public static RevigoRenderSettingsV2 DeserializeSettingsDatabase(Autodesk.Revit.UI.ExternalCommandData commandData)
        {
            Trace.TraceInformation("Deserialising Settings.");

            string message = "";

            Trace.TraceInformation("Reading ParamSettings...");
            string serialisedString = RevigoUtils.getPerDocParameter(new Guid(RevigoConstants.ParamSettingsGuid), commandData, ref message);
            Trace.TraceInformation("serialised settings: " + serialisedString);
            Trace.TraceInformation("message: " + message);

            Trace.TraceInformation("Reading ParamSettingsVersion...");
            string version = RevigoUtils.getPerDocParameter(new Guid(RevigoConstants.ParamSettingsVersionGuid), commandData, ref message);
            Trace.TraceInformation("version: " + version);
            Trace.TraceInformation("message: " + message);

            RevigoRenderSettingsV2 ret = null;
            if (version.Length == 0)
            {
                Trace.TraceInformation("deserialising version 1");
                ret = new RevigoRenderSettingsV2( DeserializeAnyVersion<RevigoRenderSettings>(version, serialisedString) );
            }
            else if (version == "2")
            {
                Trace.TraceInformation("deserialising version 2");
                ret = DeserializeAnyVersion<RevigoRenderSettingsV2>(version, serialisedString);
            }

            return ret;
        }

        /// <summary>
        /// Stores the settings first and the version tag second, both through setPerDocParameter.
        /// The same message variable carries results from both calls.
        /// </summary>
        public static void SerializeSettingsDatabase(RevigoRenderSettingsV2 set, Autodesk.Revit.UI.ExternalCommandData commandData)
        {
            Trace.TraceInformation("Serialising Settings.");

            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, set);

            // The stream is rewound after writing so that its full contents can be read back into
            // the byte array.
            stream.Position = 0;
            var serialisedLength = (int)stream.Length;
            var serialisedData = new byte[serialisedLength];
            stream.Read(serialisedData, 0, serialisedLength);
            string base64serialised = Convert.ToBase64String(serialisedData);

            Trace.TraceInformation("serialised string length: " + serialisedLength);
            Trace.TraceInformation("serialised string: " + serialisedData);
            Trace.TraceInformation("serialised string (base64): " + base64serialised);

            stream.Close();

            Trace.TraceInformation("Setting ParamSettings...");
            string message = "";
            RevigoUtils.setPerDocParameter(RevigoConstants.ParamSettingsName, new Guid(RevigoConstants.ParamSettingsGuid), base64serialised, commandData, ref message);
            Trace.TraceInformation("message: " + message);

            Trace.TraceInformation("Setting ParamSettingsVersion...");
            // The tag is always "2" because only V2 objects are written here. This is the value
            // that DeserializeSettingsDatabase later tests for.
            RevigoUtils.setPerDocParameter(RevigoConstants.ParamSettingsVersionName, new Guid(RevigoConstants.ParamSettingsVersionGuid), "2", commandData, ref message);
            Trace.TraceInformation("message: " + message);
        }
    }
}
