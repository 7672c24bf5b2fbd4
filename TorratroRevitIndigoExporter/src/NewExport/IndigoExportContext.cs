/*
 * Streams a Revit 3D view into an Indigo scene file. Start opens a log file and scene.igs, then
 * writes the settings, fixed exit-portal and null materials, and a default diffuse material. The
 * export walk then calls the node callbacks, which write camera, light and material XML as they
 * arrive and collect polymesh triangles into .igmesh meshes. Finish closes the scene element and
 * both files. Shared stacks of documents and transforms are pushed on link and instance begin and
 * popped on end, so geometry is placed with the product of all enclosing transforms. Materials are
 * converted once per document and cached by element id, and the last material seen applies to the
 * polymeshes that follow.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;
using Torratro.Revit.IndigoExporter.Utils;
using Torratro.Revit.IndigoExporter.MaterialClasses;
using Torratro.Revit.IndigoExporter.IndigoMath;
using Torratro.Revit.IndigoExporter.Databases;
using System.Collections.Generic;
using Autodesk.Revit.Utility;
using Torratro.Revit.IndigoExporter.Export;

namespace Torratro.Revit.IndigoExporter.NewExport
{
	// Class that exports to IG
	class IndigoExportContext : IExportContext
	{
		// Simple wrapper to make call signatures smaller
		private Document m_document
		{
			// The constructor pushes the host document and each OnLinkBegin pushes a linked one,
			// so this is the document whose elements are currently visited.
			get { return m_DocumentStack.Peek(); }
		}

		private View3D m_view; // 3D view we are exporting


		/// <summary>
		/// Starts with identity; each pushed entry is the parent top times the node's own
		/// transform, so an instance inside a link gets link times instance.
		/// </summary>
		private Stack<Transform> m_TransformationStack = new Stack<Transform>();
		private Stack<Document> m_DocumentStack = new Stack<Document>();

		private bool m_cancelled = false;
		/// <summary>
		/// Non-null only between OnInstanceBegin and OnInstanceEnd; while it is set, polymeshes go
		/// into this shared mesh instead of a standalone "Global" mesh. A nested instance's begin
		/// keeps the enclosing instance's mesh on m_outer_instance_meshes, and its end takes it back.
		/// </summary>
		private IndigoMesh m_instance_mesh = null;
		private Stack<IndigoMesh> m_outer_instance_meshes = new Stack<IndigoMesh>();

		private TextWriter m_xml_writer = null;
		private TextWriter m_log_writer = null;
		/// <summary>
		/// Chooses whether the next polymesh becomes ordinary geometry or a separate portal mesh
		/// with the exit-portal material; ExportMesh resets it after every polymesh.
		/// </summary>
		private NextMeshType m_next_mesh_type = NextMeshType.NextMeshIsMesh;
		private DiffuseMaterial m_default_material;

		/// <summary>
		/// Counts uses of each base name so model names get a numeric suffix: the first "Global"
		/// mesh is "Global 1", the next "Global 2". Meshes, instances, lights and portals all share
		/// it.
		/// </summary>
		private Dictionary<string, int> per_mesh_counter = new Dictionary<string, int>();
		/// <summary>
		/// Cache for the current document; both places that create one add InvalidElementId mapped
		/// to the default material, so geometry without a usable material still resolves.
		/// </summary>
		private Dictionary<ElementId, IndigoMaterial> m_scene_materials;
		// Keep track of materials per document
		private Dictionary<int, Dictionary<ElementId, IndigoMaterial>> m_document_materials;
		private string[] m_additional_texture_paths;

		/// <summary>
		/// Last accepted material id; reset to InvalidElementId whenever a material cannot be
		/// converted, so following polymeshes fall back to the default material.
		/// </summary>
		private ElementId m_current_material_id = ElementId.InvalidElementId;
		private FamilySymbol m_current_family_symbol = null;

		private RevigoRenderSettingsV2 m_settings;
		private MaterialDatabase m_materials;
		private GrassScatter m_grass_scatter = new GrassScatter();

		/// <summary>
		/// A single counter starts at 1 and hands the next UID to camera, materials, meshes, models
		/// and lights; converters get it by ref so their own UIDs continue the same sequence.
		/// </summary>
		private UIDCounter m_uid_counter = new UIDCounter(1);

		private SceneNodeUID m_portal_mat_uid;
		private SceneNodeUID m_null_mat_uid;

		/// <summary>
		/// Only seeds the stacks and settings; files and caches are created in Start, which must
		/// run before any callback.
		/// </summary>
		public IndigoExportContext(Document doc, View3D view, RevigoRenderSettingsV2 settings, MaterialDatabase materials)
		{
			m_DocumentStack.Push(doc);

			m_view = view;
			m_settings = settings;
			m_materials = materials;
			m_TransformationStack.Push(Transform.Identity);
		}

		///IExportContext interface

		public bool IsCanceled()
		{
			return m_cancelled;
		}

		public RenderNodeAction OnElementBegin(ElementId elementId)
		{
			return RenderNodeAction.Proceed;
		}

		public void OnElementEnd(ElementId elementId)
		{
		}

		public RenderNodeAction OnFaceBegin(FaceNode node)
		{
			return RenderNodeAction.Proceed;
		}

		public void OnFaceEnd(FaceNode node)
		{
		}

		//This is where we handle GroupNodes, which represent both:
		//  1. a revit group instance (e.g. a revit family of type "group")
		//     => we will create an indigo object expression, with the .igmesh of /this/ group node (mesh group = all instances)
		//  2. a family instance (e.g. a revit family of type "adaptive component/generic model")
		//     => we will create an indigo mesh, and instance it using an object expression;
		//     OnInstanceBegin() and OnInstanceEnd() are between this mesh's OnFaceBegin()..OnFaceEnd()
		public RenderNodeAction OnInstanceBegin(InstanceNode node)
		{
			try
			{
				ElementId symbol_id = node.GetSymbolId();
				// The cast gives null for a non-FamilySymbol element, and the mesh name then falls
				// back to "Mesh".
				m_current_family_symbol = m_document.GetElement(symbol_id) as FamilySymbol;

				String mesh_name = GetFamilySymbolNameWithDefault("Mesh");
				int c;
				// TryGetValue leaves c at 0 for an unseen name, so the first use becomes 1.
				per_mesh_counter.TryGetValue(mesh_name, out c);
				c++;
				per_mesh_counter[mesh_name] = c;
				String model_name = mesh_name + " " + c;

				// Pushed before the mesh starts because OnInstanceEnd places the finished mesh
				// with this top entry before popping it.
				m_TransformationStack.Push(m_TransformationStack.Peek().Multiply(node.GetTransform()));
				// Saves the enclosing instance's mesh, or null at top level, so a nested instance
				// collects into its own mesh.
				m_outer_instance_meshes.Push(m_instance_mesh);
				// The model name also becomes the .igmesh file name, hence the file-name cleanup.
				m_instance_mesh = IndigoBeginMesh(RevigoUtils.MakeValidFileName(model_name));
			}
			catch (Exception e)
			{
				throwWithStackTraceInMessage(e);
			}

			return RenderNodeAction.Proceed;
		}

		public void OnInstanceEnd(InstanceNode node)
		{
			try
			{
				// Order matters: write the mesh with the instance transform, restore the outer
				// mesh, then pop the transform.
				IndigoEndMesh(m_instance_mesh, m_TransformationStack.Peek());
				m_instance_mesh = m_outer_instance_meshes.Pop();
				// From here standalone meshes use the default name again until the next instance
				// begins.
				m_current_family_symbol = null;
				m_TransformationStack.Pop();
			}
			catch (Exception e)
			{
				throwWithStackTraceInMessage(e);
			}

		}

		public void OnLight(LightNode node)
		{
			try
			{
				ExportLight(node);
			}
			catch (Exception e)
			{
				throwWithStackTraceInMessage(e);
			}
		}

		private void ExportLight(LightNode node)
		{
			// When lightingEnv is 0, no light is written at all.
			if (m_settings.lightingEnv == 0)
			{
				return;
			}

			Autodesk.Revit.DB.Transform light_node_transform = node.GetTransform();
			string node_name = node.NodeName;

			int c;
			per_mesh_counter.TryGetValue(node_name, out c);
			c++;
			per_mesh_counter[node_name] = c;
			// The counter is bumped before the on/off check below, so switched-off lights leave
			// gaps such as "Lamp 1", "Lamp 3".
			string model_name = node_name + " " + c;
			Transform unified_light_node_transform = m_TransformationStack.Peek().Multiply(light_node_transform); // Here we join the 'export context transformation'
																												 // (which takes into account the groups and links we have descended into)
																												 // with the transformation of the light itself

			Autodesk.Revit.Utility.Asset asset = node.GetAsset();
			bool on = Torratro.Revit.IndigoExporter.Utils.AssetUtils.getBooleanAssetByName(asset, "on", true);
			if (!on)
				return;

			RevitLightProperties lightProperties = new RevitLightProperties(asset);
			// The converter writes the light XML straight into the scene and draws its UIDs from
			// the shared counter.
			IndigoLightConverter.ConvertLightSource(lightProperties, m_xml_writer, ref m_uid_counter, unified_light_node_transform, model_name);
		}

		public RenderNodeAction OnLinkBegin(LinkNode node)
		{
			try
			{
				m_DocumentStack.Push(node.GetDocument());
				// Material ids belong to a document, so the last one seen says nothing here.
				m_current_material_id = ElementId.InvalidElementId;
				m_TransformationStack.Push(m_TransformationStack.Peek().Multiply(node.GetTransform()));
				// Each linked document gets its own cache, created on first visit with the default
				// entry and reused if the same document is visited again.
				if (!m_document_materials.TryGetValue(m_document.GetHashCode(), out m_scene_materials))
				{
					m_scene_materials = new Dictionary<ElementId, IndigoMaterial>();
					m_scene_materials.Add(ElementId.InvalidElementId, m_default_material);
					m_document_materials.Add(m_document.GetHashCode(), m_scene_materials);
				}
			}
			catch (Exception e)
			{
				throwWithStackTraceInMessage(e);
			}
			return RenderNodeAction.Proceed;
		}

		public void OnLinkEnd(LinkNode node)
		{
			try
			{
				// Pops in reverse of OnLinkBegin, then reloads the parent document's cache.
				m_TransformationStack.Pop();
				m_DocumentStack.Pop();
				m_current_material_id = ElementId.InvalidElementId;
				if (!m_document_materials.TryGetValue(m_document.GetHashCode(), out m_scene_materials))
					throw new Exception("Fatal error: Failed to retrieve material dictionary for parent project");
			}
			catch (Exception e)
			{
				throwWithStackTraceInMessage(e);
			}
		}

		public void OnMaterial(MaterialNode node)
		{
			try
			{
				ExportMaterial(node);
			}
			catch (Exception e)
			{
				throwWithStackTraceInMessage(e);
			}
		}

		private void ExportMaterial(MaterialNode node)
		{
			// Consecutive material nodes with the same id cost nothing.
			if (node.MaterialId == m_current_material_id)
				return;

			m_current_material_id = node.MaterialId;
			// Already converted in this document, so it only becomes current.
			if (m_scene_materials.ContainsKey(m_current_material_id))
				return;

			Autodesk.Revit.DB.Material mat = m_document.GetElement(m_current_material_id) as Autodesk.Revit.DB.Material;
			if (mat == null)
			{
				// Non-material elements and missing appearances leave the default material
				// current.
				m_current_material_id = ElementId.InvalidElementId;
				return;
			}

			string material_name = mat.Name;

			m_log_writer.WriteLine("AppearanceAssetId: " + mat.AppearanceAssetId.IntegerValue);
			
			Autodesk.Revit.Utility.Asset mat_appearance = IndigoMaterialConverter.GetMaterialAppearance(m_document, mat);
			if (mat_appearance == null)
			{
				m_current_material_id = ElementId.InvalidElementId;
				return;
			}

			List<IndigoMaterial> output_materials;
			IndigoMaterial newMaterial;

			//If material was loaded from extra materials database, use that instead
			if (m_materials.Database.ContainsKey(mat.Name))
			{
				RevigoSDKExtrasMaterial custom_material;
				m_materials.Database.TryGetValue(mat.Name, out custom_material);

				ExternalMaterial mat_external = new ExternalMaterial(mat.Name, custom_material.MaterialXml);
				mat_external.translateUIDs(ref m_uid_counter);
				output_materials = new List<IndigoMaterial>();
				output_materials.Add(mat_external);
			}
			else
			{
				try
				{
					MaterialConverterContext converterContext = new MaterialConverterContext();
					converterContext.mat_appearance = mat_appearance;
					converterContext.material_name = material_name;
					converterContext.base_colour = node.Color;
					converterContext.additional_texture_paths = m_additional_texture_paths;

					// Any failure here, including an empty result, quietly falls back to the
					// default material instead of aborting the export.
					output_materials = IndigoMaterialConverter.ConvertToIndigoMaterial(ref m_uid_counter, converterContext);
					if (output_materials.Count == 0)
						throw new Exception("Conversion resulted in no materials");
				}
				catch (Exception)
				{
					m_current_material_id = ElementId.InvalidElementId;
					return;
				}
			}

			// The converter may return several materials; all are written, but geometry references
			// only the last one.
			newMaterial = output_materials[output_materials.Count - 1];

			// The scatter XML is written once, before the first matching material, and the same
			// scatter is attached to every material whose name matches.
			if (m_grass_scatter.ShouldScatter(mat.Name))
			{
				if (!m_grass_scatter.ScatterExported())
				{
					m_xml_writer.WriteLine(m_grass_scatter.CreateGrassScatterXml(ref m_uid_counter));
				}
				newMaterial.Scatter = m_grass_scatter.GetScatter();
			}

			foreach (IndigoMaterial m in output_materials)
			{
				m_xml_writer.Write(m.XML());
			}
			// The ContainsKey check above keeps this Add from meeting a duplicate key.
			m_scene_materials.Add(m_current_material_id, newMaterial);
		}

		public void OnPolymesh(PolymeshTopology node)
		{
			try
			{
				ExportMesh(node);
			}
			catch (Exception e)
			{
				throwWithStackTraceInMessage(e);
			}
		}

		private void ExportMesh(PolymeshTopology node)
		{
			switch (m_next_mesh_type)
			{
				case NextMeshType.NextMeshIsMesh:
					{
						// Outside an instance each polymesh becomes its own mesh and model placed
						// with the current transform; inside one, triangles accumulate in the
						// instance mesh.
						if (m_instance_mesh == null)
						{
							string mesh_name = GetFamilySymbolNameWithDefault("Global");
							int c;
							per_mesh_counter.TryGetValue(mesh_name, out c);
							c++;
							per_mesh_counter[mesh_name] = c;
							string model_name = mesh_name + " " + c;

							IndigoMesh instance_mesh = IndigoBeginMesh(RevigoUtils.MakeValidFileName(model_name));
							WriteToMesh(node, instance_mesh);
							IndigoEndMesh(instance_mesh, m_TransformationStack.Peek());
						}
						else
						{
							WriteToMesh(node, m_instance_mesh);
						}
					}
					break;
				default:
					{
						// Every portal polymesh becomes a separate "Portal n" mesh.
						string mesh_name = "Portal";
						int c;
						per_mesh_counter.TryGetValue(mesh_name, out c);
						c++;
						per_mesh_counter[mesh_name] = c;
						string model_name = mesh_name + " " + c;

						IndigoMesh portal_mesh = IndigoBeginMesh(model_name);
						WriteToMesh(node, portal_mesh);
						IndigoEndMesh(portal_mesh, m_TransformationStack.Peek());
						break;
					}
			}

			// Reset so a portal setting applies to exactly one polymesh.
			m_next_mesh_type = NextMeshType.NextMeshIsMesh;
		}

		public void OnRPC(RPCNode node)
		{
		}

		public RenderNodeAction OnViewBegin(ViewNode node)
		{
			try
			{
				ExportView(node);
			}
			catch (Exception e)
			{
				throwWithStackTraceInMessage(e);
			}

			return RenderNodeAction.Proceed;
		}

		private void ExportView(ViewNode node)
		{
			View3D view = (m_document.GetElement(node.ViewId) as View3D);
			CameraInfo cameraInfo = node.GetCameraInfo();

			IndigoCamera camera = new IndigoCamera(view, cameraInfo);
			// The camera takes the next UID from the shared counter.
			camera.UniqueID = m_uid_counter.GetCurrentUIDAndIncrementCounter();
			camera.writeXMLElement(m_xml_writer);
		}

		public void OnViewEnd(ElementId elementId)
		{
		}

		///ExportContext Interface

		public bool Start()
		{
			try
			{
				// The log is overwritten, and the export folder is deleted and recreated so files
				// from an earlier export are removed before new ones are written.
				m_log_writer = new StreamWriter(RevigoConstants.Temp_Dir + @"\revigo_log.txt", false, System.Text.Encoding.UTF8);
				DirectoryUtils.DeleteDirectoryAndCreate(RevigoConstants.Export_Temp_Dir);

				m_xml_writer = new StreamWriter(RevigoConstants.Export_Temp_Dir + @"\scene.igs", false, System.Text.Encoding.UTF8);
				IndigoXMLwriter.writeXmlDeclaration(m_xml_writer);
				// Opened here and closed in Finish.
				IndigoXMLwriter.writeOpenElement(m_xml_writer, "scene", 0);

				// Write the <background> and <renderer> elements to the XML
				SettingsExport settingsExport = new Export.SettingsExport();
				settingsExport.exportSettings(m_view, m_xml_writer, m_settings, m_document, ref m_uid_counter);
				m_additional_texture_paths = RevigoUtils.GetAdditionalRenderAppearancePaths();

				// Fixed materials
				m_portal_mat_uid = m_uid_counter.GetCurrentUIDAndIncrementCounter();
				m_null_mat_uid = m_uid_counter.GetCurrentUIDAndIncrementCounter();
				m_xml_writer.WriteLine("\r\n" +
					"\t<material>\r\n" +
					"\t\t<uid>" + m_portal_mat_uid + "</uid>\r\n" +
					"\t\t<name>exit_portal</name>\r\n" +
					"\t\t<exit_portal/>\r\n" +
					"\t</material>\r\n\r\n" +
					"\t<material>\r\n" +
					"\t\t<uid>" + m_null_mat_uid + "</uid>\r\n" +
					"\t\t<name>null_mat</name>\r\n" +
					"\t\t<null_material/>\r\n" +
					"\t</material>\r\n");

				m_grass_scatter.Density = (uint)m_settings.grassScatterDensity;
				m_grass_scatter.ViewCulling = m_settings.grassScatterCulling;
				m_grass_scatter.AddMaterialNamesToScatterOn(m_settings.grassScatterMaterials);
				m_default_material = new DiffuseMaterial("default");
				// Grey of 0.8 on each channel.
				m_default_material.albedo = new ConstantWavelengthDependent(new SpectrumRGB(new Vec3f(0.8f), 2.2f));
				m_default_material.UniqueID = m_uid_counter.GetCurrentUIDAndIncrementCounter();
				m_xml_writer.Write(m_default_material.XML());
				m_scene_materials = new Dictionary<ElementId, IndigoMaterial>();
				m_scene_materials.Add(ElementId.InvalidElementId, m_default_material);

				m_document_materials = new Dictionary<int, Dictionary<ElementId, IndigoMaterial>>();
				// Registers the host cache by document hash code so OnLinkEnd can find it again.
				m_document_materials.Add(m_document.GetHashCode(), m_scene_materials);
			}
			catch (Exception e)
			{
				// Once the error is logged, the files opened so far are closed, so a failed start
				// leaves none of them open.
				try
				{
					throwWithStackTraceInMessage(e);
				}
				finally
				{
					if (m_log_writer != null)
						m_log_writer.Close();
					if (m_xml_writer != null)
						m_xml_writer.Close();
				}
			}

			// Reached only on success, since the catch always rethrows.
			return true;
		}

		public void Finish()
		{
			try
			{
				// The log closes first, and the scene element is closed before its writer; nulling
				// the log writer makes later error handling skip logging.
				m_log_writer.Close();
				m_log_writer = null;

				IndigoXMLwriter.writeCloseElement(m_xml_writer, "scene", 0);
				m_xml_writer.Close();
				m_xml_writer = null;
			}
			catch (Exception e)
			{
				throwWithStackTraceInMessage(e);
			}
		}

		///Misc

		private IndigoMesh IndigoBeginMesh(string mesh_name)
		{
			// The mesh file goes into the export folder, named after the mesh.
			IndigoMesh mesh = new IndigoMesh(RevigoConstants.Export_Temp_Dir + @"\" + mesh_name + ".igmesh", mesh_name);
			mesh.UniqueID = m_uid_counter.GetCurrentUIDAndIncrementCounter();
			return mesh;
		}

		private void IndigoEndMesh(IndigoMesh mesh, Transform transform)
		{
			if (mesh == null)
				return;

			// We can have meshes without triangles, in that case skip writing them
			if (mesh.triangles.Count > 0)
			{
				// Writes the geometry file, then mesh XML pointing at it, then a model with its
				// own UID placing it with the given transform.
				mesh.writeToFile();
				mesh.writeMeshXMLElement(m_xml_writer);

				IndigoModel model = new IndigoModel(mesh, transform, mesh.mName);
				model.UniqueID = m_uid_counter.GetCurrentUIDAndIncrementCounter();
				model.writeObjectXMLElement(m_xml_writer);
			}
		}

		private void WriteToMesh(PolymeshTopology node, IndigoMesh mesh)
		{
			if (node == null || mesh == null)
				return; // Node has no mesh geometry, or mesh is invalid, do nothing

			// Stays invalid only if the current id is missing from the cache.
			SceneNodeUID mat_uid = SceneNodeUID.invalidUID();

			IndigoMaterial m = null;
			if (m_next_mesh_type == NextMeshType.NextMeshIsDaylightPortal)
				mat_uid = m_portal_mat_uid;
			else if (m_scene_materials.TryGetValue(m_current_material_id, out m))
				mat_uid = m.UniqueID;

			// Returns this material's index in the mesh's own material list; triangles store that
			// index.
			int used_material_index = mesh.addUsedMaterial(mat_uid);

			// Offset needed because one instance mesh receives several polymeshes: with 10 UVs
			// already present, point 3 uses UV 13.
			uint uv_index_start = (uint)mesh.uv_pairs.Count;

			// Per-point UVs are used only when there is one UV per point.
			if (node.NumberOfPoints == node.NumberOfUVs) // Regular textured object
			{
				foreach (var uv in node.GetUVs())
				{
					mesh.uv_pairs.Add(new Vec2f(uv));
				}

				foreach (PolymeshFacet f in node.GetFacets())
				{
					uint vert_start = AddVerticesAndNormalsForFace(node, mesh, f);

					// Positions are three new vertices per facet, while UVs are indexed by
					// original point index plus the offset.
					mesh.triangles.Add(new Triangle(
						vert_start, vert_start + 1, vert_start + 2,
						(uint)f.V1 + uv_index_start, (uint)f.V2 + uv_index_start, (uint)f.V3 + uv_index_start,
						(uint)used_material_index));
				}
			}
			else // Other, not textured objects
			{
				// All triangles of this polymesh point at this single UV at uv_index_start.
				mesh.uv_pairs.Add(new Vec2f(0)); // Add a single UV (0, 0), then all vertices will have this UV

				foreach (PolymeshFacet f in node.GetFacets())
				{
					uint vert_start = AddVerticesAndNormalsForFace(node, mesh, f);

					mesh.triangles.Add(new Triangle(
						vert_start, vert_start + 1, vert_start + 2,
						uv_index_start, uv_index_start, uv_index_start,
						(uint)used_material_index));
				}
			}
		}

		private uint AddVerticesAndNormalsForFace(PolymeshTopology node, IndigoMesh mesh, PolymeshFacet f)
		{
			// Vertices are appended per facet without sharing, and the caller uses vert_start,
			// vert_start+1 and vert_start+2.
			uint vert_start = (uint)mesh.vert_positions.Count;

			// Positions are scaled from feet to meters; normals below are not scaled.
			mesh.vert_positions.Add(new Vec3f(node.GetPoint(f.V1) * RevigoConstants.FeetToMeters));
			mesh.vert_positions.Add(new Vec3f(node.GetPoint(f.V2) * RevigoConstants.FeetToMeters));
			mesh.vert_positions.Add(new Vec3f(node.GetPoint(f.V3) * RevigoConstants.FeetToMeters));

			if (node.DistributionOfNormals == DistributionOfNormals.AtEachPoint)
			{
				mesh.vert_normals.Add(new Vec3f(node.GetNormal(f.V1)));
				mesh.vert_normals.Add(new Vec3f(node.GetNormal(f.V2)));
				mesh.vert_normals.Add(new Vec3f(node.GetNormal(f.V3)));
			}
			else // Compute non-interpolated normal
			{
				// Without per-point normals, a flat normal from the cross product of edges V1→V2
				// and V1→V3 is used at all three corners.
				Autodesk.Revit.DB.XYZ cross_prod = (node.GetPoint(f.V2) - node.GetPoint(f.V1)).CrossProduct(node.GetPoint(f.V3) - node.GetPoint(f.V1));
				Autodesk.Revit.DB.XYZ normal = cross_prod.Normalize();

				mesh.vert_normals.Add(new Vec3f(normal));
				mesh.vert_normals.Add(new Vec3f(normal));
				mesh.vert_normals.Add(new Vec3f(normal));
			}

			return vert_start;
		}

		private string GetFamilySymbolNameWithDefault(string default_name)
		{
			// Uses the family's name, not the symbol's.
			if (m_current_family_symbol != null && m_current_family_symbol.Family != null)
			{
				return m_current_family_symbol.Family.Name;
			}

			return default_name;
		}

		void throwWithStackTraceInMessage(Exception e)
		{
			// The new exception carries the stack trace as text and has no inner exception.
			if (m_log_writer != null)
				m_log_writer.Write(e); // Write full stack trace to log
			throw new Exception(e.Message + "\n\nStack Trace:\n" + e.StackTrace);
		}
	}
}
