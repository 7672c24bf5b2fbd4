/*
 * Holds the render options the exporter works from, in two class shapes. The older class is plain
 * [Serializable], so a formatter stores it field by field. The V2 class adds advanced options and
 * implements ISerializable, which lets it read and write each field under a named key. A V2 object
 * can be built from an older object: every shared field is copied and the V2-only fields keep
 * their defaults. Both classes start from the same default values, set in initialise() for V2 and
 * in the constructor for the older class.
 */
namespace Torratro.Revit.IndigoExporter.Databases
{
    using System;
    using System.Collections.Generic;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Linq;
    using Torratro.Revit.IndigoExporter.Utils;

    /// <summary>
    /// Serialized through GetObjectData and the protected (SerializationInfo, StreamingContext)
    /// constructor, so the key strings in those two methods must stay identical for stored settings
    /// to load back.
    /// </summary>
    [Serializable]
    public class RevigoRenderSettingsV2 : ISerializable
    {
        public int width;
        public int height;
        public int dpiIndex; //direct from UI
        public int sizeIndex; //direct from UI
        public int orientationIndex; //direct from UI
        /// <summary>
        /// When true, dpiIndex and sizeIndex decide the output size; when false, width and height
        /// do.
        /// </summary>
        public bool usePrint; //determines whether to use dpiIndex and sizeIndex or width and height.

        public string cameraName; //direct from UI

        public int exposurePreset;
        public string whitePoint;
        public string film;
        public float ISO;
        public float EV;
        public float shutterSpeed;
        public float fNumber;
        public int lightingEnv;
        public int optimizeForOption;

        public int envSetting; //direct from UI
        public string envmapPath; //direct from UI
        public float envmapTemperature;
        public float envmapLuminance;
        public float envmapAzimuth;
        public float envmapElevation;

        //advanced settings
        public bool archGlassAcceleration;
        public bool vignetting;
        public bool useNetwork;
        public bool grassScatterCulling;
        public int grassScatterDensity;
        /// <summary>
        /// Created by this field initializer rather than in initialise(). Deserialization replaces
        /// it with the stored list, or with a fresh empty list when none is given as the default.
        /// </summary>
        public List<string> grassScatterMaterials = new List<string>();
        public bool gpuMode;

        /// <summary>
        /// Upgrades older settings. It is called with the result of an older-format read, which can
        /// be null when that read failed, so it must cope with a missing source.
        /// </summary>
        public RevigoRenderSettingsV2(RevigoRenderSettings v1)
        {
            // Defaults are set first so that any field the older class lacks, and every field when
            // v1 is null, still has a usable value.
            initialise();
            // With null input the object stays at its defaults, so a failed older-format read
            // still yields working settings.
            if(v1 != null)
            {
                width = v1.width;
                height = v1.height;
                dpiIndex = v1.dpiIndex;
                sizeIndex = v1.sizeIndex;
                orientationIndex = v1.orientationIndex;
                usePrint = v1.usePrint;
                cameraName = v1.cameraName;
                exposurePreset = v1.exposurePreset;
                whitePoint = v1.whitePoint;
                film = v1.film;
                ISO = v1.ISO;
                EV = v1.EV;
                shutterSpeed = v1.shutterSpeed;
                fNumber = v1.fNumber;
                lightingEnv = v1.lightingEnv;
                optimizeForOption = v1.optimizeForOption;
                envSetting = v1.envSetting;
                envmapPath = v1.envmapPath;
                envmapTemperature = v1.envmapTemperature;
                envmapLuminance = v1.envmapLuminance;
                envmapAzimuth = v1.envmapAzimuth;
                envmapElevation = v1.envmapElevation;
                archGlassAcceleration = v1.archGlassAcceleration;
            }
        }

        public RevigoRenderSettingsV2()
        {
            initialise();
        }

        /// <summary>
        /// Called by the formatter when a V2 object is read back.
        /// </summary>
        protected RevigoRenderSettingsV2( SerializationInfo info, StreamingContext context)
        {
            // Runs before any read so that each field already holds its default value. That value
            // is passed alongside each key as the second argument.
            initialise();

            width = info.deserializeInt32("width", width);
            height = info.deserializeInt32("height", height);
            dpiIndex = info.deserializeInt32("dpiIndex", dpiIndex);
            sizeIndex = info.deserializeInt32("sizeIndex", sizeIndex);
            orientationIndex = info.deserializeInt32("orientationIndex", orientationIndex);
            usePrint = info.deserializeBool("usePrint", usePrint);

            cameraName = info.deserializeString("cameraName", cameraName);

            exposurePreset = info.deserializeInt32("exposurePreset", exposurePreset);
            whitePoint = info.deserializeString("whitePoint", whitePoint);
            film = info.deserializeString("film", film);
            ISO = info.deserializeFloat("ISO", ISO);
            EV = info.deserializeFloat("EV", EV);
            shutterSpeed = info.deserializeFloat("shutterSpeed", shutterSpeed);
            fNumber = info.deserializeFloat("fNumber", fNumber);
            lightingEnv = info.deserializeInt32("lightingEnv", lightingEnv);
            optimizeForOption = info.deserializeInt32("optimizeForOption", optimizeForOption);

            envSetting = info.deserializeInt32("envSetting", envSetting);
            envmapPath = info.deserializeString("envmapPath", envmapPath);
            envmapTemperature = info.deserializeFloat("envmapTemperature", envmapTemperature);
            envmapLuminance = info.deserializeFloat("envmapLuminance", envmapLuminance);
            envmapElevation = info.deserializeFloat("envmapElevation", envmapElevation);
            envmapAzimuth = info.deserializeFloat("envmapAzimuth", envmapAzimuth);

            archGlassAcceleration = info.deserializeBool("archGlassAcceleration", archGlassAcceleration);
            vignetting = info.deserializeBool("vignetting", vignetting);
            useNetwork = info.deserializeBool("useNetwork", useNetwork);
            grassScatterCulling = info.deserializeBool("grassScatterCulling", grassScatterCulling);
            grassScatterDensity = info.deserializeInt32("grassScatterDensity", grassScatterDensity);
            // The list is read as an object of type List<string>, with a new empty list as the
            // fallback argument, and is then cast back to List<string>.
            grassScatterMaterials = (List<string>)info.deserializeObject("grassScatterMaterials", (new List<string>()).GetType(), new List<string>() );
            gpuMode = info.deserializeBool("gpuMode", gpuMode);
        }

