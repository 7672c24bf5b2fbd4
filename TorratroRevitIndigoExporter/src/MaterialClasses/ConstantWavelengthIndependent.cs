/*
 * Holds one float as a constant material parameter. XML() writes it inside a constant element
 * using invariant culture, so the decimal separator is always a point.
 */
namespace Torratro.Revit.IndigoExporter.MaterialClasses
{
	public class ConstantWavelengthIndependent : WavelengthIndependent
	{
		public float val;

		public ConstantWavelengthIndependent(float _val)
		{
			val = _val;
		}

		public MaterialParameterType GetParamType()
		{
			return MaterialParameterType.ConstantParameter;
		}

		public string XML()
		{
			string ret = "<constant>" + val.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</constant>\n";
			return ret;
		}
	}
}
