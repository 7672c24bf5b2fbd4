using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Revigo.Tests
{
    /// <summary>
    /// What the code reads from its surroundings: TEMP and APPDATA in a folder of the tests' own,
    /// and the renderer stand-in (copied beside the tests) registered as the installation.
    /// </summary>
    static class TestEnv
    {
        public const string IndigoKey = @"Software\Torratro Technologies\Indigo Renderer";
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "revigo-tests");
        public static readonly string BinDir = Path.GetDirectoryName(typeof(TestEnv).Assembly.Location);

        public const string Model = @"<document title='Small'>
  <view3d id='10' name='Persp' perspective='true' eye='0 -30 5' forward='0 1 0' up='0 0 1' outline='-0.6 -0.4 0.6 0.4'>
    <sun type='Lighting' altitude='0.5' azimuth='1'/>
  </view3d>
  <view3d id='11' name='Ortho' scale='50' eye='0 -30 5' forward='0 1 0' up='0 0 1' outline='-0.25 -0.125 0.25 0.125'/>
  <view3d id='12' name='Template' template='true' eye='0 0 0' forward='0 1 0' up='0 0 1' outline='-1 -1 1 1'/>
  <material id='20' name='Paint' color='255 0 0'>
    <asset><property name='BaseSchema' type='String' value='GenericSchema'/><property name='generic_diffuse' type='DoubleArray4d' value='0.5 0.25 0 1'/></asset>
  </material>
  <material id='21' name='Glass' color='200 200 255'><asset><property name='BaseSchema' type='String' value='GlazingSchema'/></asset></material>
  <element id='30' name='Wall' category='OST_Walls'>
    <mesh material='20' points='0 0 0 10 0 0 10 0 10 0 0 10' facets='0 1 2 0 2 3'/>
    <mesh material='21' points='2 0 2 4 0 2 4 0 4' facets='0 1 2'/>
  </element>
  <familySymbol id='40' family='Chair'><mesh material='20' points='0 0 0 1 0 0 0 1 0' facets='0 1 2'/></familySymbol>
  <familyInstance id='41' symbol='40' origin='1 2 0'/>
  <familyInstance id='42' symbol='40' origin='5 2 0'/>
  <light id='50' name='Spot' origin='0 0 9'>
    <property name='lightobjectareatype' type='Enum' value='0'/><property name='distribution' type='Enum' value='1'/>
    <property name='intensityUnits' type='Enum' value='1'/><property name='intensityValue' type='Double' value='900'/>
  </light>
</document>";

        static TestEnv()
        {
            Environment.SetEnvironmentVariable("TEMP", Path.Combine(Dir, "user temp"));
            Environment.SetEnvironmentVariable("APPDATA", Path.Combine(Dir, "appdata"));
            Directory.CreateDirectory(Path.Combine(Dir, "user temp"));
            Register("4.4.15");
        }

        public static void Init() { }

        public static string ExportDir { get { return Path.Combine(Dir, "user temp", "IndigoForRevit"); } }

        public static void Register(string version)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(IndigoKey))
            {
                key.SetValue("InstallDirectory", BinDir + Path.DirectorySeparatorChar); // with a trailing separator, as the installer writes it
                key.SetValue("InstalledVersion", version);
            }
        }

        /// <summary>Opens the model as the active document, as the host does.</summary>
        public static ExternalCommandData Open(string modelXml = Model)
        {
            string path = Path.Combine(Dir, "model.xml");
            File.WriteAllText(path, modelXml);
            var uiapp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
            uiapp.OpenAndActivateDocument(path);
            return new ExternalCommandData(uiapp);
        }

        public static Result Run(IExternalCommand command, ExternalCommandData data)
        {
            string message = "";
            Result result = command.Execute(data, ref message, new Autodesk.Revit.DB.ElementSet());
            Assert.True(message.Length == 0, message);
            return result;
        }

        /// <summary>Stores in the document inside a transaction, as the commands do.</summary>
        public static void Store(ExternalCommandData data, Action store)
        {
            var t = new Autodesk.Revit.DB.Transaction(data.Application.ActiveUIDocument.Document, "test");
            t.Start();
            store();
            t.Commit();
        }

        /// <summary>
        /// Runs act on the next form of type T once it is shown (dialogs are modal, so this is set up
        /// before); the handler is returned so that a test whose dialog is not to open can drop it.
        /// </summary>
        public static EventHandler OnDialog<T>(Action<T> act, Func<T, bool> match = null) where T : Form
        {
            EventHandler handler = null;
            handler = (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (match == null || match(f)));
                if (form == null)
                    return;
                Application.Idle -= handler;
                act(form);
            };
            Application.Idle += handler;
            return handler;
        }

        /// <summary>Closes the next message box, handing its text to read.</summary>
        public static void OnMessageBox(Action<string> read)
        {
            OnDialog<Form>(f =>
            {
                read((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                f.Close();
            }, f => f.GetType().Name == "MessageBoxForm");
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static object Call(object target, string method, params object[] args)
        {
            Type t = target as Type ?? target.GetType();
            return t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Invoke(target is Type ? null : target, args);
        }
    }
}
