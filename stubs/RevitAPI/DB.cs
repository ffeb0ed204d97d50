// Stand-in for Revit's API: the database types that the add-in reads. Each element keeps the
// model file's XML element it was read from and answers from its attributes (see Document.cs).
// Not Revit's code.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Levels,
        OST_Floors,
        OST_FloorAnalytical,
        OST_LoadCases,
        OST_BoundaryConditions,
        OST_AreaLoads,
        OST_LineLoads,
        OST_PointLoads
    }

    public enum BuiltInParameter
    {
        DATUM_TEXT,
        LEVEL_ELEV,
        STRUCTURAL_FLOOR_CORE_THICKNESS,
        STRUCTURAL_BOUNDARY_CONDITION_TRANSLATION_X,
        STRUCTURAL_BOUNDARY_CONDITION_TRANSLATION_Y,
        STRUCTURAL_BOUNDARY_CONDITION_TRANSLATION_Z,
        STRUCTURAL_BOUNDARY_CONDITION_ROTATION_X,
        STRUCTURAL_BOUNDARY_CONDITION_ROTATION_Y,
        STRUCTURAL_BOUNDARY_CONDITION_ROTATION_Z,
        BOUNDARY_LINEAR_DIRECTION_PARAM,
        LINE_LOAD_TYPE_PARAM
    }

    public enum DisplayUnitType { DUT_METERS, DUT_MILLIMETERS }

    public class ElementId
    {
        public ElementId(int id)
        {
            IntegerValue = id;
        }

        public int IntegerValue { get; private set; }
    }

    /// <summary>The elements a command is handed as selected; the host hands an empty set.</summary>
    public class ElementSet
    {
    }

    public class Element
    {
        internal Document m_document;
        internal XElement m_xml;
        internal BuiltInCategory m_category;

        public ElementId Id { get { return IdAttribute("Id"); } }

        public ElementId LevelId { get { return IdAttribute("LevelId"); } }

        /// <summary>A LocationCurve for an element drawn from Start to End, else null.</summary>
        public Location Location
        {
            get { return m_xml.Attribute("Start") == null ? null : new LocationCurve(Curve.Read(m_xml)); }
        }

        /// <summary>The attribute named like the parameter, or null where the element has none.</summary>
        public Parameter get_Parameter(BuiltInParameter parameterId)
        {
            XAttribute attribute = m_xml.Attribute(parameterId.ToString());
            return attribute == null ? null : new Parameter(attribute.Value);
        }

        internal ElementId IdAttribute(string name)
        {
            return IdAttribute(m_xml, name);
        }

        internal static ElementId IdAttribute(XElement xml, string name)
        {
            XAttribute attribute = xml.Attribute(name);
            return new ElementId(attribute == null ? -1 : int.Parse(attribute.Value, CultureInfo.InvariantCulture));
        }

        internal Element Referenced(string name)
        {
            return m_document.GetElement(IdAttribute(name));
        }

        internal XYZ PointAttribute(string name)
        {
            return XYZ.Parse(m_xml.Attribute(name).Value);
        }
    }

    public class Parameter
    {
        private readonly string m_value;

        internal Parameter(string value)
        {
            m_value = value;
        }

        /// <summary>
        /// AsString here gives the attribute's text for every parameter, numeric ones included,
        /// where Revit gives null for a parameter that does not store a string.
        /// </summary>
        public string AsString() { return m_value; }

        public double AsDouble() { return double.Parse(m_value, CultureInfo.InvariantCulture); }

        public int AsInteger() { return int.Parse(m_value, CultureInfo.InvariantCulture); }
    }

    public class Level : Element
    {
        /// <summary>
        /// Elevation here is read from the LEVEL_ELEV attribute and throws when a level in the
        /// model file lacks it, whereas Revit's Level always has an elevation.
        /// </summary>
        public double Elevation { get { return get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble(); } }
    }

    public class Floor : Element
    {
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        /// <summary>Reads "x y z".</summary>
        internal static XYZ Parse(string text)
        {
            double[] v = text.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new XYZ(v[0], v[1], v[2]);
        }
    }

    /// <summary>A bound line from its start to its end point.</summary>
    public class Curve
    {
        private readonly XYZ[] m_endPoints;

        internal Curve(XYZ start, XYZ end)
        {
            m_endPoints = new[] { start, end };
        }

        public XYZ GetEndPoint(int index)
        {
            return m_endPoints[index];
        }

        internal static Curve Read(XElement xml)
        {
            return new Curve(XYZ.Parse(xml.Attribute("Start").Value), XYZ.Parse(xml.Attribute("End").Value));
        }
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> m_curves;

        internal CurveLoop(IEnumerable<Curve> curves)
        {
            m_curves = curves.ToList();
        }

        public IEnumerator<Curve> GetEnumerator() { return m_curves.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Location
    {
    }

    public class LocationCurve : Location
    {
        internal LocationCurve(Curve curve)
        {
            Curve = curve;
        }

        public Curve Curve { get; private set; }
    }

    public class Plane
    {
        internal Plane(XYZ normal)
        {
            Normal = normal;
        }

        public XYZ Normal { get; private set; }
    }

    /// <summary>An analytical element; ElementId names the physical element it belongs to.</summary>
    public class AnalyticalModel : Element
    {
        public ElementId GetElementId()
        {
            return IdAttribute("ElementId");
        }
    }

    public class AnalyticalModelSurface : AnalyticalModel
    {
        /// <summary>The surface's outline: one component for each child Curve element, in order.</summary>
        public IList<AnalyticalModelSketchComponent> GetAnalyticalModelSketchComponents()
        {
            return m_xml.Elements("Curve")
                .Select(c => new AnalyticalModelSketchComponent(IdAttribute(c, "Id")))
                .ToList();
        }

        public Plane GetPlane()
        {
            return new Plane(PointAttribute("Normal"));
        }

        public bool HasOpenings()
        {
            return (bool?)m_xml.Attribute("HasOpenings") ?? false;
        }
    }

    public class AnalyticalModelSketchComponent
    {
        private readonly ElementId m_componentElementId;

        internal AnalyticalModelSketchComponent(ElementId componentElementId)
        {
            m_componentElementId = componentElementId;
        }

        public ElementId GetComponentElementId()
        {
            return m_componentElementId;
        }
    }
}
