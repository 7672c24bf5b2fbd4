/*
 * Lets the user choose an image file, shows a 50 by 50 thumbnail of it, and exposes its
 * width-to-height ratio along with a sample width in millimetres. The path lives only in the text
 * box: setting TexturePath or typing raises TextChanged, which reloads the preview and recomputes
 * AspectRatio. The browse button changes the path only when the dialog returns OK. SampleWidth is
 * held in a numeric box and clamped to its range.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace RevigoControls
{
    /// <summary>
    /// A user control that allows a user to select an image.  For IBL environment maps.
    /// </summary>
    public class TextureControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox previewImage;
        private System.Windows.Forms.TextBox txtTexturePath;
        private System.Windows.Forms.Button btnSelectTexture;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numSampleWidth;
        private System.Windows.Forms.Label label2;

        public TextureControl()
        {
            InitializeComponent();

            this.Reset();
        }

        private void btnSelectTexture_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                this.TexturePath = openFileDialog1.FileName;
        }

        public void Reset()
        {
            // The path is cleared first because a path change can reload the preview and set
            // AspectRatio to 1 for the blank image; setting AspectRatio afterwards leaves it at 0.
            this.TexturePath = "";
            this.AspectRatio = 0.0f;
            this.SampleWidth = 1000.0f;
        }

        /// <summary>
        /// GetThumbnailImage needs an abort callback; returning false never asks it to stop.
        /// </summary>
        private bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// Loads the preview image.
        /// </summary>
        private void LoadPreviewImage()
        {
            // An existing file that is not a readable image makes the Bitmap constructor throw;
            // the exception is swallowed and the previous preview and AspectRatio stay.
            try
            {
                Image bmp = null;
                // A path naming no existing file, including an empty one, gives a 1 by 1 white
                // image, so AspectRatio becomes 1.
                if (File.Exists(this.TexturePath))
                {
                    bmp = new Bitmap(this.TexturePath);
                }
                else
                {
                    // default bitmap if file not set...
                    bmp = new Bitmap(1, 1);
                    ((Bitmap)bmp).SetPixel(0, 0, Color.White);
                }

                // AspectRatio is width over height, e.g. 2048 by 1024 gives 2.0.
                if (bmp != null)
                {
                    //aspect ratio
                    this.AspectRatio = (float)bmp.Size.Width / (float)bmp.Size.Height;
                    // Always 50 by 50, the preview box's size, whatever the image's ratio.
                    Image thumbNail = bmp.GetThumbnailImage(50, 50, new Image.GetThumbnailImageAbort(this.ThumbnailCallback), new IntPtr());
                    if (thumbNail != null)
                    {
                        // The preview it replaces is released, and so is the full image once the
                        // thumbnail is made.
                        if (previewImage.Image != null)
                            previewImage.Image.Dispose();
                        previewImage.Image = thumbNail;
                    }
                    bmp.Dispose();
                }
                // Invalidate then Update repaints the preview immediately rather than on a later
                // paint message.
                this.previewImage.Invalidate();
                this.previewImage.Update();
            }
            catch (ArgumentException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets or sets the aspect ratio.
        /// </summary>
        /// <value>The aspect ratio.</value>
        public float AspectRatio
        {
            // Tied to no control; within this class only Reset and the preview loader set it.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the width of the sample.  (The width of the texture when mapped in the virtual 3D scene.)
        /// </summary>
        /// <value>The width of the sample.</value>
        public float SampleWidth
        {
            get
            {
                return (float)this.numSampleWidth.Value;
            }
            set
            {
                // Clamped to the designer's range of 1 to 100000000; e.g. 0.5 becomes 1 and 1000
                // is kept.
                if (value < (float)this.numSampleWidth.Minimum)
                {
                    this.numSampleWidth.Value = this.numSampleWidth.Minimum;
                }
                else if (value > (float)this.numSampleWidth.Maximum)
                {
                    this.numSampleWidth.Value = this.numSampleWidth.Maximum;
                }
                else
                {
                    this.numSampleWidth.Value = (decimal)value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the texture path.
        /// </summary>
        /// <value>The texture path.</value>
        public string TexturePath
        {
            get
            {
                return txtTexturePath.Text;
            }
            set
            {
                txtTexturePath.Text = value;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the txtTexturePath control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtTexturePath_TextChanged(object sender, EventArgs e)
        {
            // Runs on every text change, so each keystroke triggers a file check and possibly an
            // image load.
            this.LoadPreviewImage();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.previewImage = new System.Windows.Forms.PictureBox();
			this.txtTexturePath = new System.Windows.Forms.TextBox();
			this.btnSelectTexture = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.label1 = new System.Windows.Forms.Label();
			this.numSampleWidth = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.previewImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSampleWidth)).BeginInit();
			this.SuspendLayout();
			// 
			// previewImage
			// 
			this.previewImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.previewImage.Location = new System.Drawing.Point(3, 3);
			this.previewImage.Name = "previewImage";
			this.previewImage.Size = new System.Drawing.Size(50, 50);
			this.previewImage.TabIndex = 0;
			this.previewImage.TabStop = false;
			// 
			// txtTexturePath
			// 
			this.txtTexturePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtTexturePath.Location = new System.Drawing.Point(59, 3);
			this.txtTexturePath.Name = "txtTexturePath";
			this.txtTexturePath.Size = new System.Drawing.Size(371, 20);
			this.txtTexturePath.TabIndex = 1;
			this.txtTexturePath.TextChanged += new System.EventHandler(this.txtTexturePath_TextChanged);
			// 
			// btnSelectTexture
			// 
			this.btnSelectTexture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectTexture.Location = new System.Drawing.Point(436, 1);
			this.btnSelectTexture.Name = "btnSelectTexture";
			this.btnSelectTexture.Size = new System.Drawing.Size(44, 23);
			this.btnSelectTexture.TabIndex = 2;
			this.btnSelectTexture.Text = "...";
			this.btnSelectTexture.Click += new System.EventHandler(this.btnSelectTexture_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.Filter = "All files|*.*|Jpeg|*.jpg|Png|*.png";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(76, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Sample Width:";
			// 
			// numSampleWidth
			// 
			this.numSampleWidth.DecimalPlaces = 3;
			this.numSampleWidth.Location = new System.Drawing.Point(82, 54);
			this.numSampleWidth.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
			this.numSampleWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numSampleWidth.Name = "numSampleWidth";
			this.numSampleWidth.Size = new System.Drawing.Size(85, 20);
			this.numSampleWidth.TabIndex = 4;
			this.numSampleWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(173, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(23, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "mm";
			// 
			// TextureControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numSampleWidth);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnSelectTexture);
			this.Controls.Add(this.txtTexturePath);
			this.Controls.Add(this.previewImage);
			this.MaximumSize = new System.Drawing.Size(2000, 77);
			this.MinimumSize = new System.Drawing.Size(0, 77);
			this.Name = "TextureControl";
			this.Size = new System.Drawing.Size(483, 77);
			((System.ComponentModel.ISupportInitialize)(this.previewImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSampleWidth)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
        #endregion
    }
}
