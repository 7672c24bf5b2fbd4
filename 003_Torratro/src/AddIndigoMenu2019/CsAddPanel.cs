using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace AddIndigoMenu2019
{
    public partial class CsAddPanel : IExternalApplication
    {
        /// <summary>
        /// Nothing is released at shutdown, so this always reports success.
        /// </summary>
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        private const string INDIGO_RIBBON_NAME = "Indigo Renderer";
    }
}
