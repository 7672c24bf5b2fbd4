/*
 * Application exception that adds nothing beyond the base constructors: a parameterless one and
 * one taking a message.
 */
using System;

namespace Torratro.Revit.IndigoExporter
{
    public class ErrorMessageException : ApplicationException
    {
        public ErrorMessageException()
            : base()
        {
        }

        public ErrorMessageException(string message)
            : base(message)
        {
        }
    }
}
