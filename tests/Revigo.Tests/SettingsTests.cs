using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Torratro.Revit.IndigoExporter;
using Torratro.Revit.IndigoExporter.Commands;
using Torratro.Revit.IndigoExporter.Databases;
using Torratro.Revit.IndigoExporter.Forms;
using Xunit;

namespace Revigo.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the environment is reset every time.
        /// </summary>
        public SettingsTests() { TestEnv.Init(); }

        private static T C<T>(Form f, string name) where T : Control { return TestEnv.Find<T>(f, name); }

        [Fact]
        public void SettingsDialogStoresWhatTheUserChose()
        {
            ExternalCommandData data = TestEnv.Open();
            string[] films = null;
            // The handler is registered before the command runs and is invoked when the dialog
            // opens.
            TestEnv.OnDialog<SettingsForm>(f =>
            {
                // Film names are captured inside the handler and checked after the run. They are
                // sorted first because their order is not asserted.
                films = C<ComboBox>(f, "cbxFilm").Items.Cast<string>().ToArray();
                Assert.Equal(new[] { "Persp", "Ortho" }, C<ComboBox>(f, "cbCamera").Items.Cast<object>().Select(i => i.ToString()));
                Assert.Equal(new[] { "Glass", "Paint" }, C<ComboBox>(f, "materialNamesComboBox").Items.Cast<string>());
                C<ComboBox>(f, "cbCamera").SelectedIndex = 1;
                C<RadioButton>(f, "resolutionScreen").Checked = true;
                C<NumericUpDown>(f, "numWidth").Value = 640;
                C<ComboBox>(f, "cbxExposurePreset").SelectedIndex = 1;
                C<ComboBox>(f, "cbxLighting").SelectedIndex = 1;
                C<TabControl>(f, "tabControl1").SelectedIndex = 3;
                C<ComboBox>(f, "materialNamesComboBox").SelectedItem = "Paint";
                C<Button>(f, "addScatterMaterialNameBtn").PerformClick();
                // Clicking with no material selected must add nothing, so the stored list below
                // holds "Paint" once.
                C<Button>(f, "addScatterMaterialNameBtn").PerformClick(); // with no material chosen now
                C<Button>(f, "btnOK").PerformClick();
            });

            Assert.Equal(Result.Succeeded, TestEnv.Run(new SettingsCommand(), data));

            Assert.Equal(new[] { "agfapan_apx_25.txt", "dscs315.txt", "kodak_portra_160.txt" }, films.OrderBy(s => s));
            RevigoRenderSettingsV2 stored = SettingsDatabase.DeserializeSettingsDatabase(data);
            // Height 320 is 640 halved for the 2:1 orthographic view. print is False because the
            // screen resolution option was checked.
            Assert.Equal("Ortho 640x320 print:False preset:1 lighting:1 Paint", stored.cameraName + " " + stored.width + "x" + stored.height
                + " print:" + stored.usePrint + " preset:" + stored.exposurePreset + " lighting:" + stored.lightingEnv + " " + string.Join(",", stored.grassScatterMaterials));
            string message = "";
            // Storing settings also records version "2".
            Assert.Equal("2", RevigoUtils.getPerDocParameter(new Guid(RevigoConstants.ParamSettingsVersionGuid), data, ref message));

            // Opened again, the dialog shows what was stored.
            TestEnv.OnDialog<SettingsForm>(f =>
            {
                Assert.Equal("Ortho", C<ComboBox>(f, "cbCamera").SelectedItem.ToString());
                Assert.Equal(640, C<NumericUpDown>(f, "numWidth").Value);
                Assert.Equal(new[] { "Paint" }, C<ListBox>(f, "grassScatterMaterialNames").Items.Cast<string>());
                C<Button>(f, "btnCancel").PerformClick();
            });
            // Cancel makes the command report Failed.
            Assert.Equal(Result.Failed, TestEnv.Run(new SettingsCommand(), data));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CancelledSettingsAreNotStored(bool escape)
        {
            ExternalCommandData data = TestEnv.Open();
            TestEnv.OnDialog<SettingsForm>(f =>
            {
                if (escape)
                    TestEnv.Call(f, "ProcessCmdKey", Message.Create(f.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero), Keys.Escape);
                else
                    C<Button>(f, "btnCancel").PerformClick();
            });

            Assert.Equal(Result.Failed, TestEnv.Run(new SettingsCommand(), data));

            string message = "";
            // A cancelled dialog must leave the settings parameter empty.
            Assert.Equal("", RevigoUtils.getPerDocParameter(new Guid(RevigoConstants.ParamSettingsGuid), data, ref message));
        }

        [Fact]
        public void SettingsNeedARendererInstallation()
        {
            // Removing the renderer's registry key makes the installation look absent. The finally
            // block registers it again so later tests still find it, even when the assertion
            // fails.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(TestEnv.IndigoKey, false);
            string message = "";
            try
            {
                Assert.Equal(Result.Cancelled, new SettingsCommand().Execute(TestEnv.Open(), ref message, new ElementSet()));
            }
            finally { TestEnv.Register("4.4.15"); }
            Assert.Equal("The Indigo installation directory was not found.", message);
        }

        [Fact]
        public void StoredSettingsDriveTheRender()
        {
            ExternalCommandData data = TestEnv.Open();
            var settings = new RevigoRenderSettingsV2 { cameraName = "Ortho", width = 640, height = 320, exposurePreset = 2, lightingEnv = 2 };
            settings.grassScatterMaterials.Add("Paint");
            TestEnv.Store(data, () => SettingsDatabase.SerializeSettingsDatabase(settings, data));

            Assert.Equal(Result.Succeeded, TestEnv.Run(new RenderCommand(), data));

            XElement scene = XDocument.Load(Path.Combine(TestEnv.ExportDir, "scene.igs")).Root;
            Assert.Equal("orthographic", (string)scene.Element("camera").Element("camera_type"));
            Assert.Equal("640", (string)scene.Element("renderer_settings").Element("width"));
            // No film was set in the stored settings, so the default dscs315.txt is used.
            Assert.Equal("data/camera_response_functions/dscs315.txt", (string)scene.Descendants("response_function_path").Single());
            Assert.Empty(scene.Elements("background_settings"));
            string scatter = (string)scene.Elements("scatter").Single().Element("uid");
            // The scatter's uid must match the last uid inside the Paint material.
            Assert.Equal(scatter, (string)scene.Elements("material").Single(m => (string)m.Element("name") == "Paint").Descendants("uid").Last());
            XElement lamp = scene.Elements("model2").Single(m => m.Element("ies_profile") != null);
            Assert.Equal("luminous_flux", (string)lamp.Element("emission_scale").Element("measure"));
            // The IES profile path is relative to the export directory, and the file must be
            // copied there.
            Assert.True(File.Exists(Path.Combine(TestEnv.ExportDir, (string)lamp.Element("ies_profile").Element("path"))));
        }

        [Fact]
        public void Version1SettingsAreReadIntoVersion2()
        {
            ExternalCommandData data = TestEnv.Open();
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new RevigoRenderSettings { cameraName = "Ortho", width = 999, envmapLuminance = 70 });
            string message = "";
            TestEnv.Store(data, () => RevigoUtils.setPerDocParameter(RevigoConstants.ParamSettingsName, new Guid(RevigoConstants.ParamSettingsGuid),
                Convert.ToBase64String(stream.ToArray()), data, ref message));

            RevigoRenderSettingsV2 settings = SettingsDatabase.DeserializeSettingsDatabase(data);

            // vignetting True and grassScatterDensity 500 are absent from version 1 data, so they
            // come from the version 2 defaults.
            Assert.Equal("Ortho 999 70 True 500", settings.cameraName + " " + settings.width + " " + settings.envmapLuminance + " " + settings.vignetting + " " + settings.grassScatterDensity);
        }

        /// <summary>Stored data that names the settings type but holds a value of another library's type.</summary>
        [Serializable]
        private class OtherTypeSettings : ISerializable
        {
            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                // The stream claims the settings type but carries a foreign Version value. Reading
                // it must give null rather than an object.
                info.SetType(typeof(RevigoRenderSettingsV2));
                info.AddValue("width", 5);
                info.AddValue("other", new Version(1, 2));
            }
        }

        [Fact]
        public void StoredSettingsHoldingOtherTypesAreRefused()
        {
            ExternalCommandData data = TestEnv.Open();
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new OtherTypeSettings());
            string message = "";
            TestEnv.Store(data, () =>
            {
                RevigoUtils.setPerDocParameter(RevigoConstants.ParamSettingsName, new Guid(RevigoConstants.ParamSettingsGuid), Convert.ToBase64String(stream.ToArray()), data, ref message);
                // Version "2" makes the reader take the version 2 path for this stream.
                RevigoUtils.setPerDocParameter(RevigoConstants.ParamSettingsVersionName, new Guid(RevigoConstants.ParamSettingsVersionGuid), "2", data, ref message);
            });

            Assert.Null(SettingsDatabase.DeserializeSettingsDatabase(data));
        }

        [Fact]
        public void MissingFieldsFallBackToDefaults()
        {
            var info = new SerializationInfo(typeof(RevigoRenderSettingsV2), new FormatterConverter());
            info.AddValue("width", 1234);

            var settings = (RevigoRenderSettingsV2)typeof(RevigoRenderSettingsV2).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(SerializationInfo), typeof(StreamingContext) }, null).Invoke(new object[] { info, new StreamingContext() });

            // Only width was supplied. Height 600, the dscs315.txt film, 6500 and an empty
            // material list are the defaults for missing fields.
            Assert.Equal("1234 600 dscs315.txt 6500 0", settings.width + " " + settings.height + " " + settings.film + " " + settings.envmapTemperature + " " + settings.grassScatterMaterials.Count);
        }

        [Fact]
        public void PrintSizeFitsTheViewOnThePaper()
        {
            var sizes = new System.Collections.Generic.List<decimal>();
            TestEnv.OnDialog<SettingsForm>(f =>
            {
                Action read = () => { sizes.Add(Math.Round(C<NumericUpDown>(f, "numWidth").Value)); sizes.Add(Math.Round(C<NumericUpDown>(f, "numHeight").Value)); };
                C<ComboBox>(f, "cbxSize").SelectedIndex = 4;  // A4
                C<ComboBox>(f, "cbxDPI").SelectedIndex = 3;   // 300 DPI
                read();                                        // landscape, view 1.5:1
                C<ComboBox>(f, "cbxOrientation").SelectedIndex = 1;
                read();                                        // portrait
                C<ComboBox>(f, "cbCamera").SelectedIndex = 1;
                read();                                        // view 2:1
                C<RadioButton>(f, "resolutionScreen").Checked = true;
                C<NumericUpDown>(f, "numHeight").Value = 100;
                read();                                        // screen size keeps the view's ratio
                C<Button>(f, "btnCancel").PerformClick();
            });

            TestEnv.Run(new SettingsCommand(), TestEnv.Open());

            // Each pair is width then height. 3510x2340 is 1.5:1 in landscape. Portrait gives
            // 2490x1660, still 1.5:1. The 2:1 view gives 2490x1245. On screen size, a height of
            // 100 yields a width of 200.
            Assert.Equal(new decimal[] { 3510, 2340, 2490, 1660, 2490, 1245, 200, 100 }, sizes);
        }

        [Fact]
        public void SharedParamsFileGetsTheRightGuids()
        {
            string path = Path.Combine(TestEnv.Dir, "shared.txt");
            File.WriteAllLines(path, new[]
            {
                "*PARAM\tGUID\tNAME\tDATATYPE",
                "PARAM\t11111111-2222-3333-4444-555555555555\tRevigoSettings\tTEXT",
                "PARAM\t11111111-2222-3333-4444-666666666666\tOther\tTEXT"
            });
            // The static flag is cleared so the fix runs again even if an earlier test in this
            // process already ran it.
            typeof(RevigoUtils).GetField("fixed_shared_params_file", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

            TestEnv.Call(typeof(RevigoUtils), "FixSharedParamsFile", path);

            // Only the RevigoSettings row gets a new GUID. The other row stays as written, and the
            // header line is skipped.
            Assert.Equal(new[] { "PARAM\td0d60f2d-30eb-4140-a262-2992e0b8984f\tRevigoSettings\tTEXT", "PARAM\t11111111-2222-3333-4444-666666666666\tOther\tTEXT" },
                File.ReadAllLines(path).Skip(1));
        }
    }
}
