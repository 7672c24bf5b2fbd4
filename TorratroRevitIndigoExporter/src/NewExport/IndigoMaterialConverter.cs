/*
 * Converts a Revit material appearance asset into the Indigo material objects that describe it for
 * export. ConvertToIndigoMaterial reads the asset's BaseSchema string and hands it to a per-schema
 * converter. Each converter reads named asset properties, falling back to defaults, and builds a
 * Phong, diffuse or specular material. Their textures come from GetTextureFromAssetByPropertyName,
 * which follows a property's connected bitmap and resolves the file through GetTexturePath. A
 * shared UID counter, passed by ref, gives each created material or medium the next id in creation
 * order. Blend materials refer to other materials by those ids, so some converters return the
 * companion materials in the same list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.Utility;

using Torratro.Revit.IndigoExporter.IndigoMath;
using Torratro.Revit.IndigoExporter.MaterialClasses;

namespace Torratro.Revit.IndigoExporter.NewExport
{
    /// <summary>
    /// Holds only static members; the only class-level state is the pair of bump bounds, which no
    /// member reassigns.
    /// </summary>
    class IndigoMaterialConverter
    {
        /// <summary>
        /// The returned list always holds the primary material first. The Generic and Metal
        /// converters may append a null material and then a blend material after it. uid_counter is
        /// passed by ref so that the ids taken here and in the converters carry on in the caller's
        /// counter.
        /// </summary>
        public static List<IndigoMaterial> ConvertToIndigoMaterial(ref UIDCounter uid_counter, MaterialConverterContext ctx)
        {
            // The empty-string default means an asset with no BaseSchema matches none of the cases
            // and takes the default diffuse branch.
            string appearance_schema = Utils.AssetUtils.getStringAssetByName(ctx.mat_appearance, "BaseSchema", "");
            var materials_list = new List<IndigoMaterial>();
            switch (appearance_schema)
            {
                case "HardwoodSchema": //--------------------------------------------------------------------
                    materials_list.Add(ConvertWoodMaterial(ref uid_counter, ctx));
                    break;
                case "GenericSchema": //--------------------------------------------------------------------
                    materials_list.AddRange(ConvertGenericMaterial(ref uid_counter, ctx));
                    break;
                case "PlasticVinylSchema": //---------------------------------------------------------------
                    materials_list.Add(ConvertPlasticVinylMaterial(ref uid_counter, ctx));
                    break;
                case "ConcreteSchema": //-------------------------------------------------------------------
                    materials_list.Add(ConvertConcreteMaterial(ref uid_counter, ctx));
                    break;
                case "MasonryCMUSchema": //-----------------------------------------------------------------
                    materials_list.Add(ConvertMasonryMaterial(ref uid_counter, ctx));
                    break;
                case "StoneSchema": //----------------------------------------------------------------------
                    materials_list.Add(ConvertStoneMaterial(ref uid_counter, ctx));
                    break;
                case "MetalSchema": //----------------------------------------------------------------------
                    materials_list.AddRange(ConvertMetalMaterial(ref uid_counter, ctx));
                    break;
                case "SolidGlassSchema": //-----------------------------------------------------------------
                    {
                        // Solid glass becomes a specular material with a medium of IOR 1.5. Two
                        // ids are taken, the material's first and then the medium's.
                        SpecularMaterial mat = new SpecularMaterial(ctx.material_name);
                        mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                        mat.is_arch_glass = false;
                        mat.medium = new IndigoMedium(ctx.material_name + " Medium");
                        mat.medium.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                        mat.medium.IOR = 1.5f;
                        materials_list.Add(mat);
                        break;
                    }
                case "GlazingSchema": //--------------------------------------------------------------------
                    {
                        // The same as the solid-glass case except that is_arch_glass is true; both
                        // cases use a medium IOR of 1.5.
                        SpecularMaterial mat = new SpecularMaterial(ctx.material_name);
                        mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                        mat.is_arch_glass = true;
                        mat.medium = new IndigoMedium(ctx.material_name + " Medium");
                        mat.medium.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                        mat.medium.IOR = 1.5f;
                        materials_list.Add(mat);
                        break;
                    }
                default:
                    {
                        // The fallback for any schema without its own converter is a diffuse
                        // material that looks for an albedo and a bump texture under several
                        // schemas' property names.
                        var mat = new DiffuseMaterial(ctx.material_name);
                        mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                        // GetAlbedoTextureFromAsset returns the first texture found among a fixed
                        // list of colour properties, or null if none resolves to an existing file.
                        var albedo_texture = GetAlbedoTextureFromAsset(ctx);
                        if (albedo_texture != null)
                        {
                            mat.textures.Add(albedo_texture);
                            // The texture wrapper stores a position in the material's own textures
                            // list, so the texture must be added before IndexOf is taken.
                            mat.albedo = new TextureWavelengthDependent(mat.textures.IndexOf(albedo_texture));
                        }
                        else
                        {
                            // Without a texture, the context's base colour becomes a constant RGB
                            // spectrum, with 2.2 passed as its gamma argument.
                            mat.albedo = new ConstantWavelengthDependent(new SpectrumRGB(new Vec3f(ctx.base_colour), 2.2f));
                        }
                        // Bump textures from GetBumpTextureFromAsset come back with a fixed bump
                        // amount of 0.003 and exp 1, so no per-asset amount is applied here.
                        var bump_texture = GetBumpTextureFromAsset(ctx);
                        if (bump_texture != null)
                        {
                            mat.textures.Add(bump_texture);
                            mat.bump = new TextureWavelengthIndependent(mat.textures.IndexOf(bump_texture));
                        }
                        materials_list.Add(mat);
                        break;
                    }
            }
            return materials_list;
        }

        public static Asset GetMaterialAppearance(Document document, Material material)
        {
            // A material with no appearance asset id returns null, and callers must handle that
            // null.
            Autodesk.Revit.DB.ElementId material_appearance_asset_id = material.AppearanceAssetId;
            if (material_appearance_asset_id == Autodesk.Revit.DB.ElementId.InvalidElementId)
                return null;
            // The `as` cast gives null when the id points to an element that is not an
            // AppearanceAssetElement, and that case also returns null.
            Autodesk.Revit.DB.AppearanceAssetElement material_appearance_asset_element = document.GetElement(material_appearance_asset_id) as Autodesk.Revit.DB.AppearanceAssetElement;
            if (material_appearance_asset_element == null)
                return null;

            // The rendering asset can come back with no properties, which the next block handles.
            Asset appearance_asset = material_appearance_asset_element.GetRenderingAsset();
            // For an empty asset, the application's appearance library is searched for an asset
            // with the same LibraryName and Name, and the first match replaces the empty one. If
            // nothing matches, the empty asset itself is returned, not null.
            if (appearance_asset.Size == 0)
            {
                //Sometimes the appearance asset id does not match to any resource in the asset library. In this case try to find it by name
                var appearanceAssets = document.Application.get_Assets(AssetType.Appearance);
                foreach (Asset assetInAssetLibrary in appearanceAssets)
                {
                    // Both the library name and the asset name must be equal; a match on the name
                    // alone is not enough.
                    if ((appearance_asset.LibraryName == assetInAssetLibrary.LibraryName)
                        && (appearance_asset.Name == assetInAssetLibrary.Name))
                    {
                        appearance_asset = assetInAssetLibrary;
                        break;
                    }
                }
            }
            return appearance_asset;
        }

        /// <summary>
        /// These bounds are the target range used by every Lerp call that turns an asset's bump or
        /// pattern amount into a texture's b value. Each converter first brings its own amount to
        /// roughly the 0 to 1 range.
        /// </summary>
        private static double MaxBumpAmount = 0.05;
        private static double MinBumpAmount = 0.001;

        // This function:
        // - adds the given albedo texture, if it's provided. 
        // - handles the tint, if this is enabled.
        private static WavelengthDependent ConvertAlbedoTextureOrColourWithCommonTint(ref List<IndigoTexture> material_textures, IndigoTexture texture,
            Vec3f albedo_colour, bool use_tint, Vec3f tint_colour)
        {
            // There are four outcomes. With a texture and tint, the texture goes into a
            // shader-builder graph and is not added to material_textures. With a texture and no
            // tint, the texture is appended and referenced by its index. Without a texture, a
            // constant colour is returned, multiplied by the tint colour only when tint is on.
            if (texture != null)
            {
                if (use_tint)
                {
                    // Make a spectral grey texture out of the existing albedo texture, then tint it
                    IndigoShaderBuilder shader_builder = new IndigoShaderBuilder();
                    // The builder is given both the texture and the flat colour. Which of the two
                    // it uses, or how it combines them, is decided inside the builder.
                    shader_builder.CreateBaseColourOrTexture(texture, albedo_colour);
                    shader_builder.Tint(tint_colour);

                    return shader_builder.ToWavelengthDependentShader();
                }
                else
                {
                    // Only this path adds to the caller's list; the ref list is mutated in place,
                    // and its length grows by one.
                    material_textures.Add(texture);
                    return new TextureWavelengthDependent(material_textures.IndexOf(texture));
                }
            }
            else
            {
                if (use_tint)
                    return new ConstantWavelengthDependent(new SpectrumRGB(albedo_colour * tint_colour, 2.2f));
                else
                    return new ConstantWavelengthDependent(new SpectrumRGB(albedo_colour, 2.2f));
            }
        }

        // This function adds the albedo texture to the material scene, if it's provided.
        // - handles weathering and tint.
        private static WavelengthDependent ConvertAlbedoTextureWithWeatheringAndCommonTint(ref List<IndigoTexture> material_textures, IndigoTexture albedo_texture,
            Vec3f albedo_colour, int weathering_mode, IndigoTexture weathering_texture, bool use_tint, Vec3f tint_colour)
        {
            // Mode 0 reuses the plain tint helper, so a material without weathering is built
            // exactly as the non-weathering converters build theirs.
            if (weathering_mode == 0) // no weathering
            {
                return ConvertAlbedoTextureOrColourWithCommonTint(ref material_textures, albedo_texture, albedo_colour, use_tint, tint_colour);
            }

            //---- else, if weathering is enabled, add as multiplier
            IndigoShaderBuilder shader_builder = new IndigoShaderBuilder();
            // On the weathering path the texture lives inside the shader graph, and
            // material_textures is left untouched. Tint is applied before weathering, so the
            // weathering sits on top of the tinted base.
            shader_builder.CreateBaseColourOrTexture(albedo_texture, albedo_colour);
            if (use_tint)
                shader_builder.Tint(tint_colour);

            // Only 1 selects automatic weathering; any other non-zero mode takes the texture
            // branch, whatever its exact value.
            if (weathering_mode == 1) // "Automatic" weathering
                shader_builder.AutomaticWeathering();
            else // Otherwise, if weathering_mode == 2, custom weathering
                shader_builder.TextureWeathering(weathering_texture);

            return shader_builder.ToWavelengthDependentShader();
        }

        //create a new texture which adds 2 one-channel textures.
        private static WavelengthIndependent AddTexturesInShader(IndigoTexture texture1, IndigoTexture texture2)
        {
            // The program averages the RGB of texture slot 0 and of slot 1, both sampled at
            // texture-coordinate set 0, and returns the sum of the two averages. For example,
            // texels (0.3,0.3,0.3) and (0.6,0.0,0.0) give 0.3 + 0.2 = 0.5.
            ShaderWavelengthIndependent addition_shader = new ShaderWavelengthIndependent(
                "\r\ndef getScalar(vec3 col) real :\r\n\t(col.x + col.y + col.z) * 0.3333333333\r\n\r\ndef eval() real :\r\n\tgetScalar(sample2DTextureVec3(0, getTexCoords(0))) + getScalar(sample2DTextureVec3(1, getTexCoords(0)))"
            );
            // Slot numbers in the program follow the order of these Add calls, so texture1 must be
            // added first to be sampled as slot 0.
            addition_shader.textures.Add(texture1);
            addition_shader.textures.Add(texture2);

            return addition_shader;
        }


        // Convert Sauquet's roughness to Phong's roughness, from the paper "Comparison of Distribution Functions for Radiative Transport"
        private static double exponentForRoughness(double roughness)
        {
            // The exponent is 2 / r^6 - 2, clamped to [1, 1e7]. For r = 0.5: r^6 = 0.015625, 2 /
            // 0.015625 = 128, giving 126. For r = 1 the raw value is 0, which clamps to 1. For r =
            // 0 the double division gives +Infinity, which clamps to 1e7.
            double roughness_3 = Math.Pow(roughness, 3);
            double exponent = 2 / Math.Pow(roughness_3, 2) - 2;
            double exponent_min = 1;
            double exponent_max = 10000000;
            return Math.Max(exponent_min, Math.Min(exponent, exponent_max));
        }

        /// <summary>
        /// Glossiness is turned into roughness as 1 - g. A glossiness of 0.5 gives an exponent of
        /// 126, and a glossiness of 1 gives the 1e7 cap.
        /// </summary>
        private static double exponentForGlossiness(double glossiness)
        {
            return exponentForRoughness(1 - glossiness);
        }



        //------------------------------------------------------------------------
        //		convertMetalMaterial
        //------------------------------------------------------------------------
        static List<IndigoMaterial> ConvertMetalMaterial(ref UIDCounter uid_counter, MaterialConverterContext ctx)
        {
            // List order is the Phong material, then, only for a custom perforation texture, a
            // null material and a blend material.
            List<IndigoMaterial> m = new List<IndigoMaterial>();

            // This id is taken first, so the Phong material's id is lower than any id from the
            // perforation block below.
            PhongMaterial mat = new PhongMaterial(ctx.material_name);
            mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();

            //----------- metal_pattern ------------
            Vec3f tint_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "common_Tint_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));
            // Tint is read here but applied only to the constant specular colour; a pattern
            // texture is never tinted.
            bool use_tint = Utils.AssetUtils.getBooleanAssetByName(ctx.mat_appearance, "common_Tint_toggle", false);

            int metal_pattern = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "metal_pattern", 0); //-------------
            // The asset's [0, 2] height is halved before the Lerp call. The default 0.1 becomes
            // 0.05.
            double metal_pattern_height = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "metal_pattern_height", 0.1) * 0.5; // Scaled from [0, 2] to [0, 1]
            // Only pattern value 4 produces a bump, and only when the shader property resolves to
            // an existing texture file; other pattern values leave bump unset.
            if (metal_pattern == 4) // If using custom pattern:
            {
                IndigoTexture texture = GetTextureFromAssetByPropertyName(ctx, "metal_pattern_shader");
                if (texture != null)
                {
                    // The scaled height is the Lerp parameter, so heights of 0 and 2 map to the
                    // two bump bounds.
                    texture.b = (float)Utils.MathUtil.Lerp(MinBumpAmount, MaxBumpAmount, metal_pattern_height); // Scale to [min_bump, max_bump]
                    texture.exp = 1.0f; // Gamma

                    mat.textures.Add(texture);
                    mat.bump = new TextureWavelengthIndependent(mat.textures.IndexOf(texture));
                }                
            }
            //============ Albedo ================
            //----------- Look ------------ "metal_type"    "light"
            int metal_type = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "metal_type", 0); //-------------
            Vec3f albedo_colour;
            // Cases 0 and 2 and every unlisted value share the same light grey; only case 1 reads
            // a colour from the asset.
            switch (metal_type)
            {
                case 0:
                    albedo_colour = new Vec3f(0.957f, 0.957f, 0.957f);
                    break;
                case 1: //User Color
                    albedo_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "metal_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));
                    break;
                case 2: //Chrome
                    albedo_colour = new Vec3f(0.957f, 0.957f, 0.957f);
                    break;
                case 3: //Copper
                    albedo_colour = new Vec3f(0.737f, 0.314f, 0.184f);
                    break;
                case 4: //Gold
                    albedo_colour = new Vec3f(0.796f, 0.604f, 0.231f);
                    break;
                case 5: //Brass
                    albedo_colour = new Vec3f(0.412f, 0.302f, 0.231f);
                    break;
                case 6: //Aluminium
                    albedo_colour = new Vec3f(0.745f, 0.737f, 0.729f);
                    break;
                case 7: //Silver
                    albedo_colour = new Vec3f(0.647f, 0.678f, 0.694f);
                    break;
                default:
                    albedo_colour = new Vec3f(0.957f, 0.957f, 0.957f);
                    break;
            }

            //----------- Tint -----------
            if (use_tint)
                albedo_colour *= tint_colour;

            // The metal colour goes into spec_ref as a constant; this converter sets no diffuse
            // albedo and no albedo texture.
            mat.spec_ref = new ConstantWavelengthDependent(new SpectrumRGB(albedo_colour, 2.2f));


            //============ Roughness ================
            //----------- Finish ----------- "metal_finish" "glossy"
            int metal_finish = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "metal_finish", 0); //-------------
            // The default label is stacked on case 0, so any unlisted finish value gets the mirror
            // exponent of 1e6.
            switch (metal_finish)
            {
                case 0: //Mirror
                default:
                    mat.exponent = new ConstantWavelengthIndependent(1000000.0f);
                    break;
                case 1: //Polished
                    mat.exponent = new ConstantWavelengthIndependent(5000.0f);
                    break;
                case 2: //Satin
                    mat.exponent = new ConstantWavelengthIndependent(50.0f);
                    break;
                case 3: //Matte
                    mat.exponent = new ConstantWavelengthIndependent(10.0f);
                    break;
            }
            // The Phong material is added before the perforation check, so it stays first in the
            // list whether or not a blend is created.
            m.Add(mat);

            //----------- Perforated ------------- "metal_perforations" "none"
            int metal_perforations = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "metal_perforations", 0); //-------------
            // Only value 7, the custom setting, builds perforations, and only if its texture
            // resolves; any other value returns the single Phong material.
            if (metal_perforations == 7) // Custom
            {
                IndigoTexture t = GetTextureFromAssetByPropertyName(ctx, "metal_perforations_shader");
                if (t != null)
                {
                    t.exp = 1.0f; // Gamma

                    // The blend takes its id before the null material does, so the blend's id is
                    // lower even though it is listed after the null.
                    BlendMaterial blend_mat = new BlendMaterial(ctx.material_name + " Blend");
                    blend_mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                    // step_blend is turned on for this blend; the Generic transparency blend below
                    // leaves it unchanged.
                    blend_mat.step_blend = true;

                    NullMaterial null_mat = new NullMaterial("null");
                    null_mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                    m.Add(null_mat);
                    // Side a is the null material and side b is the metal, the reverse of the
                    // Generic transparency blend. Swapping them would invert how the perforation
                    // texture is read.
                    blend_mat.a_uid = null_mat.UniqueID;
                    blend_mat.b_uid = mat.UniqueID;

                    blend_mat.textures.Add(t);
                    blend_mat.blend = new TextureWavelengthIndependent(blend_mat.textures.IndexOf(t));

                    m.Add(blend_mat);
                }      
            }

            // Callers get one, or three, materials; adding two ids to the counter is the only sign
            // that a blend was made.
            return m;
        }



        #region Stone Schema

        //------------------------------------------------------------------------
        //		convertStoneMaterial
        //------------------------------------------------------------------------
        static IndigoMaterial ConvertStoneMaterial(ref UIDCounter uid_counter, MaterialConverterContext ctx)
        {
            // ============== Albedo ================
            // ----------- Color ------------
            IndigoTexture albedo_texture = GetTextureFromAssetByPropertyName(ctx, "stone_color");
            // The same property name serves as both the texture source and the flat colour, so the
            // colour is still available when no texture is connected.
            Vec3f albedo_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "stone_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));
            Vec3f tint_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "common_Tint_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));
            bool use_tint = Utils.AssetUtils.getBooleanAssetByName(ctx.mat_appearance, "common_Tint_toggle", false);

            // ----------- Pattern ------------
            IndigoTexture pattern_texture = GetTextureFromAssetByPropertyName(ctx, "stone_pattern_map");
            // The pattern amount is halved from [0, 2]; the default 0.1 becomes 0.05 before the
            // Lerp call.
            if (pattern_texture != null)
            {
                double stone_pattern_amount = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "stone_pattern_amount", 0.1) * 0.5; // Scaled from [0, 2] to [0, 1]
                pattern_texture.b = (float)Utils.MathUtil.Lerp(MinBumpAmount, MaxBumpAmount, stone_pattern_amount); // Scale to [min_bump, max_bump]
                pattern_texture.exp = 1.0f; // Gamma
            }

            //================ Bump BUMPS MAP ====================
            int stone_bump = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "stone_bump", 0); //0
            IndigoTexture bump_texture = null;
            // A bump map is used only when stone_bump is 4; other values leave bump_texture null
            // even if the map exists.
            if (stone_bump == 4) // 4: From Image
            {
                bump_texture = GetTextureFromAssetByPropertyName(ctx, "stone_bump_map");
                if (bump_texture != null)
                {
                    // The bump amount is passed to Lerp as read, without the halving used for the
                    // pattern amount.
                    double stone_bump_amount = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "stone_bump_amount", 0.1);
                    bump_texture.b = (float)Utils.MathUtil.Lerp(MinBumpAmount, MaxBumpAmount, stone_bump_amount); // Scale to [min_bump, max_bump]
                    bump_texture.exp = 1.0f; // Gamma
                }
            }

            //================= Roughness ROUGHNESS ===============
            //	<AssetProperty name="stone_application" type="String">
            int stone_application = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "stone_application", 0); //0
            float exponent;
            // Application 0 gives 1e6, 1 gives 2000 and 2 gives 6. Value 3 returns a diffuse
            // material below before the exponent is used, and any other value produces a Phong
            // material with exponent 0.
            switch (stone_application)
            {
                case 2: //Satin
                    exponent = 6;
                    break;
                case 1: //Polished
                    exponent = 2000;
                    break;
                case 0: //Mirror
                    exponent = 1000000;
                    break;
                default:
                    exponent = 0;
                    break;
            }

            // The solid-colour case swaps Phong for a diffuse material, so it has no IOR or
            // exponent at all.
            if (stone_application == 3) //Solid Color
            {
                DiffuseMaterial mat = new DiffuseMaterial(ctx.material_name);
                mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                mat.albedo = ConvertAlbedoTextureOrColourWithCommonTint(ref mat.textures, albedo_texture, albedo_colour, use_tint, tint_colour);

                // Add bump textures:
                if ((bump_texture != null) && (pattern_texture != null))
                {
                    // When both maps exist they are summed in a shader, and neither is added to
                    // mat.textures; both are held in the shader's own texture list.
                    mat.bump = AddTexturesInShader(bump_texture, pattern_texture);
                }
                else if (bump_texture != null)
                {
                    mat.textures.Add(bump_texture);
                    mat.bump = new TextureWavelengthIndependent(mat.textures.IndexOf(bump_texture));
                }
                else if (pattern_texture != null)
                {
                    mat.textures.Add(pattern_texture);
                    mat.bump = new TextureWavelengthIndependent(mat.textures.IndexOf(pattern_texture));
                }

                return mat;
            }

            //---------- Set up Roughness ------
            PhongMaterial phong_mat = new PhongMaterial(ctx.material_name);
            // Non-solid stone is a dielectric Phong material with a fixed IOR of 1.4 and the
            // exponent chosen above.
            phong_mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
            phong_mat.ior = 1.4f;
            phong_mat.exponent = new ConstantWavelengthIndependent(exponent);

            phong_mat.diffuse_albedo = ConvertAlbedoTextureOrColourWithCommonTint(ref phong_mat.textures, albedo_texture, albedo_colour, use_tint, tint_colour);

            // Add bump textures:
            if ((bump_texture != null) && (pattern_texture != null))
            {
                // This bump selection matches the diffuse branch: both maps are summed in a
                // shader, otherwise whichever single map exists is attached directly.
                phong_mat.bump = AddTexturesInShader(bump_texture, pattern_texture);
            }
            else if (bump_texture != null)
            {
                phong_mat.textures.Add(bump_texture);
                phong_mat.bump = new TextureWavelengthIndependent(phong_mat.textures.IndexOf(bump_texture));
            }
            else if (pattern_texture != null)
            {
                phong_mat.textures.Add(pattern_texture);
                phong_mat.bump = new TextureWavelengthIndependent(phong_mat.textures.IndexOf(pattern_texture));
            }

            return phong_mat;
        }

        #endregion

        #region MasonryCMU Schema

        //------------------------------------------------------------------------
        //		convertMasonryMaterial
        //------------------------------------------------------------------------
        static IndigoMaterial ConvertMasonryMaterial(ref UIDCounter uid_counter, MaterialConverterContext ctx)
        {
            //============ Albedo ================
            //----------- Color ------------
            IndigoTexture albedo_texture = GetTextureFromAssetByPropertyName(ctx, "masonrycmu_color");
            // Tint and colour are read whether or not a texture exists, because the helper falls
            // back to the colour when the texture is null.
            Vec3f albedo_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "masonrycmu_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));
            Vec3f tint_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "common_Tint_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));
            bool use_tint = Utils.AssetUtils.getBooleanAssetByName(ctx.mat_appearance, "common_Tint_toggle", false);


            //----------- Pattern ------------
            IndigoTexture pattern_texture = GetTextureFromAssetByPropertyName(ctx, "masonrycmu_pattern_map");
            if (pattern_texture != null)
            {
                // The pattern height is halved from [0, 2]; the default 0.2 becomes 0.1.
                double masonrycmu_pattern_height = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "masonrycmu_pattern_height", 0.2) * 0.5; // Scaled from [0, 2] to [0, 1]
                pattern_texture.b = (float)Utils.MathUtil.Lerp(MinBumpAmount, MaxBumpAmount, masonrycmu_pattern_height); // Scale to [min_bump, max_bump]
                pattern_texture.exp = 1.0f; // Gamma
            }

            //============ Roughness ================
            //----------- How Processed ----------- "masonrycmu_application"
            int application = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "masonrycmu_application", 0); //0
            float exponent;
            // 0 gives 8 and 1 gives 120. Value 2 returns a diffuse material below, and other
            // values fall through to a Phong material with exponent 0.
            switch (application)
            {
                case 0: //Burnished
                    exponent = 8;
                    break;
                case 1: //Honed
                    exponent = 120;
                    break;
                default:
                    exponent = 0;
                    break;
            }

            // Split-faced masonry is diffuse, with the pattern as its only possible bump; masonry
            // has no separate bump-map property here.
            if (application == 2) //Split Faced
            {
                DiffuseMaterial d = new DiffuseMaterial(ctx.material_name);
                d.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                d.albedo = ConvertAlbedoTextureOrColourWithCommonTint(ref d.textures, albedo_texture, albedo_colour, use_tint, tint_colour);

                if (pattern_texture != null)
                {
                    d.textures.Add(pattern_texture);
                    d.bump = new TextureWavelengthIndependent(d.textures.IndexOf(pattern_texture));
                }

                return d;
            }

            // Masonry Phong uses the same 1.4 IOR as stone and plastic, with the pattern as its
            // only bump source.
            PhongMaterial m = new PhongMaterial(ctx.material_name);
            m.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
            m.ior = 1.4f;
            m.exponent = new ConstantWavelengthIndependent(exponent);
            m.diffuse_albedo = ConvertAlbedoTextureOrColourWithCommonTint(ref m.textures, albedo_texture, albedo_colour, use_tint, tint_colour);

            if (pattern_texture != null)
            {
                m.textures.Add(pattern_texture);
                m.bump = new TextureWavelengthIndependent(m.textures.IndexOf(pattern_texture));
            }

            return m;
        }

        #endregion

        #region Concrete Schema

        //------------------------------------------------------------------------
        //		convertConcreteMaterial
        //------------------------------------------------------------------------
        static IndigoMaterial ConvertConcreteMaterial(ref UIDCounter uid_counter, MaterialConverterContext ctx)
        {
            // Make materials with concrete assets into glossy material
            PhongMaterial m = new PhongMaterial(ctx.material_name);
            // The material and its id are created before any property is read, so concrete always
            // takes exactly one id.
            m.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
            m.ior = 1.4f;

            //============ Albedo ================
            IndigoTexture albedo_texture = GetTextureFromAssetByPropertyName(ctx, "concrete_color");
            Vec3f albedo_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "concrete_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));

            //============ Bump ================
            IndigoTexture bump_texture = GetTextureFromAssetByPropertyName(ctx, "concrete_bump_map");
            // The bump texture is added to m.textures before the albedo, so an albedo texture,
            // when added, sits at index 1. IndexOf keeps both references correct whatever the
            // order.
            if (bump_texture != null)
            {
                // The bump amount is halved from [0, 2]; the default 0.2 becomes 0.1.
                double bump_amount = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "concrete_bump_amount", 0.2) * 0.5; // Scaled from [0, 2] to [0, 1]
                bump_texture.b = (float)Utils.MathUtil.Lerp(MinBumpAmount, MaxBumpAmount, bump_amount); // Scale to [min_bump, max_bump]
                bump_texture.exp = 1.0f; // Gamma

                m.textures.Add(bump_texture);
                m.bump = new TextureWavelengthIndependent(m.textures.IndexOf(bump_texture));
            }

            //============ Tint ================
            Vec3f tint_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "common_Tint_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));
            bool use_tint = Utils.AssetUtils.getBooleanAssetByName(ctx.mat_appearance, "common_Tint_toggle", false);

            //============ Roughness ================
            //----------- Sealant ----------- "concrete_sealant" "high_gloss"
            int sealant = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "concrete_sealant", 0); //0

            float exponent;
            // 1 gives 120, 0 gives 8, and every other sealant value gives 650.
            switch (sealant)
            {
                case 1:
                    exponent = 120;
                    break;
                case 0:
                    exponent = 8;
                    break;
                default:
                    exponent = 650;
                    break;
            }
            m.exponent = new ConstantWavelengthIndependent(exponent);

            //============ Weathering ================
            int brightmode = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "concrete_brightmode", 0); //0
            // The weathering texture is looked up even when brightmode is 0, where the helper
            // ignores it.
            IndigoTexture weathering_texture = GetTextureFromAssetByPropertyName(ctx, "concrete_bm_map");
            // brightmode is passed as the weathering mode, so 0 gives the plain tinted albedo, 1
            // gives automatic weathering and other values give texture weathering.
            m.diffuse_albedo = ConvertAlbedoTextureWithWeatheringAndCommonTint(ref m.textures, albedo_texture, albedo_colour, brightmode, weathering_texture, use_tint, tint_colour);

            return m;
        }

        #endregion

        #region Plastic Vinyl Schema

        //------------------------------------------------------------------------
        //		convertPlasticVinylMaterial
        //------------------------------------------------------------------------
        static IndigoMaterial ConvertPlasticVinylMaterial(ref UIDCounter uid_counter, MaterialConverterContext ctx)
        {
            //============ Albedo ================
            //----------- Color ------------
            IndigoTexture albedo_texture = GetTextureFromAssetByPropertyName(ctx, "plasticvinyl_color");
            // Texture and flat colour come from the same property, as in the stone and masonry
            // converters.
            Vec3f albedo_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "plasticvinyl_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));

            //----------- Pattern ------------
            IndigoTexture pattern_texture = GetTextureFromAssetByPropertyName(ctx, "plasticvinyl_pattern_map");
            if (pattern_texture != null)
            {
                // The pattern amount is halved from [0, 2]; the default 0.1 becomes 0.05.
                double pattern_amount = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "plasticvinyl_pattern_amount", 0.1) * 0.5; // Scaled from [0, 2] to [0, 1]
                pattern_texture.b = (float)Utils.MathUtil.Lerp(MinBumpAmount, MaxBumpAmount, pattern_amount); // Scale to [min_bump, max_bump]
                pattern_texture.exp = 1.0f; // Gamma
            }

            //================ Bump ================
            IndigoTexture bump_texture = GetTextureFromAssetByPropertyName(ctx, "plasticvinyl_bump_map");
            if (bump_texture != null)
            {
                // The bump amount is used as read, with no halving, as in the stone converter.
                double bump_amount = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "plasticvinyl_bump_amount", 0.1);
                bump_texture.b = (float)Utils.MathUtil.Lerp(MinBumpAmount, MaxBumpAmount, bump_amount); // Scale to [min_bump, max_bump]
                bump_texture.exp = 1.0f; // Gamma
            }

            //============ Roughness ================
            //----------- Finish -----------
            int application = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "plasticvinyl_application", 0); //0
            float exponent;
            // 1 gives 180, 0 gives 1e4, and any other finish gives 10.
            switch (application)
            {
                case 1://Satin
                    exponent = 180;
                    break;
                case 0://Polished
                    exponent = 10000;
                    break;
                default:
                    exponent = 10;
                    break;
            }

            // The id is taken after the textures are prepared, but the textures take no ids, so
            // the count is still one per plastic material.
            PhongMaterial m = new PhongMaterial(ctx.material_name);
            m.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
            m.ior = 1.4f;
            m.exponent = new ConstantWavelengthIndependent(exponent);


            //============ Tint ================
            Vec3f tint_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "common_Tint_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));
            bool use_tint = Utils.AssetUtils.getBooleanAssetByName(ctx.mat_appearance, "common_Tint_toggle", false);


            // Tint is handled by the shared helper, so a textured, tinted plastic moves its albedo
            // into a shader, not into m.textures.
            m.diffuse_albedo = ConvertAlbedoTextureOrColourWithCommonTint(ref m.textures, albedo_texture, albedo_colour, use_tint, tint_colour);


            // Add bump textures:
            if ((bump_texture != null) && (pattern_texture != null))
            {
                // With both maps present their average-colour sum becomes the bump, and neither
                // texture is added to m.textures.
                m.bump = AddTexturesInShader(bump_texture, pattern_texture);
            }
            else if (bump_texture != null)
            {
                m.textures.Add(bump_texture);
                m.bump = new TextureWavelengthIndependent(m.textures.IndexOf(bump_texture));
            }
            else if (pattern_texture != null)
            {
                m.textures.Add(pattern_texture);
                m.bump = new TextureWavelengthIndependent(m.textures.IndexOf(pattern_texture));
            }

            return m;
        }

        #endregion

        #region Generic Schema

        //------------------------------------------------------------------------
        //		convertGenericMaterial
        //------------------------------------------------------------------------
        static List<IndigoMaterial> ConvertGenericMaterial(ref UIDCounter uid_counter, MaterialConverterContext ctx)
        {
            // List order is the primary material, then, only when transparency is above 0, a null
            // material and a blend material.
            List<IndigoMaterial> m = new List<IndigoMaterial>();
            //---------- Set up Bump -----------

            IndigoTexture texture = GetTextureFromAssetByPropertyName(ctx, "generic_diffuse");
            
            // Get bump map:
            IndigoTexture bump_texture = GetTextureFromAssetByPropertyName(ctx, "generic_bump_map");
            // The amount is used as read, with no halving. The texture object is shared by
            // whichever material branch is chosen below.
            if (bump_texture != null)
            {
                // The default of 0.1 applies when the asset has no generic_bump_amount property.
                double bump_amount = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "generic_bump_amount", 0.1);
                bump_texture.b = (float)Utils.MathUtil.Lerp(MinBumpAmount, MaxBumpAmount, bump_amount); // Scale to [min_bump, max_bump]
                bump_texture.exp = 1.0f; // Gamma
            }

            Vec3f tint_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "common_Tint_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));
            bool use_tint = Utils.AssetUtils.getBooleanAssetByName(ctx.mat_appearance, "common_Tint_toggle", false);

            Vec3f albedo_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "generic_diffuse", Utils.ConversionUtils.DefaultDoubleArray4dColor()));


            // Glossiness feeds both the branch test below and exponentForGlossiness.
            double glossiness = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "generic_glossiness", 0.0);
            bool is_metal = Utils.AssetUtils.getBooleanAssetByName(ctx.mat_appearance, "generic_is_metal", false);

            // If either reflectivity at 0 or 90 degrees is non-zero, make specular
            double reflectivity_0 = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "generic_reflectivity_at_0deg", 0.0);
            double reflectivity_90 = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "generic_reflectivity_at_90deg", 0.0);
            // The two Fresnel-angle reflectivities are averaged; 0.2 at 0° and 0.6 at 90° give
            // 0.4.
            double reflectivity = (reflectivity_0 + reflectivity_90) * 0.5;
            // Both the average reflectivity and the glossiness must be strictly positive for
            // Phong; otherwise the material is plain diffuse.
            if ((reflectivity > 0.0) && (glossiness > 0.0))
            {
                //Brushed, polished aluminum wall
                PhongMaterial phong_mat = new PhongMaterial(ctx.material_name);
                phong_mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                // The IOR grows linearly with reflectivity: the 0.4 average above gives 1 + 0.4 ×
                // 1.5 = 1.6.
                phong_mat.ior = (float)(1.0 + reflectivity * 1.5);
                // For example, a glossiness of 0.5 gives an exponent of 126.
                phong_mat.exponent = new ConstantWavelengthIndependent((float)exponentForGlossiness(glossiness));

                // A metal puts its colour or texture into spec_ref and leaves diffuse_albedo
                // unset; a non-metal does the opposite.
                if (is_metal)
                {
                    //Metal glossy paint
                    phong_mat.spec_ref = ConvertAlbedoTextureOrColourWithCommonTint(ref phong_mat.textures, texture, albedo_colour, use_tint, tint_colour);
                }
                else
                {
                    //Wood veneer
                    phong_mat.diffuse_albedo = ConvertAlbedoTextureOrColourWithCommonTint(ref phong_mat.textures, texture, albedo_colour, use_tint, tint_colour);
                }
                if (bump_texture != null)
                {
                    phong_mat.textures.Add(bump_texture);
                    phong_mat.bump = new TextureWavelengthIndependent(phong_mat.textures.IndexOf(bump_texture));
                }

                m.Add(phong_mat);
            }
            else
            {
                //---------- Set up Albedo ------

                //Albedo material
                DiffuseMaterial diffuse_mat = new DiffuseMaterial(ctx.material_name);
                diffuse_mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                diffuse_mat.albedo = ConvertAlbedoTextureOrColourWithCommonTint(ref diffuse_mat.textures, texture, albedo_colour, use_tint, tint_colour);

                if (bump_texture != null)
                {
                    diffuse_mat.textures.Add(bump_texture);
                    diffuse_mat.bump = new TextureWavelengthIndependent(diffuse_mat.textures.IndexOf(bump_texture));
                }
                m.Add(diffuse_mat);
            }

            //---------- Check for Transparency ---------
            double transparency = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "generic_transparency", 0.0);
            // The double is compared with a float literal, which is widened; any strictly positive
            // transparency creates the blend.
            if (transparency > 0.0F)
            {
                BlendMaterial blend_mat = new BlendMaterial(ctx.material_name + " Blend");
                blend_mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                NullMaterial null_mat = new NullMaterial("null");
                null_mat.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
                m.Add(null_mat);
                // m[0] is the Phong or diffuse material added above, so the blend's side a is the
                // opaque material and side b is the null material.
                blend_mat.a_uid = m[0].UniqueID;
                blend_mat.b_uid = null_mat.UniqueID;
                // The blend weight is the asset's transparency value used directly.
                blend_mat.blend = new ConstantWavelengthIndependent((float)transparency);
                m.Add(blend_mat);
            }


            return m;
        }

        #endregion

        #region Hardwood Schema

        //------------------------------------------------------------------------
        //		convertWoodMaterial
        //------------------------------------------------------------------------
        static IndigoMaterial ConvertWoodMaterial(ref UIDCounter uid_counter, MaterialConverterContext ctx)
        {
            //---------- Set up Albedo ------

            // Just use 'color' texture for the albedo.
            IndigoTexture texture = GetTextureFromAssetByPropertyName(ctx, "hardwood_color");


            // Texture and flat colour come from the same property; the colour is the fallback when
            // no texture resolves.
            Vec3f albedo_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "hardwood_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));
            int imperfections = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "hardwood_imperfections", 0);

            //============ Tint ================
            Vec3f tint_colour = new Vec3f(Utils.AssetUtils.getDoubleArray4dAssetByName(ctx.mat_appearance, "common_Tint_color", Utils.ConversionUtils.DefaultDoubleArray4dColor()));
            bool use_tint = Utils.AssetUtils.getBooleanAssetByName(ctx.mat_appearance, "common_Tint_toggle", false);


            int tint_enabled = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "hardwood_tint_enabled", 0);

            //============ Roughness ================
            //<AssetProperty name="hardwood_finish" type="Enum">
            int application = Utils.AssetUtils.getIntAssetByName(ctx.mat_appearance, "hardwood_finish", 0);

            float exponent;
            // 2 gives 15, 1 gives 1000, 0 gives 1e4, and any other finish gives 5.
            switch (application)
            {
                case 2://Glossy
                    exponent = 15;
                    break;
                case 1://Satin
                    exponent = 1000;
                    break;
                case 0://Matte
                    exponent = 10000;
                    break;
                default:
                    exponent = 5;
                    break;
            }

            // Use Phong
            PhongMaterial m = new PhongMaterial(ctx.material_name);
            m.UniqueID = uid_counter.GetCurrentUIDAndIncrementCounter();
            m.ior = 1.4f;
            // With tint on and a texture present, the albedo becomes a shader, and m.textures
            // still holds no albedo texture.
            m.diffuse_albedo = ConvertAlbedoTextureOrColourWithCommonTint(ref m.textures, texture, albedo_colour, use_tint, tint_colour);

            // Add a bump texture, if there is one.
            IndigoTexture bump = null;
            // Imperfections 1 reuses the colour texture as a bump, and 2 uses the custom shader
            // property; any other value leaves the bump unset.
            if (imperfections == 1)                        // if stock texture is used
                bump = GetTextureFromAssetByPropertyName(ctx, "hardwood_color");
            else if (imperfections == 2)                   // if custom texture is used
                bump = GetTextureFromAssetByPropertyName(ctx, "hardwood_imperfections_shader");

            if (bump != null)
            {
                // This amount is divided by 10 rather than halved. The default 1.0 becomes 0.1.
                double hardwood_imperfections_amount = Utils.AssetUtils.getScalarAssetByName(ctx.mat_appearance, "hardwood_imperfections_amount", 1.0) / 10; // Scaled from [0, 10] to [0, 1]
                bump.b = (float)Utils.MathUtil.Lerp(MinBumpAmount, MaxBumpAmount, hardwood_imperfections_amount); // Scale to [min_bump, max_bump]
                bump.exp = 1.0f; // Gamma

                m.textures.Add(bump);
                m.bump = new TextureWavelengthIndependent(m.textures.IndexOf(bump));
            }
            // The exponent is set after the textures; the order does not matter because it is an
            // independent constant.
            m.exponent = new ConstantWavelengthIndependent(exponent);
            return m;
        }

        #endregion

        #region Textures utils
        /// <summary>
        /// Lookup order decides precedence: generic_diffuse is checked first, so an asset with
        /// several of these properties uses the first one that resolves.
        /// </summary>
        public static IndigoTexture GetAlbedoTextureFromAsset(MaterialConverterContext ctx)
        {
            // Look for one of the textures
            IndigoTexture result = null;
            // The names cover only the generic, hardwood, masonry, stone and concrete schemas, so
            // plastic or metal colours are not found by this fallback.
            string[] textures_to_load = { "generic_diffuse", "hardwood_color", "masonrycmu_color", "stone_color", "concrete_color" };
            foreach(var texture_to_load in textures_to_load)
            {
                result = GetTextureFromAssetByPropertyName(ctx, texture_to_load);
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// As with the albedo list, the first property in this order that resolves to a file wins.
        /// </summary>
        public static IndigoTexture GetBumpTextureFromAsset(MaterialConverterContext ctx)
        {
            // Look for one of the bump textures
            IndigoTexture texture = null;
            // The masonry entry is its pattern map, because masonry has no separate bump-map
            // property in the converters above.
            string[] bump_textures_to_load = { "generic_bump_map", "solidglass_bump_map", "ceramic_bump_map", "concrete_bump_map",
                                        "plasticvinyl_bump_map", "stone_bump_map", "masonrycmu_pattern_map" };

            foreach(var texture_to_load in bump_textures_to_load)
            {
                texture = GetTextureFromAssetByPropertyName(ctx, texture_to_load);
                if (texture != null)
                    break;
            }

            // Every texture from this path gets the fixed amount 0.003 instead of a Lerp result,
            // with exp set to 1.
            if (texture != null)
            {
                // Set up bump_amount and gamma
                texture.b = 0.003f;
                texture.exp = 1.0f;

                return texture;
            }

            return null;
        }

        /// <summary>
        /// Each call builds a new IndigoTexture, so a caller changing b or exp on one result does
        /// not affect another call's result for the same property. The hardwood bump relies on
        /// this.
        /// </summary>
        public static IndigoTexture GetTextureFromAssetByPropertyName(MaterialConverterContext ctx, string asset_name)
        {
            // A property name missing from the asset returns null, as shown by the null check, and
            // so yields no texture.
            AssetProperty asset_property = ctx.mat_appearance[asset_name];
            if (asset_property != null)
            {
                // Only the first connected property is read; any further connections are ignored.
                if (asset_property.NumberOfConnectedProperties > 0)
                {
                    AssetProperty connected_asset_property = asset_property.GetConnectedProperty(0);
                    if (connected_asset_property != null)
                    {
                        // The connected property must be a property set (the bitmap asset); any
                        // other kind yields null.
                        AssetProperties texture_params = connected_asset_property as AssetProperties;
                        if (texture_params != null)
                        {
                            // An empty default means a bitmap without a filename fails the
                            // extension check and returns null.
                            string diffuse_texture_filename = Utils.AssetUtils.getStringAssetByName(texture_params, "unifiedbitmap_Bitmap", "");
                            // The extension check runs on the raw bitmap string, in any case.
                            if (IsTextureFile(diffuse_texture_filename))
                            {
                                // The unit variable is passed by ref, so it is reset to decimal
                                // feet before each distance read and the reported unit is then
                                // converted to feet.
                                DisplayUnitType scale_units_type = DisplayUnitType.DUT_DECIMAL_FEET;
                                double scale_u = Utils.AssetUtils.getDistanceAssetByName(texture_params, "texture_RealWorldScaleX", 1.0, ref scale_units_type);
                                scale_u = UnitUtils.Convert(scale_u, scale_units_type, DisplayUnitType.DUT_DECIMAL_FEET);
                                scale_units_type = DisplayUnitType.DUT_DECIMAL_FEET;
                                double scale_v = Utils.AssetUtils.getDistanceAssetByName(texture_params, "texture_RealWorldScaleY", 1.0, ref scale_units_type);
                                scale_v = UnitUtils.Convert(scale_v, scale_units_type, DisplayUnitType.DUT_DECIMAL_FEET);
                                double uscale = Utils.AssetUtils.getScalarAssetByName(texture_params, "texture_UScale", 1.0);
                                double vscale = Utils.AssetUtils.getScalarAssetByName(texture_params, "texture_VScale", 1.0);

                                //<AssetProperty name="texture_UVScale" type="Float" subtype="None" visible="true" description="Multiplies from U and V Scale children">
                                //    <Value type="double">1.000000</Value>
                                //</AssetProperty>
                                double uv_scale = Utils.AssetUtils.getScalarAssetByName(texture_params, "texture_UVScale", 1.0);

                                //<AssetProperty name="texture_RealWorldOffsetX" type="Distance" subtype="None" visible="true" description="Relative U offset (corner to corner)">
                                //	<Value type="double">0.000000</Value>
                                //</AssetProperty>
                                //<AssetProperty name="texture_RealWorldOffsetY" type="Distance" subtype="None" visible="true" description="Relative V offset (corner to corner)">
                                //	<Value type="double">0.000000</Value>
                                //</AssetProperty>
                                scale_units_type = DisplayUnitType.DUT_DECIMAL_FEET;
                                // As with the scale values, each offset is converted from its
                                // reported unit into decimal feet.
                                double offset_u = Utils.AssetUtils.getDistanceAssetByName(texture_params, "texture_RealWorldOffsetX", 1.0, ref scale_units_type);
                                offset_u = UnitUtils.Convert(offset_u, scale_units_type, DisplayUnitType.DUT_DECIMAL_FEET);

                                scale_units_type = DisplayUnitType.DUT_DECIMAL_FEET;
                                double offset_v = Utils.AssetUtils.getDistanceAssetByName(texture_params, "texture_RealWorldOffsetY", 1.0, ref scale_units_type);
                                offset_v = UnitUtils.Convert(offset_v, scale_units_type, DisplayUnitType.DUT_DECIMAL_FEET);

                                //<AssetProperty name="texture_UOffset" type="Float" subtype="None" visible="true" description="Relative/fractional U offset (0.5) means half a tile">
                                //	<Value type="double">0.000000</Value>
                                //</AssetProperty>
                                //<AssetProperty name="texture_VOffset" type="Float" subtype="None" visible="true" description="Relative/fractional V offset (0.5) means half a tile">
                                //	<Value type="double">0.000000</Value>
                                //</AssetProperty>
                                double offset_u_rel = Utils.AssetUtils.getScalarAssetByName(texture_params, "texture_UOffset", 0.0);
                                double offset_v_rel = Utils.AssetUtils.getScalarAssetByName(texture_params, "texture_VOffset", 0.0);

                                // Get rotation angle in radians
                                // <AssetProperty name="texture_WAngle" type="Angle" subtype="None" visible="true" description="Texture rotation in degrees">
                                //  <Value type="double">0.000000</Value>
                                // </AssetProperty>
                                double angle = Utils.MathUtil.DegToRad(Utils.AssetUtils.getScalarAssetByName(texture_params, "texture_WAngle", 0.0));

                                // The matrix scales by 1/scale and then rotates by -angle. A
                                // real-world scale of 2 ft gives a factor of 0.5 per foot, so the
                                // image repeats every 2 ft. A scale of 0 would give an infinite
                                // float factor.
                                Matrix2f uv_transform = new Matrix2f(1 / (float)scale_u, 0, 0, 1 / (float)scale_v) *       // Scale by scale
                                                        new Matrix2f((float)Math.Cos(-angle), (float)Math.Sin(-angle), (float)(-Math.Sin(-angle)), (float)Math.Cos(-angle));  // Rotate by angle
                                // The translation is the negated offset passed through the same
                                // matrix, so offsets are applied in the scaled, rotated space.
                                Vec2f uv_transform_translation = uv_transform * 
                                    new Vec2f((float)(-offset_u), (float)(-offset_v));

                                //Convert texture into Indigo texture
                                string path;
                                // GetTexturePath signals "not found" only by throwing, so the
                                // catch turns any lookup failure into a null texture instead of an
                                // aborted export.
                                try
                                {
                                    path = GetTexturePath(diffuse_texture_filename, ctx);
                                }
                                catch (Exception)
                                {
                                    // This could get thrown if we can't find the texture path, in which case we don't use any texture.
                                    return null;
                                }

                                // The bump amount starts at 0, and only converters that use the
                                // texture as a bump overwrite b afterwards.
                                return new IndigoTexture(
                                            path,
                                            2.2f, //exponent - I've assumed the texture is in SRGB here
                                            0.0f, //bumpAmount
                                            1.0f, //anistropic filtering of texture.  This value should be ^2.
                                            0.0f,
                                            new UVTexCoordGeneration(uv_transform, uv_transform_translation)
                                            );
                            }
                        }
                    }
                }
            }

            return null;
        }

        #endregion

        #region Files utils

        /// <summary>
        /// Tries to find texture filename in its mat folder in Revit.
        /// throws Exception if not found.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="ctx"></param>
        /// <returns>path of real existing path</returns>
        public static string GetTexturePath(string filename, MaterialConverterContext ctx)
        {
            // Lowercasing makes the later "mats" checks case-blind, and the returned path is
            // lowercase too.
            filename = filename.ToLower();

            // Seems to be a bug in Revit 2014: ignore second and onward positions in file labels if first position is non-empty
            // Revit 2015 has another bug. We need to find the very first texture label which points to one of the existing files
            if (filename.Contains("|"))
            {
                // Of the labels, the highest of the numbers 3, 2 and 1 seen before "mats" wins,
                // and it is the first label that carries that number.
                // "a|x\1\mats\p.jpg|y\3\mats\q.jpg" picks index 2.
                string[] texture_labels = filename.Split('|');
                int first_matched_label_path = 0;
                int first_matched_label_number = -1;
                // first_matched_label_path only ever rises, so a later label can replace an
                // earlier one only by carrying a higher number.
                for (int i = 0; i < texture_labels.Length; i++)
                {
                    if (texture_labels[i].Contains(@"1\mats") || texture_labels[i].Contains(@"1/mats"))
                    {
                        if (first_matched_label_path < 1)
                        {
                            first_matched_label_path = 1;
                            first_matched_label_number = i;
                        }
                    }
                    if (texture_labels[i].Contains(@"2\mats") || texture_labels[i].Contains(@"2/mats"))
                    {
                        if (first_matched_label_path < 2)
                        {
                            first_matched_label_path = 2;
                            first_matched_label_number = i;
                        }
                    }
                    if (texture_labels[i].Contains(@"3\mats") || texture_labels[i].Contains(@"3/mats"))
                    {
                        if (first_matched_label_path < 3)
                        {
                            first_matched_label_path = 3;
                            first_matched_label_number = i;
                        }
                    }
                }

                // If no label matches, filename stays as the whole pipe-joined string, and the
                // later lookups will most likely find no file for it.
                if (first_matched_label_number != -1)
                    filename = texture_labels[first_matched_label_number];
            }

            //If the given filename is actually a full path, just use that.
            if (System.IO.Path.IsPathRooted(filename))
            {
                // A rooted path is checked only as given; it is never combined with the shared or
                // additional folders.
                if (System.IO.File.Exists(filename))
                    return filename;
                else
                    throw new Exception("No valid texture path found.");
            }
            else
            {
                // Check "Common Files (x86)\Autodesk Shared\Materials\Textures"
                string autodesk_texture_folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFilesX86) + @"\Autodesk Shared\Materials\Textures\";  //for 64 bit / x86:

                //If path contains xx\mats- use the Autodesk texture folder prefix:
                if (filename.Contains(@"1\mats") || filename.Contains(@"1/mats") // for revit2014 "C:\ProgramData\Autodesk\RAC 2014\Materials\1\mats\2000-Vancouver-Wood-Images\Vw-Dark2.jpg"
                 || filename.Contains(@"2\mats") || filename.Contains(@"2/mats")
                 || filename.Contains(@"3\mats") || filename.Contains(@"3/mats"))
                {
                    // The prefix comes from the CommonProgramFilesX86 folder plus the shared
                    // materials textures directory. A name that already carries its numbered mats
                    // folder is tried there only, and is never checked against the additional
                    // paths.
                    string full_path = autodesk_texture_folder + filename;
                    if (System.IO.File.Exists(full_path))
                        return full_path;
                    else
                        throw new Exception("No valid texture path found.");
                }
                else
                {
                    // A bare name is tried under 3\mats, then 2\mats, then 1\mats, so a file
                    // present in several folders resolves to the highest number.
                    string full_path = autodesk_texture_folder + @"3\mats\" + filename;
                    if (System.IO.File.Exists(full_path))
                        return full_path;
                    full_path = autodesk_texture_folder + @"2\mats\" + filename;
                    if (System.IO.File.Exists(full_path))
                        return full_path;
                    full_path = autodesk_texture_folder + @"1\mats\" + filename;
                    if (System.IO.File.Exists(full_path))
                        return full_path;


                    //Check for textures relative to rfa file path
                    foreach (string path in ctx.additional_texture_paths)
                    {
                        // Additional paths are tried in list order after the shared folders, and
                        // the first existing file wins.
                        string full_local_path = System.IO.Path.Combine(path, filename);
                        if (System.IO.File.Exists(full_local_path))
                            return full_local_path;
                    }
                }
            }

            // This is reached only after the shared folders and every additional path have failed
            // for a relative name.
            throw new Exception("No valid texture path found.");
        }

        /// <summary>
        /// Try to guess if the file actually represents a texture file.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool IsTextureFile(string filename)
        {
            // Only these six extensions count, and the test is case-insensitive. For example,
            // ".jpeg", ".tif" and ".bmp" return false, so bitmaps in those formats are never
            // exported.
            filename = filename.ToLowerInvariant();
            if (filename.EndsWith(".jpg"))
                return true;
            if (filename.EndsWith(".png"))
                return true;
            if (filename.EndsWith(".gif"))
                return true;
            if (filename.EndsWith(".exr"))
                return true;
            if (filename.EndsWith(".tga"))
                return true;
            if (filename.EndsWith(".hdr"))
                return true;
            
            return false;
        }
        #endregion
    }
}