        /// <summary>
        /// Writes every field under the same key the deserializing constructor reads. A field added
        /// here needs a matching read there, and the reverse.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("width", width);
            info.AddValue("height", height);
            info.AddValue("dpiIndex", dpiIndex);
            info.AddValue("sizeIndex", sizeIndex);
            info.AddValue("orientationIndex", orientationIndex);
            info.AddValue("usePrint", usePrint);

            info.AddValue("cameraName", cameraName);

            info.AddValue("exposurePreset", exposurePreset);
            info.AddValue("whitePoint", whitePoint);
            info.AddValue("film", film);
            info.AddValue("ISO", ISO);
            info.AddValue("EV", EV);
            info.AddValue("shutterSpeed", shutterSpeed);
            info.AddValue("fNumber", fNumber);
            info.AddValue("lightingEnv", lightingEnv);
            info.AddValue("optimizeForOption", optimizeForOption);

            info.AddValue("envSetting", envSetting);
            info.AddValue("envmapPath", envmapPath);
            info.AddValue("envmapTemperature", envmapTemperature);
            info.AddValue("envmapLuminance", envmapLuminance);
            info.AddValue("envmapElevation", envmapElevation);
            info.AddValue("envmapAzimuth", envmapAzimuth);

            info.AddValue("archGlassAcceleration", archGlassAcceleration);
            info.AddValue("vignetting", vignetting);
            info.AddValue("useNetwork", useNetwork);
            info.AddValue("grassScatterCulling", grassScatterCulling);
            info.AddValue("grassScatterDensity", grassScatterDensity);
            // The list's runtime type is passed explicitly so the read can request the same type.
            info.AddValue("grassScatterMaterials", grassScatterMaterials, grassScatterMaterials.GetType());
            info.AddValue("gpuMode", gpuMode);
        }

        /// <summary>
        /// Shared by both V2 constructors and the deserializing constructor. The values match the
        /// older class's constructor, so upgraded and fresh settings start out the same.
        /// </summary>
        private void initialise()
        {
            width = 800;
            height = 600;
            dpiIndex = 0;
            sizeIndex = 4;
            orientationIndex = 0;
            usePrint = true;

            cameraName = "";

            exposurePreset = 0;
            whitePoint = "D65";
            film = "dscs315.txt";
            ISO = 100.0f;
            EV = 0.0f;
            shutterSpeed = 100.0f;
            fNumber = 16f;
            lightingEnv = 0;
            optimizeForOption = 0;

            envSetting = 0;
            envmapPath = "";
            envmapTemperature = 6500.0f;
            envmapLuminance = 50.0f;
            envmapElevation = 0.0f;
            envmapAzimuth = 0.0f;

            archGlassAcceleration = true;
            vignetting = true;
            useNetwork = false;

            grassScatterCulling = true;
            grassScatterDensity = 500;
            //don't init grassScatterMaterials; it's initialised (to empty list) in the field section
            gpuMode = false;
        }
    }

    /// <summary>
    /// Older settings shape with no custom serialization, so a formatter stores its fields
    /// directly. It is kept so that documents saved in this form can still be read and converted to
    /// V2.
    /// </summary>
    [Serializable]
    public class RevigoRenderSettings
    {
        public int width;
        public int height;
        public int dpiIndex; //direct from UI
        public int sizeIndex; //direct from UI
        public int orientationIndex; //direct from UI
        public bool usePrint; //determines whether to use dpiIndex and sizeIndex or width and height.

        public string cameraName; //direct from UI

        public int exposurePreset;
        public string whitePoint;
        public string film;
        public float ISO;
        public float EV;
        public float shutterSpeed;
        public float fNumber;
        public int lightingEnv;
        public int optimizeForOption;

        public int envSetting; //direct from UI
        public string envmapPath; //direct from UI
        public float envmapTemperature;
        public float envmapLuminance;
        public float envmapAzimuth;
        public float envmapElevation;

        public bool archGlassAcceleration;

        /// <summary>
        /// Sets the same defaults as RevigoRenderSettingsV2.initialise() for the fields both
        /// classes share.
        /// </summary>
        public RevigoRenderSettings()
        {
            width = 800;
            height = 600;
            dpiIndex = 0;
            sizeIndex = 4;
            orientationIndex = 0;
            usePrint = true;

            cameraName = "";

            exposurePreset = 0;
            whitePoint = "D65";
            film = "dscs315.txt";
            ISO = 100.0f;
            EV = 0.0f;
            shutterSpeed = 100.0f;
            fNumber = 16f;
            lightingEnv = 0;
            optimizeForOption = 0;

            envSetting = 0;
            envmapPath = "";
            envmapTemperature = 6500.0f;
            envmapLuminance = 50.0f;
            envmapElevation = 0.0f;
            envmapAzimuth = 0.0f;

            archGlassAcceleration = true;
        }
    }
}
