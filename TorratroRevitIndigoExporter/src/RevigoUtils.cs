/*
 * Static helpers for the Revit add-in: locating the renderer installation and its version in the
 * registry, message boxes under one caption, parameter dumps for debugging, and view, unit and
 * path helpers. The main flow stores per-document strings in a hidden text shared parameter on the
 * Project Information element. setPerDocParameter obtains the shared parameter file (creating it
 * if absent and, once per process, repairing known GUIDs), gets or creates the group and
 * definition, binds it to the Project Information category, then sets the value.
 * getPerDocParameter reads it back by GUID. Two static flags limit tracing setup and GUID repair
 * to once per process.
 */
using System;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using RevigoControls.Utils;
using Torratro.Revit.IndigoExporter.NewExport;
using RevigoControls;

namespace Torratro.Revit.IndigoExporter
{
    static class RevigoUtils
    {

        /// <summary>
        /// Default title for every dialog helper here; ErrorMessage also falls back to it when
        /// given an empty title.
        /// </summary>
        public const string Caption = "Indigo for Revit";
        /// <summary>
        /// Set by EnableTrace so the log listener is added only once per process.
        /// </summary>
        static bool enabled_log_trace_writer = false;
        /// <summary>
        /// Set at the start of FixSharedParamsFile, before any file work, so even a failed repair
        /// is not retried in this process.
        /// </summary>
        static bool fixed_shared_params_file = false;
        

        /// <summary>
        /// Processes queued Windows Forms messages so the UI can repaint and respond while long
        /// work runs on the calling thread.
        /// </summary>
        internal static void HandleUIEvents()
        {
            Application.DoEvents();
        }

        /// <summary>
        /// Strips every trailing backslash, not just one: C:\dir\\ becomes C:\dir. Forward slashes
        /// stay, and an empty string comes back unchanged.
        /// </summary>
        public static string RemoveTrailingSlashFromPath(string path)
        {
            string str = path;
            while (str.EndsWith("\\") && str.Length > 0)
            {
                str = str.Substring(0, str.Length - 1);
            }
            return str;

        }
        /// <summary>
        /// Returns path to the Indigo intallation directory.
        /// Has trailing backslash.
        /// </summary>
        /// <returns></returns>
        public static string GetIndigoPath()
        {
            // The machine-wide key is checked before the per-user one; OpenSubKey yields null for
            // a missing key, and the loop skips it.
            RegistryKey[] reg_key_keys = new RegistryKey[] { 
                        Registry.LocalMachine.OpenSubKey(@"Software\Torratro Technologies\Indigo Renderer"),
                        Registry.CurrentUser.OpenSubKey(@"Software\Torratro Technologies\Indigo Renderer")
                    };

            foreach (RegistryKey key in reg_key_keys)
            {
                if (key != null)
                {
                    // A missing value falls back to "", which Directory.Exists rejects, so only an
                    // existing directory is returned, exactly as stored; no slash is added here.
                    string dir = key.GetValue("InstallDirectory", "").ToString();
                    if (Directory.Exists(dir))
                        return dir;
                }
            }

            throw new Exception("The Indigo installation directory was not found.");
        }


