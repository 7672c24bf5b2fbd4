using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.UI;
using Ionic.Zip;
using Torratro.Revit.IndigoExporter;
using Torratro.Revit.IndigoExporter.Commands;
using Torratro.Revit.IndigoExporter.Databases;
using Torratro.Revit.IndigoExporter.Forms;
using Torratro.Revit.IndigoExporter.MaterialClasses;
using Torratro.Revit.IndigoExporter.NewExport;
using Xunit;

namespace Revigo.Tests
{
    public class MaterialsTests
    {
        private const string Igm = "<?xml version='1.0'?><scenedata><material><uid>10</uid><name>Wood</name><diffuse><texture><path>wood.png</path></texture></diffuse></material></scenedata>";

        public MaterialsTests() { TestEnv.Init(); }

        /// <summary>A packed material of the given entries, each holding its own name as text unless it is the igm.</summary>
        private static string Pigm(string name, params string[] entries)
        {
            string path = Path.Combine(TestEnv.Dir, name + ".pigm");
            string unpacked = Path.Combine(IndigoMaterialUnpacker.getMaterialDownloadFolder(), name + "_unpack");
            if (Directory.Exists(unpacked))
                Directory.Delete(unpacked, true);
            using (var zip = new ZipFile())
            {
                foreach (string e in entries)
                    zip.AddEntry(e, e.EndsWith(".igm") ? Igm : e);
                zip.Save(path);
            }
            return path;
        }

        [Fact]
        public void AssignedMaterialsAreStoredAndRendered()
        {
            ExternalCommandData data = TestEnv.Open();
            string pigm = Pigm("wood", "wood.igm", "wood.png");
            TestEnv.OnDialog<MaterialEditorForm>(f =>
            {
                ListBox list = TestEnv.Find<ListBox>(f, "lstMaterials");
                Assert.Equal(new[] { "Paint", "Glass" }, list.Items.Cast<object>().Select(i => i.ToString()));
                list.SelectedIndex = 0;
                TestEnv.Call(f, "AssignMaterialFile", pigm);
                Assert.Contains("<name>Wood</name>", TestEnv.Find<RevigoControls.SdkMaterialEditor>(f, "sdkMaterialEditor").getMaterialXml());
                list.SelectedIndex = 1;
                TestEnv.Find<Button>(f, "btnOK").PerformClick();
            });

            Assert.Equal(Result.Succeeded, TestEnv.Run(new MaterialsCommand(), data));

            var database = new MaterialDatabase();
            Assert.True(database.DeserializeMaterialDatabase(data));
            string xml = database.Database.Single().Value.MaterialXml;
            Assert.Equal("Paint", database.Database.Single().Key);
            Assert.Equal(Path.GetFullPath(Path.Combine(IndigoMaterialUnpacker.getMaterialDownloadFolder(), "wood_unpack", "wood.png")), (string)XElement.Parse(xml).Descendants("path").Single());

            Assert.Equal(Result.Succeeded, TestEnv.Run(new RenderCommand(), data));
            XElement scene = XDocument.Load(Path.Combine(TestEnv.ExportDir, "scene.igs")).Root;
            XElement wood = scene.Elements("material").Single(m => (string)m.Element("name") == "Wood");
            Assert.NotEqual("10", (string)wood.Element("uid"));
            Assert.DoesNotContain(scene.Elements("material"), m => (string)m.Element("name") == "Paint");
            Assert.Equal((string)wood.Element("uid"), (string)scene.Elements("model2").First().Element("materials").Element("material_uid"));

            // Opened again, the material shows as assigned and can be removed.
            string label = null;
            TestEnv.OnDialog<MaterialEditorForm>(f =>
            {
                label = TestEnv.Find<Label>(f, "lblCustomMaterial").Text;
                TestEnv.Find<Button>(f, "btnRemove").PerformClick();
                TestEnv.Find<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal(Result.Succeeded, TestEnv.Run(new MaterialsCommand(), data));
            Assert.Equal("Custom Indigo material assigned", label);
            database = new MaterialDatabase();
            database.DeserializeMaterialDatabase(data);
            Assert.Empty(database.Database);
        }

        [Fact]
        public void CancelledMaterialsAreNotStored()
        {
            ExternalCommandData data = TestEnv.Open();
            TestEnv.OnDialog<MaterialEditorForm>(f => TestEnv.Find<Button>(f, "btnCancel").PerformClick());

            Assert.Equal(Result.Failed, TestEnv.Run(new MaterialsCommand(), data));

            Assert.False(new MaterialDatabase().DeserializeMaterialDatabase(data));
        }

        [Fact]
        public void UnreadableStoredMaterialsAreNeitherShownNorOverwritten()
        {
            ExternalCommandData data = TestEnv.Open();
            string message = "";
            TestEnv.Store(data, () => RevigoUtils.setPerDocParameter(RevigoConstants.ParamMaterialsName, new Guid(RevigoConstants.ParamMaterialsGuid), "AAAA", data, ref message));
            EventHandler dialog = TestEnv.OnDialog<MaterialEditorForm>(f => TestEnv.Find<Button>(f, "btnOK").PerformClick());

            Result result = new MaterialsCommand().Execute(data, ref message, new Autodesk.Revit.DB.ElementSet());
            Application.Idle -= dialog;

            Assert.Equal(Result.Cancelled, result);
            Assert.Equal("The stored Indigo materials could not be read, so they are left unchanged.", message);
            Assert.Equal("AAAA", RevigoUtils.getPerDocParameter(new Guid(RevigoConstants.ParamMaterialsGuid), data, ref message));
        }

        [Fact]
        public void IgmFilesAreUsedWhereTheyAre()
        {
            Assert.Equal("/some/where/m.IGM", IndigoMaterialUnpacker.getUnpackedIGMPathForMatFile("/some/where/m.IGM"));
        }

        [Fact]
        public void PackedMaterialsAreUnpackedOnce()
        {
            string pigm = Pigm("once", "once.igm");

            string igm = IndigoMaterialUnpacker.getUnpackedIGMPathForMatFile(pigm);
            File.WriteAllText(igm, "edited");

            Assert.Equal(igm, IndigoMaterialUnpacker.getUnpackedIGMPathForMatFile(pigm));
            Assert.Equal("edited", File.ReadAllText(igm));
        }

        [Fact]
        public void EntriesOutsideTheUnpackFolderAreRefused()
        {
            string pigm = Pigm("bad", "bad.igm", "../escape.igm");

            Exception e = Assert.Throws<Exception>(() => IndigoMaterialUnpacker.getUnpackedIGMPathForMatFile(pigm));

            Assert.EndsWith("Entry '../escape.igm' lies outside the unpack folder", e.Message);
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(IndigoMaterialUnpacker.getMaterialDownloadFolder(), "bad_unpack")));
            Assert.False(File.Exists(Path.Combine(IndigoMaterialUnpacker.getMaterialDownloadFolder(), "escape.igm")));
        }

