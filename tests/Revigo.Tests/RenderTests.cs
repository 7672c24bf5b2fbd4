using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Utility;
using Torratro.Revit.IndigoExporter;
using Torratro.Revit.IndigoExporter.Commands;
using Torratro.Revit.IndigoExporter.IndigoMath;
using Torratro.Revit.IndigoExporter.MaterialClasses;
using Torratro.Revit.IndigoExporter.NewExport;
using Xunit;

namespace Revigo.Tests
{
    public class RenderTests
    {
        public RenderTests() { TestEnv.Init(); }

        private const string View = "<view3d id='10' name='Persp' perspective='true' eye='0 -30 5' forward='0 1 0' up='0 0 1' outline='-0.6 -0.4 0.6 0.4'/>";

        private static XElement Render(string model)
        {
            Assert.Equal(Result.Succeeded, TestEnv.Run(new RenderCommand(), TestEnv.Open(model)));
            return XDocument.Load(Path.Combine(TestEnv.ExportDir, "scene.igs")).Root;
        }

        [Fact]
        public void RenderExportsTheChosenViewAndStartsTheRenderer()
        {
            string log = Path.Combine(TestEnv.BinDir, "indigo_commandline.log");
            File.Delete(log);

            XElement scene = Render(TestEnv.Model);
            Assert.StartsWith("Indigo for Revit", (string)scene.Element("metadata").Element("exporter"));
            Assert.Equal("1024 682", (string)scene.Element("renderer_settings").Element("width") + " " + (string)scene.Element("renderer_settings").Element("height"));
            Assert.NotNull(scene.Element("tonemapping").Element("reinhard"));
            Assert.NotNull(scene.Descendants("sundir").Single());
            Assert.Equal("thin-lens-perspective", (string)scene.Element("camera").Element("camera_type"));
            Assert.Equal("0 -9.144 1.524", (string)scene.Element("camera").Element("pos"));
            var materials = scene.Elements("material").ToDictionary(m => (string)m.Element("name"), m => m);
            Assert.Equal("0.5 0.25 0", (string)materials["Paint"].Descendants("rgb").Last());
            Assert.NotNull(materials["Glass"].Element("specular"));
            // A mesh and a model per polymesh of the wall, one per placed chair.
            var models = scene.Elements("model2").ToList();
            Assert.Equal(4, models.Count);
            Assert.Equal(new[] { (string)materials["Paint"].Element("uid"), (string)materials["Glass"].Element("uid") },
                models.Take(2).Select(m => (string)m.Element("materials").Element("material_uid")));
            Assert.Equal(new[] { "0.3048 0.6096 0", "1.524 0.6096 0" }, models.Skip(2).Select(m => (string)m.Element("keyframe").Element("pos")));
            foreach (XElement mesh in scene.Elements("mesh"))
                Assert.True(File.Exists((string)mesh.Element("external").Element("path")));

            for (int i = 0; i < 100 && !File.Exists(log); i++)
                Thread.Sleep(100);
            // The temp folder's name holds a space; the scene path still reaches the renderer whole.
            Assert.Contains("indigo \"" + Path.Combine(TestEnv.Dir, "user temp") + "\\IndigoForRevit\\scene.igs\" --thread_priority belownormal", File.ReadAllLines(log));
        }

