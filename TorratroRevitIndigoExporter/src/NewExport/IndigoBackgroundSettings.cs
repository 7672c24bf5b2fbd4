/*
 * Writes the background_settings XML element into a scene file: either an environment-map material
 * or a sun and sky derived from a Revit view's sun settings. Both methods take UIDs from the
 * shared UIDCounter passed by ref, so the order of calls fixes which numbers each element gets.
 * The env-map path builds a DiffuseMaterial with a spherical texture whose rotation comes from
 * EulerToAxisAngle, and the sun path turns altitude and azimuth into a Cartesian sun direction.
 */
using System;
using System.IO;

using Torratro.Revit.IndigoExporter.IndigoMath;
using Torratro.Revit.IndigoExporter.MaterialClasses;
using Torratro.Revit.IndigoExporter.Utils;
using Torratro.Revit.IndigoExporter.Databases;

using Autodesk.Revit.DB;

namespace Torratro.Revit.IndigoExporter.NewExport
{
    class IndigoBackgroundSettings
    {
        public static void BackgroundSettingsEnvMap(RevigoRenderSettingsV2 settings, TextWriter tw, ref UIDCounter uidCounter)
        {
            IndigoXMLwriter.writeOpenElement(tw, "background_settings", 1);
            // Two UIDs are taken in a row here: first the settings element, then the wrapper
            // material.
            IndigoXMLwriter.writeString(tw, "uid", uidCounter.GetCurrentUIDAndIncrementCounter().ToString(), 2);

            DiffuseMaterial materialWrapper = new DiffuseMaterial("revitBackgroundMaterial");

            materialWrapper.UniqueID = uidCounter.GetCurrentUIDAndIncrementCounter();
                    
            // Diffuse is black
            materialWrapper.albedo = new ConstantWavelengthDependent(new SpectrumRGB (new Vec3f(0.0f, 0.0f, 0.0f), 2.2f));


            double x, y, z, angle;
            // Azimuth and elevation are in degrees, since EulerToAxisAngle converts them;
            // elevation is negated and tilt fixed at zero.
            EulerToAxisAngle(
                settings.envmapAzimuth,
                -settings.envmapElevation,
                0.0,
            out x, out y, out z, out angle);

            // The axis is passed as (x, z, y), which swaps the second and third components;
            // azimuth 90 gives axis (0, 1, 0) from EulerToAxisAngle, which becomes (0, 0, 1) here.
            materialWrapper.textures.Add(new IndigoTexture(settings.envmapPath, 2.2f, 0.0f, 1.0f, 0.0f, new 
                SphericalTexCoordGeneration(new Vec3f((float)x, (float)z, (float)y), (float)angle)));

            // The emission draws on texture index 0, the env map added just above, scaled by a
            // blackbody spectrum at envmapTemperature.
            materialWrapper.emission = new TextureWavelengthDependent(0);
            materialWrapper.base_emission = new ConstantWavelengthDependent(new SpectrumBlackbody(settings.envmapTemperature, 1.0f));
            
            
            IndigoXMLwriter.writeOpenElement(tw, "background_material", 2);
            tw.WriteLine(materialWrapper.XML());
            IndigoXMLwriter.writeCloseElement(tw, "background_material", 2);

            // The emission is scaled so that its luminance equals envmapLuminance.
            EmissionScale emissionScale = new EmissionScale();
            emissionScale.Measure = EmissionScale.EmissionScaleMeasures.Luminance;
            emissionScale.Value = settings.envmapLuminance;
            emissionScale.writeXMLElement(tw, 2);

            IndigoXMLwriter.writeCloseElement(tw, "background_settings", 1);
        }
        

