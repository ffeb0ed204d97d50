// Stand-in for Revit's API: a document read from a model file, and the collector over it. The
// model file is XML (see ../shared/PROJECT.md): each element's name is its stand-in class and
// sets its category, its attributes are read as its parameters and properties, and document
// order is collector order. Not Revit's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        private static readonly Dictionary<string, Tuple<Type, BuiltInCategory>> Kinds = new Dictionary<string, Tuple<Type, BuiltInCategory>>
        {
            { "Level", Tuple.Create(typeof(Level), BuiltInCategory.OST_Levels) },
            { "Floor", Tuple.Create(typeof(Floor), BuiltInCategory.OST_Floors) },
            { "AnalyticalModelSurface", Tuple.Create(typeof(AnalyticalModelSurface), BuiltInCategory.OST_FloorAnalytical) },
            // A sketch line of an analytical surface's outline.
            { "Curve", Tuple.Create(typeof(Element), BuiltInCategory.INVALID) },
            { "LoadCase", Tuple.Create(typeof(LoadCase), BuiltInCategory.OST_LoadCases) },
            { "BoundaryConditions", Tuple.Create(typeof(BoundaryConditions), BuiltInCategory.OST_BoundaryConditions) },
            { "AreaLoad", Tuple.Create(typeof(AreaLoad), BuiltInCategory.OST_AreaLoads) },
            { "LineLoad", Tuple.Create(typeof(LineLoad), BuiltInCategory.OST_LineLoads) },
            { "PointLoad", Tuple.Create(typeof(PointLoad), BuiltInCategory.OST_PointLoads) }
        };

        internal readonly List<Element> m_elements = new List<Element>();
        private readonly Dictionary<int, Element> m_byId = new Dictionary<int, Element>();

        /// <summary>Opens a model file: every XML element with an Id becomes an element.</summary>
        public static Document Load(string path)
        {
            Document document = new Document();
            foreach (XElement xml in XDocument.Load(path).Root.Descendants().Where(x => x.Attribute("Id") != null))
            {
                Tuple<Type, BuiltInCategory> kind = Kinds[xml.Name.LocalName];
                Element element = (Element)Activator.CreateInstance(kind.Item1);
                element.m_document = document;
                element.m_xml = xml;
                element.m_category = kind.Item2;
                document.m_elements.Add(element);
                document.m_byId.Add(element.Id.IntegerValue, element);
            }
            return document;
        }

        /// <summary>The element with that id, or null.</summary>
        public Element GetElement(ElementId id)
        {
            Element element;
            return m_byId.TryGetValue(id.IntegerValue, out element) ? element : null;
        }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> m_elements;

        public FilteredElementCollector(Document document)
        {
            m_elements = document.m_elements;
        }

        /// <summary>A model file holds no element types, so nothing is filtered out.</summary>
        public FilteredElementCollector WhereElementIsNotElementType()
        {
            return this;
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            m_elements = m_elements.Where(e => e.m_category == category);
            return this;
        }

        public FilteredElementCollector OfClass(Type type)
        {
            m_elements = m_elements.Where(type.IsInstanceOfType);
            return this;
        }

        public int GetElementCount()
        {
            return m_elements.Count();
        }

        public IEnumerator<Element> GetEnumerator() { return m_elements.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
