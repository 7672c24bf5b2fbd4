using Torratro.Revit.IndigoExporter.NewExport;

namespace Torratro.Revit.IndigoExporter.MaterialClasses
{
    public enum IndigoMaterialType
    {
        DiffuseMaterial,
        PhongMaterial,
        SpecularMaterial,
        BlendMaterial,
        OrenNayarMaterial,
        DiffuseTransmitterMaterial,
        GlossyTransMaterial,
        NullMaterial,
        ExternalMaterial
    }
    
    public enum TexCoordType
    {
        Spherical,
        UV,
		SphericalEnvironment
    }
    /// <summary>
    /// Base class for the texture TexCoord-generation algorithms
    /// </summary>

    public interface TexCoordGeneration
    {
        TexCoordType GetParamType();
        // This function returns the text which is used to write the texture information in the Indigo scene file
        string XML();
    }
    public enum MaterialParameterType
    {
        ConstantParameter,
        ShaderParameter,
        TextureParameter
    }
    public enum SpectrumType
    {
        SpectrumRGB,
        SpectrumUniform,
        SpectrumBlackbody
    }
    /// <summary>
    /// GetSpecType lets callers tell the spectrum kind apart without casting.
    /// </summary>
    public interface Spectrum
    {
        SpectrumType GetSpecType();
        string XML();
    }
    /// <summary>
    /// Every material carries a scene node UID, so it can be referred to by that id in the scene.
    /// </summary>
    public interface IndigoMaterial : IHasSceneNodeUID
    {
        IndigoMaterialType GetMatType();
        // This function returns the text which is used to write the BSDF information in the Indigo scene file
		string XML();
        string GetName();
        Scatter Scatter { get; set; }
	}
    /// <summary>
    /// Both parameter interfaces share one shape; GetParamType tells constant, shader and texture
    /// parameters apart.
    /// </summary>
    public interface WavelengthDependent
    {
        MaterialParameterType GetParamType();
        // This function returns the text which is used to write the texture information in the Indigo scene file
        string XML();
    }
    public interface WavelengthIndependent
    {
        MaterialParameterType GetParamType();
        // This function returns the text which is used to write the texture information in the Indigo scene file
        string XML();
    }
}
