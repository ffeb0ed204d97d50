// Stand-in for Revit's API: the structural types that the add-in reads, answering from the model
// file's attributes like every element (see DB.cs). Not Revit's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB.Structure
{
    public enum BoundaryConditionsType { Point, Line, Area }

    public class BoundaryConditions : Element
    {
        public BoundaryConditionsType GetBoundaryConditionsType()
        {
            return (BoundaryConditionsType)Enum.Parse(typeof(BoundaryConditionsType), m_xml.Attribute("Type").Value);
        }

        public XYZ Point { get { return PointAttribute("Point"); } }

        public Curve GetCurve()
        {
            return Curve.Read(m_xml);
        }

        public AnalyticalModel HostElement { get { return (AnalyticalModel)Referenced("HostElement"); } }
    }

    public class LoadCase : Element
    {
        public int Number { get { return int.Parse(m_xml.Attribute("Number").Value, CultureInfo.InvariantCulture); } }
    }

    public class LoadBase : Element
    {
        public LoadCase LoadCase { get { return (LoadCase)Referenced("LoadCase"); } }
    }

    public class AreaLoad : LoadBase
    {
        public IList<CurveLoop> GetLoops()
        {
            return m_xml.Elements("CurveLoop").Select(l => new CurveLoop(l.Elements("Curve").Select(Curve.Read))).ToList();
        }
    }

    public class LineLoad : LoadBase
    {
        public XYZ StartPoint { get { return PointAttribute("Start"); } }
        public XYZ EndPoint { get { return PointAttribute("End"); } }
        public XYZ ForceVector1 { get { return PointAttribute("ForceVector1"); } }
        public XYZ ForceVector2 { get { return PointAttribute("ForceVector2"); } }
    }

    /// <summary>
    /// PointLoad here adds nothing to LoadBase, whereas Revit's point load exposes its point and
    /// force vector.
    /// </summary>
    public class PointLoad : LoadBase
    {
    }
}

namespace Autodesk.Revit.DB.Structure.StructuralSections
{
    /// <summary>Not called: ExportDatatoPOS.cs only names this namespace in a using.</summary>
    public abstract class StructuralSection
    {
    }
}
