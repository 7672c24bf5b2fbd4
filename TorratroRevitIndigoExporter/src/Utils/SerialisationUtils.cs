/*
 * Provides XML CDATA wrapping and SerializationInfo extension readers that swallow read errors.
 * Each reader traces the field name and error, then returns the caller's default.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics;


namespace Torratro.Revit.IndigoExporter.Utils
{
    static class SerialisationUtils
    {
        internal static string serialiseStringXml(string s)
        {
            return "<![CDATA[" + s + "]]>";
        }

        /// <summary>
        /// Any exception, such as a missing field or a wrong type, gives default_val, so stored
        /// data without a field still loads.
        /// </summary>
        public static int deserializeInt32(this SerializationInfo info, string name, int default_val)
        {
            try
            {
                return info.GetInt32(name);
            }
            catch(Exception e)
            {
                Trace.TraceInformation("Error deserialising Int32: " + name);
                Trace.TraceInformation(e.Message);
                return default_val;
            }
        }

        public static bool deserializeBool(this SerializationInfo info, string name, bool default_val)
        {
            try
            {
                return info.GetBoolean(name);
            }
            catch(Exception e)
            {
                Trace.TraceInformation("Error deserialising Bool: " + name);
                Trace.TraceInformation(e.Message);
                return default_val;
            }
        }

        public static string deserializeString(this SerializationInfo info, string name, string default_val)
        {
            try
            {
                return info.GetString(name);
            }
            catch(Exception e)
            {
                Trace.TraceInformation("Error deserialising String: " + name);
                Trace.TraceInformation(e.Message);
                return default_val;
            }
        }

        public static float deserializeFloat(this SerializationInfo info, string name, float default_val)
        {
            try
            {
                return info.GetSingle(name);
            }
            catch(Exception e)
            {
                Trace.TraceInformation("Error deserialising Float: " + name);
                Trace.TraceInformation(e.Message);
                return default_val;
            }
        }

        /// <summary>
        /// The result is an object that the caller must cast to the requested type.
        /// </summary>
        public static object deserializeObject(this SerializationInfo info, string name, Type type, object default_val)
        {
            try
            {
                return info.GetValue(name, type);
            }
            catch(Exception e)
            {
                Trace.TraceInformation("Error deserialising Object of type " + type.Name + ": " + name);
                Trace.TraceInformation(e.Message);
                return default_val;
            }
        }
    }
}
