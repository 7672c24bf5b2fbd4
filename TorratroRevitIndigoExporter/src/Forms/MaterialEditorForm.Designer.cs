namespace Torratro.Revit.IndigoExporter.Forms
{
	partial class MaterialEditorForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lstMaterials = new System.Windows.Forms.ListBox();
			this.sdkMaterialEditor = new RevigoControls.SdkMaterialEditor();
			this.lblCustomMaterial = new System.Windows.Forms.Label();
			this.btnLoad = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.openMaterialDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// lstMaterials
			// 
			this.lstMaterials.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)));
			this.lstMaterials.Location = new System.Drawing.Point(12, 12);
			this.lstMaterials.Name = "lstMaterials";
			this.lstMaterials.Size = new System.Drawing.Size(200, 355);
			this.lstMaterials.TabIndex = 0;
			this.lstMaterials.SelectedIndexChanged += new System.EventHandler(this.lstMaterials_SelectedIndexChanged);
			// 
			// sdkMaterialEditor
			// 
			this.sdkMaterialEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.sdkMaterialEditor.Location = new System.Drawing.Point(218, 12);
			this.sdkMaterialEditor.Name = "sdkMaterialEditor";
			this.sdkMaterialEditor.Size = new System.Drawing.Size(354, 300);
			this.sdkMaterialEditor.TabIndex = 1;
			// 
			// lblCustomMaterial
			// 
			this.lblCustomMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblCustomMaterial.Location = new System.Drawing.Point(218, 318);
			this.lblCustomMaterial.Name = "lblCustomMaterial";
			this.lblCustomMaterial.Size = new System.Drawing.Size(354, 20);
			this.lblCustomMaterial.TabIndex = 2;
			this.lblCustomMaterial.Text = "No custom Indigo material";
			// 
			// btnLoad
			// 
			this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnLoad.Location = new System.Drawing.Point(218, 344);
			this.btnLoad.Name = "btnLoad";
			this.btnLoad.Size = new System.Drawing.Size(150, 23);
			this.btnLoad.TabIndex = 3;
			this.btnLoad.Text = "Load Indigo Material...";
			this.btnLoad.UseVisualStyleBackColor = true;
			this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnRemove.Location = new System.Drawing.Point(374, 344);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(150, 23);
			this.btnRemove.TabIndex = 4;
			this.btnRemove.Text = "Remove Indigo Material";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(416, 377);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(497, 377);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// openMaterialDialog
			// 
			this.openMaterialDialog.Filter = "Indigo materials|*.igm;*.pigm";
			// 
			// MaterialEditorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 412);
			this.Controls.Add(this.lstMaterials);
			this.Controls.Add(this.sdkMaterialEditor);
			this.Controls.Add(this.lblCustomMaterial);
			this.Controls.Add(this.btnLoad);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MinimumSize = new System.Drawing.Size(600, 450);
			this.Name = "MaterialEditorForm";
			this.Text = "Indigo Materials";
			this.Shown += new System.EventHandler(this.MaterialEditorForm_Shown);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListBox lstMaterials;
		private RevigoControls.SdkMaterialEditor sdkMaterialEditor;
		private System.Windows.Forms.Label lblCustomMaterial;
		private System.Windows.Forms.Button btnLoad;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.OpenFileDialog openMaterialDialog;
	}
}
