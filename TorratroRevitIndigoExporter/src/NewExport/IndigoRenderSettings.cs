/*
 * Gathers renderer settings from a Revit 3D view and the stored RevigoRenderSettingsV2, and writes
 * them as a renderer_settings element. Resolution comes from the view's screen resolution unless
 * the settings name this very view as the camera, in which case the stored width and height are
 * used. Bidirectional is always on, and several written values are fixed constants in the writer.
 */
using Autodesk.Revit.DB;
using Torratro.Revit.IndigoExporter.Databases;
using System.IO;

namespace Torratro.Revit.IndigoExporter.NewExport
{
	public class IndigoRenderSettings : IHasSceneNodeUID
	{
		public bool mlt;
		public bool bidir;
		public bool hybrid;
		public int resX;
		public int resY;
		public bool archGlassAccel;
		public bool vignetting;
		public bool gpuMode;

		public IndigoRenderSettings(View3D view, RevigoRenderSettingsV2 settings, SceneNodeUID uid)
		{
			UniqueID = uid;
			
			// Example: if cameraName is empty or names some other view, the view's resolution is
			// used. Only an exact name match takes the stored width and height.
			if (settings.cameraName == "" || settings.cameraName != view.Name)
			{
				// Use this view to get the wided and height, since that will match the camera aspect ratio.
				UV res = RevigoUtils.GetScreenResolutionForView(view);
				// The casts truncate the fractional part of the resolution.
				resX = (int)res.U;
				resY = (int)res.V;
			}
			else
			{
				// Use the camera values in this case, to allow the user to override the camera aspect ratio.
				resX = settings.width;
				resY = settings.height;
			}
			
			bidir = true;
			
			archGlassAccel = settings.archGlassAcceleration;
			vignetting = settings.vignetting;
			gpuMode = settings.gpuMode;
			
			// An optimizeForOption of 0 turns Metropolis off; any other value, including a
			// negative one, turns it on.
			if (settings.optimizeForOption == 0) // Spectral rendering
				mlt = false;
			else
				mlt = true;
		}

		public SceneNodeUID UniqueID
		{
			get;
			set;
		}
		
		#region IXMLread/write implementation
		public void writeXMLElement(TextWriter tw)
		{
			IndigoXMLwriter.writeOpenElement(tw, "renderer_settings", 1);

			IndigoXMLwriter.writeString(tw, "uid", UniqueID.ToString(), 2);

			IndigoXMLwriter.writeInt(tw, "width", resX, 2);
			IndigoXMLwriter.writeInt(tw, "height", resY, 2);

			// Supersampling, both diffraction switches and the splat filter are hard-coded here
			// and ignore the settings.
			IndigoXMLwriter.writeInt(tw, "super_sample_factor", 2, 2);

			IndigoXMLwriter.writeBoolean(tw, "metropolis", mlt, 2);
			IndigoXMLwriter.writeBoolean(tw, "bidirectional", bidir, 2);

			IndigoXMLwriter.writeBoolean(tw, "glass_acceleration", archGlassAccel, 2);

			IndigoXMLwriter.writeBoolean(tw, "gpu", gpuMode, 2);

			IndigoXMLwriter.writeBoolean(tw, "post_process_diffraction", false, 2);
			IndigoXMLwriter.writeBoolean(tw, "aperture_diffraction", false, 2);
			IndigoXMLwriter.writeBoolean(tw, "vignetting", vignetting, 2);
			IndigoXMLwriter.writeString(tw, "splat_filter", "<fastbox/>", 2);
			
			IndigoXMLwriter.writeCloseElement(tw, "renderer_settings", 1);
			
			tw.WriteLine("");
		}
		#endregion
	}
}
