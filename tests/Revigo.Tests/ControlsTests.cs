using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RevigoControls;
using Xunit;

namespace Revigo.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void SliderAndNumberBoxKeepInStepWithinTheRange()
        {
            var slider = new RevigoSlider();
            slider.Initialize(0, 10, 2, "Dark", "Bright", "EV", 100);
            var number = TestEnv.Find<NumericUpDownEx>(slider, "sliderNum");
            var track = TestEnv.Find<TrackBar>(slider, "sliderSlider");

            number.Value = 2.5m;
            Assert.Equal(250, track.Value);
            track.Value = 500;
            Assert.Equal(5m, slider.Value);
            slider.Value = 12.5m;
            Assert.Equal(1000, track.Value);
            slider.Value = -1;
            Assert.Equal(0, track.Value);
            Assert.Equal(0m, number.Value);
        }

        [Fact]
        public void TextureControlMeasuresTheImageAndClampsTheSampleWidth()
        {
            string image = Path.Combine(Path.GetTempPath(), "revigo-wide.png");
            using (var bitmap = new Bitmap(200, 100))
                bitmap.Save(image);
            var texture = new TextureControl();

            texture.TexturePath = image;
            Assert.Equal(2.0f, texture.AspectRatio);
            texture.SampleWidth = 0;
            Assert.Equal(1f, texture.SampleWidth);
            texture.SampleWidth = 1e9f;
            Assert.Equal(100000000f, texture.SampleWidth);
            texture.Reset();
            Assert.Equal("0 1000", texture.AspectRatio + " " + texture.SampleWidth);
        }

        [Fact]
        public void NumberBoxShowsItsUnit()
        {
            var number = new NumericUpDownEx { UnitString = "m", DecimalPlaces = 1 };
            number.Value = 5;
            Assert.Equal("5.0 m", number.Text);
        }

        [Fact]
        public void MaterialEditorLooksForItsPluginsBesideTheLibrary()
        {
            Assert.NotNull(IndigoSDKExtras.Instance);
            Assert.Equal(Path.GetDirectoryName(typeof(IndigoSDKExtras).Assembly.Location), System.Environment.GetEnvironmentVariable("QT_PLUGIN_PATH"));
        }
    }
}
