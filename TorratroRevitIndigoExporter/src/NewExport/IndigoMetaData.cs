/*
 * Builds the metadata element of an Indigo scene. The constructor fills in the exporter name and
 * version, the operating system caption read through WMI, and the current local time and date. The
 * author, description and exporter_specific fields stay null unless a caller sets them.
 * writeXMLElement then writes all seven values inside a metadata element.
 */
using System;
using System.IO;
using System.Management;

namespace Torratro.Revit.IndigoExporter.NewExport
{
    class IndigoMetaData : IHasSceneNodeUID
    {
        public IndigoMetaData(SceneNodeUID uid)
        {
            UniqueID = uid;
            exporter = "Indigo for Revit " + RevigoUtils.IndigoForRevitVersion;
            platform = GetOSFriendlyName();
            // Short time comes before short date, and both use the current culture's formats.
            created_date = DateTime.Now.ToShortTimeString() + " " + DateTime.Now.ToShortDateString();
        }
        internal static string GetOSFriendlyName()
        {
            string result = string.Empty;
            // Uses WMI; only the first result is read, and an empty string is returned if the
            // query gives none. The searcher, its results and the object read are disposed.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
            using (ManagementObjectCollection objects = searcher.Get())
            {
                foreach (ManagementObject os in objects)
                {
                    using (os)
                        result = os["Caption"].ToString();
                    break;
                }
            }
            return result;
        }

        public void writeXMLElement(TextWriter tw)
        {
            IndigoXMLwriter.writeOpenElement(tw, "metadata", 1);
            
            IndigoXMLwriter.writeString(tw, "uid", UniqueID.ToString(), 2);
            IndigoXMLwriter.writeString(tw, "exporter", exporter, 2);
            // author, description and exporter_specific are passed to writeString as they are,
            // null if a caller never assigned them.
            IndigoXMLwriter.writeString(tw, "author", author, 2);
            IndigoXMLwriter.writeString(tw, "description", description, 2);
            IndigoXMLwriter.writeString(tw, "created_date", created_date, 2);
            IndigoXMLwriter.writeString(tw, "platform", platform, 2);
            IndigoXMLwriter.writeString(tw, "exporter_specific", exporter_specific, 2);

            IndigoXMLwriter.writeCloseElement(tw, "metadata", 1);
            // The blank line after the closing tag separates this element from whatever is written
            // next.
            tw.WriteLine("");
        }

        public SceneNodeUID UniqueID { get; set; }

        public string exporter;
        public string author;
        public string description;
        public string created_date;
        public string platform;
        public string exporter_specific;
    };
}
