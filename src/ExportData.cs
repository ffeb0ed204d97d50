using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

namespace Rvt_to_Pos
{
    /// <summary>
    /// Class for getting the value of Revit object needed for POS
    /// </summary>
    public class ExportData
    {
        /// <summary>
        /// Nothing shown assigns m_dut, so Dut returns the enum's default value until a derived
        /// class sets it.
        /// </summary>
        protected DisplayUnitType m_dut;
        public DisplayUnitType Dut
        {
            get { return m_dut; }
        }

        /// <summary>
        /// Stays null until the Levelscol setter assigns a collector, so readers must handle null.
        /// </summary>
        protected FilteredElementCollector m_Levelscol;
        public FilteredElementCollector Levelscol
        {
            get { return m_Levelscol; }
            set { m_Levelscol = value; }
        }


        /// <summary>
        /// Contructeur for ExportData Class
        /// </summary>
        /// <param name="application"></param>
        public ExportData(UIApplication application)
        {
        }

        

    }
}
