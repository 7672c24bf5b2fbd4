using Torratro.Revit.IndigoExporter.IndigoMath;
using Torratro.Revit.IndigoExporter.MaterialClasses;
using Torratro.Revit.IndigoExporter.NewExport;
using System;
using System.IO;
using Autodesk.Revit.DB;
using Torratro.Revit.IndigoExporter.Databases;
using System.Globalization;
using Torratro.Revit.IndigoExporter.Utils;

namespace Torratro.Revit.IndigoExporter
{
    class IndigoXMLwriter
    {
        private TextWriter mTextWriter;

        public static void writeComment(TextWriter tw, string comment, int indentations = 0)
        {
            tw.WriteLine(new string('\t', indentations) + "<!-- " + comment + " -->");
        }

        public static void writeXmlDeclaration(TextWriter tw)
        {
            tw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
        }

        public static void writeOpenElement(TextWriter tw, String element_name, int indentations = 0)
        {
            tw.WriteLine(new string('\t', indentations) + "<" + element_name + ">");
        }

        public static void writeCloseElement(TextWriter tw, String element_name, int indentations = 0)
        {
            tw.WriteLine(new string('\t', indentations) + "</" + element_name + ">");
        }

        public static void  writeBoolean(TextWriter tw, String element_name, bool value, int indentations = 0)
        {
	        writeString(tw, element_name, value.ToString().ToLower(), indentations);
        }

        public static void  writeVec3f(TextWriter tw, String element_name, Torratro.Revit.IndigoExporter.IndigoMath.Vec3f value, int indentations = 0)
        {
	        writeString(tw, element_name, value.ToString(), indentations);
        }

        internal static void writeVector(TextWriter tw, String element_name, Vector value, int indentations = 0)
        {
	        writeString(tw, element_name, value.ToString(), indentations);
        }

        public static void  writeInt(TextWriter tw, String element_name, int value, int indentations = 0)
        {
	        writeString(tw, element_name, value.ToString(CultureInfo.InvariantCulture), indentations);
        }

        public static void writeScalar(TextWriter tw, String element_name, float value, int indentations = 0)
        {
            writeString(tw, element_name, value.ToString(CultureInfo.InvariantCulture), indentations);
        }

        public static void writeScalar(TextWriter tw, String element_name, double value, int indentations = 0)
        {
            writeString(tw, element_name, value.ToString(CultureInfo.InvariantCulture), indentations);
        }

        public static void writeString(TextWriter tw, String element_name, String value, int indentations = 0)
        {
            tw.WriteLine(new string('\t', indentations) + "<" + element_name + ">" + value + "</" + element_name + ">");
        }

        public IndigoXMLwriter(TextWriter tw)
        {this.mTextWriter = tw;}

        public void writeSunElement(Vector sundir, float turbidity)
        {
            writeOpenElement(mTextWriter, "skylight", 1);

	        mTextWriter.WriteLine("\t\t<sundir>"+ sundir.X.ToString(CultureInfo.InvariantCulture)+" "+ sundir.Y.ToString(CultureInfo.InvariantCulture)+" "+ sundir.Z.ToString(CultureInfo.InvariantCulture) +"</sundir>");
	        mTextWriter.WriteLine("\t\t<turbidity>"+ turbidity.ToString(CultureInfo.InvariantCulture) + "</turbidity>");
	        mTextWriter.WriteLine("\t\t<model>captured-simulation</model>");

            writeCloseElement(mTextWriter, "skylight", 1);
        }

