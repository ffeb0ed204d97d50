// Stand-in for Revit, the host program, playing its part and no more:
//   RevitHost.exe MANIFEST MODEL COMMAND
// reads the add-in manifest, loads the assemblies it names, starts the Application entry, opens
// MODEL as the active document, runs the external command COMMAND (a full class name) over it,
// prints each Result, then shuts the application down. Not Revit's code.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The export redirects Console.Out while it builds the file, and leaves it so if it
            // fails there; the host keeps the writer it had.
            TextWriter output = Console.Out;
            string folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            XElement[] addIns = XDocument.Load(args[0]).Root.Elements("AddIn").ToArray();
            Assembly[] assemblies = addIns.Select(a => Assembly.LoadFrom(Path.Combine(folder, a.Element("Assembly").Value))).ToArray();

            int start = Array.FindIndex(addIns, a => (string)a.Attribute("Type") == "Application");
            IExternalApplication application = (IExternalApplication)assemblies[start].CreateInstance(addIns[start].Element("FullClassName").Value);
            UIControlledApplication controlledApplication = new UIControlledApplication();
            output.WriteLine("OnStartup: " + application.OnStartup(controlledApplication));

            UIApplication uiApp = new UIApplication(Document.Load(args[1]));
            IExternalCommand command = (IExternalCommand)assemblies.Select(a => a.CreateInstance(args[2])).First(c => c != null);
            string message = "";
            Result result = command.Execute(new ExternalCommandData(uiApp), ref message, new ElementSet());
            output.WriteLine(args[2] + ": " + result + (message == "" ? "" : " (" + message + ")"));

            output.WriteLine("OnShutdown: " + application.OnShutdown(controlledApplication));
        }
    }
}
