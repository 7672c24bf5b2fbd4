/*
 * Turns one Revit light asset into Indigo scene XML. RevitLightProperties reads the asset's
 * parameters once, falling back to defaults, into plain fields. ConvertLightSource then builds an
 * emitting diffuse material, an optional emission scale and an optional IES profile, and writes
 * the material XML. It then writes either a small sphere, or a plane mesh plus a model that places
 * it at the light's world transform. The material must be made first because the scale, profile
 * and geometry all refer to its UID, and the shared UID counter is passed by ref so each object
 * draws the next value in turn.
 */
using System.IO;
using System.Management;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Torratro.Revit.IndigoExporter.IndigoMath;
using Torratro.Revit.IndigoExporter.MaterialClasses;
using Torratro.Revit.IndigoExporter.Utils;
using Autodesk.Revit.Utility;
using Ionic.Zlib;
using Ionic.Zip;

namespace Torratro.Revit.IndigoExporter.NewExport
{
    class RevitLightProperties
    {
        public int distribution;
        public double hotSpot;
        public double fallOff;

        public int light_object_area_type;			// 0 = Point light, 1 = RectLight;
        public float light_width;
        public float light_length;

        public int intensity_units;					// 0 = candela, 1 = lumen, 2 = lux, 3 = lamp_power, 4 = RGB intensity
        public double intensity_value;				// cd (lm/sr), lm, lx, or lamp lm.  (for RGB intensity units, this value is unused)

        public double illuminance_at;
        public double electrical_efficiency;
        public double dimmer;

        public int light_colour_units;				// 0 = blackbody, 1 = rgb
        public float light_temp;					// In Kelvin.
        public Vec3f rgb_light_color;
        public Vec3f filter_color;

        public string ies_name;

        public RevitLightProperties(Asset light_asset)
        {
            // Defaults to -1 when the asset lacks the parameter; ConvertLightSource then writes no
            // geometry for the light, only its material.
            light_object_area_type = AssetUtils.getEnumAssetByName(light_asset, "lightobjectareatype", -1);
            // Width and length are converted from feet to metres and halved, so these fields hold
            // half extents: a 2 ft rectangle width becomes FeetToMeters metres.
            light_width = (float)(AssetUtils.getScalarAssetByName(light_asset, "rectangle_width", 0.1) * RevigoConstants.FeetToMeters * 0.5);
            light_length = (float)(AssetUtils.getScalarAssetByName(light_asset, "rectangle_length", 0.1) * RevigoConstants.FeetToMeters * 0.5);

            intensity_units = AssetUtils.getEnumAssetByName(light_asset, "intensityUnits", 0);
            intensity_value = AssetUtils.getScalarAssetByName(light_asset, "intensityValue", 1500);
            illuminance_at = AssetUtils.getScalarAssetByName(light_asset, "illuminanceAt", 1);
            electrical_efficiency = AssetUtils.getScalarAssetByName(light_asset, "electricalEfficiency", 1);
            dimmer = AssetUtils.getScalarAssetByName(light_asset, "dimmer", 1);

            light_colour_units = AssetUtils.getEnumAssetByName(light_asset, "lightColorUnits", 0);
            light_temp = (float)AssetUtils.getScalarAssetByName(light_asset, "lightTemperature", 3500);
            rgb_light_color = new Vec3f(AssetUtils.getDoubleArray3dAssetByName(light_asset, "rgbLightColor", ConversionUtils.DefaultDoubleArray3dColorPureWhite()));
            filter_color = new Vec3f(AssetUtils.getDoubleArray3dAssetByName(light_asset, "filterColor", ConversionUtils.DefaultDoubleArray3dColorPureWhite()));

            // The -1 default matches neither the spotlight (1) nor the custom (3) case in
            // GetIESProfileFromLightSource, so no IES profile is produced.
            distribution = AssetUtils.getEnumAssetByName(light_asset, "distribution", -1);
            // Hot spot and fall-off go through RadToDeg here, so the spotlight IES writer receives
            // degrees.
            hotSpot = MathUtil.RadToDeg(AssetUtils.getScalarAssetByName(light_asset, "hotSpot", 0.5));
            fallOff = MathUtil.RadToDeg(AssetUtils.getScalarAssetByName(light_asset, "fallOff", 1.5));

            ies_name = AssetUtils.getStringAssetByName(light_asset, "lightProfileFileName", "");
        }
    };


