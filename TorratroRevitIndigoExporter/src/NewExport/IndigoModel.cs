/*
 * Represents one placed instance of mesh geometry and writes it as a model2 element of the scene.
 * The constructor starts it with the invalid UID until a caller assigns one, and with empty IES
 * and emission-scale lists for callers to fill before writing. writeObjectXMLElement emits the uid
 * and an optional name, then the transform as a transposed rotation matrix plus a single keyframe
 * position converted from feet. For IndigoMesh instances it then adds the geometry and material
 * references, and finally every IES profile and emission scale nested in the model.
 */
using System.IO;

namespace Torratro.Revit.IndigoExporter.NewExport
{
	/// <summary>
	/// Class representing an instance of Indigo mesh geometry.
	/// </summary>
	class IndigoModel : IHasSceneNodeUID
	{
		public IMesh mesh;
		/// <summary>
		/// Its basis vectors become the rotation matrix, and its origin, in feet, becomes the
		/// keyframe position.
		/// </summary>
		public Autodesk.Revit.DB.Transform transform;
		public System.Collections.Generic.List<IESProfile> ies_profiles;
		public System.Collections.Generic.List<EmissionScale> emission_scales;
		public string name;

		public SceneNodeUID UniqueID
		{
			get;
			set;
		}


		public IndigoModel(IMesh mesh_, Autodesk.Revit.DB.Transform transform_, string name_)
		{
			UniqueID = new SceneNodeUID();
			mesh = mesh_;
			transform = transform_;
			ies_profiles = new System.Collections.Generic.List<IESProfile>();
			emission_scales = new System.Collections.Generic.List<EmissionScale>();
			name = name_;
		}

		#region IXMLread/write implementation
		public void writeObjectXMLElement(TextWriter tw)
		{
			IndigoXMLwriter.writeOpenElement(tw, "model2", 1);


			IndigoXMLwriter.writeString(tw, "uid", UniqueID.ToString(), 2);

			if(name != null) // Note that since we use the usual XML API to serialise project/mesh names, it's fine to put ':' and so on in the names.
				IndigoXMLwriter.writeString(tw, "name", Torratro.Revit.IndigoExporter.Utils.SerialisationUtils.serialiseStringXml(name), 2);

			// Write out model transformation as rotation matrix + position vector.
			IndigoXMLwriter.writeOpenElement(tw, "rotation", 2);
			// Revit basis vectors are the matrix columns, so writing BasisX.X, BasisY.X, BasisZ.X
			// first emits the matrix row by row. For example, a 90 degree turn about Z has
			// BasisX=(0,1,0) and BasisY=(-1,0,0), which gives the first row 0 -1 0.
			IndigoXMLwriter.writeString(tw, "matrix",// Here we have to transpose the rotation matrix as well.
				transform.BasisX.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " +
				transform.BasisY.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " +
				transform.BasisZ.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " +

				transform.BasisX.Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " +
				transform.BasisY.Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " +
				transform.BasisZ.Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " +

				transform.BasisX.Z.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " +
				transform.BasisY.Z.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " +
				transform.BasisZ.Z.ToString(System.Globalization.CultureInfo.InvariantCulture),
				3);
			IndigoXMLwriter.writeCloseElement(tw, "rotation", 2);

			IndigoXMLwriter.writeOpenElement(tw, "keyframe", 2);
			IndigoXMLwriter.writeScalar(tw, "time", 0.0f, 3);
			// The origin is multiplied by FeetToMeters and narrowed to float. The rotation matrix
			// above gets no unit conversion.
			IndigoXMLwriter.writeVec3f(tw, "pos", new IndigoMath.Vec3f(
				(float)(transform.Origin.X * RevigoConstants.FeetToMeters),
				(float)(transform.Origin.Y * RevigoConstants.FeetToMeters),
				(float)(transform.Origin.Z * RevigoConstants.FeetToMeters)), 3);
			// The keyframe rotation is the identity, a zero angle about Z, so all the orientation
			// comes from the rotation matrix above.
			IndigoXMLwriter.writeOpenElement(tw, "rotation_quaternion", 3);
			IndigoXMLwriter.writeVec3f(tw, "axis", new IndigoMath.Vec3f(0, 0, 1), 4);
			IndigoXMLwriter.writeScalar(tw, "angle", 0.0f, 4);
			IndigoXMLwriter.writeCloseElement(tw, "rotation_quaternion", 3);
			IndigoXMLwriter.writeCloseElement(tw, "keyframe", 2);

			// Only IndigoMesh instances get a geometry_uid and a materials list. A model whose
			// mesh is any other IMesh type is written with no geometry reference.
			if (mesh is IndigoMesh)
			{
				IndigoMesh m = mesh as IndigoMesh;

				IndigoXMLwriter.writeString(tw, "geometry_uid", m.UniqueID.ToString(), 2);

				IndigoXMLwriter.writeOpenElement(tw, "materials", 2);
				// Material UIDs are written in the mesh's used_material_uids order.
				foreach (SceneNodeUID mat_uid in m.used_material_uids)
					IndigoXMLwriter.writeString(tw, "material_uid", mat_uid.ToString(), 3);
				IndigoXMLwriter.writeCloseElement(tw, "materials", 2);
			}

			// Write IES
			foreach (IESProfile ies in ies_profiles)
				ies.writeXMLElement(tw, 2);


			
			// Write emission scales
			foreach (EmissionScale escale in emission_scales)
				escale.writeXMLElement(tw, 2);
			

			// The blank line that follows separates consecutive models in the output.
			IndigoXMLwriter.writeCloseElement(tw, "model2", 1);
			tw.WriteLine();
		}
		#endregion
	}
}
