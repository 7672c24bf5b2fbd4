/*
 * Builds the Indigo scene description as XML text, where spectra, media and a family of materials
 * each turn their public fields into tags by string concatenation in XML(). Every medium and
 * material starts with a new SceneNodeUID that it writes as its uid. Materials refer to one
 * another by uid (blend inputs, scatter) or by name: a specular or glossy transparent material
 * emits its internal medium's element just before its own and names that medium inside it.
 * ExternalMaterial carries ready-made XML whose uids must be renumbered against a shared
 * UIDCounter before use. The last two classes pair a Revit material with custom material XML.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using Torratro.Revit.IndigoExporter.IndigoMath;
using Torratro.Revit.IndigoExporter.Utils;
using Torratro.Revit.IndigoExporter.NewExport;

namespace Torratro.Revit.IndigoExporter.MaterialClasses
{
    /// <summary>
    /// Spectrum with one value at every wavelength. For val 0.5, XML() gives &lt;uniform&gt;,
    /// &lt;value&gt;0.5&lt;/value&gt; and &lt;/uniform&gt;, each on its own line.
    /// </summary>
    public class SpectrumUniform : Spectrum
    {
        public float val;
        public SpectrumUniform(float _val)
        {
            val = _val;
        }
        public SpectrumType GetSpecType() { return SpectrumType.SpectrumUniform; }
        public string XML()
        {
            string result = "<uniform>\n";
            result += "<value>" + val.ToString(CultureInfo.InvariantCulture) + "</value>\n";
            result += "</uniform>\n";
            return result;
        }

    }

    /// <summary>
    /// Blackbody spectrum element holding a temperature and a gain. XML() writes the gain tag
    /// before the temperature tag.
    /// </summary>
    public class SpectrumBlackbody : Spectrum
    {
        public float temp, gain;

        public SpectrumBlackbody(float _temp, float _gain)
        {
            temp = _temp;
            gain = _gain;
        }

        public SpectrumType GetSpecType() { return SpectrumType.SpectrumBlackbody; }
        public string XML()
        {
            string result = "<blackbody>\n";
            result += "<gain>" + gain.ToString(CultureInfo.InvariantCulture) + "</gain>\n";
            result += "<temperature>" + temp.ToString(CultureInfo.InvariantCulture) + "</temperature>\n";
            result += "</blackbody>\n";
            return result;
        }

    }

    /// <summary>
    /// Medium with refractive index, Cauchy dispersion, absorption and optional subsurface
    /// scattering. Specular and glossy transparent materials hold one, write its element and refer
    /// to it by its name.
    /// </summary>
    public class IndigoMedium : IHasSceneNodeUID
    {
        public SceneNodeUID UniqueID { get; set; }

        public string name;
        public int Precedence;
        public float IOR;
        public float cauchy_b; // The B coefficient for the Cauchy approximation.
        public Spectrum absorption;// absorption coefficient, in m^-1
        public bool SSS;// subsurface scattering
        public Spectrum scattering;// scattering coefficient, in m^-1

        /// <summary>
        /// Defaults give IOR 1, no dispersion, zero absorption and scattering, no subsurface
        /// scattering and precedence 10. The name matters because materials link to the medium
        /// through it.
        /// </summary>
        public IndigoMedium(string _name)
        {
            UniqueID = new SceneNodeUID();

            name = _name;
            cauchy_b = 0;
            IOR = 1.0f;
            Precedence = 10;
            SSS = false;
            // Both spectra start as zero uniform spectra, so XML() always has an object to call
            // XML() on. Replace them rather than setting them to null.
            absorption = new SpectrumUniform(0.0f);
            scattering = new SpectrumUniform(0.0f);
        }
        /// <summary>
        /// Absorption is always written. The scattering spectrum and a uniform phase function are
        /// written only when SSS is true, so scattering has no effect on the output otherwise.
        /// Precedence is an int, so ToString() without a culture has no decimal separator to vary.
        /// </summary>
        public string XML()
        {
            string result = "<medium>\n";
            result += "\t<uid>" + UniqueID + "</uid>";
            result += "\t<name>" + SerialisationUtils.serialiseStringXml(name) + "</name>\n";
            result += "\t<precedence>" + Precedence.ToString() + "</precedence>\n";
            result += "\t<basic>\n";
            result += "\t\t<ior>" + IOR.ToString(CultureInfo.InvariantCulture) + "</ior>\n";
            result += "\t\t<cauchy_b_coeff>" + cauchy_b.ToString(CultureInfo.InvariantCulture) + "</cauchy_b_coeff>\n";
            result += "\t\t<absorption_coefficient_spectrum>\n" + absorption.XML() + "\t\t</absorption_coefficient_spectrum>\n";
            if (SSS)
            {
                result += "\t\t\t<subsurface_scattering>\n";
                result += "\t\t\t\t<scattering_coefficient_spectrum>\n" + scattering.XML() + "\t\t\t</scattering_coefficient_spectrum>\n";
                result += "\t\t\t<phase_function>\n<uniform/>\n</phase_function>\n";
                result += "\t\t\t</subsurface_scattering>\n";
            }
            result += "\t</basic>\n";
            result += "</medium>\n\n";
            return result;
        }
    }

    /// <summary>
    /// Points a material at a scatter node by uid. The materials that write it append this block
    /// inside their material element, after the type-specific element.
    /// </summary>
    [Serializable]
    public class Scatter
    {
        public SceneNodeUID scatter_uid;
        public Scatter(SceneNodeUID scatter_uid)
        {
            this.scatter_uid = scatter_uid;
        }

        public string XML()
        {
            // An invalid uid yields an empty string, so a Scatter with no real target adds nothing
            // to the material.
            if (!scatter_uid.valid())
            {
                return "";
            }
            // Uses CRLF line breaks, unlike the LF-only text elsewhere; both are plain whitespace
            // to an XML reader.
            return "\r\n\t\t<scatter_uids>\r\n\t\t\t<uid>" + scatter_uid.ToString() + "</uid>\r\n\t\t</scatter_uids>\n";
        }
    }

    /// <summary>
    /// Material supplied as ready-made XML, possibly several elements including media and
    /// sub-materials. Its uids are local to that text, so translateUIDs must run before XML() is
    /// added to the scene. After that, UniqueID is the last uid in the text.
    /// </summary>
    public class ExternalMaterial : IndigoMaterial, IHasSceneNodeUID
    {
        public SceneNodeUID UniqueID { get; set; }

        public string name;
        /// <summary>
        /// Holds the raw fragment. translateUIDs replaces it with the renumbered, re-indented text.
        /// </summary>
        private string xml;

        public ExternalMaterial(string name_, string xml_)
        {
            UniqueID = new SceneNodeUID();

            name = name_;
            xml = xml_;
        }

        /// <summary>
        /// Renumbers every uid in the text from the shared counter and then rewrites the known
        /// reference tags to match. For example, if the text defines uids 5 then 7 and the counter
        /// hands out 100 then 101, 5 becomes 100 and 7 becomes 101. An a_mat_uid of 5 then becomes
        /// 100, and UniqueID ends as 101.
        /// </summary>
        public void translateUIDs(ref UIDCounter uid_counter)
        {
            XmlDocument xmldoc = new XmlDocument();
            // The wrapper root lets a fragment with several top-level elements load as one
            // document. It is stripped again when the text is written back.
            xmldoc.LoadXml("<scenedata>" + xml + "</scenedata>");
            // Maps each old uid to its new value so the second pass can rewrite references.
            Dictionary<SceneNodeUID, SceneNodeUID> translated_uids = new Dictionary<SceneNodeUID, SceneNodeUID>();
            SceneNodeUID last_uid = null;
            //uid tags
            {
                XmlNodeList uid_nodes = xmldoc.GetElementsByTagName("uid");
                // Definitions are numbered in document order, so the last <uid> in the text
                // decides UniqueID. UInt32.Parse throws on text that is not a non-negative
                // integer.
                foreach (XmlNode node in uid_nodes)
                {
                    SceneNodeUID prev_uid_value = new SceneNodeUID(UInt32.Parse(node.InnerText));
                    // Each uid tag takes the next value from the shared counter, which is passed
                    // in by ref.
                    SceneNodeUID cur_uid_value = uid_counter.GetCurrentUIDAndIncrementCounter();
                    translated_uids.Add(prev_uid_value, cur_uid_value);
                    node.InnerText = cur_uid_value.ToString();
                    last_uid = cur_uid_value;
                }
            }

            //tags refering to uids
            {
                // Only these reference tags are rewritten. A uid reference under any other tag
                // name keeps its old value.
                string[] uid_tags = new string[] 
                    {
                        "mat_uid", "a_mat_uid", "b_mat_uid", "substrate_material_uid",
                        "front_material_uid", "back_material_uid", "internal_medium_uid",
                        "a_med_uid", "b_med_uid" 
                    };

                foreach (string uid_tag in uid_tags)
                {
                    XmlNodeList mat_uid_nodes = xmldoc.GetElementsByTagName(uid_tag);
                    foreach (XmlNode node in mat_uid_nodes)
                    {
                        // Each reference must name a uid defined by a <uid> tag somewhere in the
                        // same text, since all of those were collected in the first pass.
                        SceneNodeUID prev_uid_value = new SceneNodeUID(UInt32.Parse(node.InnerText));

                        SceneNodeUID cur_uid_value = null;
                        translated_uids.TryGetValue(prev_uid_value, out cur_uid_value);

                        node.InnerText = cur_uid_value.ToString();
                    }
                }
            }

            StringWriter s_writer = new StringWriter();
            XmlTextWriter xml_writer = new XmlTextWriter(s_writer);
            xml_writer.Formatting = Formatting.Indented;
            // Writing the root's children rather than the root drops the scenedata wrapper.
            // Indented formatting changes whitespace but not content.
            foreach (XmlNode node in xmldoc.FirstChild.ChildNodes)
                node.WriteTo(xml_writer);

            xml = s_writer.ToString();

            // If the text has no <uid> tags, last_uid stays null and UniqueID becomes null.
            UniqueID = last_uid;
        }

        /// <summary>
        /// Reports ExternalMaterial as the type even though the XML it carries may hold materials
        /// of any kind.
        /// </summary>
        public IndigoMaterialType GetMatType() { return IndigoMaterialType.ExternalMaterial; }
        public string XML()
        {
            return xml;
        }
        public string GetName() { return name; }

        public Scatter Scatter { get; set; }
    }

    public class NullMaterial : IndigoMaterial, IHasSceneNodeUID
    {
        public SceneNodeUID UniqueID { get; set; }

        public string name;

        public NullMaterial(string name_)
        {
            UniqueID = new SceneNodeUID();

            name = name_;
        }
        public IndigoMaterialType GetMatType() { return IndigoMaterialType.NullMaterial; }
        public string XML()
        {
            string result = "<material>\n";
            result += "\t<uid>" + UniqueID + "</uid>";
            result += "\t<name>" + SerialisationUtils.serialiseStringXml(name) + "</name>\n";
            result += "\t<null_material/>\n";
            result += "</material>\n\n";
            return result;
        }
        public string GetName() { return name; }

        public Scatter Scatter { get; set; }
    }

    // Blend of two materials.
    public class BlendMaterial : IndigoMaterial, IHasSceneNodeUID
    {
        public SceneNodeUID UniqueID { get; set; }

        public string name;
        public SceneNodeUID a_uid;
        public SceneNodeUID b_uid;
        public bool step_blend;
        /// <summary>
        /// Blend weight channel. Its XML goes inside a nested blend tag within the outer blend
        /// element.
        /// </summary>
        public WavelengthIndependent blend;
        public List<IndigoTexture> textures;

        /// <summary>
        /// Mixes the two materials whose uids are a_uid and b_uid; only their uids are written
        /// here, not their elements. blend starts null and XML() dereferences it without a check,
        /// so it must be set before serialising. a_uid and b_uid start as fresh SceneNodeUIDs and
        /// should be replaced with the inputs' uids.
        /// </summary>
        public BlendMaterial(string name_)
        {
            UniqueID = new SceneNodeUID();

            name = name_;
            a_uid = new SceneNodeUID();
            b_uid = new SceneNodeUID();
            step_blend = false;
            blend = null;
            textures = new List<IndigoTexture>();
        }
        public IndigoMaterialType GetMatType() { return IndigoMaterialType.BlendMaterial; }
        public string XML()
        {
            string result = "<material>\n";
            result += "\t<uid>" + UniqueID + "</uid>";
            result += "\t<name>" + SerialisationUtils.serialiseStringXml(name) + "</name>\n";
            result += "\t<blend>\n";
            foreach (IndigoTexture value in textures)
            {
                result += value.XML();
            }
            result += "\t\t<blend>\n" + blend.XML() + "\t\t</blend>\n";
            result += "\t\t<step_blend>";
            // Written through if/else so the value comes out as lowercase true or false, where
            // bool.ToString() would capitalise it.
            if (step_blend)
            {
                result += "true";
            }
            else
            {
                result += "false";
            }
            result += "</step_blend>\n";
            result += "\t\t<a_mat_uid>" + a_uid + "</a_mat_uid>\n";
            result += "\t\t<b_mat_uid>" + b_uid + "</b_mat_uid>\n";
            result += "\t</blend>\n";
            result += "</material>\n\n";
            return result;
        }
        public string GetName() { return name; }

        public Scatter Scatter { get; set; }
    }

    /// <summary>
    /// Diffuse material whose channels are all optional. Albedo, bump, displacement, base emission
    /// and emission are each written only when non-null, while layer is always written.
    /// </summary>
    public class DiffuseMaterial : IndigoMaterial, IHasSceneNodeUID
    {
        public SceneNodeUID UniqueID { get; set; }

        public int layer;
        public string name;
        public WavelengthDependent albedo;
        public WavelengthIndependent bump;
        public WavelengthIndependent disp;
        public WavelengthDependent base_emission;
        public WavelengthDependent emission;
        /// <summary>
        /// Textures written into this material's element, in list order.
        /// </summary>
        public List<IndigoTexture> textures;

        public DiffuseMaterial(string name_)
        {
            UniqueID = new SceneNodeUID();

            name = name_;
            layer = 0;
            albedo = null;
            bump = null;
            disp = null;
            base_emission = null;
            emission = null;
            textures = new List<IndigoTexture>();
        }
        public IndigoMaterialType GetMatType() { return IndigoMaterialType.DiffuseMaterial; }
        public string XML()
        {
            string result = "<material>\n";
            result += "\t<uid>" + UniqueID + "</uid>";
            result += "\t<name>" + SerialisationUtils.serialiseStringXml(name) + "</name>\n";
            result += "\t<diffuse>\n";
            // Texture elements come first inside the diffuse element, ahead of all channels.
            foreach (IndigoTexture value in textures)
            {
                result += value.XML();
            }
            if (albedo != null)
            {
                result += "\t\t<albedo>\n" + albedo.XML() + "\t\t</albedo>\n";
            }
            if (bump != null)
            {
                result += "\t\t<bump>\n" + bump.XML() + "\t\t</bump>\n";
            }
            if (disp != null)
            {
                result += "\t\t<displacement>\n" + disp.XML() + "\t\t</displacement>\n";
            }
            if (base_emission != null)
            {
                result += "\t\t<base_emission>\n" + base_emission.XML() + "\t\t</base_emission>\n";
            }
            if (emission != null)
            {
                result += "\t\t<emission>\n" + emission.XML() + "\t\t</emission>\n";
            }
            // layer defaults to 0. It is an int, so ToString() without a culture gives the same
            // text everywhere.
            result += "\t\t<layer>" + layer.ToString() + "</layer>\n";
            result += "\t</diffuse>\n";
            // The scatter block sits after the closing diffuse tag but still inside the material
            // element.
            if (this.Scatter != null)
                result += this.Scatter.XML();
            result += "</material>\n\n";
            return result;
        }
        public string GetName() { return name; }

        public Scatter Scatter { get; set; }
    }

    // Oren-Nayar diffuse material
    public class OrenNayarMaterial : IndigoMaterial, IHasSceneNodeUID
    {
        public SceneNodeUID UniqueID { get; set; }

        public int layer;
        public string name;
        public WavelengthDependent albedo;
        public WavelengthIndependent sigma;
        public WavelengthIndependent bump;
        public WavelengthIndependent disp;
        public WavelengthDependent base_emission;
        public WavelengthDependent emission;
        public List<IndigoTexture> textures;

        /// <summary>
        /// Same layout as the diffuse material plus a sigma channel. Albedo and sigma are both
        /// required, because XML() dereferences them without a null check.
        /// </summary>
        public OrenNayarMaterial(string name_)
        {
            UniqueID = new SceneNodeUID();

            name = name_;
            layer = 0;
            albedo = null;
            sigma = null;
            bump = null;
            disp = null;
            base_emission = null;
            emission = null;
            textures = new List<IndigoTexture>();
        }
        public IndigoMaterialType GetMatType() { return IndigoMaterialType.OrenNayarMaterial; }
        public string XML()
        {
            string result = "<material>\n";
            result += "\t<uid>" + UniqueID + "</uid>";
            result += "\t<name>" + SerialisationUtils.serialiseStringXml(name) + "</name>\n";
            result += "\t<oren_nayar>\n";
            foreach (IndigoTexture value in textures)
            {
                result += value.XML();
            }
            result += "\t\t<albedo>\n" + albedo.XML() + "\t\t</albedo>\n";
            result += "\t\t<sigma>\n" + sigma.XML() + "\t\t</sigma>\n";
            if (bump != null)
            {
                result += "\t\t<bump>\n" + bump.XML() + "\t\t</bump>\n";
            }
            if (disp != null)
            {
                result += "\t\t<displacement>\n" + disp.XML() + "\t\t</displacement>\n";
            }
            if (base_emission != null)
            {
                result += "\t\t<base_emission>\n" + base_emission.XML() + "\t\t</base_emission>\n";
            }
            if (emission != null)
            {
                result += "\t\t<emission>\n" + emission.XML() + "\t\t</emission>\n";
            }
            result += "\t\t<layer>" + layer.ToString() + "</layer>\n";
            result += "\t</oren_nayar>\n";
            if (this.Scatter != null)
                result += this.Scatter.XML();
            result += "</material>\n\n";
            return result;
        }
        public string GetName() { return name; }

        public Scatter Scatter { get; set; }
    }

    /// <summary>
    /// Like the diffuse material, except that albedo is required because XML() writes it without a
    /// null check.
    /// </summary>
    public class DiffuseTransmitterMaterial : IndigoMaterial, IHasSceneNodeUID
    {
        public SceneNodeUID UniqueID { get; set; }

        public int layer;
        public string name;
        public WavelengthDependent albedo;
        public WavelengthIndependent bump;
        public WavelengthIndependent disp;
        public WavelengthDependent base_emission;
        public WavelengthDependent emission;
        public List<IndigoTexture> textures;

        public DiffuseTransmitterMaterial(string name_)
        {
            UniqueID = new SceneNodeUID();

            name = name_;
            layer = 0;
            albedo = null;
            bump = null;
            disp = null;
            base_emission = null;
            emission = null;
            textures = new List<IndigoTexture>();
        }
        public IndigoMaterialType GetMatType() { return IndigoMaterialType.DiffuseTransmitterMaterial; }
        public string XML()
        {
            string result = "<material>\n";
            result += "\t<uid>" + UniqueID + "</uid>";
            result += "\t<name>" + SerialisationUtils.serialiseStringXml(name) + "</name>\n";
            result += "\t<diffuse_transmitter>\n";
            foreach (IndigoTexture value in textures)
            {
                result += value.XML();
            }
            result += "\t\t<albedo>\n" + albedo.XML() + "\t\t</albedo>\n";
            if (bump != null)
            {
                result += "\t\t<bump>\n" + bump.XML() + "\t\t</bump>\n";
            }
            if (disp != null)
            {
                result += "\t\t<displacement>\n" + disp.XML() + "\t\t</displacement>\n";
            }
            if (base_emission != null)
            {
                result += "\t\t<base_emission>\n" + base_emission.XML() + "\t\t</base_emission>\n";
            }
            if (emission != null)
            {
                result += "\t\t<emission>\n" + emission.XML() + "\t\t</emission>\n";
            }
            result += "\t\t<layer>" + layer.ToString() + "</layer>\n";
            result += "\t</diffuse_transmitter>\n";
            if (this.Scatter != null)
                result += this.Scatter.XML();
            result += "</material>\n\n";
            return result;
        }
        public string GetName() { return name; }

        public Scatter Scatter { get; set; }
    }


    /// <summary>
    /// exponent is required because it is written without a null check, and ior is always written.
    /// A non-empty nk_data takes the place of the diffuse albedo and specular reflectivity.
    /// </summary>
    public class PhongMaterial : IndigoMaterial, IHasSceneNodeUID
    {
        public SceneNodeUID UniqueID { get; set; }

        public int layer;
        public string name;
        public string nk_data;
        public float ior;
        public WavelengthDependent diffuse_albedo;
        public WavelengthDependent spec_ref;
        public WavelengthIndependent exponent;
        public WavelengthIndependent bump;
        public WavelengthIndependent disp;
        public WavelengthDependent base_emission;
        public WavelengthDependent emission;
        public List<IndigoTexture> textures;

        public PhongMaterial(string name_)
        {
            UniqueID = new SceneNodeUID();

            name = name_;
            layer = 0;
            // An empty nk_data is what makes XML() write the diffuse albedo and specular
            // reflectivity channels instead.
            nk_data = "";
            ior = 1.0f;
            diffuse_albedo = null;
            spec_ref = null;
            exponent = null;
            bump = null;
            disp = null;
            base_emission = null;
            emission = null;
            textures = new List<IndigoTexture>();
        }
        public IndigoMaterialType GetMatType() { return IndigoMaterialType.PhongMaterial; }
        public string XML()
        {
            string result = "<material>\n";
            result += "\t<uid>" + UniqueID + "</uid>";
            result += "\t<name>" + SerialisationUtils.serialiseStringXml(name) + "</name>\n";
            result += "\t<phong>\n";
            foreach (IndigoTexture value in textures)
            {
                result += value.XML();
            }
            result += "\t\t<ior>" + ior.ToString(CultureInfo.InvariantCulture) + "</ior>\n";
            result += "\t\t<exponent>\n" + exponent.XML() + "\t\t</exponent>\n";
            // With nk_data set, diffuse_albedo and spec_ref are skipped even if they are assigned.
            // nk_data is inserted as it is, without the escaping applied to names.
            if (nk_data != "")
            {
                result += "\t\t<nk_data>" + nk_data + "</nk_data>\n";
            }
            else
            {
                if (diffuse_albedo != null)
                {
                    result += "\t\t<diffuse_albedo>\n" + diffuse_albedo.XML() + "\t\t</diffuse_albedo>\n";
                }
                if (spec_ref != null)
                {
                    result += "\t\t<specular_reflectivity>\n" + spec_ref.XML() + "\t\t</specular_reflectivity>\n";
                }
            }
            if (bump != null)
            {
                result += "\t\t<bump>\n" + bump.XML() + "\t\t</bump>\n";
            }
            if (disp != null)
            {
                result += "\t\t<displacement>\n" + disp.XML() + "\t\t</displacement>\n";
            }
            if (base_emission != null)
            {
                result += "\t\t<base_emission>\n" + base_emission.XML() + "\t\t</base_emission>\n";
            }
            if (emission != null)
            {
                result += "\t\t<emission>\n" + emission.XML() + "\t\t</emission>\n";
            }
            result += "\t\t<layer>" + layer.ToString() + "</layer>\n";
            result += "\t</phong>\n";
            if (this.Scatter != null)
                result += this.Scatter.XML();
            result += "</material>\n\n";
            return result;
        }
        public string GetName() { return name; }
        public Scatter Scatter { get; set; }
    }

    /// <summary>
    /// medium is required, because XML() writes the medium's own element first and then refers to
    /// it by name.
    /// </summary>
    public class SpecularMaterial : IndigoMaterial, IHasSceneNodeUID
    {
        public SceneNodeUID UniqueID { get; set; }

        public int layer;
        public string name;
        public bool transparent;
        public bool is_arch_glass;
        public IndigoMedium medium;
        public WavelengthIndependent bump;
        public WavelengthIndependent disp;
        public WavelengthDependent base_emission;
        public WavelengthDependent emission;
        public List<IndigoTexture> textures;

        public SpecularMaterial(string name_)
        {
            UniqueID = new SceneNodeUID();

            name = name_;
            layer = 0;
            // transparent defaults to true and arch glass to false. medium is null here and must
            // be assigned before XML() is called.
            transparent = true;
            is_arch_glass = false;
            medium = null;
            bump = null;
            disp = null;
            base_emission = null;
            emission = null;
            textures = new List<IndigoTexture>();
        }
        public IndigoMaterialType GetMatType() { return IndigoMaterialType.SpecularMaterial; }
        public string XML()
        {
            string result = "";
            // The medium element is written ahead of the material element. If several materials
            // share one IndigoMedium, its element is written once for each of them.
            result += medium.XML();
            result += "<material>\n";
            result += "\t<uid>" + UniqueID + "</uid>";
            result += "\t<name>" + SerialisationUtils.serialiseStringXml(name) + "</name>\n";
            result += "\t<specular>\n";
            foreach (IndigoTexture value in textures)
            {
                result += value.XML();
            }
            result += "\t\t<transparent>";
            if (transparent)
            {
                result += "true";
            }
            else
            {
                result += "false";
            }
            result += "</transparent>\n";
            result += "\t\t<arch_glass>";
            if (is_arch_glass)
            {
                result += "true";
            }
            else
            {
                result += "false";
            }
            result += "</arch_glass>\n";
            // Links to the medium by its escaped name rather than by uid, matching the name in the
            // medium element written above.
            result += "\t\t<internal_medium_name>" + SerialisationUtils.serialiseStringXml(medium.name) + "</internal_medium_name>\n";
            if (bump != null)
            {
                result += "\t\t<bump>\n" + bump.XML() + "\t\t</bump>\n";
            }
            if (disp != null)
            {
                result += "\t\t<displacement>\n" + disp.XML() + "\t\t</displacement>\n";
            }
            if (base_emission != null)
            {
                result += "\t\t<base_emission>\n" + base_emission.XML() + "\t\t</base_emission>\n";
            }
            if (emission != null)
            {
                result += "\t\t<emission>\n" + emission.XML() + "\t\t</emission>\n";
            }
            result += "\t\t<layer>" + layer.ToString() + "</layer>\n";
            result += "\t</specular>\n";
            if (this.Scatter != null)
                result += this.Scatter.XML();
            result += "</material>\n\n";
            return result;
        }
        public string GetName() { return name; }
        public Scatter Scatter { get; set; }
    }


    /// <summary>
    /// Like the specular material, it writes its medium first and refers to it by name. Both medium
    /// and exponent are required, since XML() dereferences them without a check.
    /// </summary>
    public class GlossyTransMaterial : IndigoMaterial, IHasSceneNodeUID
    {
        public SceneNodeUID UniqueID { get; set; }

        public int layer;
        public string name;
        public IndigoMedium medium;
        public WavelengthIndependent exponent;
        public WavelengthIndependent bump;
        public WavelengthIndependent disp;
        public WavelengthDependent base_emission;
        public WavelengthDependent emission;
        public List<IndigoTexture> textures;

        public GlossyTransMaterial(string name_)
        {
            UniqueID = new SceneNodeUID();

            name = name_;
            layer = 0;
            medium = null;
            exponent = null;
            bump = null;
            disp = null;
            base_emission = null;
            emission = null;
            textures = new List<IndigoTexture>();
        }
        public IndigoMaterialType GetMatType() { return IndigoMaterialType.GlossyTransMaterial; }
        public string XML()
        {
            string result = "";
            result += medium.XML();
            result += "<material>\n";
            result += "\t<uid>" + UniqueID + "</uid>";
            result += "\t<name>" + SerialisationUtils.serialiseStringXml(name) + "</name>\n";
            result += "\t<glossy_transparent>\n";
            foreach (IndigoTexture value in textures)
            {
                result += value.XML();
            }

            result += "\t\t<exponent>\n" + exponent.XML() + "\t\t</exponent>\n";
            result += "\t\t<internal_medium_name>" + SerialisationUtils.serialiseStringXml(medium.name) + "</internal_medium_name>\n";
            if (bump != null)
            {
                result += "\t\t<bump>\n" + bump.XML() + "\t\t</bump>\n";
            }
            if (disp != null)
            {
                result += "\t\t<displacement>\n" + disp.XML() + "\t\t</displacement>\n";
            }
            if (base_emission != null)
            {
                result += "\t\t<base_emission>\n" + base_emission.XML() + "\t\t</base_emission>\n";
            }
            if (emission != null)
            {
                result += "\t\t<emission>\n" + emission.XML() + "\t\t</emission>\n";
            }
            result += "\t\t<layer>" + layer.ToString() + "</layer>\n";
            result += "\t</glossy_transparent>\n";
            if (this.Scatter != null)
                result += this.Scatter.XML();
            result += "</material>\n\n";
            return result;
        }
        public string GetName() { return name; }
        public Scatter Scatter { get; set; }
    }

    //contains the information about a custom material
    [Serializable]
    public class RevigoSDKExtrasMaterial
    {
        /// <summary>
        /// Serializable holder for a custom material: a name and the XML text to use for it.
        /// </summary>
        public RevigoSDKExtrasMaterial() { }
        public string GetName() { return Name; }
        public string Name { get; set; }
        public string MaterialXml { get; set; }
    }

    //associates a Revit material with a custom material
    public class RevigoSDKExtrasMaterialItem
    {
        /// <summary>
        /// Pairs a Revit material with the custom material chosen for it. ToString returns the
        /// Revit material's name, so the item shows under that name wherever it is turned into
        /// text.
        /// </summary>
        public Autodesk.Revit.DB.Material revitMat;
        public RevigoSDKExtrasMaterial revigoMat;

        public RevigoSDKExtrasMaterialItem(Autodesk.Revit.DB.Material mat_, RevigoSDKExtrasMaterial revigoMat_)
        {
            revitMat = mat_;
            revigoMat = revigoMat_;
        }
        public override string ToString()
        {
            return revitMat.Name;
        }
    }

}
