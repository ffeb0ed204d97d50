namespace Rvt_to_Pos
{
    #region Namespaces
    using System;
    using System.Windows.Forms;

    using Autodesk.Revit.UI;
    #endregion

    /// <summary>
    /// The dialog the ribbon button shows: Export writes the active document through
    /// ExportDatatoPOS and closes it with OK; closing the window cancels.
    /// </summary>
    public class ExportSettingsForm : Form
    {
        private UIApplication m_uiApp;

        public ExportSettingsForm(UIApplication uiApp)
        {
            m_uiApp = uiApp;
            Text = "Convert to POS file";
            Button export = new Button();
            export.Text = "Export";
            export.Click += Export_Click;
            Controls.Add(export);
        }

        private void Export_Click(object sender, EventArgs e)
        {
            // A new command for each export, so that its level map starts empty.
            new ExportDatatoPOS().Export(m_uiApp);
            DialogResult = DialogResult.OK;
        }
    }
}
