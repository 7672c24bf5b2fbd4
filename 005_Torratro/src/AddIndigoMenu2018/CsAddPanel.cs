using Autodesk.Revit.UI;


namespace AddIndigoMenu2018
{
    public partial class CsAddPanel : IExternalApplication
    {
        /// <summary>
        /// Label shown on the ribbon; changing it changes the tab or panel name users see.
        /// </summary>
        private const string INDIGO_RIBBON_NAME = "Indigo Renderer";

        /// <summary>
        /// Nothing is held open by the add-in, so shutdown only reports success.
        /// </summary>
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