        public static void BackgroundSettingsFromSunSettings(View3D view, double projectNorthToTrueNorth, TextWriter tw, ref UIDCounter uid_counter)
        {
            double direction_x;
            double direction_y;
            double direction_z;
            // Without sun settings, the fixed direction in the else branch is used.
            SunAndShadowSettings sassettings = view.SunAndShadowSettings;
            if (sassettings != null)
            {
                double sun_altitude = 0.0;
                double sun_azimuth = 0.0;
                // Lighting mode uses the single stored angle pair; otherwise the active frame of a
                // sun study supplies it.
                if (sassettings.SunAndShadowType == SunAndShadowType.Lighting)
                {
                    if (sassettings.RelativeToView == true)
                    {
                        ViewOrientation3D vo = view.GetOrientation();
                        // Relative-to-view angles are offset by the view's heading and pitch, and
                        // project north is not added. A forward direction of (0, 1, 0) gives atan2
                        // = π/2 and no offset; (1, 0, 0) gives atan2 = 0 and adds π/2 to the
                        // azimuth.
                        double viewforwardxyangle = System.Math.Atan2(vo.ForwardDirection.Y, vo.ForwardDirection.X);
                        double viewxyanglezeroedaxis = 0.5 * System.Math.PI - viewforwardxyangle;
                        double viewrelativeazimuthradians = viewxyanglezeroedaxis + sassettings.Azimuth;
                        // Acos of the forward Z gives the angle from vertical, so a level view (Z
                        // = 0) adds no altitude offset.
                        double altangle = System.Math.Acos(vo.ForwardDirection.Z);
                        double altanglezeroedaxis = 0.5 * System.Math.PI - altangle;
                        double viewrelativealtituderadians = altanglezeroedaxis + sassettings.Altitude;

                        sun_altitude = viewrelativealtituderadians;
                        sun_azimuth = viewrelativeazimuthradians;
                    }
                    else
                    {
                        // Project north is added to revit angles to convert it to true north.


                        sun_altitude = sassettings.Altitude;
                        sun_azimuth = sassettings.Azimuth + projectNorthToTrueNorth;

                    }
                }
                else if (sassettings.NumberOfFrames > 0)
                {

                    double currentFrame = sassettings.ActiveFrame;
                    // With no frames or an invalid frame, both angles stay 0, which the conversion
                    // below turns into direction (0, 1, 0), a sun on the horizon along +Y.
                    if (sassettings.IsFrameValid(currentFrame))
                    {
                        // Project north is added to revit angles to convert it to true north.

                        sun_altitude = sassettings.GetFrameAltitude(currentFrame);
                        sun_azimuth = sassettings.GetFrameAzimuth(currentFrame) + projectNorthToTrueNorth;
                    }
                }


                // convert from angles to cartesian coordinates
                double sun_min_z_axis_altitude = 0.5 * System.Math.PI - sun_altitude;
                // Altitude becomes a polar angle from +Z, and an azimuth measured from +Y becomes
                // an angle from +X. Altitude π/2 gives (0, 0, 1); altitude 0 with azimuth π/2
                // gives (1, 0, 0).
                double sun_min_z_azimuth = 0.5 * System.Math.PI - sun_azimuth;


                direction_x = System.Math.Sin(sun_min_z_axis_altitude) * System.Math.Cos(sun_min_z_azimuth);
                direction_y = System.Math.Sin(sun_min_z_axis_altitude) * System.Math.Sin(sun_min_z_azimuth);
                direction_z = System.Math.Cos(sun_min_z_axis_altitude);
            }
            else
            {
                // setting directions to equilateral spherical triangle.
                direction_x = 1.0;
                // The fallback vector is not unit length; equal components point about 35.3° above
                // the horizon.
                direction_y = 1.0;
                direction_z = 1.0;
            }
            // The element is written as literal text with tab indentation, and this path takes
            // only one UID.
            tw.WriteLine(
                "\r\n" +
                "	<background_settings>\r\n" +
                "		<uid>" + uid_counter.GetCurrentUIDAndIncrementCounter() + "</uid>\r\n" +
                "		<name>Background Settings</name>\r\n" +

                    "		<background_material>\r\n" +
                    "			<material>\r\n" +
                    "				<name></name>\r\n" +
                    "				<sunsky>");

            // The sundir written here must fall between the two literal chunks to nest inside
            // <sunsky>, so these three writes must keep their order.
            IndigoXMLwriter.writeVector(tw, "sundir", new Vector(direction_x, direction_y, direction_z), 5);


            // Turbidity, layers and sky model are fixed values and are not taken from the Revit
            // settings.
            tw.WriteLine(
                    "					<turbidity>2</turbidity>\r\n" +
                    "					<extra_atmospheric>false</extra_atmospheric>\r\n" +
                    "					<enable_sky>true</enable_sky>\r\n" +
                    "					<sun_layer>0</sun_layer>\r\n" +
                    "					<sky_layer>0</sky_layer>\r\n" +
                    "					<model>captured-simulation</model>\r\n" +
                    "				</sunsky>\r\n" +
                    "			</material>\r\n" +
                    "		</background_material>\r\n" +
                    "	</background_settings>");
        }



        // Converts 3 euler angles to an axis (x,y,z,in camera-space),angle representation.
        private static void EulerToAxisAngle(double azimuth, double elevation, double tilt, out double x, out double y, out double z, out double angle)
        {
            // Builds a quaternion from half-angles, with B as its scalar part and (x, y, z) as its
            // vector part, then angle = 2·acos(B). Azimuth 90, elevation 0, tilt 0 gives B = 0.707
            // and y = 0.707, so the angle is π/2 about unit axis (0, 1, 0).
            azimuth = MathUtil.DegToRad(azimuth);
            elevation = MathUtil.DegToRad(elevation);
            tilt = MathUtil.DegToRad(tilt);

            double cos_azi_2 = System.Math.Cos(azimuth / 2.0);
            double sin_azi_2 = System.Math.Sin(azimuth / 2.0);
            double cos_ele_2 = System.Math.Cos(elevation / 2.0);
            double sin_ele_2 = System.Math.Sin(elevation / 2.0);
            double cos_til_2 = System.Math.Cos(tilt / 2.0);
            double sin_til_2 = System.Math.Sin(tilt / 2.0);
            double E = cos_azi_2 * cos_ele_2;
            double F = sin_azi_2 * sin_ele_2;
            double B = E * cos_til_2 - F * sin_til_2;
            x = E * sin_til_2 + F * cos_til_2;
            y = sin_azi_2 * cos_ele_2 * cos_til_2 + cos_azi_2 * sin_ele_2 * sin_til_2;
            z = cos_azi_2 * sin_ele_2 * cos_til_2 - sin_azi_2 * cos_ele_2 * sin_til_2;

            angle = 2.0 * System.Math.Acos(B);

            double axis_len2 = x * x + y * y + z * z;
            // All-zero angles give a zero vector part with B = 1 and angle 0, so the axis is set
            // to (1, 0, 0), which does not change the result.
            if (axis_len2 < 0.001)
            {
                // A bogus quaternion, it shouldn't happen.
                x = 1.0; y = z = 0.0;
                return;
            }

            axis_len2 = System.Math.Sqrt(axis_len2);
            x /= axis_len2;
            y /= axis_len2;
            z /= axis_len2;
        }
    }
}
