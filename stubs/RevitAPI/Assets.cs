// Stand-in for Autodesk's Revit API: rendering assets and their typed, connectable properties.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Utility
{
    public enum AssetPropertyType
    {
        APT_Unknown = 0, APT_Properties = 1, APT_Boolean = 2, APT_Enum = 3, APT_Integer = 4, APT_Float = 5,
        APT_Double = 6, APT_DoubleArray2d = 7, APT_DoubleArray3d = 8, APT_DoubleArray4d = 9, APT_String = 11,
        APT_Distance = 14, APT_Asset = 15
    }

    public enum AssetType { Appearance }

    public class AssetProperty
    {
        private readonly List<AssetProperty> connected = new List<AssetProperty>();
        /// <summary>
        /// Revit's asset property classes have no public constructors and come only from documents
        /// or libraries; this stub gives every property class a public constructor so that its
        /// document reader can build assets from XML.
        /// </summary>
        public AssetProperty(string name, AssetPropertyType type) { Name = name; Type = type; }
        public string Name { get; }
        public AssetPropertyType Type { get; }
        public int NumberOfConnectedProperties { get { return connected.Count; } }
        public AssetProperty GetConnectedProperty(int index) { return connected[index]; }
        public IList<AssetProperty> GetAllConnectedProperties() { return connected; }
        public void AddConnectedProperty(AssetProperty property) { connected.Add(property); }
    }

    public class AssetProperties : AssetProperty
    {
        private readonly List<AssetProperty> properties = new List<AssetProperty>();
        public AssetProperties(string name, AssetPropertyType type) : base(name, type) { }
        public int Size { get { return properties.Count; } }
        public AssetProperty this[int index] { get { return properties[index]; } }
        public AssetProperty this[string name] { get { return properties.Find(p => p.Name == name); } }
        public void Add(AssetProperty property) { properties.Add(property); }
    }

    public class Asset : AssetProperties
    {
        public Asset(string name) : base(name, AssetPropertyType.APT_Asset) { }
        public string LibraryName { get; set; }
    }

    public class AssetPropertyString : AssetProperty
    {
        public AssetPropertyString(string name, string value) : base(name, AssetPropertyType.APT_String) { Value = value; }
        public string Value { get; }
    }

    public class AssetPropertyBoolean : AssetProperty
    {
        public AssetPropertyBoolean(string name, bool value) : base(name, AssetPropertyType.APT_Boolean) { Value = value; }
        public bool Value { get; }
    }

    public class AssetPropertyInteger : AssetProperty
    {
        public AssetPropertyInteger(string name, int value) : base(name, AssetPropertyType.APT_Integer) { Value = value; }
        public int Value { get; }
    }

    public class AssetPropertyEnum : AssetProperty
    {
        public AssetPropertyEnum(string name, int value) : base(name, AssetPropertyType.APT_Enum) { Value = value; }
        public int Value { get; }
    }

    public class AssetPropertyFloat : AssetProperty
    {
        public AssetPropertyFloat(string name, float value) : base(name, AssetPropertyType.APT_Float) { Value = value; }
        public float Value { get; }
    }

    public class AssetPropertyDouble : AssetProperty
    {
        public AssetPropertyDouble(string name, double value) : base(name, AssetPropertyType.APT_Double) { Value = value; }
        public double Value { get; }
    }

    public class AssetPropertyDistance : AssetProperty
    {
        public AssetPropertyDistance(string name, double value, DisplayUnitType unit) : base(name, AssetPropertyType.APT_Distance) { Value = value; DisplayUnitType = unit; }
        public double Value { get; }
        public DisplayUnitType DisplayUnitType { get; }
    }

    public class AssetPropertyDoubleArray3d : AssetProperty
    {
        public AssetPropertyDoubleArray3d(string name, DoubleArray value) : base(name, AssetPropertyType.APT_DoubleArray3d) { Value = value; }
        public DoubleArray Value { get; }
    }

    public class AssetPropertyDoubleArray4d : AssetProperty
    {
        public AssetPropertyDoubleArray4d(string name, DoubleArray value) : base(name, AssetPropertyType.APT_DoubleArray4d) { Value = value; }
        public DoubleArray Value { get; }
    }
}
