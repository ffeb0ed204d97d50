/*
 * Adds a ribbon panel to Revit when it starts, with one push button that runs the
 * Rvt_to_Pos.MainCommand class from this same assembly. The button's large and small icons are
 * decoded from PNG files embedded in the assembly. Any error while building the panel is shown to
 * the user in a task dialog, and startup then reports failure. Shutdown does no work.
 */
namespace Rvt_to_Pos
{
    #region Namespaces
    using System;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using System.Windows.Interop;
    using System.Reflection;
    using System.Windows.Media;
    using System.IO;

    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    #endregion
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    class App : IExternalApplication
    {
        /// <summary>
        /// Path of this add-in's own assembly file, which Revit uses to load the button's command
        /// class.
        /// </summary>
        static string AddInPath = typeof(App).Assembly.Location;
        static string ButtonImagesFolder = Path.GetDirectoryName(AddInPath);

        #region Startup and Shutdown

        public Result OnStartup(UIControlledApplication a)
        {
            try
            {
                // An exception here, such as from an embedded icon name that matches no resource,
                // is caught below rather than left to propagate.
                CreateRibbonPanel(a);
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                TaskDialog.Show("Ribbon Panel", ex.ToString());
                return Result.Failed;
            }
        }

        public Result OnShutdown(UIControlledApplication a)
        {
            return Result.Succeeded;
        }

        #endregion
        #region Create Ribbon Panel
        void CreateRibbonPanel(UIControlledApplication application)
        {
            string panelName = "DrareZo";
            // This creates a panel titled "DrareZo" on the standard add-ins tab, not a new tab.
            RibbonPanel ribbonPanel = application.CreateRibbonPanel(panelName);

            ribbonPanel.Title = "DrareZo";

            // The arguments are the button's internal name, its visible caption, the assembly
            // path, and the fully qualified name of the command class to run.
            PushButtonData button = new PushButtonData("RVT-to-POS",
              "Convert to POS file",
              AddInPath,
              "Rvt_to_Pos.MainCommand");
            // AddItem returns a general ribbon item, so it is cast to PushButton before the icons
            // are set.
            PushButton pushButton = ribbonPanel.AddItem(button) as PushButton;
            // Embedded resource names are the default namespace, folder and file name joined by
            // dots, and they must match exactly.
            pushButton.LargeImage = PNGtoImageSource("Rvt_to_Pos.Resources.StaDyKon_Icon24.png");
            pushButton.Image = PNGtoImageSource("Rvt_to_Pos.Resources.StaDyKon_Icon16.png");
        }
        #endregion

        #region EmbededResource
        /// <summary>
        /// Decodes a PNG manifest resource from the executing assembly and returns its first frame
        /// as the image.
        /// </summary>
        private ImageSource PNGtoImageSource(string embeddedPath)
        {
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(embeddedPath);
            PngBitmapDecoder decoder = new PngBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            return decoder.Frames[0];
        }

        /// <summary>
        /// Wraps a GDI bitmap handle as a WPF bitmap, with no palette, the whole source area and no
        /// resizing.
        /// </summary>
        private BitmapSource GetImage(IntPtr bm)
        {
            BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                bm,
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            return bitmapSource;
        }
        #endregion
    }
}
