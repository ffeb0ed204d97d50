// Stand-in for Revit's API: the attributes, the UI types and the application services that the
// add-in calls, in the plainest form that lets it run outside Revit. Not Revit's code.
using System;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual }
    public enum RegenerationOption { Manual }
    public enum JournalingMode { UsingCommandData }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode) { }
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Cancelled, Succeeded, Failed }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    /// <summary>What a command is handed: the application with its active document.</summary>
    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application)
        {
            Application = application;
        }

        public UIApplication Application { get; private set; }
    }

    public class UIApplication
    {
        public UIApplication(Document activeDocument)
        {
            ActiveUIDocument = new UIDocument(activeDocument);
        }

        public UIDocument ActiveUIDocument { get; private set; }
    }

    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
        }

        public Document Document { get; private set; }
    }

    /// <summary>What an application is handed at startup: the ribbon to add panels to.</summary>
    public class UIControlledApplication
    {
        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            return new RibbonPanel { Title = panelName };
        }
    }

    public class RibbonPanel
    {
        public string Title { get; set; }

        public RibbonItem AddItem(PushButtonData itemData)
        {
            return new PushButton();
        }
    }

    /// <summary>
    /// A button's name, text and command class; the stand-in has no ribbon to click, so the host
    /// runs commands by the class name on its command line instead.
    /// </summary>
    public class PushButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) { }
    }

    public class RibbonItem
    {
    }

    public class PushButton : RibbonItem
    {
        // Held as object: under Mono, which has no WPF, a class with a field of a WPF type can't
        // load, while a property of that type only fails where it is called.
        private object m_largeImage, m_image;

        public System.Windows.Media.ImageSource LargeImage
        {
            get { return (System.Windows.Media.ImageSource)m_largeImage; }
            set { m_largeImage = value; }
        }

        public System.Windows.Media.ImageSource Image
        {
            get { return (System.Windows.Media.ImageSource)m_image; }
            set { m_image = value; }
        }
    }

    public static class TaskDialog
    {
        /// <summary>Prints the dialog's title and text instead of showing them.</summary>
        public static void Show(string title, string mainInstruction)
        {
            Console.WriteLine(title + ": " + mainInstruction);
        }
    }
}
