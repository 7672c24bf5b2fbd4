// Stand-in for Autodesk's Revit API (RevitAPIUI): commands, applications and the ribbon.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class UIApplication
    {
        public UIApplication(Autodesk.Revit.ApplicationServices.Application application) { Application = application; }
        public Autodesk.Revit.ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; private set; }

        public UIDocument OpenAndActivateDocument(string path)
        {
            ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(path));
            return ActiveUIDocument;
        }
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }

    public class PushButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className)
        {
            Name = name; Text = text; AssemblyName = assemblyName; ClassName = className;
        }
        public string Name { get; }
        public string Text { get; }
        public string AssemblyName { get; }
        public string ClassName { get; }
    }

    public class PushButton
    {
        internal PushButton(PushButtonData data) { Name = data.Name; ItemText = data.Text; AssemblyName = data.AssemblyName; ClassName = data.ClassName; }
        public string Name { get; }
        public string ItemText { get; set; }
        public string AssemblyName { get; }
        public string ClassName { get; }
    }

    public class RibbonPanel
    {
        private readonly List<PushButton> items = new List<PushButton>();
        internal RibbonPanel(string tab, string name) { Tab = tab; Name = name; }
        public string Tab { get; }
        public string Name { get; }
        public PushButton AddItem(PushButtonData data)
        {
            if (items.Any(i => i.Name == data.Name))
                throw new System.ArgumentException("A button named " + data.Name + " is already in the panel.");
            var button = new PushButton(data);
            items.Add(button);
            return button;
        }
        public IList<PushButton> GetItems() { return items; }
    }

    public class UIControlledApplication
    {
        private readonly List<string> tabs = new List<string> { "Add-Ins" };
        private readonly List<RibbonPanel> panels = new List<RibbonPanel>();

        public void CreateRibbonTab(string tabName)
        {
            if (tabs.Contains(tabName)) throw new System.ArgumentException("Tab " + tabName + " already exists.");
            tabs.Add(tabName);
        }

        public RibbonPanel CreateRibbonPanel(string panelName) { return CreateRibbonPanel("Add-Ins", panelName); }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!tabs.Contains(tabName)) throw new System.ArgumentException("Tab " + tabName + " does not exist.");
            var panel = new RibbonPanel(tabName, panelName);
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels() { return panels; }
    }
}