        [Fact]
        public void PackedMaterialsNeedAnIgm()
        {
            Exception e = Assert.Throws<Exception>(() => IndigoMaterialUnpacker.getUnpackedIGMPathForMatFile(Pigm("noigm", "readme.txt")));

            Assert.EndsWith("Failed to find IGM in PIGM", e.Message);
        }

        [Fact]
        public void RootMaterialIsTheLastNamedMaterial()
        {
            string igm = Path.Combine(TestEnv.Dir, "two.igm");
            File.WriteAllText(igm, "<scenedata><material><name>inner</name><diffuse><name>x</name></diffuse></material><material><uid>2</uid><name>outer</name></material><material><blend/></material></scenedata>");

            Assert.Equal("outer", IndigoMaterialUnpacker.findRootMaterial(igm));
        }

        [Fact]
        public void ExternalMaterialsGetFreshUids()
        {
            var material = new ExternalMaterial("m", "<medium><uid>5</uid></medium><material><uid>9</uid><specular><internal_medium_uid>5</internal_medium_uid></specular></material>");
            var counter = new UIDCounter(100);

            material.translateUIDs(ref counter);

            XElement xml = XElement.Parse("<s>" + material.XML() + "</s>");
            Assert.Equal(new[] { "100", "101" }, xml.Descendants("uid").Select(u => (string)u));
            Assert.Equal("100", (string)xml.Descendants("internal_medium_uid").Single());
            Assert.Equal(101u, material.UniqueID.Value);
            Assert.Equal(102u, counter.GetCurrentCounter());
        }
    }
}
