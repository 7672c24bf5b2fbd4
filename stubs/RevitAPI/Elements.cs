// Stand-in for Autodesk's Revit API: elements, categories, views, materials and collectors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Utility;

namespace Autodesk.Revit.DB
{
    public class ElementId
    {
        public ElementId(int id) { IntegerValue = id; }
        public static ElementId InvalidElementId { get { return new ElementId(-1); } }
        public int IntegerValue { get; }
        public static bool operator ==(ElementId a, ElementId b) { return Equals(a, b); }
        public static bool operator !=(ElementId a, ElementId b) { return !Equals(a, b); }
        public override bool Equals(object obj) { return obj is ElementId && ((ElementId)obj).IntegerValue == IntegerValue; }
        public override int GetHashCode() { return IntegerValue; }
        public override string ToString() { return IntegerValue.ToString(); }
    }

    public enum BuiltInCategory
    {
        INVALID = -1, OST_ProjectInformation = -2000001, OST_Materials = -2000002, OST_Views = -2000003,
        OST_Walls = -2000004, OST_Floors = -2000005, OST_Roofs = -2000006, OST_Furniture = -2000007,
        OST_LightingFixtures = -2000008, OST_GenericModel = -2000009, OST_Topography = -2000010
    }

    public enum BuiltInParameter { INVALID = -1 }

    public class Category
    {
        /// <summary>
        /// Name is the enum name after its four-character prefix, so OST_LightingFixtures gives
        /// LightingFixtures, whereas Revit gives the category's display name, such as Lighting
        /// Fixtures.
        /// </summary>
        public Category(BuiltInCategory bic) { Id = new ElementId((int)bic); Name = bic.ToString().Substring(4); }
        public ElementId Id { get; }
        public string Name { get; }
    }

    public class Categories
    {
        private readonly Dictionary<BuiltInCategory, Category> map = new Dictionary<BuiltInCategory, Category>();
        public Category this[BuiltInCategory bic]
        {
            get
            {
                Category c;
                if (!map.TryGetValue(bic, out c))
                    map[bic] = c = new Category(bic);
                return c;
            }
        }
    }

    public class Settings
    {
        public Categories Categories { get; } = new Categories();
    }

    public class Element
    {
        internal readonly List<Parameter> parameters = new List<Parameter>();
        public ElementId Id { get; internal set; }
        public virtual string Name { get; set; }
        public Category Category { get; internal set; }
        public Document Document { get; internal set; }
        /// <summary>
        /// Lists only the shared parameters added through a binding, while Revit's Parameters also
        /// includes the element's built-in parameters.
        /// </summary>
        public ParameterSet Parameters { get { return new ParameterSet(parameters); } }
        public Parameter get_Parameter(Guid guid)
        {
            return parameters.FirstOrDefault(p => p.Definition is ExternalDefinition && ((ExternalDefinition)p.Definition).GUID == guid);
        }
        /// <summary>
        /// Always null in this stub, whatever the element, whereas Revit returns the built-in
        /// parameter when the element has it.
        /// </summary>
        public Parameter get_Parameter(BuiltInParameter parameterId) { return null; }
    }

    public class ProjectInfo : Element { }

    public class AppearanceAssetElement : Element
    {
        internal Asset asset;
        public Asset GetRenderingAsset() { return asset; }
    }

    public class Material : Element
    {
        public Color Color { get; set; }
        public ElementId AppearanceAssetId { get; set; } = ElementId.InvalidElementId;
    }

    public class Family : Element { }

    /// <summary>A family type; its geometry is in the family's own coordinates.</summary>
    public class FamilySymbol : Element
    {
        public Family Family { get; internal set; }
        internal readonly List<MeshData> meshes = new List<MeshData>();
        internal readonly List<FamilyInstance> instances = new List<FamilyInstance>();
    }

    public class FamilyInstance : Element
    {
        public FamilySymbol Symbol { get; internal set; }
        internal Transform transform = Transform.Identity;
        public Transform GetTransform() { return transform; }
    }

    /// <summary>An element whose geometry is a set of triangle meshes in model coordinates.</summary>
    public class GenericElement : Element
    {
        internal readonly List<MeshData> meshes = new List<MeshData>();
    }

    /// <summary>A linked model: another document placed with a transform.</summary>
    public class RevitLinkInstance : Element
    {
        internal Document document;
        internal Transform transform = Transform.Identity;
    }

