/*
 * Edits the Indigo render settings object for the active Revit document. The constructor fills the
 * dropdowns from the document's 3D views and materials, from Indigo's camera response folder and
 * from fixed lists. SettingsForm_Load then copies the incoming settings into the controls, and
 * SettingsForm_FormClosing builds a fresh settings object from them. Width and height come from
 * paper size, DPI, orientation and the view's aspect ratio in Printer mode; in Screen mode they
 * are tied to each other by that aspect ratio. The initialising flag stops these cross-updates
 * while values are being set by code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using System.IO;
using System.Diagnostics;
using Torratro.Revit.IndigoExporter.Commands;
using Torratro.Revit.IndigoExporter.Databases;

namespace Torratro.Revit.IndigoExporter.Forms
{
	public partial class SettingsForm : Form
	{
		/// <summary>
		/// Entry in the DPI dropdown; dpi is multiplied by the paper size in inches to get pixels.
		/// </summary>
		private class DpiItem
		{
			public DpiItem(string name_, double dpi_)
			{
				this.name = name_;
				this.dpi = dpi_;
			}
			
			/// <summary>
			/// Supplies the text the combo box shows for this item.
			/// </summary>
			public override string ToString()
			{
				return this.name;
			}

			private string name;
			public double dpi;
		}

		/// <summary>
		/// Entry in the 3D view dropdown. SettingsForm_Load matches the saved cameraName against
		/// ToString, so the shown name doubles as the lookup key.
		/// </summary>
		private class ViewItem
		{
			public ViewItem(string name_, double aspect_ratio_, View3D view_)
			{
				this.name = name_;
				this.aspect_ratio = aspect_ratio_;
				this.view = view_;
			}

			public override string ToString()
			{
				return this.name;
			}

			private string name;
			/// <summary>
			/// Width divided by height: width is derived as aspect_ratio * height, and height as
			/// width / aspect_ratio.
			/// </summary>
			public double aspect_ratio;
			public Autodesk.Revit.DB.View3D view;
		}

		/// <summary>
		/// Paper size entry, in inches, with sizeX holding the short side and sizeY the long side
		/// (A4 is 8.3 x 11.7).
		/// </summary>
		private class PrintSizeItem
		{
			public PrintSizeItem(string name_, double sizeX_, double sizeY_)
			{
				this.name = name_;
				this.sizeX = sizeX_;
				this.sizeY = sizeY_;
			}

			public override string ToString()
			{
				return this.name;
			}

			private string name;
			public double sizeX;
			public double sizeY;
		}

		/// <summary>
		/// True from the start of the constructor until the end of SettingsForm_Load, and briefly
		/// while CalculateRenderSize writes width and height. While true, CalculateRenderSize
		/// returns at once and the width/height handlers skip their aspect-ratio coupling.
		/// </summary>
		private bool initialising;

		/// <summary>
		/// Input when the form opens; replaced by a new object built from the controls when it
		/// closes.
		/// </summary>
		public RevigoRenderSettingsV2 settings;

		private ViewSet m_allViews = new Autodesk.Revit.DB.ViewSet();

		/// <summary>
		/// AddCameraViews and AddMaterials read the document through SettingsCommand.CommandData,
		/// so that must be set before the form is built.
		/// </summary>
		public SettingsForm(RevigoRenderSettingsV2 settings_)
		{
			this.initialising = true;

			InitializeComponent();

			AddCameraViews();
			AddMaterials();
			
			settings = settings_;

			// Init DPI dropdown
			this.cbxDPI.Items.Add(new DpiItem("75 DPI", 75.0));
			this.cbxDPI.Items.Add(new DpiItem("150 DPI", 150.0));
			this.cbxDPI.Items.Add(new DpiItem("200 DPI", 200.0));
			this.cbxDPI.Items.Add(new DpiItem("300 DPI", 300.0));
			this.cbxDPI.Items.Add(new DpiItem("600 DPI", 600.0));
			this.cbxDPI.Items.Add(new DpiItem("1200 DPI", 1200.0));
			// These index changes fire their handlers, but CalculateRenderSize does nothing yet
			// because initialising is still true.
			this.cbxDPI.SelectedIndex = 0;

			// Init print size dropdown
			this.cbxSize.Items.Add(new PrintSizeItem("A0", 33.1, 46.8));
			this.cbxSize.Items.Add(new PrintSizeItem("A1", 23.4, 33.1));
			this.cbxSize.Items.Add(new PrintSizeItem("A2", 16.5, 23.4));
			this.cbxSize.Items.Add(new PrintSizeItem("A3", 11.7, 16.5));
			this.cbxSize.Items.Add(new PrintSizeItem("A4",  8.3, 11.7));
			this.cbxSize.Items.Add(new PrintSizeItem("A5",  5.8,  8.3));
			this.cbxSize.SelectedIndex = 0;

			this.cbxWhiteBalance.Items.Add("E");
			this.cbxWhiteBalance.Items.Add("D50");
			this.cbxWhiteBalance.Items.Add("D55");
			this.cbxWhiteBalance.Items.Add("D65");
			this.cbxWhiteBalance.Items.Add("D75");
			this.cbxWhiteBalance.Items.Add("A");
			this.cbxWhiteBalance.Items.Add("B");
			this.cbxWhiteBalance.Items.Add("C");
			this.cbxWhiteBalance.Items.Add("9300");
			this.cbxWhiteBalance.Items.Add("F2");
			this.cbxWhiteBalance.Items.Add("F7");
			this.cbxWhiteBalance.Items.Add("F11");
			this.cbxWhiteBalance.SelectedIndex = 0;

			this.cbxExposurePreset.Items.Add("Auto Exposure");
			this.cbxExposurePreset.Items.Add("Exterior");
			this.cbxExposurePreset.Items.Add("Interior");
			this.cbxExposurePreset.Items.Add("Custom");
			this.cbxExposurePreset.SelectedIndex = 0;

			InitFilmDropdown();

			this.cbxLighting.Items.Add("Environment only");
			this.cbxLighting.Items.Add("Environment and Lamps");
			this.cbxLighting.Items.Add("Lamps only");
			this.cbxLighting.SelectedIndex = 0;

			this.cbxEnv.Items.Add("Sun (from project)");
			this.cbxEnv.Items.Add("Environment map (from image)");
			this.cbxEnv.SelectedIndex = 0;

			this.cbxOptimize.Items.Add("Simple scenes (MLT off)");
			this.cbxOptimize.Items.Add("Complex scenes (MLT on)");
			// Index 1 makes the MLT-on mode the default.
			this.cbxOptimize.SelectedIndex = 1;
		}

		/// <summary>
		/// Adds each element in the materials category that really is a Material, then selects the
		/// first name.
		/// </summary>
		private void AddMaterials()
		{
			// Iterate over all materials and add their names to the material names combo box.
			FilteredElementCollector collector = new FilteredElementCollector(SettingsCommand.CommandData.Application.ActiveUIDocument.Document); 
			FilteredElementIterator iterator = collector.OfCategory(BuiltInCategory.OST_Materials).GetElementIterator();

			while(iterator.MoveNext()) // Loops through all materials
			{
				Autodesk.Revit.DB.Element element = iterator.Current;
				if(element is Autodesk.Revit.DB.Material)
				{
					Autodesk.Revit.DB.Material material = (Autodesk.Revit.DB.Material)element;
					materialNamesComboBox.Items.Add(material.Name);
				}
			}

			materialNamesComboBox.SelectedItem = materialNamesComboBox.Items[0];
		}

		/// <summary>
		/// Lists the top-level .txt files in Indigo's camera_response_functions folder, except
		/// source.txt. Names are lowercased, and both the saved film and the preset value
		/// "dscs315.txt" are matched against these lowercase names.
		/// </summary>
		private void InitFilmDropdown()
		{
			string indigoPath = RevigoUtils.GetIndigoPath();
			string[] files = Directory.GetFiles(indigoPath + "\\data\\camera_response_functions\\", "*.txt", System.IO.SearchOption.TopDirectoryOnly);
			foreach (string file in files)
			{
				string fileNameOnly = Path.GetFileName(file);
				if (fileNameOnly != "source.txt")
					this.cbxFilm.Items.Add(fileNameOnly.ToLower());
			}

			this.cbxFilm.SelectedIndex = 0;
		}

		/// <summary>
		/// With no settings passed in, a default settings object is used.
		/// </summary>
		private void SettingsForm_Load(object sender, EventArgs e)
		{
			if (settings == null)
			{
				settings = new RevigoRenderSettingsV2();
			}

			numWidth.Value = settings.width;
			numHeight.Value = settings.height;
			cbxDPI.SelectedIndex = settings.dpiIndex;
			cbxSize.SelectedIndex = settings.sizeIndex;
			cbxOrientation.SelectedIndex = settings.orientationIndex;


			// The camera is selected before the resolution radios are set, so neither radio is
			// checked yet. cbCamera_SelectedIndexChanged therefore takes the CalculateRenderSize
			// branch, which returns early, instead of overwriting the saved width and height with
			// the screen resolution. If the saved name matches no view, the first view is chosen.
			bool found = false;
			Trace.TraceInformation("Loading settings form, settings.cameraName: '" + settings.cameraName + "'");
			foreach (ViewItem view_item in this.cbCamera.Items)
			{
				if (view_item.ToString() == settings.cameraName)
				{
					cbCamera.SelectedItem = view_item;
					found = true;
					break;
				}
			}
			if (!found)
			{
				if (this.cbCamera.Items.Count > 0)
					cbCamera.SelectedItem = this.cbCamera.Items[0];
			}

			resolutionPrint.Checked = settings.usePrint;
			resolutionScreen.Checked = !settings.usePrint;

			// Setting the preset first runs its handler, which for presets 0 to 2 overwrites film,
			// white balance and the exposure numbers. The next lines then put the saved values
			// back.
			cbxExposurePreset.SelectedIndex = settings.exposurePreset;
			cbxFilm.SelectedItem = settings.film;
			numISO.Value = (decimal)settings.ISO;
			numEV.Value = (decimal)settings.EV;
			cbxWhiteBalance.SelectedItem = settings.whitePoint;
			numShutterSpeed.Value = (decimal)settings.shutterSpeed;
			numFnumber.Value = (decimal)settings.fNumber;

			cbxLighting.SelectedIndex = settings.lightingEnv;
			cbxOptimize.SelectedIndex = settings.optimizeForOption;
			cbxEnv.SelectedIndex = settings.envSetting;

			txtEnvPath.Text = settings.envmapPath;
			// NumericUpDown throws when the value lies outside Minimum..Maximum, for example a
			// temperature above 20000 or an azimuth beyond ±360. Each value then falls back to its
			// default.
			try
			{
				numEnvTemp.Value = (decimal)settings.envmapTemperature;
			}
			catch (Exception) // handle the case for older numbers saved
			{
				numEnvTemp.Value = 6500;
			}
			try
			{
				numEnvGain.Value = (decimal)settings.envmapLuminance;
			}
			catch (Exception) // handle the case for older numbers saved
			{
				numEnvGain.Value = 50;
			}
			try
			{
				numEnvAzimuth.Value = (decimal)settings.envmapAzimuth;
			}
			catch (Exception) // handle the case for older numbers saved
			{
				numEnvAzimuth.Value = 0;
			}
			try
			{
				numEnvElevation.Value = (decimal)settings.envmapElevation;
			}
			catch (Exception) // handle the case for older numbers saved
			{
				numEnvElevation.Value = 0;
			}

			vignetting.Checked = settings.vignetting;
			networkRendering.Checked = settings.useNetwork;

			checkGrassScatterViewCulling.Checked = settings.grassScatterCulling;
			numGrassDensity.Value = settings.grassScatterDensity;

			foreach (string itemName in settings.grassScatterMaterials)
			{
				this.grassScatterMaterialNames.Items.Add(itemName);
			}

			this.gpuAccelCheckBox.Checked = settings.gpuMode;

			// Coupling is turned back on only now, and one render-size pass is run using the
			// loaded values.
			this.initialising = false;
			CalculateRenderSize();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// On Escape the form closes with Cancel, then control falls through to the base handler at
		/// the end. Any other key goes straight to the base. An exception is reported through
		/// RevigoUtils.ErrorMessage.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			try
			{
				// Close the dialog on the Escape key
				if (msg.WParam.ToInt32() == (int)Keys.Escape)
				{
					this.DialogResult = DialogResult.Cancel;
					this.Close();
				}
				else
				{
					return base.ProcessCmdKey(ref msg, keyData);
				}

			}
			catch (Exception ex)
			{
				RevigoUtils.ErrorMessage("Key Overrided Events Error:" + ex.Message, "");
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Runs on every close, whether OK, Cancel or Escape, so settings is rebuilt from the
		/// controls each time. DialogResult is what tells the two apart. Disabled controls, such as
		/// the rendering mode while GPU is on, are still read.
		/// </summary>
		private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			settings = new RevigoRenderSettingsV2();
			settings.width = (int)numWidth.Value;
			settings.height = (int)numHeight.Value;
			settings.dpiIndex = cbxDPI.SelectedIndex;
			settings.sizeIndex = cbxSize.SelectedIndex;
			settings.orientationIndex = cbxOrientation.SelectedIndex;
			settings.usePrint = resolutionPrint.Checked;

			if (cbCamera.SelectedItem != null)
			{
				settings.cameraName = cbCamera.SelectedItem.ToString();
			}

			settings.exposurePreset = cbxExposurePreset.SelectedIndex;

			if (cbxFilm.SelectedItem != null)
			{
				settings.film = cbxFilm.SelectedItem.ToString();
			}

			settings.ISO = (float)numISO.Value;
			settings.EV = (float)numEV.Value;
			settings.whitePoint = cbxWhiteBalance.SelectedItem.ToString();
			settings.shutterSpeed = (float)numShutterSpeed.Value;
			settings.fNumber = (float)numFnumber.Value;

			settings.lightingEnv = cbxLighting.SelectedIndex;
			settings.optimizeForOption = cbxOptimize.SelectedIndex;
			settings.envSetting = cbxEnv.SelectedIndex;

			settings.envmapPath = txtEnvPath.Text;
			settings.envmapTemperature = (float)numEnvTemp.Value;
			settings.envmapLuminance = (float)numEnvGain.Value;
			settings.envmapElevation = (float)numEnvElevation.Value;
			settings.envmapAzimuth = (float)numEnvAzimuth.Value;

			settings.vignetting = vignetting.Checked;
			settings.useNetwork = networkRendering.Checked;

			settings.grassScatterDensity = (int)numGrassDensity.Value;
			settings.grassScatterCulling = checkGrassScatterViewCulling.Checked;

			// Copies the list box entries in their displayed order.
			foreach (string itemName in this.grassScatterMaterialNames.Items)
			{
				settings.grassScatterMaterials.Add(itemName);
			}

			settings.gpuMode = this.gpuAccelCheckBox.Checked;

			// Error checking
			if (cbxEnv.SelectedIndex == 1 && !File.Exists(txtEnvPath.Text))
			{
				// This is only a warning: the form still closes, and the envmap path is kept as
				// typed.
				System.Windows.Forms.MessageBox.Show("You have selected an invalid Environment map. Indigo will fall back to Sun/Sky.");
			}
		}

		/// <summary>
		/// Wraps each renderable 3D view with its name and aspect ratio. No item is selected here;
		/// SettingsForm_Load chooses one.
		/// </summary>
		private void AddCameraViews()
		{
			ViewSet allViews = RevigoUtils.GetAllRenderableViews(SettingsCommand.CommandData.Application.ActiveUIDocument.Document);

			foreach (Autodesk.Revit.DB.View3D view in allViews)
			{
				this.cbCamera.Items.Add(new ViewItem(view.Name, RevigoUtils.GetAspectRatioForView(view), view));
			}
		}

		/// <summary>
		/// Only acts in Printer mode. The paper is converted to pixels, then cropped to the view's
		/// aspect ratio. Example: A4 at 150 DPI in Landscape gives 1755 x 1245 (ratio about 1.41).
		/// A 16:9 view (1.78) is wider, so height becomes 1755 / 1.78 ≈ 987. With no view selected,
		/// the ratio defaults to 1.
		/// </summary>
		private void CalculateRenderSize()
		{
			if (initialising || !resolutionPrint.Checked)
				return;
			PrintSizeItem size = (PrintSizeItem)cbxSize.SelectedItem;
			DpiItem dpi = (DpiItem)cbxDPI.SelectedItem;

			ViewItem viewItem = (ViewItem)cbCamera.SelectedItem;
			double AR = 1.0;
			if (viewItem != null)
			{
				AR = viewItem.aspect_ratio;
			}

			
			double width, height;
			if (cbxOrientation.SelectedIndex == 0)
			{
				width  = dpi.dpi * size.sizeY;
				height = dpi.dpi * size.sizeX;
			}
			else
			{
				width  = dpi.dpi * size.sizeX;
				height = dpi.dpi * size.sizeY;
			}

			double printAR = width / height;

			// The dimension that would overflow the paper is shrunk, so the image fits inside the
			// sheet without exceeding it.
			if (AR > printAR)
			{
				height = width / AR;
			}
			else
			{
				width  = height * AR;
			}

			// Setting the flag keeps the width/height handlers from recoupling the two values.
			// Each result is clamped to 1..32768.
			initialising = true;
			numWidth.Value = (decimal)Math.Max(1, Math.Min(32768, width));
			numHeight.Value = (decimal)Math.Max(1, Math.Min(32768, height));
			initialising = false;
		}

		/// <summary>
		/// Estimates the image buffer as 12 bytes × pixels × 2 layers × light layers × 2.5, divided
		/// by 10^9. Example: 1920 x 1080 gives about 0.124, which is below 1. It is therefore
		/// multiplied by 1000 and shown as "~124.4 MB"; values of 1 or more are shown as GB.
		/// </summary>
		private void CalculateRamUsage()
		{

			double numLayers = 2; // Default to the main image and tonemapped image.

			double memMB = 12.0 * (double)numHeight.Value * (double)numWidth.Value * numLayers * GetUsedLightLayers() * 2.5 / 1000000000.0;
			if (memMB < 1.0)
			{
				this.lblApproxRAM.Text = "~" + (memMB*1000.0).ToString("0.0") + " MB";
				return;
			}
			this.lblApproxRAM.Text = "~" + memMB.ToString("0.0") + " GB";
		}

		/// <summary>
		/// A constant 1, so this factor leaves the RAM estimate unchanged.
		/// </summary>
		private int GetUsedLightLayers()
		{
			return 1; // assume env light.
		}

		/// <summary>
		/// Only reacts to becoming checked, because unchecking is covered by the other radio's
		/// handler. Width and height keep their current values and become editable.
		/// </summary>
		private void resolutionScreen_CheckedChanged(object sender, EventArgs e)
		{
			if (resolutionScreen.Checked)
			{
				this.cbxDPI.Enabled = false;
				this.cbxSize.Enabled = false;
				this.cbxOrientation.Enabled = false;
				this.numHeight.Enabled = true;
				this.numWidth.Enabled = true;
			}
		}

		private void resolutionPrint_CheckedChanged(object sender, EventArgs e)
		{
			if (resolutionPrint.Checked)
			{
				this.cbxDPI.Enabled = true;
				this.cbxSize.Enabled = true;
				this.cbxOrientation.Enabled = true;
				this.numHeight.Enabled = false;
				this.numWidth.Enabled = false;
			}
			// Runs even when the radio was just unchecked; CalculateRenderSize then returns early.
			CalculateRenderSize();
		}

		private void SettingsForm_Validating(object sender, CancelEventArgs e)
		{
			CalculateRenderSize();
		}

		private void cbxSize_SelectedIndexChanged(object sender, EventArgs e)
		{
			CalculateRenderSize();
		}

		private void cbxDPI_SelectedIndexChanged(object sender, EventArgs e)
		{
			CalculateRenderSize();
		}

		private void cbxOrientation_SelectedIndexChanged(object sender, EventArgs e)
		{
			CalculateRenderSize();
		}

		/// <summary>
		/// In Screen mode, width follows height × aspect ratio. Setting numWidth fires
		/// numWidth_ValueChanged, which derives height back from width. The RAM label is refreshed
		/// in every mode, even while initialising.
		/// </summary>
		private void numHeight_ValueChanged(object sender, EventArgs e)
		{
			if (!initialising && resolutionScreen.Checked)
			{
				ViewItem viewItem = (ViewItem)cbCamera.SelectedItem;

				double AR = 1.0;
				if (viewItem != null)
				{
					AR = viewItem.aspect_ratio;
				}
				numWidth.Value = (decimal)Math.Max(1, AR * (double)numHeight.Value);
			}
			CalculateRamUsage();
		}

		private void numWidth_ValueChanged(object sender, EventArgs e)
		{
			if (!initialising && resolutionScreen.Checked)
			{
				ViewItem viewItem = (ViewItem)cbCamera.SelectedItem;

				double AR = 1.0;
				if (viewItem != null)
				{
					AR = viewItem.aspect_ratio;
				}
				numHeight.Value = (decimal)Math.Max(1, (double)numWidth.Value / AR);
			}
			CalculateRamUsage();
		}

		/// <summary>
		/// Index 3 (Custom) enables the manual exposure fields and leaves their values as they are,
		/// so Custom starts from the last preset. Indices 0 to 2 disable the fields and write fixed
		/// values: ISO 800/100/300 with f/11, f/16 and f/8.
		/// </summary>
		private void cbxExposurePreset_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Set values for Custom Exposure Selection
			if (cbxExposurePreset.SelectedIndex == 3)
			{
				this.cbxFilm.Enabled = true;
				this.numISO.Enabled = true;
				this.numEV.Enabled = true;
				this.numShutterSpeed.Enabled = true;
				this.cbxWhiteBalance.Enabled = true;
				this.numFnumber.Enabled = true;

				lblFilm.Enabled = true;
				lblISO.Enabled = true;
				lblEV.Enabled = true;
				lblShutterSpeed.Enabled = true;
				lblWhiteBalance.Enabled = true;
				lblFnumber.Enabled = true;


			}
			else
			{
				this.cbxFilm.Enabled = false;
				this.numISO.Enabled = false;
				this.numEV.Enabled = false;
				this.numShutterSpeed.Enabled = false;
				this.cbxWhiteBalance.Enabled = false;
				this.numFnumber.Enabled = false;

				lblFilm.Enabled = false;
				lblISO.Enabled = false;
				lblEV.Enabled = false;
				lblShutterSpeed.Enabled = false;
				lblWhiteBalance.Enabled = false;
				lblFnumber.Enabled = false;
			}

			// Set values for Default Exposure Selection

			// Auto Exposure
			if (cbxExposurePreset.SelectedIndex == 0)
			{
				cbxFilm.SelectedItem = "dscs315.txt";
				cbxWhiteBalance.SelectedItem = "D65";
				numISO.Value = 800;
				numShutterSpeed.Value = 100;
				numEV.Value = 0;
				numFnumber.Value = 11;
			}
			// Exterior
			if (cbxExposurePreset.SelectedIndex == 1)
			{
				cbxFilm.SelectedItem = "dscs315.txt";
				cbxWhiteBalance.SelectedItem = "D65";
				numISO.Value = 100;
				numShutterSpeed.Value = 100;
				numEV.Value = 0;
				numFnumber.Value = 16;
			}
			// Interior
			if (cbxExposurePreset.SelectedIndex == 2)
			{
				cbxFilm.SelectedItem = "dscs315.txt";
				cbxWhiteBalance.SelectedItem = "D65";
				numISO.Value = 300;
				numShutterSpeed.Value = 100;
				numEV.Value = 0;
				numFnumber.Value = 8;
			}
		}

		private void btnEnvMap_Click(object sender, EventArgs e)
		{
			DialogResult result = openEnvMapDialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				txtEnvPath.Text = openEnvMapDialog.FileName;
			}
		}

		/// <summary>
		/// Index 0 (sun) hides the map path, luminance and rotation controls; any other index shows
		/// them.
		/// </summary>
		private void cbxEnv_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbxEnv.SelectedIndex == 0)
			{
				pnlEnvironmentMap.Hide();
			}
			else
			{
				pnlEnvironmentMap.Show();
			}
		}

		/// <summary>
		/// In Screen mode, picking a view loads that view's screen resolution. In Printer mode, the
		/// print size is refit to the new aspect ratio.
		/// </summary>
		private void cbCamera_SelectedIndexChanged(object sender, EventArgs e)
		{
			ViewItem viewItem = this.cbCamera.SelectedItem as ViewItem;

			if (viewItem != null)
			{
				if (resolutionScreen.Checked) // If we are using screen res, update res.
				{
					Autodesk.Revit.DB.UV screenRes = RevigoUtils.GetScreenResolutionForView(viewItem.view);
					numWidth.Value = (decimal)screenRes.U;
					numHeight.Value = (decimal)screenRes.V;
				}
				else // Otherwise update AR.
				{
					this.CalculateRenderSize();
				}
			}
			CalculateRamUsage();
		}
		
		/// <summary>
		/// The selection is copied first, because removing items while enumerating SelectedItems
		/// would change that collection mid-loop.
		/// </summary>
		private void removeScatterMaterialNameBtn_Click(object sender, EventArgs e)
		{
			if (this.grassScatterMaterialNames.SelectedIndices.Count > 0)
			{
				// Copy selected material names
				List<string> selectedMaterialNames = new List<string>();
				foreach (string selectedMaterialName in this.grassScatterMaterialNames.SelectedItems)
				{
					selectedMaterialNames.Add(selectedMaterialName);
				}

				foreach (object materialName in selectedMaterialNames)
				{
					this.grassScatterMaterialNames.Items.Remove(materialName);
				}
			}
		}

		private void addScatterMaterialNameBtn_Click(object sender, EventArgs e)
		{
			// With no material chosen, as after an add, the name is empty and nothing is added.
			string materialName = Convert.ToString(this.materialNamesComboBox.SelectedItem);

			if (materialName.Length > 0)
			{
				// A name already in the list is not added again, but the combo box selection is
				// still cleared.
				if (!this.grassScatterMaterialNames.Items.Contains(materialName))
				{
					this.grassScatterMaterialNames.Items.Add(materialName);
				}
				this.materialNamesComboBox.SelectedItem = null; // Reset selection.
			}
		}

		/// <summary>
		/// GPU mode disables the rendering mode choice; turning it off enables the choice again.
		/// </summary>
		private void gpuAccelCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (this.gpuAccelCheckBox.Checked)
			{
				this.cbxOptimize.Enabled = false;
			}
			else
			{
				this.cbxOptimize.Enabled = true;
			}
		}
	}
}
