using System;
using System.IO;
using Autodesk.Revit.DB;
using Torratro.Revit.IndigoExporter.IndigoMath;
using Autodesk.Revit.Utility;

namespace Torratro.Revit.IndigoExporter.NewExport
{
    /// <summary>
    /// Thin-lens or orthographic camera built from a Revit 3D view, all lengths in metres.
    /// </summary>
    class IndigoCamera : IHasSceneNodeUID
    {
        public IndigoCamera()
        {
            UniqueID = new SceneNodeUID();
        }
        public IndigoCamera(Autodesk.Revit.DB.View3D view, Autodesk.Revit.DB.CameraInfo camera_info)
        {
            ViewOrientation3D orientation = view.GetOrientation();
            this.pos = new Vec3f(orientation.EyePosition * RevigoConstants.FeetToMeters);
            this.forwards = new Vec3f(orientation.ForwardDirection); // set camera direction
            this.up = new Vec3f(orientation.UpDirection);

            // Falls back to a 60 degree field of view when no camera info is given.
            double fov = Math.PI / 3.0;
            if (camera_info != null)
            {
                double target_dist = camera_info.TargetDistance; // Distance between the camera position and target, expressed along the X vector. 
                // HorizontalExtent is the size of the frustum at the cross section with the specified distance, in the horizontal plane of the camera.
                double half_sensor_width = camera_info.HorizontalExtent * 0.5;
                // Half the horizontal extent over the target distance gives the tangent of half
                // the FOV, e.g. extent 2 at distance 1 gives atan(1) = 45 degrees, so FOV = 90.
                double fov_half = Math.Atan(half_sensor_width / target_dist); // This is the FOV angle
                fov = fov_half * 2.0;
            }

            this.focus_distance = 10.0;

            this.autofocus = true; // continually change the lens sensor dist to keep the subject in focus

            // Set sensor width (counterintuitively, this is in metres, even though we want to set the FOV)
            this.sensor_width = 0.036; // 35mm film

            // For a 36 mm sensor and a 60 degree FOV this gives 0.036 / (2 * tan 30 degrees) =
            // about 0.031 m.
            this.lens_sensor_dist = ComputeLensSensorDistFromFOV(fov, sensor_width);
                        
            double focal_length = ComputeFocalLength(lens_sensor_dist, focus_distance);

            // Set aperture radius to a small value, to have everything in focus
            this.aperture_radius = ComputeLensRadius(16.0, focal_length);

            // Set exposure duration
            this.exposure_duration = 0.01;

            this.cameraType = view.IsPerspective ? CameraType.Perspective : CameraType.Orthographic;

            //for an orthographic camera, we need a bit of magic to use the shift settings.
            if (cameraType == CameraType.Perspective)
            {
                if (camera_info != null)
                {
                    // The vertical shift is scaled by the derived sensor height so that offsets in
                    // view units become offsets on the sensor.
                    double aspectRatio = camera_info.HorizontalExtent / camera_info.VerticalExtent;
                    double sensorHeight = sensor_width / aspectRatio;
                    this.lens_shift_up_distance = (camera_info.UpOffset / camera_info.VerticalExtent) * sensorHeight;
                    this.lens_shift_right_distance = (camera_info.RightOffset / camera_info.HorizontalExtent) * sensor_width;
                }
                else
                {
                    this.lens_shift_up_distance = 0;
                    this.lens_shift_right_distance = 0;
                }
            }
            else
            {
                //no presets for sensor width for an orthographic camera.
                BoundingBoxUV outline = view.Outline;
                // View scale is the denominator of 1:scale, so outline lengths times scale and the
                // foot-to-metre factor give world metres.
                double viewScale = view.Scale * RevigoConstants.FeetToMeters; //revit uses 1:scale notation, so this is the ratio of paper projected to real world

                double sensorWidth = (outline.Max.U - outline.Min.U) * viewScale;
                this.sensor_width = sensorWidth;

                UV viewMin = outline.Min * viewScale;
                UV viewMax = outline.Max * viewScale;
                UV viewCenter = new UV((viewMin.U + viewMax.U) / 2.0, (viewMin.V + viewMax.V) / 2.0);
                
                double horizShift = viewCenter.U; //revit viewport lower left is 0,0
                double vertShift = viewCenter.V;
                // Forward cross up gives the camera's horizontal axis, used to move the eye to the
                // centre of the view outline.
                XYZ worldHorizShiftVec = (orientation.ForwardDirection.CrossProduct(orientation.UpDirection)) * horizShift;
                XYZ worldVertShiftVec = orientation.UpDirection * vertShift;

                // The orthographic camera is placed by moving the eye rather than using lens
                // shift, so both shift values keep their defaults of zero.
                pos = new Vec3f(orientation.EyePosition * RevigoConstants.FeetToMeters + worldVertShiftVec + worldHorizShiftVec);

                //let's not use lens shift for this camera, as it confuses things.
            }
        }

