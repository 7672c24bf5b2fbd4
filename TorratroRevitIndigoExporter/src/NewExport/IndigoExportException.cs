/*
 * Exception subclass that passes only a message to its base constructor.
 */
using System;

namespace Torratro.Revit.IndigoExporter.NewExport
{
    class IndigoExportException : Exception
    {
        public IndigoExportException(string message)
            : base(message)
        {
        }
    }
}
