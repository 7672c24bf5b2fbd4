using System.IO;

namespace Torratro.Revit.IndigoExporter.NewExport
{
	/// <summary>
	/// Class representing an IES profile
	/// </summary>
	class IESProfile
	{
		public IESProfile()
		{
			MaterialUID = new SceneNodeUID(); // Set to an invalid UID.
		}

		public IESProfile(string ies_path, SceneNodeUID mat_uid)
		{
			IESPath = ies_path;
			MaterialUID = mat_uid;
		}

		public string IESPath
		{
			get;
			set;
		}

		/// <summary>
		/// The UID of the emitter material.  Note that this must be explicitly assigned for now, i.e. the emitter material must be in use.
		/// </summary>
		public SceneNodeUID MaterialUID
		{
			get;
			set;
		}

		#region IXMLread/write implementation
		/// <summary>
		/// Writes the ies_profile element that ties a light profile file to one emitter material by
		/// UID. MaterialUID must be assigned first, or the default constructor's uint.MaxValue is
		/// written.
		/// </summary>
		public void writeXMLElement(TextWriter tw, int indentations = 0)
		{
			IndigoXMLwriter.writeOpenElement(tw, "ies_profile", indentations);


			IndigoXMLwriter.writeString(tw, "material_uid", MaterialUID.ToString(), indentations + 1);

			// The path is escaped for XML so backslashes, ampersands and angle brackets in a
			// Windows path survive the scene file.
			IndigoXMLwriter.writeString(tw, "path", Torratro.Revit.IndigoExporter.Utils.SerialisationUtils.serialiseStringXml(IESPath), indentations + 1);

			IndigoXMLwriter.writeCloseElement(tw, "ies_profile", indentations);
		}
		#endregion
	}
}
