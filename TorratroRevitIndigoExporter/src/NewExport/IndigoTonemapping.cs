/*
 * Three tonemapping kinds (linear, Reinhard and camera) each hold their parameters and a
 * caller-supplied UID. Each writes one tonemapping element holding the uid followed by a single
 * child named after its kind. Every number is formatted with the invariant culture, so the decimal
 * separator is a dot on any system locale, and GetTMType returns a fixed label per class.
 */
using System.Globalization;
using System.IO;

namespace Torratro.Revit.IndigoExporter.NewExport
{
    /// <summary>
    /// Tonemapping that multiplies pixel values by a single scale.
    /// </summary>
    class LinearTonemapping : Tonemapping
    {
        /// <summary>
        /// The UID is stored as given and no counter is consulted, so keeping UIDs unique is up to
        /// the caller.
        /// </summary>
        public LinearTonemapping(float _scale, SceneNodeUID uid)
        {
            UniqueID = uid;
            scale = _scale;
        }
        public string GetTMType()
        {
            return "Linear";
        }

        public void writeXMLElement(TextWriter tw)
        {
            tw.WriteLine("\t<tonemapping>");
            IndigoXMLwriter.writeString(tw, "uid", UniqueID.ToString(), 2);
            tw.WriteLine("\t\t<linear>");
            // Under a comma-decimal locale 1.5f would otherwise print as 1,5; invariant formatting
            // gives 1.5.
            tw.WriteLine("\t\t\t<scale>" + scale.ToString(CultureInfo.InvariantCulture) + "</scale>");
            tw.WriteLine("\t\t</linear>");
            tw.WriteLine("\t</tonemapping>");
        }

        public SceneNodeUID UniqueID { get; set; }

        public float scale;
    };

    /// <summary>
    /// Reinhard tonemapping with pre and post scale and a burn level, written in the same layout as
    /// the other tonemappers.
    /// </summary>
    class ReinhardTonemapping : Tonemapping
    {
        /// <summary>
        /// Parameters are stored as given with no range checks, and the constructor order matches
        /// the written order: pre, post, burn.
        /// </summary>
        public ReinhardTonemapping(float _pre, float _post, float _burn, SceneNodeUID uid)
        {
            UniqueID = uid;
            pre = _pre;
            post = _post;
            burn = _burn;
        }
        public string GetTMType()
        {
            return "Reinhard";
        }

        public void writeXMLElement(TextWriter tw)
        {
            tw.WriteLine("\t<tonemapping>");
            IndigoXMLwriter.writeString(tw, "uid", UniqueID.ToString(), 2);
            tw.WriteLine("\t\t<reinhard>");
            tw.WriteLine("\t\t\t<pre_scale>" + pre.ToString(CultureInfo.InvariantCulture) + "</pre_scale>");
            tw.WriteLine("\t\t\t<post_scale>" + post.ToString(CultureInfo.InvariantCulture) + "</post_scale>");
            tw.WriteLine("\t\t\t<burn>" + burn.ToString(CultureInfo.InvariantCulture) + "</burn>");
            tw.WriteLine("\t\t</reinhard>");
            tw.WriteLine("\t</tonemapping>");
        }

        public SceneNodeUID UniqueID { get; set; }

        public float pre;
        public float post;
        public float burn; // Reinhard burn level
    };

    /// <summary>
    /// Camera-style tonemapping driven by film ISO, exposure adjustment and a response function
    /// file.
    /// </summary>
    class CameraTonemapping : Tonemapping
    {
        /// <summary>
        /// The constructor takes ISO before EV, while writeXMLElement writes ev_adjust first;
        /// element order follows the writer, not the arguments.
        /// </summary>
        public CameraTonemapping(float _iso, float _ev, string _response, SceneNodeUID uid)
        {
            UniqueID = uid;
            iso = _iso;
            ev = _ev;
            response = _response;
        }
        public string GetTMType()
        {
            return "Camera";
        }

        public void writeXMLElement(TextWriter tw)
        {
            tw.WriteLine("\t<tonemapping>");
            IndigoXMLwriter.writeString(tw, "uid", UniqueID.ToString(), 2);
            tw.WriteLine("\t\t<camera>");
            tw.WriteLine("\t\t\t<ev_adjust>" + ev.ToString(CultureInfo.InvariantCulture) + "</ev_adjust>");
            tw.WriteLine("\t\t\t<film_iso>" + iso.ToString(CultureInfo.InvariantCulture) + "</film_iso>");
            // The path goes through the shared XML string serialiser rather than being
            // concatenated raw like the numeric values.
            tw.WriteLine("\t\t\t<response_function_path>" + Torratro.Revit.IndigoExporter.Utils.SerialisationUtils.serialiseStringXml(response) + "</response_function_path>");
            tw.WriteLine("\t\t</camera>");
            tw.WriteLine("\t</tonemapping>");
        }

        public SceneNodeUID UniqueID { get; set; }

        public float iso;
        public float ev;
        public string response;
    };
}