        public void writeSceneCamera(View3D view, RevigoRenderSettingsV2 settings, ref UIDCounter uidCounter)
        {
            IndigoCamera camera = new IndigoCamera();
            camera.UniqueID = uidCounter.GetCurrentUIDAndIncrementCounter();

            //Camera type
            camera.cameraType = (view.IsPerspective) ? IndigoCamera.CameraType.Perspective : IndigoCamera.CameraType.Orthographic;

            //Get camera view data
            ViewOrientation3D orientation = view.GetOrientation();

            //Set camera position based on camera view
            camera.pos = new Vec3f(orientation.EyePosition * RevigoConstants.FeetToMeters); //Convert from Feet to Meters for Indigo

            //Set camera direction based on camera view
            camera.forwards = new Vec3f(orientation.ForwardDirection);
            camera.up = new Vec3f(orientation.UpDirection);

            //Camera exposure/iso
            camera.exposure_duration = 1.0f / settings.shutterSpeed;

            //Camera focal lenght
            float iCamFootprintSize = 36.0f;
            float VerticalFOVRadians = (float)(50.0f / 360.0f * 2 * Math.PI);
            float iUnitConversionFactor = iCamFootprintSize / (float)(2 * Math.Tan(VerticalFOVRadians / 2.0f));
            camera.lens_sensor_dist = iUnitConversionFactor * 0.001;

            //Camera aperture
            float iFNumber = settings.fNumber;
            float iConvertedExposure = iUnitConversionFactor / (iFNumber * 2);
            camera.aperture_radius = iConvertedExposure * 0.001;

            // Calculate Camera Sensor Width
            BoundingBoxUV outline = view.Outline;
            if( outline != null )
            {
                // Perspective Camera
                if( view.IsPerspective )
                {
                    //Calculate sensor width
                    camera.sensor_width = iCamFootprintSize * 0.001;

                    // Determine usable XY ratio of image as determined by camera dimension
                    // we want to ignore the blank space when calculating the lens shift
                    double dCameraRatio = iCamFootprintSize / ( outline.Max.U - outline.Min.U );
                    // we need to convert the XY co-ords to our new co-ordinate space
                    // but we need to offset the co-ords by centering the new origin
                    // this will allow us to directly use the UV as lens_shift
                    // this is the equiv of doing the math of calculating the optical centre of the usable image,
                    // & then using the vector from the camera origin to that position...
                    // but instead is all done in one fell swoop before conversion.
                    UV iMinLensCo = outline.Min * dCameraRatio;
                    UV iMaxLensCo = outline.Max * dCameraRatio;
                    UV iOpticalCentre = new UV( ( iMinLensCo.U + iMaxLensCo.U ) / 2,(  iMinLensCo.V + iMaxLensCo.V ) / 2 );

                    //Shift Lens equiv to cropping
                    camera.lens_shift_right_distance = iOpticalCentre.U * 0.001;
                    camera.lens_shift_up_distance = iOpticalCentre.V * 0.001;
                }
                else
                {
                    // Orthograpic Camera
                    // As Orthographic has no default sensor width & uses scale
                    // we set the Sensor Width to the usable width of the render window as determined by means of cropping within revit
                    // to get the correct size we first need to apply the scaling factor... X * Scaling Factor
                    // additionally, as the core indigo rendering is done in meters, we need to convert feet to meters X * Scale Factor in Meters
                    // we then know what the ruler size should be set to in internal co-ordinate space.
                    // however, we next need to calculate the optical centre of the usable image & offset our origin to it by calculating the 2d vector
                    double dScalingFactor = view.Scale * RevigoConstants.FeetToMeters;

                    //Calculate sensor width
                    double dSensorWidth = ( outline.Max.U - outline.Min.U ) * dScalingFactor;
                    camera.sensor_width = dSensorWidth;

                    //as shift is basically equiv to cropping, we introduce  code here
                    // which determines the optical centre of the image & then
                    // uses the 2d vector to said point as the camera lens shift component
                    UV iMinLensCo = outline.Min * dScalingFactor;
                    UV iMaxLensCo = outline.Max * dScalingFactor;
                    UV iOpticalCentre = new UV( ( iMinLensCo.U + iMaxLensCo.U ) / 2,(  iMinLensCo.V + iMaxLensCo.V ) / 2 );
                    double dUPart = iOpticalCentre.U;
                    double dVPart = iOpticalCentre.V;

                    //Shift Lens equiv to cropping
                    // need to create a 2d vector to get the "distance" to the optical centre
                    // this is done by taking the YZ cross product & multiplying by the desired distance
                    XYZ iUVectorComp = orientation.ForwardDirection.CrossProduct( orientation.UpDirection ) * dUPart;
                    XYZ iVVectorComp = orientation.UpDirection * dVPart;

                    //Shift Lens equiv to cropping
                    camera.pos = new Vec3f( orientation.EyePosition * RevigoConstants.FeetToMeters + iVVectorComp + iUVectorComp );
                }  
            }

            camera.focus_distance = 20.0;

            //Write camera to XML
            camera.writeXMLElement(mTextWriter);
        }

        public void writeDefaultMaterials()
        {
			//create diffuse material for default grey material
			DiffuseMaterial lDefaultMat = new DiffuseMaterial("default");
			ConstantWavelengthDependent lAlbedo = new ConstantWavelengthDependent(new SpectrumRGB(new Vec3f(0.8f, 0.8f, 0.8f), 2.2f));
			lDefaultMat.albedo = lAlbedo;

			mTextWriter.Write(lDefaultMat.XML()); //write default material

			//create null material for default grey material visible in raytraced refractions
			NullMaterial lNullMat = new NullMaterial("nullMat");
			mTextWriter.Write(lNullMat.XML()); //write null material
        }

        public static void writeInclude(TextWriter tw, String include)
        {
            writeOpenElement(tw, "include", 1);
            writeString(tw, "pathname", SerialisationUtils.serialiseStringXml(include), 2);
            writeCloseElement(tw, "include", 1);
        }
    }
}
