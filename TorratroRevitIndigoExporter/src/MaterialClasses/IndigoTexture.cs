/*
 * Describes one texture used by a material. The constructor stores the file path, the exponent,
 * the a, b and c factors and a coordinate generator. XML() writes these as a texture element,
 * escaping the path and formatting each number in invariant culture, then appends the generator's
 * own XML.
 */
namespace Torratro.Revit.IndigoExporter.MaterialClasses
{
	public class IndigoTexture
	{
		public IndigoTexture(string path_, float exp_, float a_, float b_, float c_, TexCoordGeneration tex)
		{
			this.exp = exp_;
			this.a = a_;
			this.b = b_;
			this.c = c_;
			this.path = path_;
			this.texCoordGen = tex;
		}

		public string XML()
		{
			string ret = "<texture>\n";
			ret += "<path>" + Torratro.Revit.IndigoExporter.Utils.SerialisationUtils.serialiseStringXml(path) + "</path>\n";
			ret += "<exponent>" + exp.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</exponent>\n";
			ret += "<a>" + a.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</a>\n";
			ret += "<b>" + b.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</b>\n";
			ret += "<c>" + c.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</c>\n";
			// The UV set index is written as 0 whatever generator is attached.
			ret += "<uv_set_index>0</uv_set_index>\n";
			ret += texCoordGen.XML();
			ret += "</texture>\n";
			return ret;
		}

		public float exp;
		public float a;
		public float b;
		public float c;
		public string path;
		public TexCoordGeneration texCoordGen;
	}
}
