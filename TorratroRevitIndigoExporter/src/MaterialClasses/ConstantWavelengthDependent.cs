/*
 * Wraps a Spectrum as a constant material parameter. XML() nests the spectrum's own XML inside a
 * constant element, and GetParamType reports ConstantParameter.
 */
namespace Torratro.Revit.IndigoExporter.MaterialClasses
{
	public class ConstantWavelengthDependent : WavelengthDependent
	{
		public Spectrum spec;

		public ConstantWavelengthDependent(Spectrum _spec)
		{
			spec = _spec;
		}

		public MaterialParameterType GetParamType()
		{
			return MaterialParameterType.ConstantParameter;
		}

		public string XML()
		{
			string ret = "<constant>\n";
			ret += spec.XML();
			ret += "</constant>\n";
			return ret;
		}
	}
}
