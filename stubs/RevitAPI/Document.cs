// Stand-in for Autodesk's Revit API: the document, read from the stand-in's XML model format
// (see stubs/models/sample.xml for the elements and attributes it understands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.Utility;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        internal readonly List<Element> elements = new List<Element>();
        private readonly ProjectLocation location = new ProjectLocation();

        internal Document(Autodesk.Revit.ApplicationServices.Application application, string path)
        {
            Application = application;
            ParameterBindings = new BindingMap(this);
            XElement root = XDocument.Load(path).Root;
            Title = (string)root.Attribute("title") ?? Path.GetFileNameWithoutExtension(path);
            location.angle = (double?)root.Attribute("northAngle") ?? 0.0;
            ProjectInformation = Add(new ProjectInfo { Name = "Project Information" }, root.Element("projectInformation"), new ElementId(1), BuiltInCategory.OST_ProjectInformation);
            foreach (XElement x in root.Elements())
                Read(x, Path.GetDirectoryName(Path.GetFullPath(path)));
        }

        public Autodesk.Revit.ApplicationServices.Application Application { get; }
        public string Title { get; }
        /// <summary>
        /// Fixed at false: this stub never marks a document as a family document, while Revit
        /// returns true when the open document is a family.
        /// </summary>
        public bool IsFamilyDocument { get { return false; } }
        public bool IsModifiable { get; internal set; }
        public ProjectInfo ProjectInformation { get; }
        public BindingMap ParameterBindings { get; }
        public Settings Settings { get; } = new Settings();
        public ProjectLocation ActiveProjectLocation { get { return location; } }

        public Element GetElement(ElementId id) { return elements.FirstOrDefault(e => e.Id == id); }

        internal void CheckModifiable()
        {
            // This stub throws System.InvalidOperationException. Revit instead raises its own
            // Autodesk.Revit.Exceptions.ModificationOutsideTransactionException for a change made
            // outside a transaction, so a catch block written for Revit's type will not catch this
            // one.
            if (!IsModifiable)
                throw new InvalidOperationException("Attempt to modify the model outside of a transaction.");
        }

        private T Add<T>(T e, XElement x, ElementId id, BuiltInCategory category) where T : Element
        {
            e.Id = id;
            e.Document = this;
            if (x != null && x.Attribute("name") != null) e.Name = (string)x.Attribute("name");
            if (category != BuiltInCategory.INVALID) e.Category = Settings.Categories[category];
            elements.Add(e);
            return e;
        }

        private void Read(XElement x, string dir)
        {
            // An element written without an id attribute gets a null Id in this stub, whereas
            // every Revit element carries an ElementId.
            ElementId id = x.Attribute("id") != null ? new ElementId((int)x.Attribute("id")) : null;
            switch (x.Name.LocalName)
            {
                case "view3d":
                    {
                        var v = Add(new View3D(), x, id, BuiltInCategory.OST_Views);
                        v.IsTemplate = (bool?)x.Attribute("template") ?? false;
                        v.IsPerspective = (bool?)x.Attribute("perspective") ?? false;
                        v.Scale = (int?)x.Attribute("scale") ?? 100;
                        v.orientation = new ViewOrientation3D(Xyz(x, "eye"), Xyz(x, "up"), Xyz(x, "forward"));
                        double[] o = Numbers(x, "outline");
                        v.Outline = new BoundingBoxUV(o[0], o[1], o[2], o[3]);
                        XElement sun = x.Element("sun");
                        if (sun != null)
                        {
                            var s = new SunAndShadowSettings
                            {
                                SunAndShadowType = (SunAndShadowType)Enum.Parse(typeof(SunAndShadowType), (string)sun.Attribute("type")),
                                RelativeToView = (bool?)sun.Attribute("relativeToView") ?? false,
                                Altitude = (double?)sun.Attribute("altitude") ?? 0.0,
                                Azimuth = (double?)sun.Attribute("azimuth") ?? 0.0,
                                ActiveFrame = (double?)sun.Attribute("activeFrame") ?? 1.0
                            };
                            foreach (XElement f in sun.Elements("frame"))
                                s.frames.Add(new[] { (double)f.Attribute("altitude"), (double)f.Attribute("azimuth") });
                            v.SunAndShadowSettings = s;
                        }
                        break;
                    }
                case "material":
                    {
                        var m = Add(new Material(), x, id, BuiltInCategory.OST_Materials);
                        double[] c = Numbers(x, "color");
                        // Without a color attribute the stub gives a fixed grey (128, 128, 128),
                        // while Revit reports the material's own colour. Components are cast to
                        // byte, so 200.7 becomes 200.
                        m.Color = c != null ? new Color((byte)c[0], (byte)c[1], (byte)c[2]) : new Color(128, 128, 128);
                        XElement a = x.Element("asset");
                        if (a != null)
                        {
                            var assetElement = Add(new AppearanceAssetElement(), a, new ElementId(1000000 + elements.Count), BuiltInCategory.INVALID);
                            assetElement.asset = ReadAsset(a, dir);
                            m.AppearanceAssetId = assetElement.Id;
                        }
                        break;
                    }
                case "element":
                    {
                        var e = Add(new GenericElement(), x, id, Category(x));
                        e.meshes.AddRange(x.Elements("mesh").Select(ReadMesh));
                        break;
                    }
                case "familySymbol":
                    {
                        var s = Add(new FamilySymbol(), x, id, Category(x));
                        s.Family = new Family { Name = (string)x.Attribute("family") };
                        s.meshes.AddRange(x.Elements("mesh").Select(ReadMesh));
                        // Instances nested under a family type go into that type's own list and
                        // are never added to the document's elements, so GetElement cannot find
                        // them. In Revit every placed family instance is an element of the
                        // document.
                        s.instances.AddRange(x.Elements("familyInstance").Select(n => ReadInstance(new FamilyInstance(), n)));
                        break;
                    }
                case "familyInstance":
                    ReadInstance(Add(new FamilyInstance(), x, id, Category(x)), x);
                    break;
                case "link":
                    {
                        var l = Add(new RevitLinkInstance(), x, id, BuiltInCategory.INVALID);
                        // The linked model is read as soon as the host is opened, so a missing
                        // link file makes opening the host throw. In Revit, a link whose file is
                        // not loaded leaves the host open, and GetLinkDocument returns null.
                        l.document = new Document(Application, Path.Combine(dir, (string)x.Attribute("document")));
                        l.transform = ReadTransform(x);
                        break;
                    }
                case "light":
                    {
                        var l = Add(new LightElement(), x, id, BuiltInCategory.OST_LightingFixtures);
                        l.transform = ReadTransform(x);
                        l.asset = ReadAsset(x, dir);
                        break;
                    }
            }
        }

        /// <summary>A placed family type; within a family type's element, it is nested in that type.</summary>
        private FamilyInstance ReadInstance(FamilyInstance i, XElement x)
        {
            i.Symbol = (FamilySymbol)GetElement(new ElementId((int)x.Attribute("symbol")));
            i.transform = ReadTransform(x);
            return i;
        }

        private static BuiltInCategory Category(XElement x)
        {
            string c = (string)x.Attribute("category");
            return c == null ? BuiltInCategory.OST_GenericModel : (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), c);
        }

        private static double[] Numbers(XElement x, string attribute)
        {
            string s = (string)x.Attribute(attribute);
            if (s == null) return null;
            return s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(t => double.Parse(t, CultureInfo.InvariantCulture)).ToArray();
        }

        private static XYZ Xyz(XElement x, string attribute)
        {
            double[] n = Numbers(x, attribute);
            return n == null ? null : new XYZ(n[0], n[1], n[2]);
        }

        private static List<XYZ> Xyzs(XElement x, string attribute)
        {
            double[] n = Numbers(x, attribute) ?? new double[0];
            return Enumerable.Range(0, n.Length / 3).Select(i => new XYZ(n[3 * i], n[3 * i + 1], n[3 * i + 2])).ToList();
        }

        private static Transform ReadTransform(XElement x)
        {
            Transform t = Transform.Identity;
            return new Transform(Xyz(x, "origin") ?? t.Origin, Xyz(x, "basisX") ?? t.BasisX, Xyz(x, "basisY") ?? t.BasisY, Xyz(x, "basisZ") ?? t.BasisZ);
        }

        private static MeshData ReadMesh(XElement x)
        {
            var m = new MeshData { Points = Xyzs(x, "points"), Normals = Xyzs(x, "normals") };
            if (x.Attribute("material") != null) m.MaterialId = new ElementId((int)x.Attribute("material"));
            double[] uv = Numbers(x, "uvs") ?? new double[0];
            for (int i = 0; i + 1 < uv.Length; i += 2) m.UVs.Add(new UV(uv[i], uv[i + 1]));
            double[] f = Numbers(x, "facets");
            for (int i = 0; i + 2 < f.Length; i += 3) m.Facets.Add(new PolymeshFacet((int)f[i], (int)f[i + 1], (int)f[i + 2]));
            return m;
        }

        private static Asset ReadAsset(XElement x, string dir)
        {
            var asset = new Asset((string)x.Attribute("name") ?? "");
            foreach (XElement p in x.Elements("property")) asset.Add(ReadProperty(p, dir));
            return asset;
        }

        /// <summary>
        /// One typed property; child property elements are the members of a Properties value, or
        /// the connected properties (e.g. a bitmap) of any other type.
        /// </summary>
        private static AssetProperty ReadProperty(XElement x, string dir)
        {
            string name = (string)x.Attribute("name");
            string value = (string)x.Attribute("value");
            AssetProperty p;
            switch ((string)x.Attribute("type"))
            {
                case "String":
                    if (name == "unifiedbitmap_Bitmap" && File.Exists(Path.Combine(dir, value)))
                        value = Path.Combine(dir, value);
                    p = new AssetPropertyString(name, value); break;
                case "Boolean": p = new AssetPropertyBoolean(name, (bool)x.Attribute("value")); break;
                case "Integer": p = new AssetPropertyInteger(name, (int)x.Attribute("value")); break;
                case "Enum": p = new AssetPropertyEnum(name, (int)x.Attribute("value")); break;
                case "Float": p = new AssetPropertyFloat(name, (float)x.Attribute("value")); break;
                case "Double": p = new AssetPropertyDouble(name, (double)x.Attribute("value")); break;
                case "Distance":
                    p = new AssetPropertyDistance(name, (double)x.Attribute("value"),
                        (DisplayUnitType)Enum.Parse(typeof(DisplayUnitType), (string)x.Attribute("unit") ?? "DUT_DECIMAL_FEET"));
                    break;
                case "DoubleArray3d":
                case "DoubleArray4d":
                    {
                        var a = new DoubleArray();
                        foreach (double d in Numbers(x, "value")) { double v = d; a.Append(ref v); }
                        p = a.Size == 3 ? (AssetProperty)new AssetPropertyDoubleArray3d(name, a) : new AssetPropertyDoubleArray4d(name, a);
                        break;
                    }
                case "Properties":
                    {
                        var props = new AssetProperties(name, AssetPropertyType.APT_Properties);
                        foreach (XElement c in x.Elements("property")) props.Add(ReadProperty(c, dir));
                        return props;
                    }
                default: throw new FormatException("Unknown asset property type in " + x);
            }
            foreach (XElement c in x.Elements("property")) p.AddConnectedProperty(ReadProperty(c, dir));
            return p;
        }
    }
}
