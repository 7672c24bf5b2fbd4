/*
 * Refers to a texture by its integer index, as a texture parameter. XML() writes that index in a
 * texture_index element inside a texture element.
 */
namespace Torratro.Revit.IndigoExporter.MaterialClasses
{
	public class TextureWavelengthDependent : WavelengthDependent
	{
		public int idx;

		public TextureWavelengthDependent(int idx_)
		{
			idx = idx_;
		}

		public MaterialParameterType GetParamType()
		{
			return MaterialParameterType.TextureParameter;
		}

		public string XML()
		{
			string ret = "<texture>\n";
			ret += "<texture_index>" + idx + "</texture_index>\n";
			ret += "</texture>\n";
			return ret;
		}
	}
}
