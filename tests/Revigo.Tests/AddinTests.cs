using System;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.UI;
using Xunit;

namespace Revigo.Tests
{
    public class AddinTests
    {
        [Theory]
        [InlineData(typeof(AddIndigoMenu2015.CsAddPanel))]
        [InlineData(typeof(AddIndigoMenu2016.CsAddPanel))]
        [InlineData(typeof(AddIndigoMenu2017.CsAddPanel))]
        [InlineData(typeof(AddIndigoMenu2018.CsAddPanel))]
        [InlineData(typeof(AddIndigoMenu2019.CsAddPanel))]
        public void StartupPutsTheThreeCommandsOnTheIndigoPanel(Type addinType)
        {
            var addin = (IExternalApplication)Activator.CreateInstance(addinType);
            var app = new UIControlledApplication();

            Assert.Equal(Result.Succeeded, addin.OnStartup(app));

            RibbonPanel panel = Assert.Single(app.GetRibbonPanels());
            Assert.Equal("Indigo Renderer", panel.Name);
            Assert.Equal(new[] { "Render", "Materials", "Settings" }, panel.GetItems().Select(b => b.ItemText));
            foreach (PushButton button in panel.GetItems())
                Assert.IsAssignableFrom<IExternalCommand>(Assembly.LoadFrom(button.AssemblyName).CreateInstance(button.ClassName));
            Assert.Equal(Result.Succeeded, addin.OnShutdown(app));
        }
    }
}
