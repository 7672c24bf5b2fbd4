/*
 * Gives scene objects, such as Indigo materials, a settable unique scene node ID.
 */
namespace Torratro.Revit.IndigoExporter.NewExport
{
    public interface IHasSceneNodeUID
    {
        SceneNodeUID UniqueID { get; set; }
    }
}
