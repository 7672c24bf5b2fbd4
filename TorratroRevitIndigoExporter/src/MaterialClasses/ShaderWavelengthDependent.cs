/*
 * Holds shader source plus the textures it samples, as a shader material parameter. XML() writes
 * every texture first, in list order, then the source as CDATA in an inner shader element.
 * IndigoShaderBuilder relies on that order for its texture indices.
 */
using System.Collections.Generic;

namespace Torratro.Revit.IndigoExporter.MaterialClasses
{
	public class ShaderWavelengthDependent : WavelengthDependent
	{
		public string shader;
		public List<IndigoTexture> textures;

		public ShaderWavelengthDependent(string shader)
		{
			this.shader = shader;
			textures = new List<IndigoTexture>();
		}

		public MaterialParameterType GetParamType()
		{
			return MaterialParameterType.ShaderParameter;
		}

		public string XML()
		{
			string ret = "<shader>\n";

			// Add in textures first
			foreach (IndigoTexture tex in textures)
			{
				ret += tex.XML();
			}

			// Add shader
			ret += "<shader><![CDATA[" + shader + "]]></shader>\n";

			ret += "</shader>\n";

			return ret;
		}
	}
}
