/*
 * Contract for a tone-mapping setup that reports its type and writes its XML.
 */
using System.IO;

namespace Torratro.Revit.IndigoExporter.NewExport
{
    internal interface Tonemapping
    {
        string GetTMType();
        void writeXMLElement(TextWriter tw);
    }
}
