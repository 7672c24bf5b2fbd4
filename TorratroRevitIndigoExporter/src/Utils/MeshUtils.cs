/*
 * Builds a flat rectangular mesh on the z = 0 plane with one material and full-range UVs, writes
 * it to an .igmesh file and returns it.
 */
using Torratro.Revit.IndigoExporter.NewExport;

namespace Torratro.Revit.IndigoExporter.Utils
{
    class MeshUtils
    {
        internal static IndigoMesh CreatePlaneMesh(string mesh_dir, string mesh_name, float width, float length, SceneNodeUID material_uid, ref UIDCounter uid_counter)
        {
            IndigoMesh irp = new IndigoMesh(mesh_dir + @"\" + mesh_name + ".igmesh", mesh_name);

            // The mesh takes one UID from the shared counter, so it must be created in scene
            // order.
            irp.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
            irp.addUsedMaterial(material_uid);

            // Corners sit at ±length on X and ±width on Y, so the plane is centred on the origin
            // and measures twice each value; width 5 and length 10 give 20 by 10.
            irp.vert_positions.Add(new IndigoMath.Vec3f(-length, -width, 0.0f));
            irp.vert_positions.Add(new IndigoMath.Vec3f(-length, +width, 0.0f));
            irp.vert_positions.Add(new IndigoMath.Vec3f(+length, +width, 0.0f));
            irp.vert_positions.Add(new IndigoMath.Vec3f(+length, -width, 0.0f));

            irp.uv_pairs.Add(new IndigoMath.Vec2f(0.0f, 0.0f));
            irp.uv_pairs.Add(new IndigoMath.Vec2f(0.0f, 1.0f));
            irp.uv_pairs.Add(new IndigoMath.Vec2f(1.0f, 1.0f));
            irp.uv_pairs.Add(new IndigoMath.Vec2f(1.0f, 0.0f));

            // Triangles 0-1-2 and 0-2-3 split the quad along the diagonal from corner 0 to corner
            // 2.
            irp.triangles.Add(new Triangle(0, 1, 2, 0, 1, 2, 0));
            irp.triangles.Add(new Triangle(0, 2, 3, 0, 2, 3, 0));

            // The file is written before the mesh is returned, so mesh_dir must already exist.
            irp.writeToFile();

            return irp;
        }
    }
}
