// Stand-in for Autodesk's Revit API: CustomExporter walking a document into an IExportContext.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Utility;

namespace Autodesk.Revit.DB
{
    public enum RenderNodeAction { Proceed, Skip }

    public enum DistributionOfNormals { AtEachPoint, OnePerFace, OnEachFacet }

    public interface IExportContext
    {
        bool Start();
        void Finish();
        bool IsCanceled();
        RenderNodeAction OnViewBegin(ViewNode node);
        void OnViewEnd(ElementId elementId);
        RenderNodeAction OnElementBegin(ElementId elementId);
        void OnElementEnd(ElementId elementId);
        RenderNodeAction OnInstanceBegin(InstanceNode node);
        void OnInstanceEnd(InstanceNode node);
        RenderNodeAction OnLinkBegin(LinkNode node);
        void OnLinkEnd(LinkNode node);
        RenderNodeAction OnFaceBegin(FaceNode node);
        void OnFaceEnd(FaceNode node);
        void OnRPC(RPCNode node);
        void OnLight(LightNode node);
        void OnMaterial(MaterialNode node);
        void OnPolymesh(PolymeshTopology node);
    }

    public class RenderNode
    {
        public string NodeName { get; internal set; }
    }

    public class CameraInfo
    {
        public double HorizontalExtent { get; internal set; }
        public double VerticalExtent { get; internal set; }
        public double TargetDistance { get; internal set; }
        public double UpOffset { get; internal set; }
        public double RightOffset { get; internal set; }
    }

    public class ViewNode : RenderNode
    {
        private readonly CameraInfo camera;
        internal ViewNode(View3D view)
        {
            ViewId = view.Id;
            NodeName = view.Name;
            if (view.IsPerspective)
            {
                // The outline is taken as the view's frame on a plane at unit distance from the eye.
                BoundingBoxUV o = view.Outline;
                camera = new CameraInfo
                {
                    HorizontalExtent = o.Max.U - o.Min.U, VerticalExtent = o.Max.V - o.Min.V, TargetDistance = 1.0,
                    RightOffset = (o.Max.U + o.Min.U) / 2, UpOffset = (o.Max.V + o.Min.V) / 2
                };
            }
        }
        public ElementId ViewId { get; }
        /// <summary>Null for an orthographic view.</summary>
        public CameraInfo GetCameraInfo() { return camera; }
    }

    public class GroupNode : RenderNode
    {
        private readonly ElementId symbolId;
        private readonly Transform transform;
        internal GroupNode(ElementId symbolId_, Transform transform_) { symbolId = symbolId_; transform = transform_; }
        public ElementId GetSymbolId() { return symbolId; }
        public Transform GetTransform() { return transform; }
    }

    public class InstanceNode : GroupNode
    {
        internal InstanceNode(ElementId symbolId, Transform transform) : base(symbolId, transform) { }
    }

    public class LinkNode : GroupNode
    {
        private readonly Document document;
        internal LinkNode(Document document_, Transform transform) : base(ElementId.InvalidElementId, transform) { document = document_; }
        public Document GetDocument() { return document; }
    }

    public class FaceNode : RenderNode { }

    public class RPCNode : RenderNode { }

    public class LightNode : RenderNode
    {
        private readonly Transform transform;
        private readonly Asset asset;
        internal LightNode(string name, Transform transform_, Asset asset_) { NodeName = name; transform = transform_; asset = asset_; }
        public Transform GetTransform() { return transform; }
        public Asset GetAsset() { return asset; }
    }

    public class MaterialNode : RenderNode
    {
        internal MaterialNode(ElementId materialId, Color color) { MaterialId = materialId; Color = color; }
        public ElementId MaterialId { get; }
        public Color Color { get; }
    }

    public class PolymeshFacet
    {
        public PolymeshFacet(int v1, int v2, int v3) { V1 = v1; V2 = v2; V3 = v3; }
        public int V1 { get; }
        public int V2 { get; }
        public int V3 { get; }
    }

