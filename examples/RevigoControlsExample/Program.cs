// Example of the RevigoControls library: a Seperator, a RevigoSlider and a TextureControl on a
// form; their values are printed when the form closes.
using System;
using System.Drawing;
using System.Windows.Forms;
using RevigoControls;

namespace RevigoControlsExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var form = new Form { Text = "RevigoControls example", ClientSize = new Size(540, 160) };
            var seperator = new Seperator { LabelText = "Exposure", Location = new Point(3, 3), Width = 530 };
            var slider = new RevigoSlider { Location = new Point(3, 25), Width = 530 };
            slider.Initialize(0, 10, 2, "Dark", "Bright", "EV", 100);
            var texture = new TextureControl { Location = new Point(3, 80), Width = 530 };
            form.Controls.AddRange(new Control[] { seperator, slider, texture });
            form.FormClosed += (s, e) => Console.WriteLine("Slider: {0}, texture: '{1}', aspect ratio {2}, sample width {3} mm",
                slider.Value, texture.TexturePath, texture.AspectRatio, texture.SampleWidth);
            Application.Run(form);
        }
    }
}
