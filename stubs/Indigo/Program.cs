// Stand-in for the Indigo renderer: renders nothing. Started with a scene it records the
// command line it got (an argument holding a space in quotes), on standard output and in
// indigo_commandline.log beside it.
// "--register [VERSION]" registers this folder as the installation, as the installer would;
// "--unregister" removes that registration.
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace IndigoStandIn
{
    public static class Program
    {
        const string KeyPath = @"Software\Torratro Technologies\Indigo Renderer";

        public static int Main(string[] args)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            if (args.Length > 0 && args[0] == "--register")
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
                {
                    key.SetValue("InstallDirectory", dir);
                    key.SetValue("InstalledVersion", args.Length > 1 ? args[1] : "4.4.15");
                }
                Console.WriteLine("Registered " + dir);
                return 0;
            }
            if (args.Length > 0 && args[0] == "--unregister")
            {
                Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
                Console.WriteLine("Unregistered");
                return 0;
            }
            string line = "indigo " + string.Join(" ", args.Select(a => a.Contains(" ") ? "\"" + a + "\"" : a));
            Console.WriteLine(line);
            File.AppendAllText(Path.Combine(dir, "indigo_commandline.log"), line + Environment.NewLine);
            return 0;
        }
    }
}
