/*
 * Opens the export settings form as a modal dialog for the current Revit session when the ribbon
 * button is clicked. The command reports success once the form closes. If anything throws, it
 * passes the exception's message back to Revit and reports failure.
 */
namespace Rvt_to_Pos
{
    #region Namespaces
    using System;
    using System.Windows.Forms;

    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    #endregion

    [Transaction(TransactionMode.Manual)]
    public class MainCommand : IExternalCommand
    {
        #region Main Method
        /// <summary>
        /// Public static flag that is set false just before the dialog opens and back to true once
        /// it closes.
        /// </summary>
        public static bool m_SettingsDialogIsClosed = true;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                using (ExportSettingsForm exportSettings = new ExportSettingsForm(commandData.Application))
                {
                    m_SettingsDialogIsClosed = false;
                    exportSettings.ShowDialog();
                    m_SettingsDialogIsClosed = true;
                    return Result.Succeeded;
                }
            }
            catch(Exception e)
            {
                message = e.Message;
                return Result.Failed;
            }
            
        }
        #endregion
    }
}