        [Fact]
        public void NestedFamilyInstancesKeepTheGeometryOfTheEnclosingOne()
        {
            XElement scene = Render("<document>" + View + @"
  <familySymbol id='40' family='Chair'><mesh points='0 0 0 1 0 0 0 1 0' facets='0 1 2'/></familySymbol>
  <familySymbol id='43' family='Table'><mesh points='0 0 0 2 0 0 0 2 0' facets='0 1 2'/><familyInstance symbol='40' origin='0 0 10'/></familySymbol>
  <familyInstance id='44' symbol='43' origin='10 0 0'/></document>");

            Assert.Equal(new[] { "Chair 1 3.048 0 3.048", "Table 1 3.048 0 0" },
                scene.Elements("model2").Select(m => ((string)m.Element("name")).Split('_')[0] + " " + (string)m.Element("keyframe").Element("pos")));
        }

        [Fact]
        public void LinkedModelsUseTheirOwnMaterials()
        {
            Func<int, string> mesh = id => "<element id='3" + id + "'><mesh material='" + id + "' points='0 0 0 1 0 0 0 1 0' facets='0 1 2'/></element>";
            Func<int, string, string> material = (id, name) => "<material id='" + id + "' name='" + name + "'><asset><property name='BaseSchema' type='String' value='GenericSchema'/></asset></material>";
            File.WriteAllText(Path.Combine(TestEnv.Dir, "linked.xml"), "<document>" + material(20, "Stone") + material(21, "Slate") + mesh(20) + mesh(21) + "</document>");

            // The ids the host's meshes use before and after the link are the link's first and last.
            XElement scene = Render("<document>" + View + material(20, "Paint") + material(21, "Brick") + mesh(20)
                + "<link id='60' document='linked.xml' origin='5 0 0'/>" + mesh(21) + "</document>");

            var uids = scene.Elements("material").ToDictionary(m => (string)m.Element("name"), m => (string)m.Element("uid"));
            Assert.Equal(new[] { "Paint", "Stone", "Slate", "Brick" }.Select(n => uids[n]), scene.Elements("model2").Select(m => (string)m.Element("materials").Element("material_uid")));
        }

        [Fact]
        public void SceneNumbersAreWrittenAlikeInEveryCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            var tw = new StringWriter();
            try
            {
                new LinearTonemapping(1.5f, new SceneNodeUID(1)).writeXMLElement(tw);
                new ReinhardTonemapping(0.5f, 1.5f, 2.5f, new SceneNodeUID(2)).writeXMLElement(tw);
                new CameraTonemapping(100.5f, -0.5f, "film.txt", new SceneNodeUID(3)).writeXMLElement(tw);
                new IndigoXMLwriter(tw).writeSunElement(new Vector(0.5, 0.25, 1), 2.5f);
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }

            XElement xml = XElement.Parse("<s>" + tw + "</s>");
            Assert.Equal("1.5 0.5 1.5 2.5 -0.5 100.5 film.txt 0.5 0.25 1 2.5 captured-simulation",
                string.Join(" ", xml.Descendants().Where(e => !e.HasElements && e.Name != "uid").Select(e => e.Value)));
        }

        [Fact]
        public void RenderWithTooOldIndigoShowsTheVersionMessage()
        {
            string shown = null;
            TestEnv.Register("3.6");
            try
            {
                TestEnv.OnMessageBox(text => shown = text);
                Assert.Equal(Result.Cancelled, TestEnv.Run(new RenderCommand(), TestEnv.Open()));
            }
            finally { TestEnv.Register("4.4.15"); }
            Assert.Contains("Minor version too low. Please Install at least Indigo 3.8.", shown);
        }

        [Fact]
        public void RenderWithoutA3DViewSaysSo()
        {
            string shown = null;
            TestEnv.OnMessageBox(text => shown = text);
            TestEnv.Run(new RenderCommand(), TestEnv.Open("<document><material id='20' name='Paint'/></document>"));
            Assert.StartsWith("There were no 3D views available.", shown);
        }

        [Theory]
        [InlineData("2.9", "Major version too low")]
        [InlineData("3.7", "Minor version too low")]
        [InlineData("3.8", null)]
        [InlineData("4.0", null)]
        [InlineData(null, "No installation of Indigo found")]
        public void VersionCheckNeedsAtLeastTheGivenVersion(string installed, string error)
        {
            if (installed == null)
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(TestEnv.IndigoKey, false);
            else
                TestEnv.Register(installed);
            try
            {
                Exception e = Record.Exception(() => RevigoUtils.CheckIndigoVersion(3, 8));
                Assert.Equal(error, e == null ? null : e.Message.Substring(0, error.Length));
            }
            finally { TestEnv.Register("4.4.15"); }
        }

        private static Asset Asset(string schema, params AssetProperty[] properties)
        {
            var asset = new Asset("test");
            asset.Add(new AssetPropertyString("BaseSchema", schema));
            foreach (AssetProperty p in properties)
                asset.Add(p);
            return asset;
        }

