/*
 * Produces one block of Indigo scene XML describing grass: two noise-tinted diffuse materials, a
 * thin two-sided blade material joining them, a 50-blade parametric patch, and a scatter that
 * places that patch with that material. Callers register material names and use ShouldScatter to
 * decide which surfaces get grass. They then call CreateGrassScatterXml to fix five UIDs and get
 * the XML, and use GetScatter to reference the scatter node. Density and ViewCulling are read only
 * while the XML is built, so changes to them must come before that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torratro.Revit.IndigoExporter.Utils;

namespace Torratro.Revit.IndigoExporter.NewExport
{
    /// <summary>
    /// Builds a procedural grass scatter (two blade materials, a thin double-sided blade material,
    /// a parametric blade patch and the scatter itself) for chosen material names.
    /// </summary>
    class GrassScatter
    {
        /// <summary>
        /// These five UIDs are the state shared between CreateGrassScatterXml, which assigns them,
        /// and ScatterExported and GetScatter, which read them.
        /// </summary>
        SceneNodeUID back_uid = new SceneNodeUID();
        SceneNodeUID front_uid = new SceneNodeUID();
        SceneNodeUID grass_mat_uid = new SceneNodeUID();
        SceneNodeUID surface_uid = new SceneNodeUID();
        SceneNodeUID scatter_uid = new SceneNodeUID();

        /// <summary>
        /// Duplicates are kept and do no harm, since the list is only ever searched with Contains.
        /// </summary>
        List<string> material_names_to_scatter_on = new List<string>();
        /// <summary>
        /// Written directly into the scatter's density element; defaults to 500.
        /// </summary>
        public uint Density { get; set; }
        /// <summary>
        /// Written lower-cased, so the XML gets true or false rather than the .NET spellings True
        /// or False.
        /// </summary>
        public bool ViewCulling { get; set; }

        public GrassScatter()
        {
            Density = 500;
            ViewCulling = true;
        }

        public void AddMaterialNamesToScatterOn(List<string> names)
        {
            // AddRange throws ArgumentNullException for a null list; null entries inside a list
            // are stored as they are.
            material_names_to_scatter_on.AddRange(names);
        }
        public void AddMaterialNameToScatterOn(string name)
        {
            material_names_to_scatter_on.Add(name);
        }

        /// <summary>
        /// Matching is exact and case-sensitive against the registered names.
        /// </summary>
        public bool ShouldScatter(string name)
        {
            return material_names_to_scatter_on.Contains(name);
        }

        public MaterialClasses.Scatter GetScatter()
        {
            // A new wrapper is made on each call. Before CreateGrassScatterXml runs it wraps the
            // UID the field was initialised with, and after a later export it wraps the newer UID.
            return new MaterialClasses.Scatter(scatter_uid);
        }

        /// <summary>
        /// True only after CreateGrassScatterXml has given every node a UID.
        /// </summary>
        public bool ScatterExported()
        {
            return back_uid != SceneNodeUID.invalidUID() && 
                front_uid != SceneNodeUID.invalidUID() && 
                grass_mat_uid != SceneNodeUID.invalidUID() && 
                surface_uid != SceneNodeUID.invalidUID() && 
                scatter_uid != SceneNodeUID.invalidUID();
        }

        /// <summary>
        /// Each call takes five new UIDs and overwrites the stored ones, so GetScatter refers to
        /// the most recent XML produced.
        /// </summary>
        public string CreateGrassScatterXml(ref UIDCounter uid_counter)
        {
            // The UIDs must be set before the string is built, because the blade material embeds
            // front_uid and back_uid and the scatter embeds surface_uid and grass_mat_uid; this
            // order fixes which counter value each node receives.
            back_uid = uid_counter.GetCurrentUIDAndIncrementCounter();
            front_uid = uid_counter.GetCurrentUIDAndIncrementCounter();
            grass_mat_uid = uid_counter.GetCurrentUIDAndIncrementCounter();
            surface_uid = uid_counter.GetCurrentUIDAndIncrementCounter();
            scatter_uid = uid_counter.GetCurrentUIDAndIncrementCounter();

            // Both diffuse shaders are identical: a base colour of 87, 114, 50 over 256 raised to
            // 2.2, plus that colour times an fbm noise vector scaled by 0.15, so the tint varies
            // with position. For example, red is pow(87/256, 2.2), about 0.093. The patch tapers
            // each blade by sqrt(cos(0.48 pi v)), which falls from 1 at the base to about 0.25 at
            // the tip. Because 0.48 stays below 0.5, the cosine never reaches zero.
            string grass_scatter_xml =
@"
  <material>
    <name>Grass back</name>
    <uid>"+back_uid+@"</uid>

    <diffuse>
			<albedo>
				<shader>
          

					<shader>
						<![CDATA[
    			   
def eval(vec3 pos) vec3 :
  let 
    variation_scale = 0.15
    octaves = 5
    var = fbm3Valued(pos, octaves) * variation_scale
    
    #r = pow(180.0 / 256.0, 2.2)
    #g = pow(210.0 / 256.0, 2.2)
    #b = pow(120.0 / 256.0, 2.2)
    #r = pow(70.0 / 256.0, 2.2)
    #g = pow(100.0 / 256.0, 2.2)
    #b = pow(50.0 / 256.0, 2.2)\
    
    r = pow(87.0 / 256.0, 2.2)
    g = pow(114.0 / 256.0, 2.2)
    b = pow(50.0 / 256.0, 2.2)
  in
    vec3(r, g, b) + vec3(var.x * r, var.y * g, var.z * b)
    
						]]>
					</shader>
				</shader>
			</albedo>

		</diffuse>
  
  </material>

  <material>
    <name>Grass front</name>
    <uid>" + front_uid + @"</uid>

    <diffuse>
			<albedo>
				<shader>
          

					<shader>
						<![CDATA[
    			   
def eval(vec3 pos) vec3 :
  let 
    variation_scale = 0.15
    octaves = 5
    var = fbm3Valued(pos, octaves) * variation_scale
    
    #r = pow(180.0 / 256.0, 2.2)
    #g = pow(210.0 / 256.0, 2.2)
    #b = pow(120.0 / 256.0, 2.2)
    #r = pow(70.0 / 256.0, 2.2)
    #g = pow(100.0 / 256.0, 2.2)
    #b = pow(50.0 / 256.0, 2.2)\
    
    r = pow(87.0 / 256.0, 2.2)
    g = pow(114.0 / 256.0, 2.2)
    b = pow(50.0 / 256.0, 2.2)
  in
    vec3(r, g, b) + vec3(var.x * r, var.y * g, var.z * b)
    
						]]>
					</shader>
				</shader>
			</albedo>

		</diffuse>
  </material>  

  <material>
    <name>Grass blade material</name>
    <uid>" + grass_mat_uid + @"</uid>

    <double_sided_thin>
      <front_material_uid>"+front_uid+@"</front_material_uid>
      <back_material_uid>"+back_uid+@"</back_material_uid>

      <r_f>
        <constant>
          0.8
        </constant>
      </r_f>

      <transmittance>
        <constant>
          <rgb>
            <rgb>0.3 0.3 0.12</rgb>
            <gamma>2.2</gamma>
          </rgb>
        </constant>
      </transmittance>

      <front_roughness>
        <constant>0.4</constant>
      </front_roughness>
      <back_roughness>
        <constant>0.1</constant>
      </back_roughness>

      <front_fresnel_scale>
        <constant>1</constant>
      </front_fresnel_scale>

      <back_fresnel_scale>
        <constant>1</constant>
      </back_fresnel_scale>

      <ior>1.5</ior>

    </double_sided_thin>
  </material>


  <parametric_surface>
    <uid>"+surface_uid+@"</uid>
    <name>Grass patch</name>

    <num_u>3</num_u>
    <num_v>5</num_v>
    <shader>
      <shader>
      <![CDATA[  
        def eval(vec2 uv, int surf_index) vec3 :
          let 
            i = real(surf_index)
            u = x(uv)
            v = y(uv)
            width = 0.007
            height = 0.06 + 0.06 * gridNoise(i * 384.4565)
            patch_w = 0.2
            pos = vec3(gridNoise(i), gridNoise(i * 435.6576), 0) * patch_w
            
            taper_factor = sqrt(cos(v * pi() * 0.48))
            bend_y = 0.04 + 0.08 * gridNoise(i * 345345.4565)
            
            v_disp = 0.005
            
            angle = gridNoise(i * 77686.435) * pi() * 2.0
          in
            rotationMatrix(vec3(0,0,1), angle) * vec3((u - 0.5) * width * taper_factor, (bend_y * (cos(v) - 1.0) + ((u - 0.5) * (u - 0.5) * v_disp)), v * height) + 
            pos
          
				]]>
	  </shader>
    </shader>

    <num_surfaces>50</num_surfaces>
  </parametric_surface>


  <!-- The grass scatter object -->
  <scatter>
    <name>the scatter</name>
    <uid>"+scatter_uid+@"</uid>
    
    <geometry_uid>"+surface_uid+@"</geometry_uid>
    <materials>
      <material_uid>"+grass_mat_uid+@"</material_uid>
    </materials>


    <density>"+Density+@"</density>

    <view_culling>"+ViewCulling.ToString().ToLower()+@"</view_culling>

    <shader>
      <shader>
        <![CDATA[  
                				   
def evalScale(int index) real :
	#0.3
	0.3 + 0.6 * gridNoise(real(index) * 384.4565)
    
def evalCreate(int index, vec3 pos) bool :
  true
						]]>

      </shader>
    </shader>
  </scatter>";
            // Each blade's height, bend and angle use gridNoise of the surface index times a
            // different constant, so they vary separately per blade. evalScale sizes each instance
            // by 0.3 plus 0.6 times a noise value, and evalCreate returns true for every index and
            // position, so the shader rejects no instance.
            return grass_scatter_xml;
        }
    }
}
