/*
 * Represents a spectrum as an RGB colour plus a gamma. XML() writes an inner rgb element holding
 * the three components, space-separated in invariant culture, and a gamma element, both inside an
 * outer rgb element.
 */
namespace Torratro.Revit.IndigoExporter.MaterialClasses
{
	public class SpectrumRGB : Spectrum
	{
		public Torratro.Revit.IndigoExporter.IndigoMath.Vec3f color;
		public float gamma;

		public SpectrumRGB(Torratro.Revit.IndigoExporter.IndigoMath.Vec3f _color, float _gamma)
		{
			color = _color;
			gamma = _gamma;
		}

		public SpectrumType GetSpecType()
		{
			return SpectrumType.SpectrumRGB;
		}

		public string XML()
		{
			string ret = "<rgb>\n";
			ret += "<rgb>" + color.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + color.y.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + color.z.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</rgb>\n";
			ret += "<gamma>" + gamma.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</gamma>\n";
			ret += "</rgb>\n";
			return ret;
		}
	}
}