    class IndigoLightConverter
    {
        /// <summary>
        /// Only RGB intensity units (4) fold intensity_value into the emission itself. For units 0
        /// to 3 the spectrum stays at brightness 1, and the absolute level comes from the
        /// EmissionScale built by ConvertToIndigoEmissionScale. The material takes the counter's
        /// current UID, which is handed back through light_mat_uid.
        /// </summary>
        internal static IndigoMaterial CreateMaterialForLightSource(RevitLightProperties light_prop, ref UIDCounter uid_counter, out SceneNodeUID light_mat_uid)
        {
            // Compute brightness based on intensity mult
            float light_intensity = 1.0f;
            if (light_prop.intensity_units == 4)
            {
                light_intensity = (float)(light_prop.intensity_value);
            }

            DiffuseMaterial diffuse_mat = new DiffuseMaterial("light material");
            diffuse_mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();

            light_mat_uid = diffuse_mat.UniqueID;

            // Colour units 0 select a blackbody spectrum at light_temp Kelvin; any other value
            // takes the RGB branch.
            if (light_prop.light_colour_units == 0)
            {
                // Blackbody
                diffuse_mat.base_emission = new ConstantWavelengthDependent(
                    new SpectrumBlackbody(light_prop.light_temp, light_intensity));
            }
            else
            {
                // RGB
                Vec3f col = light_prop.rgb_light_color * light_intensity;
                diffuse_mat.base_emission = new ConstantWavelengthDependent(new SpectrumRGB(col, 2.2f));
            }

            // The filter colour is set as a separate emission multiplier only when it is not equal
            // to Vec3f(1.0f), so a filter of that value adds nothing.
            if (light_prop.filter_color != new Vec3f(1.0f))
                diffuse_mat.emission = new ConstantWavelengthDependent(new SpectrumRGB(light_prop.filter_color, 2.2f));

            return diffuse_mat;
        }


        /// <summary>
        /// Returns null for unit 4 because the brightness is already in the material. Otherwise it
        /// links the scale to the light material by UID.
        /// </summary>
        internal static EmissionScale ConvertToIndigoEmissionScale(RevitLightProperties light_prop, SceneNodeUID light_mat_uid)
        {
            // If the light unit is already RGB irradiance, then an emission scale is unnecessary
            if (light_prop.intensity_units == 4)
                return null;

            EmissionScale emission_scale = new EmissionScale();

            emission_scale.MaterialUID = light_mat_uid;

            switch (light_prop.intensity_units)
            {
                case 0: // candela (lm/sr)
                    emission_scale.Measure = EmissionScale.EmissionScaleMeasures.LuminousIntensity;
                    emission_scale.Value = light_prop.intensity_value;
                    break;
                case 1: // lumen
                    emission_scale.Measure = EmissionScale.EmissionScaleMeasures.LuminousFlux;
                    emission_scale.Value = light_prop.intensity_value;
                    break;
                case 2: // lux
                    emission_scale.Measure = EmissionScale.EmissionScaleMeasures.LuminousIntensity;
                    // Illuminance at a distance becomes luminous intensity by the inverse-square
                    // law, I = E·d²: 100 lx with illuminance_at 2 gives 100 × 2 × 2 = 400.
                    emission_scale.Value = light_prop.intensity_value * (light_prop.illuminance_at * light_prop.illuminance_at);
                    break;
                case 3: // lamp lumen
                    emission_scale.Measure = EmissionScale.EmissionScaleMeasures.LuminousFlux;
                    // Lamp lumens are scaled by electrical efficiency, so 1500 lamp lm at
                    // efficiency 0.8 gives 1200 lm of flux.
                    emission_scale.Value = light_prop.intensity_value * light_prop.electrical_efficiency;
                    break;
            };

            return emission_scale;
        }