    public class PolymeshTopology
    {
        private readonly MeshData mesh;
        internal PolymeshTopology(MeshData mesh_) { mesh = mesh_; }
        public int NumberOfPoints { get { return mesh.Points.Count; } }
        public int NumberOfUVs { get { return mesh.UVs.Count; } }
        public DistributionOfNormals DistributionOfNormals
        {
            get
            {
                // The stub infers the distribution from counts: with 8 points, 8 normals give
                // AtEachPoint, 1 normal gives OnePerFace and any other count gives OnEachFacet,
                // whereas Revit reports how the exported mesh stores its normals.
                if (mesh.Normals.Count == mesh.Points.Count) return DistributionOfNormals.AtEachPoint;
                return mesh.Normals.Count == 1 ? DistributionOfNormals.OnePerFace : DistributionOfNormals.OnEachFacet;
            }
        }
        public XYZ GetPoint(int index) { return mesh.Points[index]; }
        public XYZ GetNormal(int index) { return mesh.Normals[index]; }
        public IList<UV> GetUVs() { return mesh.UVs; }
        public IList<PolymeshFacet> GetFacets() { return mesh.Facets; }
    }

    /// <summary>
    /// Walks the document's geometry into the context: Start, the view, then per element its
    /// materials before their meshes (family instances inside instance nodes, nested ones inside
    /// their host's, linked documents inside link nodes), lights, the ends, Finish.
    /// </summary>
    public class CustomExporter
    {
        private readonly Document document;
        private readonly IExportContext context;
        public CustomExporter(Document document_, IExportContext context_) { document = document_; context = context_; }
        /// <summary>
        /// Export never reads either flag in this stub, while Revit's exporter acts on both of
        /// them.
        /// </summary>
        public bool IncludeGeometricObjects { get; set; }
        public bool ShouldStopOnError { get; set; } = true;

        public void Export(View3D view)
        {
            if (!context.Start()) return;
            if (context.OnViewBegin(new ViewNode(view)) == RenderNodeAction.Proceed)
                ExportElements(document);
            context.OnViewEnd(view.Id);
            context.Finish();
        }

        /// <summary>The document's elements; a linked document's inside a link node.</summary>
        private void ExportElements(Document doc)
        {
            // Walks every element of the document whatever the view shows, whereas Revit exports
            // only what is visible in the exported view.
            foreach (Element e in doc.elements.ToList())
            {
                if (context.IsCanceled()) break;
                if (!(e is GenericElement || e is FamilyInstance || e is LightElement || e is RevitLinkInstance)) continue;
                if (context.OnElementBegin(e.Id) == RenderNodeAction.Skip) continue;
                var link = e as RevitLinkInstance;
                if (e is FamilyInstance)
                    ExportInstance(doc, (FamilyInstance)e);
                else if (link != null)
                {
                    var node = new LinkNode(link.document, link.transform) { NodeName = link.Name };
                    if (context.OnLinkBegin(node) == RenderNodeAction.Proceed)
                        ExportElements(link.document);
                    context.OnLinkEnd(node);
                }
                else if (e is GenericElement)
                    ExportMeshes(doc, ((GenericElement)e).meshes);
                else
                    context.OnLight(new LightNode(e.Name, ((LightElement)e).transform, ((LightElement)e).asset));
                context.OnElementEnd(e.Id);
            }
        }

        /// <summary>The type's geometry, then its nested instances, each with its transform relative to this one.</summary>
        private void ExportInstance(Document doc, FamilyInstance instance)
        {
            var node = new InstanceNode(instance.Symbol.Id, instance.GetTransform()) { NodeName = instance.Name };
            if (context.OnInstanceBegin(node) == RenderNodeAction.Proceed)
            {
                ExportMeshes(doc, instance.Symbol.meshes);
                foreach (FamilyInstance nested in instance.Symbol.instances)
                    ExportInstance(doc, nested);
            }
            context.OnInstanceEnd(node);
        }

        private void ExportMeshes(Document doc, List<MeshData> meshes)
        {
            foreach (MeshData m in meshes)
            {
                if (context.IsCanceled()) return;
                var mat = doc.GetElement(m.MaterialId) as Material;
                // OnFaceBegin, OnFaceEnd and OnRPC are never called in this stub, so each mesh
                // follows its material directly, while Revit also reports faces and RPC content
                // through those methods.
                context.OnMaterial(new MaterialNode(m.MaterialId, mat != null ? mat.Color : new Color(128, 128, 128)));
                context.OnPolymesh(new PolymeshTopology(m));
            }
        }
    }
}
