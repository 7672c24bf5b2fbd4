/*
 * Holds geometry for the scene export: a sphere written directly as an XML element, and a triangle
 * mesh saved to its own binary file and referenced from the scene XML by path. A mesh is filled
 * through its public lists. Materials are registered through addUsedMaterial so each triangle can
 * store a material index. writeToFile writes the binary data to mPath, and writeMeshXMLElement
 * emits the XML entry pointing at that same path, so a usable mesh needs both calls. The binary
 * file is a header of uint fields followed by count-prefixed arrays in a fixed order.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using Autodesk.Revit.DB;
using System.IO;
using Torratro.Revit.IndigoExporter.IndigoMath;
using Torratro.Revit.IndigoExporter.NewExport;

using System.Collections.Generic;

namespace Torratro.Revit.IndigoExporter
{
	class IndigoSphere : IHasSceneNodeUID
	{
		public double radius;
		public Vec3f center;
		public SceneNodeUID materialUID;
        public SceneNodeUID UniqueID { get; set; }

        /// <summary>
        /// The center is the transform's origin converted from feet to meters; the radius is stored
        /// as passed, with no unit conversion.
        /// </summary>
        public IndigoSphere(Autodesk.Revit.DB.Transform transform, double radius_, SceneNodeUID materialUID_)
		{	
			UniqueID = new SceneNodeUID();
			center = new Vec3f(
				(float)(transform.Origin.X * RevigoConstants.FeetToMeters),
				(float)(transform.Origin.Y * RevigoConstants.FeetToMeters),
				(float)(transform.Origin.Z * RevigoConstants.FeetToMeters));
			radius = radius_;
			materialUID = materialUID_;
		}

		/// <summary>
		/// Takes a center already in output units and applies no conversion, unlike the
		/// transform-based constructor.
		/// </summary>
		public IndigoSphere(Vec3f center_, double radius_, SceneNodeUID materialUID_)
		{	
			UniqueID = new SceneNodeUID();
			center = center_;
			radius = radius_;
			materialUID = materialUID_;
		}

		/// <summary>
		/// Writes radius, center and material uid as children of one sphere element; materialUID
		/// must be non-null because ToString is called on it.
		/// </summary>
		public void writeXMLElement(TextWriter tw)
		{
			IndigoXMLwriter.writeOpenElement(tw, "sphere", 1);
		
			IndigoXMLwriter.writeScalar(tw, "radius", radius, 2);
			IndigoXMLwriter.writeVec3f(tw, "center", center, 2);
			IndigoXMLwriter.writeString(tw, "material_uid", materialUID.ToString(), 2);

			IndigoXMLwriter.writeCloseElement(tw, "sphere", 1);
		}
	}
	

	/// <summary>
	/// One mesh face. v0..v2 index vert_positions, and vert_normals when normals are present.
	/// uv0..uv2 index uv_pairs. tri_mat_index is a position returned by addUsedMaterial.
	/// </summary>
	class Triangle
	{
		public uint v0; // index into verts
		public uint v1;
		public uint v2;
		public uint uv0;
		public uint uv1;
		public uint uv2;
		public uint tri_mat_index; // index into materials array
		public Triangle(uint v0_, uint v1_, uint v2_,
			uint uv0_, uint uv1_, uint uv2_,
			uint tri_mat_index_)
		{
			v0 = v0_; 
			v1 = v1_; 
			v2 = v2_;
			uv0 = uv0_; 
			uv1 = uv1_; 
			uv2 = uv2_;
			tri_mat_index = tri_mat_index_; 
				
		}
	}


/// <summary>
/// Pairs a UV set name with its index; in the binary file the name is written as length-prefixed
/// UTF-8, followed by the index as a uint.
/// </summary>
class UVSetExposition
	{	
		public string uv_set_name;
		public uint uv_set_index;
	
		public UVSetExposition(string n, uint i) 
		{ 
			uv_set_name = n; 
			uv_set_index = i; 
		}
	}



	class IndigoMesh : IHasSceneNodeUID, IMesh
	{
		public uint num_uv_mappings; // >= 1
		private List<string> used_materials; // empty in new format, for reading only

		/// <summary>
		/// Material uids in first-use order; the position of a uid here is what triangles store in
		/// tri_mat_index.
		/// </summary>
		public List<SceneNodeUID> used_material_uids;

		public List<UVSetExposition> uv_set_expositions;

		public List<Vec3f> vert_positions;
		public List<Vec3f> vert_normals;
		public List<Vec2f> uv_pairs;
		public List<Triangle> triangles;

		const uint MAGIC_NUMBER      = 0x0053436F; // as uint32.  In ASCII == 'oCS\0'
		const uint FORMAT_VERSION    = 1;
		/// <summary>
		/// The limit is in UTF-8 bytes, not characters, and is enforced by write(string).
		/// </summary>
		const uint MAX_STRING_LENGTH = 1024;
	
		public string mPath;
		public string mName;
		public SceneNodeUID UniqueID { get; set; }




		/// <summary>
		/// Starts with one UV mapping, a single "default" UV set at index 0, a fresh uid and empty
		/// geometry lists.
		/// </summary>
		public IndigoMesh(string path_, string name_)
		{
			UniqueID = new SceneNodeUID();
			this.mPath = path_;
			this.mName = name_;
			used_materials = new List<string>();
			used_material_uids = new List<SceneNodeUID>();
			uv_set_expositions = new List<UVSetExposition>();
			vert_positions = new List<Vec3f>();
			vert_normals = new List<Vec3f>();
			uv_pairs = new List<Vec2f>();
			triangles = new List<Triangle>();

			this.num_uv_mappings = 1;
			this.uv_set_expositions.Add(new UVSetExposition("default", 0));
		}


        void write(BinaryWriter writer, Vec2f v) { writer.Write(v.x); writer.Write(v.y); }
	    void write(BinaryWriter writer, Vec3f v) { writer.Write(v.x); writer.Write(v.y); writer.Write(v.z); }

		void write(BinaryWriter writer, Triangle t)
		{
			writer.Write(t.v0); writer.Write(t.v1); writer.Write(t.v2);
			writer.Write(t.uv0); writer.Write(t.uv1); writer.Write(t.uv2);
			writer.Write(t.tri_mat_index);
		}

		void write(BinaryWriter writer, UVSetExposition exp)
		{	
			write(writer, exp.uv_set_name);
			writer.Write(exp.uv_set_index);
		}

		/// <summary>
		/// Strings are a uint byte count followed by the raw UTF-8 bytes, with no terminator. "abc"
		/// writes 3 then three bytes; 600 two-byte characters make 1200 bytes and throw before
		/// anything is written.
		/// </summary>
		void write(BinaryWriter writer, string s)
		{
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(s);
			uint num_bytes = (uint)bytes.Length;
			if (num_bytes > MAX_STRING_LENGTH) throw new InvalidOperationException("String too long.");
			writer.Write(num_bytes);
            writer.Write(bytes);
		}
            
        /// <summary>
        /// Every list is written as a uint element count followed by the elements in order; an
        /// empty list writes just 0.
        /// </summary>
        void writeVectorVec2f(BinaryWriter writer, List<Vec2f> v)
        {
            writer.Write((uint)v.Count);
            for(int i=0; i<v.Count; ++i)
                write(writer, v[i]);
        }
    
        void writeVectorVec3f(BinaryWriter writer, List<Vec3f> v)
        {
            writer.Write((uint)v.Count);
            for(int i=0; i<v.Count; ++i)
                write(writer, v[i]);
        }

		void writeVectorTriangle(BinaryWriter writer, List<Triangle> v)
		{
			writer.Write((uint)v.Count);
			for(int i = 0; i < v.Count; ++i)
				write(writer, v[i]);
		}

		void writeVectorString(BinaryWriter writer, List<string> v)
		{
			 writer.Write((uint)v.Count);
			for(int i = 0; i < v.Count; ++i)
				write(writer, v[i]);
		}

		void writeVectorUVSetExposition(BinaryWriter writer, List<UVSetExposition> v)
		{
			writer.Write((uint)v.Count);
			for(int i = 0; i < v.Count; ++i)
				write(writer, v[i]);
		}

		/// <returns>index into mesh.used_material_uids</returns>
		public int addUsedMaterial(SceneNodeUID material_uid)
		{
            // A uid already in the list returns its existing position, so each uid appears once:
            // adding A, B, A returns 0, 1, 0.
            int loc = used_material_uids.IndexOf(material_uid);
            if (loc >= 0) return loc;
		
			used_material_uids.Add(material_uid);

            return used_material_uids.Count - 1;
		}
    
		/// <summary>
		/// Write mesh in binary format.
		/// </summary>
		public void writeToFile()
		{
			// Both checks run before the file is opened, so invalid data never leaves a partial
			// file. With num_uv_mappings 2, six uv_pairs pass and five throw. Normals must be
			// absent or match the vertex count one to one.
			if (num_uv_mappings > 0 && ((uint)uv_pairs.Count % num_uv_mappings) != 0) 
				throw new InvalidOperationException("Mesh uv_pairs.size() must be a multiple of mesh.num_uv_mappings");
			if (vert_normals.Count != 0 && vert_normals.Count != vert_positions.Count)
				throw new InvalidOperationException("Must be zero normals, or normals.size() must equal verts.size()");
		
			// FileMode.Create replaces any existing file at mPath.
			BinaryWriter writer = new BinaryWriter(File.Open(this.mPath, FileMode.Create));

			// The section order below is the file layout: magic, version, UV mapping count,
			// material names, UV sets, positions, normals, UV pairs, triangles.
			writer.Write(MAGIC_NUMBER);
			writer.Write(FORMAT_VERSION);
			writer.Write(num_uv_mappings);
			
			writeVectorString(writer, used_materials); // Used for reading only
			writeVectorUVSetExposition(writer, uv_set_expositions);
			writeVectorVec3f(writer, vert_positions);
			writeVectorVec3f(writer, vert_normals);
			writeVectorVec2f(writer, uv_pairs);
			writeVectorTriangle(writer, triangles);

			writer.Close();
		}

		/// <summary>
		/// The mesh is referenced as an external file, so writeToFile must have produced the file
		/// at mPath for this entry to resolve.
		/// </summary>
		public void writeMeshXMLElement(TextWriter tw)
		{
			IndigoXMLwriter.writeOpenElement(tw, "mesh", 1);
			{
				IndigoXMLwriter.writeString(tw, "uid", UniqueID.ToString(), 2);
				IndigoXMLwriter.writeString(tw, "name", Torratro.Revit.IndigoExporter.Utils.SerialisationUtils.serialiseStringXml(this.mName), 2);
				// Smoothing is enabled exactly when per-vertex normals were supplied.
				IndigoXMLwriter.writeBoolean(tw, "normal_smoothing", vert_normals.Count != 0, 2);
				IndigoXMLwriter.writeScalar (tw, "scale", 1.0f, 2);
				IndigoXMLwriter.writeOpenElement(tw, "external", 2);
				{
					// Name and path are escaped for XML before writing.
					IndigoXMLwriter.writeString(tw, "path", Torratro.Revit.IndigoExporter.Utils.SerialisationUtils.serialiseStringXml(this.mPath), 3);
				}
				IndigoXMLwriter.writeCloseElement(tw, "external", 2);
			}
			IndigoXMLwriter.writeCloseElement(tw, "mesh", 1);
			tw.WriteLine();
		}

		public int triangleCount()
		{
			return triangles.Count;
		}
	}

}