        /// <summary>
        /// Returns null when no file is found or the distribution is neither 1 nor 3. For custom
        /// profiles, "generic" maps to generic.ies in the default IES folder. A rooted path is used
        /// as given, and any other name is looked up in the default IES folder. Only the last two
        /// are checked with File.Exists.
        /// </summary>
        internal static IESProfile GetIESProfileFromLightSource(RevitLightProperties light_prop, SceneNodeUID light_mat_uid)
        {
            string ies_path = null;

            if (light_prop.distribution == 1) // spotlight
            {
                // A spotlight IES file is generated from the hot spot and fall-off angles into the
                // export temp folder, with the material UID passed as an int.
                ies_path = SpotlightIESWriter.WriteSpotlightIES(light_prop.hotSpot, light_prop.fallOff, (int)light_mat_uid.Value, RevigoConstants.Export_Temp_Dir);
            }
            else if (light_prop.distribution == 3) // Custom
            {
                if (light_prop.ies_name == "generic")
                {
                    ies_path = RevigoConstants.Default_IES_Dir + @"\generic.ies";
                }
                else if (Path.IsPathRooted(light_prop.ies_name))
                {
                    ies_path = light_prop.ies_name;
                    if (!File.Exists(ies_path))
                        ies_path = null;
                }
                else
                {
                    ies_path = RevigoConstants.Default_IES_Dir + @"\" + light_prop.ies_name;
                    if (!File.Exists(ies_path))
                        ies_path = null;
                }
            }

            if (ies_path != null)
                return new IESProfile(ies_path, light_mat_uid);
            else
                return null;
        }


        internal static void ConvertLightSource(RevitLightProperties light_prop, TextWriter xml_writer, ref UIDCounter uid_counter, Autodesk.Revit.DB.Transform lightWorldTrf, string name)
        {
            // This value is replaced through the out parameter of CreateMaterialForLightSource.
            SceneNodeUID light_mat_uid = new SceneNodeUID();
            IndigoMaterial light_mat = CreateMaterialForLightSource(light_prop, ref uid_counter, out light_mat_uid);
            EmissionScale light_emission_scale = ConvertToIndigoEmissionScale(light_prop, light_mat_uid);
            IESProfile light_ies_profile = GetIESProfileFromLightSource(light_prop, light_mat_uid);

            xml_writer.Write(light_mat.XML());

            string proto_name = RevigoUtils.MakeValidFileName(name);

            IndigoMesh meshAtOrigin = null;
            // Point lights without an IES profile get a 0.01 sphere written straight away at the
            // world transform, and no model. Point lights with a profile get a 0.01 × 0.01 plane
            // instead. Rect lights get a plane from the half extents. For -1 only the material is
            // written.
            switch (light_prop.light_object_area_type)
            {
                case 0: // Point light
                    if (light_ies_profile != null)
                    {
                        // If we have an IES profile, we need to attach the model to something physical
                        // so create a small plane here.
                        meshAtOrigin = MeshUtils.CreatePlaneMesh(RevigoConstants.Export_Temp_Dir, proto_name, 0.01f, 0.01f, light_mat_uid, ref uid_counter);
                    }
                    else
                    {
                        IndigoSphere lightSphere = new IndigoSphere(lightWorldTrf, 0.01, light_mat_uid);
                        lightSphere.writeXMLElement(xml_writer);
                    }
                    break;
                case 1: // RectLight;
                    // light_width and light_length are the halved metre values computed in
                    // RevitLightProperties.
                    meshAtOrigin = MeshUtils.CreatePlaneMesh(RevigoConstants.Export_Temp_Dir, proto_name, light_prop.light_width, light_prop.light_length, light_mat_uid, ref uid_counter);
                    break;
                case -1:
                    break;
            }

            if (meshAtOrigin != null)
            {
                // The mesh file is written to disk before its XML reference is written.
                meshAtOrigin.writeToFile(); // Write mesh to disk
                meshAtOrigin.writeMeshXMLElement(xml_writer); // Write mesh XML ref to file.

                // Create Model that instances our unit sphere or plane mesh.
                IndigoModel model = new IndigoModel(meshAtOrigin, lightWorldTrf, name);
                // The IES profile and the emission scale reach the scene only through this model,
                // so they are attached only on the mesh path.
                if (light_ies_profile != null) model.ies_profiles.Add(light_ies_profile);
                if (light_emission_scale != null) model.emission_scales.Add(light_emission_scale);

                // The model takes its UID after the material and the mesh creation have drawn
                // theirs from the counter.
                model.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                model.writeObjectXMLElement(xml_writer);
            }
        }
    };
}