        internal static string IndigoForRevitVersion
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                var d = FileVersionInfo.GetVersionInfo(assembly.Location);
                return string.Format("{0}.{1}.{2}", d.ProductMajorPart, d.ProductMinorPart, d.ProductBuildPart);
            }
        }


        public static void CheckIndigoVersion(int major, int minor)
        {
            // Order is reversed from GetIndigoPath: the per-user key is consulted first.
            RegistryKey[] reg_key_keys = new RegistryKey[] { 
                        Registry.CurrentUser.OpenSubKey(@"Software\Torratro Technologies\Indigo Renderer"),
                        Registry.LocalMachine.OpenSubKey(@"Software\Torratro Technologies\Indigo Renderer")
                    };

            foreach (RegistryKey key in reg_key_keys)
            {
                if (key != null)
                {
                    // Only the first two dot-separated parts are compared; any further parts are
                    // ignored.
                    string version = key.GetValue("InstalledVersion", "").ToString();
                    string[] version_parts = version.Split('.');
                    // A value with fewer than two parts is skipped, and the first key with at
                    // least two parts decides the outcome, even if the other key holds a different
                    // version.
                    if (version_parts.Length >= 2)
                    {
                        // With a required 2.10: "3.0" passes, "1.9" fails the major check, "2.8"
                        // fails the minor check, "2.10.5" passes. A non-numeric part makes
                        // Convert.ToInt32 throw, and that exception reaches the caller.
                        if (major > Convert.ToInt32(version_parts[0]))
                        {
                            throw new Exception("Major version too low. Please Install at least Indigo " + major + "." + minor + ".");
                        }
                        else if (major == Convert.ToInt32(version_parts[0]) &&
                            minor > Convert.ToInt32(version_parts[1]))
                        {
                            throw new Exception("Minor version too low. Please Install at least Indigo " + major + "." + minor + ".");
                        }

                        return;
                    }
                }
            }

            // Reached when neither key exists or neither holds a version with at least two parts.
            throw new Exception("No installation of Indigo found. Please make sure you have the latest version of Indigo Renderer installed.");
        }



        /// <summary>
        /// Origin, then the three basis vectors, each in parentheses, as unrounded values in Revit
        /// internal units; intended for logs.
        /// </summary>
        public static string transformToString(Transform t)
        {
            return "(" + t.Origin.X + " " + t.Origin.Y + " " + t.Origin.Z + ") " +
                   "(" + t.BasisX.X + " " + t.BasisX.Y + " " + t.BasisX.Z + ") " +
                   "(" + t.BasisY.X + " " + t.BasisY.Y + " " + t.BasisY.Z + ") " +
                   "(" + t.BasisZ.X + " " + t.BasisZ.Y + " " + t.BasisZ.Z + ")";
        }


        public static string locationPointToString(LocationPoint l)
        {
            // Point, then the rotation as the raw value stored on the LocationPoint.
            return "(" + l.Point.X + " " + l.Point.Y + " " + l.Point.Z + ") " + "(" + l.Rotation + ")";
        }


        public static ViewSet GetAllRenderableViews(Document doc)
        {
            ViewSet vset = new ViewSet();

            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // OfClass restricts the collector to View3D elements, so the cast below succeeds; view
            // templates are left out of the result.
            FilteredElementIterator iter = collector.OfClass(typeof(View3D)).GetElementIterator();
            while (!iter.IsDone())
            {
                View3D v = iter.Current as View3D;
                if (!v.IsTemplate)
                    vset.Insert(v);

                iter.MoveNext();
            }
            return vset;
        }


        public static bool IsCategoryOfBuiltInType(Category cat, BuiltInCategory bcat)
        {
            if (cat == null)
                return false;
            // Built-in category ids equal their BuiltInCategory enum value, so an integer
            // comparison identifies the category.
            int id = cat.Id.IntegerValue;
            if (id == (int)bcat)
                return true;
            
            return false;
        }



        /// <summary>
        /// Collects all parameters into one string and shows a single message box. A null AsString
        /// result concatenates as nothing, leaving an empty value line for that parameter.
        /// </summary>
        public static void showAllParameters(ParameterSetIterator psit)
        {
            string message = "";
            while (psit.MoveNext())
            {
                Parameter p = (Parameter)psit.Current;
                if (p.Definition != null)
                    message += p.Definition.Name + ":\n";
                message += "Id: " + p.Id + "\n";
                message += "Storage Type: " + p.StorageType.ToString() + "\n";
                message += p.AsString() + "\n";
            }
            MessageBox.Show(message);
        }


        /// <summary>
        /// Same output as showAllParameters, starting from an element; a null element shows no
        /// dialog.
        /// </summary>
        public static void showAllParametersInElement(Element e)
        {
            if (e == null)
                return;

            ParameterSetIterator psit = e.Parameters.ForwardIterator();
            string message = "";
            while (psit.MoveNext())
            {
                Parameter p = (Parameter)psit.Current;
                if (p.Definition != null)
                    message += p.Definition.Name + ":\n";
                message += "Id: " + p.Id + "\n";
                message += "Storage Type: " + p.StorageType.ToString() + "\n";
                message += p.AsString() + "\n";
            }
            MessageBox.Show(message);
        }

        /// <summary>
        /// Writes each parameter's name, id, storage type and string value as text, with a blank
        /// line between entries; does nothing when either argument is null.
        /// </summary>
        public static void PrintAllParametersInElement(Element e, System.IO.TextWriter tw)
        {
            if (tw == null || e == null)
                return;
            

            tw.WriteLine("Parameters for Element '" + e.Name + "' of Type '" + e.GetType().Name + "'");
            tw.WriteLine("=============================================================");
            tw.WriteLine();

            ParameterSetIterator psit = e.Parameters.ForwardIterator();
            while (psit.MoveNext())
            {
                Parameter p = (Parameter)psit.Current;
                if (p.Definition != null)
                    tw.WriteLine(p.Definition.Name + ":");
                tw.WriteLine("Id: " + p.Id);
                tw.WriteLine("Storage Type: " + p.StorageType.ToString());
                tw.WriteLine(p.AsString());
                tw.WriteLine();
            }
        }

        /// <summary>
        /// Like PrintAllParametersInElement but for family parameters, and without a value line.
        /// </summary>
        public static void PrintAllParametersInFamilyManager(FamilyManager e, System.IO.TextWriter tw)
        {
            if (tw == null || e == null)
                return;


            tw.WriteLine("Parameters for Family Manager");
            tw.WriteLine("=============================================================");
            tw.WriteLine();

            FamilyParameterSetIterator psit = e.Parameters.ForwardIterator();
            while (psit.MoveNext())
            {
                FamilyParameter p = (FamilyParameter)psit.Current;
                if (p.Definition != null)
                    tw.WriteLine(p.Definition.Name + ":");
                tw.WriteLine("Id: " + p.Id);
                tw.WriteLine("Storage Type: " + p.StorageType.ToString());
                tw.WriteLine();
            }
        }


        /// <summary>
        /// True when the element carries the built-in parameter at all, whatever its value; a null
        /// element gives false.
        /// </summary>
        public static bool HasParameter(Element e, BuiltInParameter paramId)
        {
            if (e == null)
                return false;

            Parameter param = e.get_Parameter(paramId);
            if (param != null)
                return true;
            return false;
        }


        /// <summary>
        /// Set the value of a shared parameter in the document.
        /// Will create the shared parameter if it does not exist.
        /// Will add the parameter to the project too, if it's not already there.
        /// </summary>
        public static bool setPerDocParameter(string paramName, Guid paramGuid, string value, ExternalCommandData command, ref string message)
        {
            // message is overwritten on every return: with a specific error on each false result,
            // or with a success note on true.
            Autodesk.Revit.ApplicationServices.Application app = command.Application.Application;
            Document doc = command.Application.ActiveUIDocument.Document;
            // Family documents are refused because the value is stored on the project's Project
            // Information element.
            if (doc.IsFamilyDocument)
            {
                message = "This command can only be used in a project, not in a family file.";
                return false;
            }



            // Create shared params file if needed.
            DefinitionFile sharedParametersFile = GetSharedParamsFile(app);
            // Each of the three lookups returns null on failure, and each null ends the call with
            // its own message.
            if (sharedParametersFile == null)
            {
                message = "Error getting the shared params file.";
                return false;
            }

            // Create shared params group if needed
            DefinitionGroup sharedParametersGroup = GetOrCreateSharedParamsGroup(sharedParametersFile, RevigoConstants.ParamGroupName);
            if (sharedParametersGroup == null)
            {
                message = "Error getting the shared params group.";
                return false;
            }

            // Create shared param definition if needed
            Definition parameterDefinition = GetOrCreateSharedParamsDefinition(sharedParametersGroup,
                    ParameterType.Text, paramName, paramGuid, false);
            // The definition is a Text parameter created with Visible set to false, so it is
            // hidden from users in the properties UI.
            if (parameterDefinition == null)
            {
                message = "Error creating invisible per-doc parameter.";
                return false;
            }



            try
            {
                Autodesk.Revit.DB.Binding ordSharedParameterBinding = null;

                // Contains is checked first, so indexing only happens for a definition that is
                // already bound.
                if (doc.ParameterBindings.Contains(parameterDefinition))
                    ordSharedParameterBinding = doc.ParameterBindings[parameterDefinition];

                // If the binding was not found then add it, bound to the project information category
                if (ordSharedParameterBinding == null)
                {
                    // The new binding attaches the parameter as an instance parameter to the
                    // Project Information category only. Any exception in this block, including
                    // from Insert, becomes the returned message.
                    CategorySet categorySet = app.Create.NewCategorySet();
                    categorySet.Insert(doc.Settings.Categories[BuiltInCategory.OST_ProjectInformation]);
                    ordSharedParameterBinding = app.Create.NewInstanceBinding(categorySet);
                    doc.ParameterBindings.Insert(parameterDefinition, ordSharedParameterBinding as ElementBinding);
                }
            }
            catch (Exception Ex)
            {
                message = "Error binding shared parameter: " + Ex.Message;
                return false;
            }



            Element project_info_elem = doc.ProjectInformation;
            if (project_info_elem == null)
            {
                message = "No project info elem found. Aborting command...";
                return false;
            }

            // The parameter is located by GUID on the Project Information element; if it is not
            // there, the call fails with the null message below.
            Parameter pSet = project_info_elem.get_Parameter(paramGuid);
            if (pSet != null)
            {
                // Set reports failure by returning false rather than throwing, so the result is
                // checked explicitly.
                bool success = pSet.Set(value);
                if (!success)
                {
                    message = "pSet.Set() failed.";
                    return false;
                }
            }
            else
            {

                message = "pSet was null. failed to set parameter.";
                return false;
            }


            message = "successfully set parameter.";
            return true;
        }

        /// <summary>
        /// Get the value of a shared parameter in the document.
        /// Returns "" if the parameter is not set yet or on failure.
        /// Message contains error messages.
        /// </summary>
        public static string getPerDocParameter(Guid paramGuid, ExternalCommandData command, ref string message)
        {
            // Mirrors setPerDocParameter but creates nothing: it only reads the parameter already
            // on the Project Information element.
            Autodesk.Revit.ApplicationServices.Application app = command.Application.Application;
            Document doc = command.Application.ActiveUIDocument.Document;
            if (doc.IsFamilyDocument)
            {
                message = "This command can only be used in a project, not in a family file.";
                return "";
            }



            Element project_info_elem = doc.ProjectInformation;
            if (project_info_elem == null)
            {
                message = "No project info elem found. Aborting command...";
                return "";
            }


            // A missing parameter makes pSet null, so the HasValue access throws. That case, an
            // empty parameter and any other failure all land in the catch and return "". The
            // return value alone can't distinguish unset from error; message holds the reason.
            try
            {
                Parameter pSet = project_info_elem.get_Parameter(paramGuid);

                if (pSet.HasValue == false)
                    throw new Exception("Parameter has no value");

                string val = pSet.AsString();
                message = "successfully got parameter.";
                return val;
            }
            catch (Exception Ex)
            {
                message = "Failed: " + Ex.Message;
                return "";
            }
        }


        /// <summary>
        /// Returns a number formatted with two decimal places.  No trailing zeros.
        /// </summary>
        public static string RealString(double a)
        {
            // Rounds to at most two decimals and drops trailing zeros: 3.14159 gives "3.14", 2.50
            // gives "2.5", 2.0 gives "2". The decimal separator follows the current culture.
            return a.ToString("0.##");
        }


        public static string PointString(XYZ p)
        {
            // Formats each coordinate with RealString, e.g. "(1.5,2,0.33)".
            return string.Format("({0},{1},{2})", RealString(p.X), RealString(p.Y), RealString(p.Z));
        }


        /// <summary>
        /// A simple description of the element, which just consists of the element type name and the element name.
        /// </summary>
        public static string ElementDescription(Element e)
        {
            // Uses the category name when there is one, else the .NET type name, then appends the
            // element name in quotes, e.g. Walls 'Basic Wall'.
            string s = e.Category == null ? e.GetType().Name : e.Category.Name;
            if (e.Name != null)
                s += " '" + e.Name + "'";
            return s;
        }


        public static void InfoMsg(string msg)
        {
            MessageBox.Show(msg, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        public static void ErrorMessage(string error, string title)
        {
            // An empty title is replaced by Caption; the shown text is the error followed by a
            // fixed request to contact support, with a stop icon.
            if (title == "")
                title = Caption;

            MessageBox.Show(error + "\n\nIf this problem persists, please contact support@vendor.example " + 
                "for assistance.", title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        public static bool QuestionMsg(string msg)
        {
            // True only when Yes is chosen.
            return DialogResult.Yes == MessageBox.Show(msg, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult QuestionCancelMsg(string msg)
        {
            // Returns the raw result so callers can tell No apart from Cancel.
            return MessageBox.Show(msg, Caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }



        public static XYZ Midpoint(XYZ p, XYZ q)
        {
            // Adds half the vector from p to q: (0,0,0) and (2,4,6) give (1,2,3).
            return p + (.5 * (q - p));
        }



        private static void FixSharedParamsFile(string path)
        {
            // A bug in Revit means that existing files weren't being updated with new GUIDs.  have to update the file manually.

            // For the in-memory file we don't want to do this more than once on startup.
            if (fixed_shared_params_file)
                return;
            fixed_shared_params_file = true;


            try
            {
                // The whole file is read into memory. A header line starting with *PARAM sets
                // which whitespace-separated columns hold GUID and NAME for the PARAM lines after
                // it.
                string[] lines = System.IO.File.ReadAllLines(path);

                int guid_column_idx = -1;
                int name_column_idx = -1;

                bool modified = false;

                for (int i = 0; i < lines.Length; ++i)
                {
                    string line = lines[i];
                    if (line.StartsWith("*PARAM"))
                    {
                        // A null separator array makes Split break on any whitespace character.
                        string[] tokens = line.Split((char[])null/*whitespace*/);
                        guid_column_idx = Array.IndexOf(tokens, "GUID");
                        name_column_idx = Array.IndexOf(tokens, "NAME");
                    }
                    else if (line.StartsWith("PARAM"))
                    {
                        string[] tokens = line.Split((char[])null/*whitespace*/);

                        // A PARAM line before any header throws; the catch below only logs it, and
                        // the file is left unchanged.
                        if (guid_column_idx == -1 || name_column_idx == -1)
                            throw new Exception("guid_column_idx or name_column_idx not set yet.");

                        // The GUID comparison is case-insensitive in effect, because both sides
                        // are lowercased before comparing.
                        string guid = tokens[guid_column_idx].ToLower();
                        string name = tokens[name_column_idx];

                        string correct_guid = null;
                        // Only names listed in this switch get an expected GUID; every other
                        // parameter line is left as found.
                        switch (name)
                        {
                            case RevigoConstants.ParamSettingsName:
                                correct_guid = RevigoConstants.ParamSettingsGuid;
                                break;
                            case RevigoConstants.ParamSettingsVersionName:
                                correct_guid = RevigoConstants.ParamSettingsVersionGuid;
                                break;
                            case RevigoConstants.ParamMaterialsName:
                                correct_guid = RevigoConstants.ParamMaterialsGuid;
                                break;
                            case RevigoConstants.ParamMaterialsVersionGuid:
                                correct_guid = RevigoConstants.ParamMaterialsVersionGuid;
                                break;
                        }


                        if (correct_guid != null)
                        {
                            correct_guid = correct_guid.ToLower(); // Convert GUID to lowercase
                            if (!guid.Equals(correct_guid))
                            {
                                // Replaces the GUID token and rejoins the line with tabs, so any
                                // other spacing on that line becomes single tabs.
                                tokens[guid_column_idx] = correct_guid;
                                lines[i] = string.Join("\t", tokens);
                                modified = true;
                            }
                        }
                    }
                }

                // The file is rewritten only when at least one GUID changed, leaving an
                // already-correct file untouched.
                if (modified)
                {
                    // Write file out 
                    using (StreamWriter sw = new StreamWriter(path))
                    {
                        for (int i = 0; i < lines.Length; ++i)
                        {
                            sw.WriteLine(lines[i]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are only traced, not shown; GetSharedParamsFile still goes on to open
                // the file afterwards.
                Trace.TraceError("FixSharedParamsFile failed: " + e.Message);
            }
        }




        /// <summary>
        /// Returns DefinitionFile or null on failure.
        /// </summary>
        public static DefinitionFile GetSharedParamsFile(Autodesk.Revit.ApplicationServices.Application app)
        {
            // Returns null after showing an error when the filename can't be read or the file
            // can't be opened.
            string sharedParametersFilename;
            try
            {
                sharedParametersFilename = app.SharedParametersFilename;
            }
            catch (Exception e)
            {
                ErrorMessage("No shared params file set:" + e.Message, "");
                return null;
            }

            // If no shared parameters file exists, create one
            if (sharedParametersFilename.Length == 0 || System.IO.File.Exists(sharedParametersFilename) == false)
            {
                // Creates %AppData%/Indigo for Revit/, if not already created.
                CreateAppdataDir();

                // Create the shared params file in {appdata}/Indigo for Revit/
                string shared_parameters_file_info_path = RevigoConstants.Shared_Param_File_Path;
                // Creates an empty file at the add-in's fixed path, replacing any file already
                // there, then points Revit at it. Exceptions in this block are not caught here and
                // reach the caller.
                StreamWriter sharedParamsFileWrite = new StreamWriter(shared_parameters_file_info_path);
                sharedParamsFileWrite.Close();

                // Set name of the shared parameters file
                app.SharedParametersFilename = shared_parameters_file_info_path;

                // Read back so the rest of the method uses the filename Revit now reports.
                sharedParametersFilename = app.SharedParametersFilename;
            }

            try
            {
                // Open shared parameters file.
                FixSharedParamsFile(sharedParametersFilename);
                // The GUID repair runs before opening, so Revit reads the corrected file.
                return app.OpenSharedParameterFile();
            }
            catch (Exception e)
            {
                ErrorMessage("Cannnot open shared params file:" + e.Message, "");
                return null;
            }
        }


        public static DefinitionGroup GetOrCreateSharedParamsGroup(DefinitionFile sharedParametersFile, string groupName)
        {
            // Looks the group up by name and creates it on a miss; a failed creation yields null
            // instead of throwing.
            DefinitionGroup sharedParametersGroup = sharedParametersFile.Groups[groupName];
            if (sharedParametersGroup == null)
            {
                try
                {
                    sharedParametersGroup = sharedParametersFile.Groups.Create(groupName);
                }
                catch (Exception)
                {
                    sharedParametersGroup = null;
                }
            }
            return sharedParametersGroup;
        }

        public static Definition GetOrCreateSharedParamsDefinition(DefinitionGroup defGroup,
            ParameterType defType, string defName, Guid defGuid, bool visible)
        {
            // Looked up by name only: an existing definition is returned as is, with whatever
            // type, GUID and visibility it already has.
            Definition parameterDefinition = defGroup.Definitions[defName];
            if (parameterDefinition == null)
            {
                try
                {
                    // Only a newly created definition gets the requested type, GUID and
                    // visibility; any exception from creation yields null.
                    ExternalDefinitionCreationOptions opt = new ExternalDefinitionCreationOptions(defName, defType);
                    opt.GUID = defGuid;
                    opt.Visible = visible;

                    parameterDefinition = defGroup.Definitions.Create(opt);
                }
                catch (Exception)
                {
                    parameterDefinition = null;
                }
            }
            return parameterDefinition;
        }



        /// <summary>
        /// Returns Guid.Empty on failure.
        /// </summary>
        public static Guid SharedParamGUID(Autodesk.Revit.ApplicationServices.Application app, string defGroup, string defName)
        {
            // A missing file, group or definition, or a definition that isn't external, causes a
            // null dereference inside the try, which leaves Guid.Empty.
            Guid guid_ = Guid.Empty;
            try
            {
                // Open shared parameters file.
                DefinitionFile sharedParametersFile = app.OpenSharedParameterFile();

                // Get shared parameters group.
                DefinitionGroup sharedParametersGroup = sharedParametersFile.Groups[defGroup];

                // Get shared parameters definition
                Definition parameterDefinition = sharedParametersGroup.Definitions[defName];

                // Get GUID of the param
                ExternalDefinition exp = parameterDefinition as ExternalDefinition;
                guid_ = exp.GUID;
            }
            catch (Exception)
            {}

            return guid_;
        }


        internal static double GetAspectRatioForView(View3D v)
        {
            BoundingBoxUV outline = v.Outline;
            // Width and height come from the view outline in UV space.
            double width = outline.Max.U - outline.Min.U;
            double height = outline.Max.V - outline.Min.V;
            double aspect_ratio = width / height;
            // 0/0 gives NaN and falls back to 1.0; a zero height with a nonzero width gives
            // infinity, which is returned as is.
            if (!double.IsNaN(aspect_ratio))
                return aspect_ratio;

            return 1.0;
        }


        /// <summary>
        /// Gets a screen resolution to render at, for the given view.
        /// </summary>
        internal static UV GetScreenResolutionForView(View3D v)
        {
            BoundingBoxUV outline = v.Outline;
            double aspect_ratio = GetAspectRatioForView(v);
            // Width is fixed at 1024 and height derived from the aspect ratio: 1.6 gives 1024 x
            // 640, and 1.5 gives an unrounded 682.67.
            double x = 1024;
            double y = x / aspect_ratio;
            return new UV(x, y);
        }

        internal static double GetAngleFromProjectNorthToTrueNorth(Document document)
        {
            // Without an active project location the angle is taken as 0.
            ProjectLocation project_location = document.ActiveProjectLocation;
            if (project_location != null)
            {
                XYZ origin = new XYZ(0, 0, 0);
                // The project position is read at the internal origin (0,0,0).
                ProjectPosition pp = project_location.get_ProjectPosition(origin);
                return pp.Angle; //radians
            }

            return 0.0;
        }


        /// <summary>
        /// Replace invalid filename characters in fn with underscores.
        /// </summary>
        internal static string MakeValidFileName(string fn)
        {
            char[] a = System.IO.Path.GetInvalidFileNameChars();
            // Invalid characters become underscores, and the original name's hash is appended, so
            // "a:b" and "a*b" both clean to "a_b" but get different suffixes unless their hashes
            // collide; a negative hash adds a minus sign.
            string fn2 = fn;
            foreach (char i in a)
            {
                fn2 = fn2.Replace(i.ToString(), "_");
            }

            // Hashcode is necessary to avoid file name clashes.
            return fn2 + "_" + fn.GetHashCode();
        }

        /// <summary>
        /// Retrieves a list of additional render apperance folders
        /// from Indigo for Revit.ini, separated by |
        /// </summary>
        internal static string[] GetAdditionalRenderAppearancePaths()
        {
            // Reads the key from the add-in's ini file at a fixed path.
            var ini = new IniFile(RevigoConstants.Revitini_Dir);
            var val = ini.GetValue("Directories", "AdditionalRenderAppearancePaths");
            // "C:\a|D:\b" gives two paths; a missing value gives an empty array. Entries are not
            // trimmed, so an empty value yields one empty entry.
            if (val != null)
                return val.Split('|');

            return new string[0];
        }


        public static void CreateAppdataDir()
        {
            // Ensures the add-in's data directory exists before anything writes into it.
            if (!Directory.Exists(RevigoConstants.App_Dir))
            {
                Directory.CreateDirectory(RevigoConstants.App_Dir);
            }
        }

        public static void EnableTrace()
        {
            // The flag keeps repeated calls from adding duplicate listeners, each of which would
            // write every trace line again.
            if (!enabled_log_trace_writer)
            {
                CreateAppdataDir();
                string log_path = System.IO.Path.Combine(RevigoConstants.App_Dir, "revigo_log.txt");
                // Adds a file listener, so all later Trace output, including errors from
                // FixSharedParamsFile, also goes to the log file in the data directory.
                Trace.Listeners.Add(new TextWriterTraceListener(log_path));
                enabled_log_trace_writer = true;
            }
        }


        
    }
}
