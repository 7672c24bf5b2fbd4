using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace Torratro.Revit.IndigoExporter.Databases
{
    /// <summary>
    /// Binds the stored settings and materials to this assembly's types and the lists they hold;
    /// any other type in the stored data is refused, so a document cannot make it be created.
    /// </summary>
    public sealed class Binder : System.Runtime.Serialization.SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type ret_type = null;
            string current_assembly = System.Reflection.Assembly.GetExecutingAssembly().FullName;

            ret_type = Type.GetType(String.Format("{0}, {1}", typeName, current_assembly));

            if (ret_type == null && typeName == "Torratro.Revit.IndigoExporter.Vec3f")
            {
                ret_type = Type.GetType("Torratro.Revit.IndigoExporter.IndigoMath.Vec3f");
            }

            foreach (Type list_type in new Type[] { typeof(List<string>), typeof(List<object>) })
            {
                if (ret_type == null && typeName == list_type.FullName)
                    ret_type = list_type;
            }

            if (ret_type == null)
                throw new SerializationException("Type not allowed in stored data: " + typeName);

            return ret_type;
        }
    }
}
