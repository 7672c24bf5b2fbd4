/*
 * Describes spherical texture coordinate generation, rotated about an axis by an angle. XML()
 * nests axis and angle inside axis_rotation, rotation, spherical and tex_coord_generation
 * elements, writing the axis components space-separated in invariant culture. IndigoTexture.XML
 * appends this output inside its own texture element.
 */
namespace Torratro.Revit.IndigoExporter.MaterialClasses
{
	public class SphericalTexCoordGeneration : TexCoordGeneration
	{
		private Torratro.Revit.IndigoExporter.IndigoMath.Vec3f axis;
		private float angle;

		public SphericalTexCoordGeneration(Torratro.Revit.IndigoExporter.IndigoMath.Vec3f axis_, float angle_)
		{
			axis = axis_;
			angle = angle_;
		}

		public TexCoordType GetParamType()
		{
			return TexCoordType.Spherical;
		}

		public string XML()
		{
			string ret = "<tex_coord_generation>\n";
			ret += "<spherical>\n";
			ret += "<rotation>\n";
			ret += "<axis_rotation>\n";
			ret += "<axis>" + axis.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + axis.y.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + axis.z.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</axis>\n";
			ret += "<angle>" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</angle>\n";
			ret += "</axis_rotation>\n";
			ret += "</rotation>\n";
			ret += "</spherical>\n";
			ret += "</tex_coord_generation>\n";
			return ret;
		}
	}
}
