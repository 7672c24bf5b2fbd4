/*
 * Gathers the exporter's fixed names and values. Folder paths are built from environment variables
 * or special folders each time they are read. The pairs of names and GUIDs identify the document
 * parameters that hold settings and materials, together with their version tags. Unit factors
 * convert Revit's feet and inches to meters.
 */
namespace Torratro.Revit.IndigoExporter
{
    using System;

    static class RevigoConstants
    {
        public static string Temp_Dir
        {
            get
            {
                // If TEMP is unset this returns null, and the concatenation in Export_Temp_Dir
                // then yields only the suffix.
                return Environment.GetEnvironmentVariable("TEMP");
            }
        }
        public static string Export_Temp_Dir
        {
            get
            {   
                return Temp_Dir + @"\IndigoForRevit";
            }
        }
        public static string App_Dir
        {
            get
            {   
                return Environment.GetEnvironmentVariable("APPDATA") + @"\Indigo for Revit";
            }
        }
        public static string Revitini_Dir
        {
            get
            {   
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Autodesk\Revit\Autodesk Revit 2017\Revit.ini";
            }
        }
        public static string Default_IES_Dir
        {
            get
            {   
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Autodesk\2017\IES";
            }
        }

        public const string ParamSettingsName = "RevigoSettings";
        /// <summary>
        /// SettingsDatabase builds a Guid from this string to read and write the serialized
        /// settings, so changing it would lose access to settings already stored in documents.
        /// </summary>
        public const string ParamSettingsGuid = "D0D60F2D-30EB-4140-A262-2992E0B8984F";
        public const string ParamSettingsVersionName = "RevigoSettingsVersion";
        public const string ParamSettingsVersionGuid = "9FCED657-7DE6-4034-AE12-DDEC69C341A3";
        public const string ParamMaterialsName = "RevigoMaterials";
        public const string ParamMaterialsGuid = "F2B760CA-2A39-4215-9BD7-73294A325B65";
        public const string ParamMaterialsVersionName = "RevigoMaterialsVersion";
        public const string ParamMaterialsVersionGuid = "B31C3AB5-A796-477A-B2D7-2C900AB1A6E4";
        public const string ParamGroupName = "RevigoParameters";

        public static string Shared_Param_File_Path
        {
            get
            {
                return App_Dir + @"\SharedParams.txt";
            }
        }
        /// <summary>
        /// Exact factor: 10 feet × 0.3048 = 3.048 meters. It is used for camera positions and
        /// orthographic sensor widths.
        /// </summary>
        public static double FeetToMeters = 0.3048;
        public static double InchesToMeters = 0.0254;
    }
}
