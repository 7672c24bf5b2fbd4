/*
 * Draws a horizontal divider with a bold caption at its left, held at a fixed 19-pixel height by
 * its minimum and maximum sizes. The caption is a label read and written through LabelText, and
 * the lines are drawn by a paint handler attached after the designer setup.
 */
using System.Windows.Forms;
using System.Drawing;

namespace RevigoControls
{
    public class Seperator : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblText;

        public Seperator()
        {
            InitializeComponent();

            this.Paint += new PaintEventHandler(this.LineSeparator_Paint);
        }

        private void LineSeparator_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Two one-pixel lines, dark gray at y 9 and white at y 10, run from x 3 to Width - 6;
            // at the default width of 434 that is x 3 to 428.
            int topOfWorkspaceControl = 9;
            g.DrawLine(Pens.DarkGray, new Point(3, topOfWorkspaceControl), new Point(this.Width - 6, topOfWorkspaceControl));
            g.DrawLine(Pens.White, new Point(3, topOfWorkspaceControl + 1), new Point(this.Width - 6, topOfWorkspaceControl + 1));
        }

        [System.ComponentModel.Category("Label Text")]
        [System.ComponentModel.Description("The text displayed as a lable.")]
        public string LabelText
        {
            get
            {
                return this.lblText.Text;
            }
            set
            {
                this.lblText.Text = value;
            }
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
			this.lblText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblText
			// 
			this.lblText.AutoSize = true;
			this.lblText.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblText.Location = new System.Drawing.Point(12, 3);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(37, 14);
			this.lblText.TabIndex = 0;
			this.lblText.Text = "Label";
			// 
			// Seperator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblText);
			this.MaximumSize = new System.Drawing.Size(4000, 19);
			this.MinimumSize = new System.Drawing.Size(0, 19);
			this.Name = "Seperator";
			this.Size = new System.Drawing.Size(434, 19);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
    }
}
