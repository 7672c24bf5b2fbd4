/*
 * Two-value flag naming whether the next mesh is plain or a daylight portal.
 */
using Autodesk.Revit.DB;

namespace Torratro.Revit.IndigoExporter.NewExport
{
    enum NextMeshType
    {
        NextMeshIsMesh,
        NextMeshIsDaylightPortal
    }
}
