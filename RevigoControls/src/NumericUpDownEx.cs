using System;
using System.Windows.Forms;

namespace RevigoControls
{
    /// <summary>
    /// A numeric up/down control that shows a unit, e.g. m.
    /// </summary>
    public class NumericUpDownEx : System.Windows.Forms.NumericUpDown
    {
        /// <summary>
        /// Gets or sets the unit string.
        /// </summary>
        /// <value>The unit string.</value>
        [System.ComponentModel.Category("Unit String")]
        [System.ComponentModel.Description("The unit displayed in the control.")]
        public string UnitString { get; set; }

        public NumericUpDownEx()
            : base()
        {
            // Do nothing
        }

        // Update the text shown in the control.
        protected override void UpdateEditText()
        {
            // Value, with DecimalPlaces decimals, and unit are joined by one space. For example, 5
            // with one decimal place and unit "m" shows "5.0 m", and a null unit leaves "5.0 ".
            this.Text = this.Value.ToString("F" + this.DecimalPlaces) + " " + this.UnitString;
        }
    }
}
