using System;
using Autodesk.Revit.DB;

namespace Rvt_to_Pos
{
    /// <summary>
    /// Converts lengths from Revit's internal unit, decimal feet, into the units written to the POS file.
    /// </summary>
    public static class Unit
    {
        public static double CovertFromAPI(DisplayUnitType dut, double value)
        {
            switch (dut)
            {
                case DisplayUnitType.DUT_METERS:
                    return value * 0.3048;
                case DisplayUnitType.DUT_MILLIMETERS:
                    return value * 304.8;
                default:
                    throw new ArgumentOutOfRangeException("dut");
            }
        }
    }
}
