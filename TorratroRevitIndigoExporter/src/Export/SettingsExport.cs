/*
 * Writes the scene-wide parts of an Indigo XML export in a fixed order: metadata, render settings,
 * one tonemapping element, then background lighting where the settings call for it. Each element
 * takes the next unique ID from the shared counter, so the write order decides which IDs they get.
 * Which tonemapping and background elements appear depends on exposurePreset, lightingEnv and
 * envSetting.
 */
using System.IO;
using Torratro.Revit.IndigoExporter.NewExport;
using Autodesk.Revit.DB;
using Torratro.Revit.IndigoExporter.Databases;

namespace Torratro.Revit.IndigoExporter.Export
{
    class SettingsExport
    {
        /// <summary>
        /// uidCounter is passed by ref so that the IDs used here carry on into later parts of the
        /// same export.
        /// </summary>
        public void exportSettings(View3D view, TextWriter tw, RevigoRenderSettingsV2 settings, Document doc, ref UIDCounter uidCounter)
        {
            /* Meta Data */
            IndigoMetaData metadata = new IndigoMetaData(uidCounter.GetCurrentUIDAndIncrementCounter());
            metadata.writeXMLElement(tw);

            /* Render Settings */
            IndigoRenderSettings renderSettings = new IndigoRenderSettings(view, settings, uidCounter.GetCurrentUIDAndIncrementCounter());
            renderSettings.writeXMLElement(tw);

            /*Tonemapping*/
            switch (settings.exposurePreset)
            {
                // Preset 0 uses Reinhard tonemapping with fixed arguments and ignores the camera
                // fields.
                case 0:
                    ReinhardTonemapping iRTA = new ReinhardTonemapping(3.0f, 1.0f, 10.0f, uidCounter.GetCurrentUIDAndIncrementCounter());
                    iRTA.writeXMLElement(tw);
                    break;
                // Presets 1 to 3 build the same camera tonemapping from ISO, EV and film. For
                // example, film "dscs315.txt" gives the path
                // data/camera_response_functions/dscs315.txt. Any other preset value writes no
                // tonemapping element.
                case 1:
                    CameraTonemapping iCTA = new CameraTonemapping(settings.ISO, settings.EV, @"data/camera_response_functions/" + settings.film, uidCounter.GetCurrentUIDAndIncrementCounter());
                    iCTA.writeXMLElement(tw);
                    break;
                case 2:
                    CameraTonemapping iCTM = new CameraTonemapping(settings.ISO, settings.EV, @"data/camera_response_functions/" + settings.film, uidCounter.GetCurrentUIDAndIncrementCounter());
                    iCTM.writeXMLElement(tw);
                    break;
                case 3:
                    CameraTonemapping iCTS = new CameraTonemapping(settings.ISO, settings.EV, @"data/camera_response_functions/" + settings.film, uidCounter.GetCurrentUIDAndIncrementCounter());
                    iCTS.writeXMLElement(tw);
                    break;
            }

            /*Background Settings*/
            if (settings.lightingEnv == 0 || settings.lightingEnv == 1 ) //Lighting is Sun / Sky Only OR Sun & Sky
            {
                if (settings.envSetting == 0) //Sun/Sky
                {
                    // Passes the angle between project north and true north, so the sun element
                    // can be oriented from the view's sun settings.
                    IndigoBackgroundSettings.BackgroundSettingsFromSunSettings(view, RevigoUtils.GetAngleFromProjectNorthToTrueNorth(doc), tw, ref uidCounter);

                }
                else if (settings.envSetting == 1) //Image
                {
                    // An envSetting other than 0 or 1 writes no background. So does a lightingEnv
                    // other than 0 or 1.
                    IndigoBackgroundSettings.BackgroundSettingsEnvMap(settings, tw, ref uidCounter);
                }
            }            
        }
    }
}
