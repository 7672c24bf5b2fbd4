/*
 * Describes UV texture coordinate generation from a Matrix2f and a Vec2f translation. XML() writes
 * a uv element inside tex_coord_generation, taking the number text from the ToString of those
 * types rather than formatting each component here.
 */
using Torratro.Revit.IndigoExporter.IndigoMath;

namespace Torratro.Revit.IndigoExporter.MaterialClasses
{
	public class UVTexCoordGeneration : TexCoordGeneration
	{
		private Torratro.Revit.IndigoExporter.IndigoMath.Matrix2f matrix;
		private Torratro.Revit.IndigoExporter.IndigoMath.Vec2f translation;

		public UVTexCoordGeneration(Torratro.Revit.IndigoExporter.IndigoMath.Matrix2f matrix_, Torratro.Revit.IndigoExporter.IndigoMath.Vec2f translation_)
		{
			matrix = matrix_;
			translation = translation_;
		}

		public TexCoordType GetParamType()
		{
			return TexCoordType.UV;
		}

		public string XML()
		{
			string ret = "<tex_coord_generation>\n";
			ret += "<uv>\n";
			ret += "<matrix>\n";
			ret += matrix.ToString();
			ret += "</matrix>\n";
			ret += "<translation>" + translation.ToString() + "</translation>";
			ret += "</uv>\n";
			ret += "</tex_coord_generation>\n";
			return ret;
		}
	}
}
