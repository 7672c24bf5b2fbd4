/*
 * Exports the active Revit document to an Indigo scene and launches the renderer on it.
 * ExportDocument loads the render settings, falling back to defaults on failure, and the material
 * database, continuing with it as constructed if loading fails. It then picks a 3D view, runs a
 * Revit CustomExporter driven by IndigoExportContext over that view, and starts indigo.exe on
 * scene.igs in the export temp directory. The view is the renderable view whose name matches the
 * camera name in the settings, else the first renderable view, else none. With no view, an error
 * box is shown and nothing is exported.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Torratro.Revit.IndigoExporter.Databases;
using Torratro.Revit.IndigoExporter.MaterialClasses;
using Torratro.Revit.IndigoExporter.Utils;

namespace Torratro.Revit.IndigoExporter.NewExport
{
	class IndigoSceneFileExporter
	{
		public static void ExportDocument(ExternalCommandData commandData)
		{
			RevigoRenderSettingsV2 settings = GetSettings(commandData);

			MaterialDatabase materials = GetMaterials(commandData);

			Document doc = commandData.Application.ActiveUIDocument.Document;
			View3D view = GetSelectedView(commandData, settings);

			if (view == null) // This can happen when no 3D views are available.
			{
				MessageBox.Show("There were no 3D views available.  Please add a 3D view to allow rendering with Indigo.", "No views available",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			
			IndigoExportContext context = new IndigoExportContext(doc, view, settings, materials);

			// Actually do the export.
			CustomExporter exporter = new CustomExporter(doc, context);
			exporter.IncludeGeometricObjects = true; 

			// With this off, errors on individual elements do not abort the whole export.
			exporter.ShouldStopOnError = false;
			exporter.Export(view);

			// Indigo is started only after Export has returned.
			RenderSceneInIndigo(settings, RevigoConstants.Export_Temp_Dir + "\\scene.igs");
		}

		private static void RenderSceneInIndigo(RevigoRenderSettingsV2 settings, string scenePath)
		{
			try
			{
				string indigo_path = RevigoUtils.GetIndigoPath() + "\\indigo.exe";

				// The scene path is quoted, so a temp directory containing spaces stays one argument.
				string arguments = "\"" + scenePath + "\" --thread_priority belownormal";
				if (settings.useNetwork)
				{
					arguments += " -n wm"; // For distrubuted rendering
				}

				ProcessStartInfo startInfo = new ProcessStartInfo(indigo_path, arguments);

				// The renderer runs on by itself; only this process's handle to it is released.
				using (Process irenderProcess = Process.Start(startInfo)) { }
			}
			catch (Exception)
			{
				// Any failure while building the path or starting the process is replaced by this
				// message, and the original exception is not attached.
				throw new Exception("Failed to start Indigo process");
			}
		}

		private static RevigoRenderSettingsV2 GetSettings(ExternalCommandData commandData)
		{
			RevigoRenderSettingsV2 settings = Databases.SettingsDatabase.DeserializeSettingsDatabase(commandData);
			if (settings == null)
			{
				Trace.TraceWarning("Failed to deserialise settings.");
				settings = new RevigoRenderSettingsV2(); // Use default settings.
			}
			return settings;
		}

		private static MaterialDatabase GetMaterials(ExternalCommandData commandData)
		{
			MaterialDatabase materials = new MaterialDatabase();
			bool deserialised = materials.DeserializeMaterialDatabase(commandData);
			// A failed load is only traced, and the database object is returned regardless.
			if (!deserialised)
			{
				Trace.TraceWarning("Failed to deserialise materials.");
			}
			return materials;
		}
		
		private static View3D GetSelectedView(ExternalCommandData commandData, RevigoRenderSettingsV2 settings)
		{
			Autodesk.Revit.DB.ViewSet views = RevigoUtils.GetAllRenderableViews(commandData.Application.ActiveUIDocument.Document);

			Trace.TraceInformation("IndigoSceneFileExporter.GetSelectedView(): settings.cameraName: '" + settings.cameraName + "'");

			// The name match is exact and case-sensitive. An empty cameraName matches only a view
			// whose name is also empty.
			foreach (View3D v in views)
			{
				if (v.Name.Equals(settings.cameraName))
					return v;
			}

			// Returns the first view in the set, or falls through to null when the set is empty.
			foreach (View3D v in views)
				return v;

			return null;
		}
	};
}
