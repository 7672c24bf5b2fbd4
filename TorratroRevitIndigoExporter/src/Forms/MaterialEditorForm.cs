using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Torratro.Revit.IndigoExporter.Databases;
using Torratro.Revit.IndigoExporter.MaterialClasses;

namespace Torratro.Revit.IndigoExporter.Forms
{
	/// <summary>
	/// Lists the document's materials and lets the user give each one a custom Indigo material,
	/// loaded from an .igm or .pigm file and edited in the SDK material editor.
	/// </summary>
	public partial class MaterialEditorForm : Form
	{
		/// <summary>
		/// One item per material of the document, holding its custom material or null.
		/// </summary>
		public List<RevigoSDKExtrasMaterialItem> allRevitMaterials = new List<RevigoSDKExtrasMaterialItem>();

		private RevigoSDKExtrasMaterialItem editedItem;

		public MaterialEditorForm(MaterialDatabase database, ExternalCommandData commandData)
		{
			InitializeComponent();

			FilteredElementCollector collector = new FilteredElementCollector(commandData.Application.ActiveUIDocument.Document);
			FilteredElementIterator iterator = collector.OfCategory(BuiltInCategory.OST_Materials).GetElementIterator();
			while (iterator.MoveNext())
			{
				Material material = iterator.Current as Material;
				if (material == null)
					continue;
				RevigoSDKExtrasMaterial custom;
				database.Database.TryGetValue(material.Name, out custom);
				allRevitMaterials.Add(new RevigoSDKExtrasMaterialItem(material, custom));
			}

			foreach (RevigoSDKExtrasMaterialItem item in allRevitMaterials)
				lstMaterials.Items.Add(item);
		}

		/// <summary>
		/// Hands the editor's XML back to the material it shows, then shows the selected one.
		/// </summary>
		private void lstMaterials_SelectedIndexChanged(object sender, EventArgs e)
		{
			StoreEditedXml();
			editedItem = lstMaterials.SelectedItem as RevigoSDKExtrasMaterialItem;
			ShowEditedItem();
		}

		private void StoreEditedXml()
		{
			string xml = sdkMaterialEditor.getMaterialXml();
			if (editedItem != null && editedItem.revigoMat != null && !string.IsNullOrEmpty(xml))
				editedItem.revigoMat.MaterialXml = xml;
		}

		private void ShowEditedItem()
		{
			bool hasCustom = editedItem != null && editedItem.revigoMat != null;
			sdkMaterialEditor.initialise(hasCustom ? editedItem.revigoMat.MaterialXml : "");
			lblCustomMaterial.Text = hasCustom ? "Custom Indigo material assigned" : "No custom Indigo material";
			btnRemove.Enabled = hasCustom;
			btnLoad.Enabled = editedItem != null;
		}

		private void btnLoad_Click(object sender, EventArgs e)
		{
			if (openMaterialDialog.ShowDialog(this) == DialogResult.OK)
				AssignMaterialFile(openMaterialDialog.FileName);
		}

		/// <summary>
		/// Gives the selected material the material of an .igm or .pigm file. Relative texture
		/// paths are made absolute, since the scene is written to another folder.
		/// </summary>
		private void AssignMaterialFile(string materialPath)
		{
			try
			{
				string igmPath = IndigoMaterialUnpacker.getUnpackedIGMPathForMatFile(materialPath);
				XmlDocument igm = new XmlDocument();
				igm.Load(igmPath);
				string igmDir = Path.GetDirectoryName(Path.GetFullPath(igmPath));
				foreach (XmlNode path in igm.GetElementsByTagName("path"))
				{
					string relative = path.InnerText.Trim();
					if (!Path.IsPathRooted(relative) && File.Exists(Path.Combine(igmDir, relative)))
						path.InnerText = Path.Combine(igmDir, relative);
				}

				RevigoSDKExtrasMaterial custom = new RevigoSDKExtrasMaterial();
				custom.Name = editedItem.revitMat.Name;
				custom.MaterialXml = igm.DocumentElement.Name == "scenedata" ? igm.DocumentElement.InnerXml : igm.DocumentElement.OuterXml;
				editedItem.revigoMat = custom;
				ShowEditedItem();
				lblCustomMaterial.Text = "Custom Indigo material: " + IndigoMaterialUnpacker.findRootMaterial(igmPath);
			}
			catch (Exception ex)
			{
				RevigoUtils.ErrorMessage(ex.Message, "");
			}
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			if (editedItem != null)
				editedItem.revigoMat = null;
			ShowEditedItem();
		}

		private void MaterialEditorForm_Shown(object sender, EventArgs e)
		{
			if (lstMaterials.Items.Count > 0)
				lstMaterials.SelectedIndex = 0;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			StoreEditedXml();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
