// Stand-in for the Revit program, the host's part only: loads an add-in, calls OnStartup,
// prints the ribbon, opens a model as the active document, presses the named buttons in order
// and calls OnShutdown.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: RevitHost.exe ADDIN.dll MODEL.xml [BUTTON...]");
                return 2;
            }
            foreach (string file in args.Take(2).Where(f => !File.Exists(f)))
            {
                Console.Error.WriteLine("File not found: " + file);
                return 1;
            }

            Type appType = Assembly.LoadFrom(Path.GetFullPath(args[0])).GetTypes()
                .FirstOrDefault(t => typeof(IExternalApplication).IsAssignableFrom(t) && !t.IsAbstract);
            if (appType == null)
            {
                Console.Error.WriteLine("No IExternalApplication in " + args[0]);
                return 1;
            }
            var addin = (IExternalApplication)Activator.CreateInstance(appType);
            var controlled = new UIControlledApplication();
            Console.WriteLine("OnStartup: " + addin.OnStartup(controlled));
            foreach (RibbonPanel panel in controlled.GetRibbonPanels())
                Console.WriteLine("Tab '" + panel.Tab + "', panel '" + panel.Name + "': " + string.Join(", ", panel.GetItems().Select(b => b.ItemText)));

            var uiapp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
            uiapp.OpenAndActivateDocument(args[1]);
            Console.WriteLine("Opened " + uiapp.ActiveUIDocument.Document.Title);

            foreach (string name in args.Skip(2))
            {
                PushButton button = controlled.GetRibbonPanels().SelectMany(p => p.GetItems()).FirstOrDefault(b => b.Name == name);
                if (button == null)
                {
                    Console.WriteLine(name + ": no such button");
                    continue;
                }
                try
                {
                    var command = (IExternalCommand)Assembly.LoadFrom(button.AssemblyName).CreateInstance(button.ClassName);
                    string message = "";
                    Result result = command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());
                    Console.WriteLine(name + ": " + result + (message.Length > 0 ? " (" + message + ")" : ""));
                }
                catch (Exception e)
                {
                    Console.WriteLine(name + ": failed: " + e);
                }
            }

            Console.WriteLine("OnShutdown: " + addin.OnShutdown(controlled));
            return 0;
        }
    }
}
