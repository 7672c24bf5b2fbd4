/*
 * Lets exporter code write a mesh's scene XML, save it, and count its triangles.
 */
using System.IO;
using System.Drawing.Drawing2D;

namespace Torratro.Revit.IndigoExporter
{
    internal interface IMesh
    {
        void writeMeshXMLElement(TextWriter tw);
        void writeToFile();
        int triangleCount();
    }
}
