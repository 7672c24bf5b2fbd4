using System;
using System.Windows.Forms;

namespace RevigoControls
{
    /// <summary>
    /// A user control that serves as a slider.
    /// </summary>
    public class RevigoSlider : UserControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Track bar steps per unit of Value. The track bar holds Value * slidergain as an int, so
        /// a gain of 100 gives the slider a resolution of 0.01.
        /// </summary>
        private int slidergain = 1;
		private System.Windows.Forms.TrackBar sliderSlider;
		private System.Windows.Forms.Label lblLeft;
		private System.Windows.Forms.Label lblRight;
		private NumericUpDownEx sliderNum;

	    /// <summary>
	    /// Initializes a new instance of the <see cref="RevigoSlider"/> class.
	    /// </summary>
	    public RevigoSlider()
	    {
		    InitializeComponent();
	    }

	    /// <summary>
	    /// Initializes the specified input min.
	    /// </summary>
	    /// <param name="inputMin">The input min.</param>
	    /// <param name="inputMax">The input max.</param>
	    /// <param name="numDecimalPlaces">The num decimal places.</param>
	    /// <param name="left">The left.</param>
	    /// <param name="right">The right.</param>
	    /// <param name="unit">The unit.</param>
	    /// <param name="slidergain_">The slidergain.</param>
	    public void Initialize( int inputMin, int inputMax, int numDecimalPlaces, string left, string right, string unit, int slidergain_ )
	    {
		    // The gain must be stored before MinNum and MaxNum are set, because both scale the
		    // track bar range by it.
		    slidergain = slidergain_;

		    sliderNum.DecimalPlaces = numDecimalPlaces;
		    sliderNum.UnitString = unit;

		    this.MinNum = inputMin;
		    this.MaxNum = inputMax;

		    // changed so that the slider has 10 values
		    sliderSlider.TickFrequency = ( sliderSlider.Maximum - sliderSlider.Minimum ) / 10;

		    lblLeft.Text = left;
		    lblRight.Text = right;

	    }

	    /// <summary>
	    /// Gets or sets the value.
	    /// </summary>
	    /// <value>The value.</value>
	    public decimal Value
	    {
		    get
		    {
			    return sliderNum.Value;
		    }
		    set
		    {
			    // Clamped to the numeric box's range first. For example, with MaxNum 10 and gain
			    // 100, 12.5 stores 10 and moves the track bar to 1000. Moving the track bar raises
			    // its ValueChanged, which writes back the int divided by gain. With gain 1, a
			    // value of 2.5 can therefore end up as 2.
			    if ( value > this.MaxNum )
				    value = this.MaxNum;

			    if ( value < this.MinNum )
				    value = this.MinNum;

			    sliderNum.Value = value;
			    sliderSlider.Value = ( int )( value * slidergain );
		    }
	    }


        // Keep the numeric up/down in sync with the slider.
	    private void trbSlider_ValueChanged(object sender, System.EventArgs e)
	    {
		    sliderNum.Value = ( decimal )sliderSlider.Value / slidergain;
	    }

	    /// <summary>
	    /// Gets or sets the min num.
	    /// </summary>
	    /// <value>The min num.</value>
	    public int MinNum
	    {
		    get
		    {
			    // The int cast drops any fraction of the numeric box's bound.
			    return ( int )sliderNum.Minimum;
		    }
		    set
		    {
			    // The track bar range is the numeric range times the gain. For example, 0 to 10
			    // with gain 100 gives 0 to 1000.
			    sliderNum.Minimum = value;
			    sliderSlider.Minimum = value * slidergain;
		    }
	    }

	    /// <summary>
	    /// Gets or sets the max num.
	    /// </summary>
	    /// <value>The max num.</value>
	    public int MaxNum
	    {
		    get
		    {
			    return ( int )sliderNum.Maximum;
		    }
		    set
		    {
			    sliderNum.Maximum = value;
			    sliderSlider.Maximum = value * slidergain;
		    }
	    }

	    /// <summary>
	    /// Releases unmanaged and - optionally - managed resources
	    /// </summary>
	    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
	    protected override void Dispose( bool disposing )
	    {
		    if ( disposing && components != null )
		    {
			    components.Dispose();
		    }
		    base.Dispose( disposing );
	    }

	    private void InitializeComponent()
	    {
			this.sliderSlider = new System.Windows.Forms.TrackBar();
			this.lblLeft = new System.Windows.Forms.Label();
			this.lblRight = new System.Windows.Forms.Label();
			this.sliderNum = new RevigoControls.NumericUpDownEx();
			((System.ComponentModel.ISupportInitialize)(this.sliderSlider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sliderNum)).BeginInit();
			this.SuspendLayout();
			// 
			// sliderSlider
			// 
			this.sliderSlider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.sliderSlider.Location = new System.Drawing.Point(74, 20);
			this.sliderSlider.Maximum = 1000000;
			this.sliderSlider.Name = "sliderSlider";
			this.sliderSlider.Size = new System.Drawing.Size(440, 45);
			this.sliderSlider.TabIndex = 0;
			this.sliderSlider.TickFrequency = 100000;
			this.sliderSlider.ValueChanged += new System.EventHandler(this.trbSlider_ValueChanged);
			// 
			// lblLeft
			// 
			this.lblLeft.AutoSize = true;
			this.lblLeft.Location = new System.Drawing.Point(71, 4);
			this.lblLeft.MinimumSize = new System.Drawing.Size(100, 0);
			this.lblLeft.Name = "lblLeft";
			this.lblLeft.Size = new System.Drawing.Size(100, 13);
			this.lblLeft.TabIndex = 1;
			this.lblLeft.Text = "Minimum";
			// 
			// lblRight
			// 
			this.lblRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblRight.AutoSize = true;
			this.lblRight.Location = new System.Drawing.Point(414, 4);
			this.lblRight.MinimumSize = new System.Drawing.Size(100, 0);
			this.lblRight.Name = "lblRight";
			this.lblRight.Size = new System.Drawing.Size(100, 13);
			this.lblRight.TabIndex = 2;
			this.lblRight.Text = "Maximum";
			this.lblRight.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// sliderNum
			// 
			this.sliderNum.Location = new System.Drawing.Point(3, 20);
			this.sliderNum.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.sliderNum.Name = "sliderNum";
			this.sliderNum.Size = new System.Drawing.Size(65, 20);
			this.sliderNum.TabIndex = 3;
			this.sliderNum.UnitString = "";
			this.sliderNum.ValueChanged += new System.EventHandler(this.sliderNum_ValueChanged);
			// 
			// RevigoSlider
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.sliderNum);
			this.Controls.Add(this.lblRight);
			this.Controls.Add(this.lblLeft);
			this.Controls.Add(this.sliderSlider);
			this.MaximumSize = new System.Drawing.Size(2000, 50);
			this.MinimumSize = new System.Drawing.Size(0, 50);
			this.Name = "RevigoSlider";
			this.Size = new System.Drawing.Size(528, 50);
			((System.ComponentModel.ISupportInitialize)(this.sliderSlider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sliderNum)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

	    }

        /// <summary>
        /// Handles the ValueChanged event of the sliderNum control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void sliderNum_ValueChanged(object sender, System.EventArgs e)
        {
            sliderSlider.Value = ( int )( sliderNum.Value * slidergain );
        }
    }
}
