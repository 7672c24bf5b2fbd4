using System;
using System.Reflection;

namespace Torratro.Revit.IndigoExporter.Databases
{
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

            return ret_type;
        }
    }
}
