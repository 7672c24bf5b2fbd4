using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Windows.Interop;
using System.Windows;

namespace AddIndigoMenu2015
{
    public partial class CsAddPanel : IExternalApplication
    {
        private const String INDIGO_RIBBON_NAME = "Indigo Renderer";

        /// <summary>
        /// Revit calls this when it closes; there is nothing to release here, so it only reports
        /// success.
        /// </summary>
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

    }
}
