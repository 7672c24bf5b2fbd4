/*
 * Carries one Revit material's appearance, name, base colour and extra texture paths into the
 * converter.
 */
using Autodesk.Revit.DB;

namespace Torratro.Revit.IndigoExporter.NewExport
{
	class MaterialConverterContext
	{
		public Autodesk.Revit.Utility.Asset mat_appearance;
		public string material_name;
		public Color base_colour;
		public string[] additional_texture_paths;
	}
}
