/*
 * Hosts a native material editor inside this control through the shared SDK wrapper. The editor is
 * created on Load with this control's window handle and size, and its handle is kept in ed_handle.
 * initialise, getMaterialXml and the resize handler forward to it only when that handle is nonzero
 * and the control is not in design mode, so calls made before Load do nothing. Dispose deletes the
 * editor.
 */
using System;
using System.Windows.Forms;

namespace RevigoControls
{
    /// <summary>
    /// Embeds the Indigo SDK's Composite Material Editor into a user gui.
    /// </summary>
    public class SdkMaterialEditor : UserControl
    {
        /// <summary>
        /// Zero until the native create call writes a handle during Load.
        /// </summary>
        private IntPtr ed_handle;
        private System.ComponentModel.IContainer components;

        public SdkMaterialEditor()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
        	if (disposing && (components != null))
	        {
		        components.Dispose();
	        }
	        if (!this.DesignMode && ed_handle != IntPtr.Zero)
            {
                IndigoSDKExtras.Instance.MaterialEditorDelete(ed_handle);
            }
	        base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the material editor gui.
        /// </summary>
        /// <param name="mat_xml">The Indigo Material Xml string.</param>
        public void initialise(string mat_xml)
        {
            if (!this.DesignMode && ed_handle != IntPtr.Zero)
            {
                IndigoSDKExtras.Instance.MaterialEditorInitialise(ed_handle, mat_xml);
            }
        }

        /// <summary>
        /// Returns the current Indigo Material Xml including the current gui parameters.
        /// </summary>
        public string getMaterialXml()
        {
            // Stays empty when there is no editor; after the native call it may be null if the
            // editor returned no string.
            string mat_xml = "";
            if (!this.DesignMode && ed_handle != IntPtr.Zero)
            {
                IndigoSDKExtras.Instance.MaterialEditorResult(ed_handle, ref mat_xml);
            }
            return mat_xml;
        }

        private void SdkMaterialEditor_Resize(object sender, EventArgs e)
        {
            if (!this.DesignMode && ed_handle != IntPtr.Zero)
            {
                IndigoSDKExtras.Instance.MaterialEditorResize(ed_handle, this.Size.Width, this.Size.Height);
            }
        }

        private void SdkMaterialEditor_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                IndigoSDKExtras.Instance.MaterialEditorCreate(ref ed_handle, this.Handle, this.Size.Width, this.Size.Height);
            }
        }

		private void InitializeComponent()
        {
        	this.SuspendLayout();
	        //
	        // SdkMaterialEditor
	        //
	        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	        this.Name = "SdkMaterialEditor";
	        this.Size = new System.Drawing.Size(272, 245);
	        Load += new EventHandler(SdkMaterialEditor_Load);
	        Resize += new EventHandler(SdkMaterialEditor_Resize);
			this.ResumeLayout(false);
        }
    }
}
