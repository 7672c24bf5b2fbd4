// Stand-in for Autodesk's Revit API: the application services, creation helpers and attributes.
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.Utility;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public string SharedParametersFilename { get; set; } = "";
        public Autodesk.Revit.Creation.Application Create { get; } = new Autodesk.Revit.Creation.Application();

        /// <summary>Null when no shared-parameters file is set or it does not exist.</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (SharedParametersFilename.Length == 0 || !File.Exists(SharedParametersFilename))
                return null;
            return new DefinitionFile(SharedParametersFilename);
        }

        /// <summary>The asset library; the stand-in has no library assets.</summary>
        public IList<Asset> get_Assets(AssetType assetType) { return new List<Asset>(); }

        /// <summary>
        /// Opens the stub's XML model format rather than a Revit project file, so a real .rvt path
        /// will not load here.
        /// </summary>
        public Document OpenDocumentFile(string path) { return new Document(this, path); }
    }
}

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        public CategorySet NewCategorySet() { return new CategorySet(); }
        public InstanceBinding NewInstanceBinding(CategorySet categories) { return new InstanceBinding { Categories = categories }; }
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Automatic, Manual, ReadOnly }

    public enum RegenerationOption { Automatic, Manual }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class TransactionAttribute : System.Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class RegenerationAttribute : System.Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }
}
