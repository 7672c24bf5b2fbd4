/*
 * Reads typed values from Revit asset properties by name and falls back to a caller default on any
 * mismatch, and dumps property trees as indented text. Each getter looks the property up, compares
 * its Type with the local APType numbering before casting, and returns the default on a null
 * asset, a missing property, a different type or a null value. The traverse methods recurse into
 * nested and connected properties.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Utility;
using System.IO;
using System.Globalization;
using Autodesk.Revit.DB;

namespace Torratro.Revit.IndigoExporter.Utils
{
    class AssetUtils
    {
        /// <summary>
        /// The numbers mirror Revit's asset property type codes, so t.Type can be cast straight to
        /// this enum. Code 13 has no member and matches no check or case.
        /// </summary>
        private enum APType
        {                   // AssetPropertyType.[]
            Unknown = 0,
            Properties = 1, // AssetProperties
            Boolean = 2,    // AssetPropertyBoolean
            Enumeration = 3,// AssetPropertyEnum
            Integer = 4,    // AssetPropertyInteger
            Float = 5,      // AssetPropertyFloat
            Double1 = 6,    // AssetPropertyDouble
            Double2 = 7,    // AssetPropertyDoubleArray2d
            Double3 = 8,    // AssetPropertyDoubleArray3d
            Double4 = 9,    // AssetPropertyDoubleArray4d
            Double44 = 10,  // AssetPropertyDoubleArray44
            String = 11,    // AssetPropertyString
            Time = 12,
            Distance = 14,  // AssetPropertyDistance
            Asset = 15,     // AssetPropertyAsset
            Reference = 16,  // AssetPropertyReference
            Longlong = 17,   // AssetPropertyLongLong
            ULonglong = 18,  // AssetPropertyULonglong
            List = 19,       // AssetPropertyList
            Float3 = 20      // AssetPropertyFloat3
        }

        /// <summary>
        /// Checking the type before casting keeps a mismatched property from throwing; it yields
        /// default_val instead.
        /// </summary>
        public static DoubleArray getDoubleArray4dAssetByName(AssetProperties asset, string name, DoubleArray default_val)
        {
            if(asset == null)
                return default_val;

            // A null lookup result counts as a missing property.
            AssetProperty t = asset[name];
            if(t == null)
                return default_val;

            if((APType)t.Type == APType.Double4)
            {
                AssetPropertyDoubleArray4d tc = (AssetPropertyDoubleArray4d)t;

                if(tc.Value != null)
                {
                    return tc.Value;
                }
            }

            return default_val;
        }

        public static DoubleArray getDoubleArray3dAssetByName(AssetProperties asset, string name, DoubleArray default_val)
        {
            if(asset == null)
                return default_val;

            AssetProperty t = asset[name];
            if(t == null)
                return default_val;

            if((APType)t.Type == APType.Double3)
            {
                AssetPropertyDoubleArray3d tc = (AssetPropertyDoubleArray3d)t;

                if(tc.Value != null)
                {
                    return tc.Value;
                }
            }

            return default_val;
        }

        public static bool getBooleanAssetByName(AssetProperties asset, string name, bool default_val)
        {
            if(asset == null)
                return default_val;

            AssetProperty t = asset[name];
            if(t == null)
                return default_val;

            if((APType)t.Type == APType.Boolean)
            {
                AssetPropertyBoolean tc = (AssetPropertyBoolean)t;
                return tc.Value;
            }

            return default_val;
        }

        /// <summary>
        /// Enumeration properties are not read here; getEnumAssetByName reads them.
        /// </summary>
        public static int getIntAssetByName(AssetProperties asset, string name, int default_val)
        {
            if(asset == null)
                return default_val;

            AssetProperty t = asset[name];
            if(t == null)
                return default_val;

            if((APType)t.Type == APType.Integer)
            {
                AssetPropertyInteger tc = (AssetPropertyInteger)t;
                return tc.Value;
            }

            return default_val;
        }

        /// <summary>
        /// The enum value is returned as a plain int, and its meaning is left to the caller.
        /// </summary>
        public static int getEnumAssetByName(AssetProperties asset, string name, int default_val)
        {
            if(asset == null)
                return default_val;

            AssetProperty t = asset[name];
            if(t == null)
                return default_val;

            if((APType)t.Type == APType.Enumeration)
            {
                AssetPropertyEnum tc = (AssetPropertyEnum)t;
                return tc.Value;
            }

            return default_val;
        }

        public static string getStringAssetByName(AssetProperties asset, string name, string default_val)
        {
            if(asset == null)
                return default_val;

            AssetProperty t = asset[name];
            if(t == null)
                return default_val;

            if((APType)t.Type == APType.String)
            {
                AssetPropertyString tc = (AssetPropertyString)t;
                if(tc.Value != null)
                {
                    return tc.Value;
                }
            }

            return default_val;
        }

        /// <summary>
        /// unit_type is written only when a distance property is found; otherwise the caller's
        /// value is left unchanged.
        /// </summary>
        public static double getDistanceAssetByName(AssetProperties asset, string name, double default_val, ref DisplayUnitType unit_type)
        {
            if(asset == null)
                return default_val;

            AssetProperty t = asset[name];
            if(t == null)
                return default_val;

            if((APType)t.Type == APType.Distance)
            {
                AssetPropertyDistance td = (AssetPropertyDistance)t;
                unit_type = td.DisplayUnitType;
                return td.Value;
            }

            return default_val;
        }

        /// <summary>
        /// Accepts double and float properties and widens a float, so 0.5f returns 0.5; distance
        /// properties return the default.
        /// </summary>
        public static double getScalarAssetByName(AssetProperties asset, string name, double default_val)
        {
            if(asset == null)
                return default_val;

            AssetProperty t = asset[name];
            if(t == null)
                return default_val;

            if((APType)t.Type == APType.Double1)
            {
                AssetPropertyDouble tc = (AssetPropertyDouble)t;
                return tc.Value;
            }
            else if((APType)t.Type == APType.Float)
            {
                AssetPropertyFloat tc = (AssetPropertyFloat)t;
                return tc.Value;
            }

            return default_val;
        }

        // Debugging functions for inspecting asset properties.
        public static void traverseAssetProperties(AssetProperties asset, TextWriter file, string tabs)
        {
            if(asset == null)
                return;

            // Each call adds a tab, and the Properties and Asset cases below add another, so a
            // nested level is indented two tabs deeper: children start at "\t" and their children
            // at "\t\t\t".
            for(int i = 0; i < asset.Size; i++)
            {
                AssetProperty ap = asset[i];
                traverseAssetProperty(ap, file, tabs + "\t");
            }
        }

        public static void traverseAssetProperty(AssetProperty ap, TextWriter file, string tabs)
        {
            if(ap == null)
                return;

            file.WriteLine(tabs + "AssetProperty.Name: " + ap.Name);
            file.WriteLine(tabs + "AssetProperty.Type: " + ap.Type.ToString());

            // Only the listed types print a value line; any other type prints just its name and
            // type.
            switch((APType)ap.Type)
            {
                case APType.Properties: // Value of type AssetProperties
                {
                    AssetProperties prop = (AssetProperties)ap;
                    traverseAssetProperties(prop, file, tabs + "\t");
                    break;
                }
                case APType.Asset: // Value of type AssetProperties
                {
                    AssetProperties prop = (AssetProperties)ap;
                    traverseAssetProperties(prop, file, tabs + "\t");
                    break;
                }
                case APType.String: // Value of type string
                {
                    AssetPropertyString apstring = (AssetPropertyString)ap;
                    file.WriteLine(tabs + "AssetPropertyString.Value: " + apstring.Value);
                    break;
                }
                case APType.Boolean: // Value of type bool
                {
                    AssetPropertyBoolean apbool = (AssetPropertyBoolean)ap;
                    file.WriteLine(tabs + "AssetPropertyBoolean.Value: " + apbool.Value.ToString());
                    break;
                }
                case APType.Enumeration: // Value of type int
                {
                    AssetPropertyEnum apenum = (AssetPropertyEnum)ap;
                    file.WriteLine(tabs + "AssetPropertyEnum.Value: " + apenum.Value);
                    break;
                }
                case APType.Float: // Value of type float
                {
                    AssetPropertyFloat apfloat = (AssetPropertyFloat)ap;
                    // Invariant culture keeps the decimal point as '.' whatever the system locale.
                    file.WriteLine(tabs + "AssetPropertyFloat.Value: " + apfloat.Value.ToString(CultureInfo.InvariantCulture));
                    break;
                }
                case APType.Double3: // Value of type Autodesk.Revit.DB.DoubleArray
                {
                    AssetPropertyDoubleArray3d apda3d = (AssetPropertyDoubleArray3d)ap;
                    // Arrays of another length print their size instead of their values.
                    if(apda3d.Value.Size == 3)
                    {
                        file.WriteLine(tabs + "AssetPropertyDoubleArray3d.Value: " + apda3d.Value[0] + ", " + apda3d.Value[1] + ", " + apda3d.Value[2]);
                    }
                    else
                    {
                        file.WriteLine(tabs + "AssetPropertyDoubleArray3d.Value: Invalid size(" + apda3d.Value.Size + ")");
                    }
                    break;
                }
            }

            file.WriteLine();

            // Connected properties are printed after the blank line, one tab deeper than their
            // owner.
            IList<AssetProperty> apc = ap.GetAllConnectedProperties();
            foreach(AssetProperty t in apc)
            {
                traverseAssetProperty(t, file, tabs + "\t");
            }
        }
    }
}
