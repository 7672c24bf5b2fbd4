/*
 * Builds a wavelength-dependent shader as one growing expression string. CreateBaseColourOrTexture
 * should run first, because it overwrites shader_string while Tint, AutomaticWeathering and
 * TextureWeathering each wrap the current expression. Each step records whether texture
 * coordinates are needed and registers textures and helper functions without duplicates.
 * ToWavelengthDependentShader then joins the helpers, an eval function and the textures into a
 * ShaderWavelengthDependent.
 */
using System;
using System.Collections.Generic;
using Torratro.Revit.IndigoExporter.IndigoMath;

namespace Torratro.Revit.IndigoExporter.NewExport
{
	/// <summary>
	/// Class for dynamically building shaders for advanced texturing.
	/// </summary>
	class IndigoShaderBuilder
	{
		public MaterialClasses.ShaderWavelengthDependent ToWavelengthDependentShader()
		{
			MaterialClasses.ShaderWavelengthDependent new_shader = new MaterialClasses.ShaderWavelengthDependent("");
			
			// Add in helper methods to shader string.
			foreach (string method in shader_helper_methods)
				new_shader.shader += method + "\n";

			// Add in textures.
			foreach (MaterialClasses.IndigoTexture tex in shader_textures)
				new_shader.textures.Add(tex);


			// Add eval() method.
			if(tex_coord_required)
				new_shader.shader += "\r\ndef eval(vec3 pos) vec3 :\r\n\tlet\r\n\t\ttex_coords = getTexCoords(0)\r\n\tin\r\n" + shader_string;
			else
				new_shader.shader += "\ndef eval(vec3 pos) vec3 :\n" + shader_string;

			return new_shader;
		}

		public void Tint(Vec3f tint_colour)
		{
			// The mult helper is registered once per builder, so repeated tints or weathering do
			// not define it twice.
			if (!shader_helper_methods.Contains(Vec3ComponentWiseMulHelperFunc()))
				shader_helper_methods.Add(Vec3ComponentWiseMulHelperFunc());

			// Example: a base colour (0.5, 0.5, 0.5) tinted by (1, 1, 1) becomes
			// mult(vec3(0.2176..., ...), vec3(1, 1, 1)).
			shader_string = "mult(" + shader_string + ", " + ToShaderVec3(tint_colour, 2.2f) + ")";
		}

		public void AutomaticWeathering()
		{
			tex_coord_required = true;
			// Scales the current colour by noise mapped into the range 0.7 to 1.0.
			shader_string = "(" + shader_string + " * (fbm01(tex_coords, 3) * 0.3 + 0.7))";
		}

		public void TextureWeathering(MaterialClasses.IndigoTexture weathering_texture)
		{
			tex_coord_required = true;

			if (!shader_helper_methods.Contains(Vec3ComponentWiseMulHelperFunc()))
				shader_helper_methods.Add(Vec3ComponentWiseMulHelperFunc());

			if (!shader_textures.Contains(weathering_texture))
				shader_textures.Add(weathering_texture);

			// The texture index is the texture's position in shader_textures.
			// ShaderWavelengthDependent writes the textures in that same order, so index and
			// texture stay matched.
			shader_string = "mult(" + shader_string + ", sample2DTextureVec3(" + shader_textures.IndexOf(weathering_texture) + ", tex_coords))";
		}

		public void CreateBaseColourOrTexture(MaterialClasses.IndigoTexture colour_tex, Vec3f colour)
		{
			if (colour_tex == null)
			{
				// With no texture, the colour is gamma-converted to a literal vec3 and no
				// coordinates are needed.
				shader_string = ToShaderVec3(colour, 2.2f);
				return;
			}
			
			tex_coord_required = true;

			if (!shader_textures.Contains(colour_tex))
				shader_textures.Add(colour_tex);

			shader_string = "sample2DTextureVec3(" + shader_textures.IndexOf(colour_tex) + ", tex_coords)";
		}
		


		private static string ToShaderVec3(Vec3f v, float gamma)
		{
			// Each component is raised to the power gamma; for example, 0.5 with gamma 2.2 gives
			// about 0.2176.
			return
				"vec3(" + Math.Pow(v.x, gamma).ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " +
				Math.Pow(v.y, gamma).ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " +
				Math.Pow(v.z, gamma).ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
		}

		private static string Vec3ComponentWiseMulHelperFunc()
		{
			return "def mult(vec3 a, vec3 b) vec3 :\r\n" +
				"\tvec3(a.x * b.x, a.y * b.y, a.z * b.z)";
		}


		/// <summary>
		/// A texture's position in this list is its index in sample2DTextureVec3 calls, so entries
		/// must not be reordered or removed.
		/// </summary>
		private List<MaterialClasses.IndigoTexture> shader_textures = new List<MaterialClasses.IndigoTexture>();
		private List<string> shader_helper_methods = new List<string>();

		private string shader_string;

		private bool tex_coord_required;
	}
}