    /// <summary>A light source: a transform and a light asset.</summary>
    public class LightElement : Element
    {
        internal Transform transform = Transform.Identity;
        internal Asset asset;
    }

    internal class MeshData
    {
        public ElementId MaterialId = ElementId.InvalidElementId;
        public List<XYZ> Points = new List<XYZ>();
        public List<XYZ> Normals = new List<XYZ>();
        public List<UV> UVs = new List<UV>();
        public List<PolymeshFacet> Facets = new List<PolymeshFacet>();
    }

    public class LocationPoint
    {
        public XYZ Point { get; set; }
        public double Rotation { get; set; }
    }

    public class ProjectPosition
    {
        public double Angle { get; set; }
    }

    public class ProjectLocation
    {
        internal double angle;
        public ProjectPosition get_ProjectPosition(XYZ point) { return new ProjectPosition { Angle = angle }; }
    }

    public class View : Element
    {
        public bool IsTemplate { get; set; }
        public int Scale { get; set; } = 100;
        public BoundingBoxUV Outline { get; set; }
        public SunAndShadowSettings SunAndShadowSettings { get; set; }
    }

    public class View3D : View
    {
        public bool IsPerspective { get; set; }
        internal ViewOrientation3D orientation;
        public ViewOrientation3D GetOrientation() { return orientation; }
    }

    public class ViewOrientation3D
    {
        public ViewOrientation3D(XYZ eyePosition, XYZ upDirection, XYZ forwardDirection)
        {
            EyePosition = eyePosition; UpDirection = upDirection; ForwardDirection = forwardDirection;
        }
        public XYZ EyePosition { get; }
        public XYZ UpDirection { get; }
        public XYZ ForwardDirection { get; }
    }

    public enum SunAndShadowType { StillImage, OneDayStudy, MultiDayStudy, Lighting }

    /// <summary>Sun position: fixed angles for Lighting, otherwise one (altitude, azimuth) pair per frame.</summary>
    public class SunAndShadowSettings : Element
    {
        internal readonly List<double[]> frames = new List<double[]>();
        public SunAndShadowType SunAndShadowType { get; set; }
        public bool RelativeToView { get; set; }
        public double Altitude { get; set; }
        public double Azimuth { get; set; }
        public double ActiveFrame { get; set; } = 1;
        public int NumberOfFrames { get { return frames.Count; } }
        public bool IsFrameValid(double frame) { return frame >= 1 && frame <= frames.Count; }
        public double GetFrameAltitude(double frame) { return frames[(int)frame - 1][0]; }
        public double GetFrameAzimuth(double frame) { return frames[(int)frame - 1][1]; }
    }

    public class ViewSet : IEnumerable
    {
        private readonly List<View> views = new List<View>();
        public bool Insert(View view) { views.Add(view); return true; }
        public IEnumerator GetEnumerator() { return views.GetEnumerator(); }
    }

    public class ElementSet { }

    public class FilteredElementCollector
    {
        private IEnumerable<Element> elements;
        public FilteredElementCollector(Document document) { elements = document.elements; }
        public FilteredElementCollector OfClass(Type type) { elements = elements.Where(type.IsInstanceOfType).ToList(); return this; }
        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            elements = elements.Where(e => e.Category != null && e.Category.Id.IntegerValue == (int)category).ToList();
            return this;
        }
        /// <summary>
        /// Revit refuses to iterate a collector that has no filter applied, but this stub lets a
        /// fresh collector iterate over all the document's elements.
        /// </summary>
        public FilteredElementIterator GetElementIterator() { return new FilteredElementIterator(elements.ToList()); }
    }

    /// <summary>
    /// Starts before the first element; Current or MoveNext enters it, so both the
    /// IsDone/Current/MoveNext and the MoveNext/Current loop visit every element once.
    /// </summary>
    public class FilteredElementIterator
    {
        private readonly List<Element> elements;
        private int index = -1;
        internal FilteredElementIterator(List<Element> elements_) { elements = elements_; }
        public bool IsDone() { return Math.Max(index, 0) >= elements.Count; }
        public Element Current
        {
            get
            {
                if (index < 0) index = 0;
                return index < elements.Count ? elements[index] : null;
            }
        }
        public bool MoveNext() { index++; return index < elements.Count; }
    }
}