        public enum CameraType { Perspective, Orthographic };


        /// <summary>
        /// Pinhole relation: distance = width / (2 * tan(FOV/2)).
        /// </summary>
        public static double ComputeLensSensorDistFromFOV(double fov, double sensor_width)
        {
            return sensor_width / (2.0 * Math.Tan(fov / 2.0));
        }

        /// <summary>
        /// Aperture radius is focal length divided by twice the f-number, e.g. 0.03 / 32 = about
        /// 0.00094 m.
        /// </summary>
        public static double ComputeLensRadius(double f_stop, double focal_length)
        {
            return (focal_length) / (2.0 * f_stop);
        }

        private double ComputeFocalLength(double lens_sensor_dist, double focus_distance)
        {
            //1/f = 1/x + 1/v
            return 1.0 / ((1.0 / focus_distance) + (1.0 / lens_sensor_dist));
        }


        public void writeXMLElement(TextWriter tw)
        {
            IndigoXMLwriter.writeOpenElement(tw, "camera", 1);
            IndigoXMLwriter.writeString(tw, "uid", UniqueID.ToString(), 2);
            if (cameraType == CameraType.Perspective)
            {
                IndigoXMLwriter.writeString(tw, "camera_type", "thin-lens-perspective", 2);
            }
            else
            {
                IndigoXMLwriter.writeString(tw, "camera_type", "orthographic", 2);
            }

            IndigoXMLwriter.writeVec3f(tw, "pos", pos, 2);
            IndigoXMLwriter.writeVec3f(tw, "forwards", forwards, 2);
            IndigoXMLwriter.writeVec3f(tw, "up", up, 2);

            IndigoXMLwriter.writeScalar(tw, "aperture_radius", aperture_radius, 2);
            IndigoXMLwriter.writeScalar(tw, "focus_distance", focus_distance, 2);
            IndigoXMLwriter.writeScalar(tw, "sensor_width", sensor_width, 2);
            IndigoXMLwriter.writeScalar(tw, "lens_sensor_dist", lens_sensor_dist, 2);
            IndigoXMLwriter.writeScalar(tw, "exposure_duration", exposure_duration, 2);
            IndigoXMLwriter.writeScalar(tw, "lens_shift_up_distance", lens_shift_up_distance, 2);
            IndigoXMLwriter.writeScalar(tw, "lens_shift_right_distance", lens_shift_right_distance, 2);

            IndigoXMLwriter.writeBoolean(tw, "autofocus", autofocus, 2);

            IndigoXMLwriter.writeCloseElement(tw, "camera", 1);
            tw.WriteLine();
        }

        public SceneNodeUID UniqueID { get; set; }

        public Vec3f pos { get; set; }
        public Vec3f forwards{ get; set; }
        public Vec3f up { get; set; }
        public double aperture_radius { get; set; }
        public double focus_distance { get; set; }
        public double sensor_width { get; set; }
        public double lens_sensor_dist { get; set; }
        public double exposure_duration { get; set; }

        public double lens_shift_up_distance { get; set; }
        public double lens_shift_right_distance { get; set; }

        public CameraType cameraType { get; set; }

        public bool autofocus { get; set; }
    };
}