        [Theory]
        [InlineData("GenericSchema", "diffuse")]
        [InlineData("GlazingSchema", "specular")]
        [InlineData("SolidGlassSchema", "specular")]
        [InlineData("MetalSchema", "phong")]
        [InlineData("HardwoodSchema", "phong")]
        [InlineData("UnknownSchema", "diffuse")]
        public void MaterialsAreConvertedByAppearanceSchema(string schema, string kind)
        {
            var ctx = new MaterialConverterContext { mat_appearance = Asset(schema), material_name = "m", base_colour = new Color(255, 0, 0), additional_texture_paths = new string[0] };
            var counter = new UIDCounter(1);

            List<IndigoMaterial> result = IndigoMaterialConverter.ConvertToIndigoMaterial(ref counter, ctx);

            XElement material = XDocument.Parse("<s>" + result.Last().XML() + "</s>").Root.Elements("material").Last();
            Assert.NotNull(material.Element(kind));
            Assert.Equal(result.Last().UniqueID.ToString(), (string)material.Element("uid"));
        }

        private static XElement ConvertMaterial(Asset asset, params string[] texturePaths)
        {
            var ctx = new MaterialConverterContext { mat_appearance = asset, material_name = "m", base_colour = new Color(255, 0, 0), additional_texture_paths = texturePaths };
            var counter = new UIDCounter(1);
            return XDocument.Parse("<s>" + IndigoMaterialConverter.ConvertToIndigoMaterial(ref counter, ctx).Last().XML() + "</s>").Root.Elements("material").Last();
        }

        [Fact]
        public void BurnishedMasonryIsGlossy()
        {
            XElement material = ConvertMaterial(Asset("MasonryCMUSchema", new AssetPropertyInteger("masonrycmu_application", 0)));

            Assert.Equal("8", material.Element("phong").Element("exponent").Value.Trim());
        }

        [Fact]
        public void TexturesWithUpperCaseExtensionsAreUsed()
        {
            string folder = Path.Combine(TestEnv.Dir, "textures");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "stone.jpg"), "");
            var bitmap = new AssetProperties("bitmap", AssetPropertyType.APT_Properties);
            bitmap.Add(new AssetPropertyString("unifiedbitmap_Bitmap", "STONE.JPG"));
            var diffuse = new AssetPropertyString("generic_diffuse", "");
            diffuse.AddConnectedProperty(bitmap);

            XElement material = ConvertMaterial(Asset("GenericSchema", diffuse), folder);

            Assert.Equal(Path.Combine(folder, "stone.jpg"), (string)material.Descendants("path").Single());
        }

        [Fact]
        public void GlassGetsAnArchitecturalFlagAndAMedium()
        {
            var counter = new UIDCounter(1);
            var ctx = new MaterialConverterContext { mat_appearance = Asset("GlazingSchema"), material_name = "g" };
            var glass = (SpecularMaterial)IndigoMaterialConverter.ConvertToIndigoMaterial(ref counter, ctx).Single();
            Assert.True(glass.is_arch_glass);
            Assert.Equal(2u, glass.medium.UniqueID.Value);
            Assert.Equal(3u, counter.GetCurrentCounter());
        }

        [Theory]
        [InlineData(0, 1200, 1, 1200)]
        [InlineData(1, 900, 0, 900)]
        [InlineData(2, 100, 1, 400)]
        [InlineData(3, 1500, 0, 1200)]
        public void LightIntensityUnitsBecomeEmissionScales(int units, double value, int measure, double scale)
        {
            var light = new RevitLightProperties(Asset("", new AssetPropertyEnum("intensityUnits", units), new AssetPropertyDouble("intensityValue", value),
                new AssetPropertyDouble("illuminanceAt", 2), new AssetPropertyDouble("electricalEfficiency", 0.8)));

            EmissionScale result = IndigoLightConverter.ConvertToIndigoEmissionScale(light, new SceneNodeUID(7));

            Assert.Equal((EmissionScale.EmissionScaleMeasures)measure, result.Measure);
            Assert.Equal(scale, result.Value, 6);
            Assert.Equal(7u, result.MaterialUID.Value);
        }

        [Fact]
        public void RgbLightsCarryTheirBrightnessInTheMaterial()
        {
            var light = new RevitLightProperties(Asset("", new AssetPropertyEnum("intensityUnits", 4), new AssetPropertyDouble("intensityValue", 3),
                new AssetPropertyEnum("lightColorUnits", 1)));
            var counter = new UIDCounter(1);
            SceneNodeUID uid;

            string xml = IndigoLightConverter.CreateMaterialForLightSource(light, ref counter, out uid).XML();

            Assert.Null(IndigoLightConverter.ConvertToIndigoEmissionScale(light, uid));
            Assert.Contains("<rgb>3 3 3</rgb>", xml);
        }

        [Fact]
        public void SpotlightsGetAWrittenIesProfile()
        {
            Directory.CreateDirectory(RevigoConstants.Export_Temp_Dir);
            var light = new RevitLightProperties(Asset("", new AssetPropertyEnum("distribution", 1), new AssetPropertyDouble("hotSpot", Math.PI / 4), new AssetPropertyDouble("fallOff", Math.PI / 2)));

            IESProfile ies = IndigoLightConverter.GetIESProfileFromLightSource(light, new SceneNodeUID(9));

            string[] lines = File.ReadAllLines(Path.Combine(TestEnv.ExportDir, ies.IESPath));
            Assert.Equal("ies_9.ies", ies.IESPath);
            Assert.Contains("hotspot angle of 22.5 and falloff angle of 45", lines[1]);
            double[] candela = lines.Last().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(double.Parse).ToArray();
            Assert.InRange(candela[0], 995, 1005);
            Assert.Equal(100, candela[63]);
        }

        [Fact]
        public void TexturePathsAreSearchedInTheGivenFolders()
        {
            string folder = Path.Combine(TestEnv.Dir, "textures");
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "wood.jpg");
            File.WriteAllText(file, "");
            var ctx = new MaterialConverterContext { additional_texture_paths = new[] { folder } };

            Assert.Equal(file, IndigoMaterialConverter.GetTexturePath(file, ctx));
            Assert.Equal(file, IndigoMaterialConverter.GetTexturePath("WOOD.JPG", ctx));
            Assert.Throws<Exception>(() => IndigoMaterialConverter.GetTexturePath(file + ".missing.jpg", ctx));
            Assert.Throws<Exception>(() => IndigoMaterialConverter.GetTexturePath("other.jpg", ctx));
        }

        [Fact]
        public void AdditionalTexturePathsComeFromRevitIni()
        {
            string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string folder = Path.Combine(TestEnv.Dir, "config");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            try
            {
                Assert.Empty(RevigoUtils.GetAdditionalRenderAppearancePaths());
                Directory.CreateDirectory(Path.GetDirectoryName(RevigoConstants.Revitini_Dir));
                File.WriteAllLines(RevigoConstants.Revitini_Dir, new[] { "[Other]", "AdditionalRenderAppearancePaths=x", "[Directories]", "AdditionalRenderAppearancePaths=C:\\a|D:\\b c" });

                Assert.Equal(new[] { "C:\\a", "D:\\b c" }, RevigoUtils.GetAdditionalRenderAppearancePaths());
            }
            finally { Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config); }
        }

        [Fact]
        public void MeshFilesHoldCountsThenVerticesNormalsUvsAndTriangles()
        {
            string path = Path.Combine(TestEnv.Dir, "test.igmesh");
            var mesh = new IndigoMesh(path, "test");
            mesh.vert_positions.AddRange(new[] { new Vec3f(0, 0, 0), new Vec3f(1, 0, 0), new Vec3f(0, 1, 0) });
            mesh.uv_pairs.Add(new Vec2f(0.5f, 0.25f));
            mesh.triangles.Add(new Triangle(0, 1, 2, 0, 0, 0, 0));

            mesh.writeToFile();

            using (var r = new BinaryReader(File.OpenRead(path)))
            {
                Assert.Equal(new uint[] { 0x0053436F, 1, 1, 0, 1, 7 }, Enumerable.Range(0, 6).Select(i => r.ReadUInt32()));
                Assert.Equal("default", new string(r.ReadChars(7)));
                Assert.Equal(new uint[] { 0, 3 }, new[] { r.ReadUInt32(), r.ReadUInt32() });
                Assert.Equal(new float[] { 0, 0, 0, 1, 0, 0, 0, 1, 0 }, Enumerable.Range(0, 9).Select(i => r.ReadSingle()));
                Assert.Equal(new uint[] { 0, 1 }, new[] { r.ReadUInt32(), r.ReadUInt32() });
                Assert.Equal(new[] { 0.5f, 0.25f }, new[] { r.ReadSingle(), r.ReadSingle() });
                Assert.Equal(new uint[] { 1, 0, 1, 2, 0, 0, 0, 0 }, Enumerable.Range(0, 8).Select(i => r.ReadUInt32()));
                Assert.Equal(r.BaseStream.Length, r.BaseStream.Position);
            }
            mesh.vert_normals.Add(new Vec3f(0, 0, 1));
            Assert.Throws<InvalidOperationException>(() => mesh.writeToFile());
        }
    }
}
