using System;
using System.IO;

namespace Torratro.Revit.IndigoExporter.MaterialClasses
{
	public class IndigoMaterialUnpacker
	{
		public static string getMaterialDownloadFolder()
		{
			return Path.Combine(RevigoConstants.App_Dir, "materials");
		}

		/// <summary>
		/// Returns the actual igm path, whether materialPath points to the IGMs directly, or a pigm.
		/// </summary> 
		public static string getUnpackedIGMPathForMatFile(string materialPath)
		{
			// Leave igm files intact
			if (Path.GetExtension(materialPath).ToLower() == ".igm")
				return materialPath;
			try
			{
				// Folder to download Indigo materials to
				string unpackedFolder = Path.Combine(getMaterialDownloadFolder(), Path.GetFileNameWithoutExtension(materialPath) + "_unpack");

				// We've already downloaded and unpacked this file last time a render was started
				if (Directory.Exists(unpackedFolder))
				{
					DirectoryInfo d = new DirectoryInfo(unpackedFolder);
					// Reuses an earlier unpack. The first .igm in directory order wins.
					foreach (FileInfo file in d.GetFiles())
					{
						if (file.Extension == ".igm")
						{
							return Path.Combine(unpackedFolder, file.Name);
						}
					}
				}

				// If we've not unpacked before, do the unpacking now
				if (!Directory.Exists(unpackedFolder))
					Directory.CreateDirectory(unpackedFolder);
				using (Ionic.Zip.ZipFile pigm = Ionic.Zip.ZipFile.Read(materialPath))
				{
					string unpackedRoot = Path.GetFullPath(unpackedFolder);
					if (!unpackedRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
						unpackedRoot += Path.DirectorySeparatorChar;

					// Every entry is checked before any is extracted, so an archive with an entry
					// that resolves outside the folder writes nothing.
					foreach (Ionic.Zip.ZipEntry entry in pigm)
					{
						string entryPath = Path.GetFullPath(Path.Combine(unpackedFolder, entry.FileName));
						if (!entryPath.StartsWith(unpackedRoot, StringComparison.OrdinalIgnoreCase))
							throw new Exception("Entry '" + entry.FileName + "' lies outside the unpack folder");
					}

					foreach (Ionic.Zip.ZipEntry entry in pigm)
						entry.Extract(unpackedFolder);
				}

				// We assume that the igm file found in the pigm folder is the 'master' material
				DirectoryInfo d2 = new DirectoryInfo(unpackedFolder);
				foreach (FileInfo file in d2.GetFiles())
				{
					if (file.Extension == ".igm")
					{
						return Path.Combine(unpackedFolder, file.Name);
					}
				}

				// No pigm material files found
				throw new Exception("While unpacking PIGM '" + materialPath + "': Failed to find IGM in PIGM");
			}
			catch (Exception e)
			{
				// Every failure, including the ones thrown above, is rethrown as a plain Exception
				// with only the message kept.
				throw new Exception("While unpacking PIGM '" + materialPath + "': " + e.Message);
			}
		}

		/// <summary>
		/// Returns the name of the last material element that has a direct name child, or an empty
		/// string when there is none or when reading fails.
		/// </summary>
		public static string findRootMaterial(string igmPath)
		{
			try
			{
				// The reader is closed on every way out, so the igm file is not kept open.
				using (System.Xml.XmlTextReader xmlFile = new System.Xml.XmlTextReader(igmPath))
				{
					// With no resolver, external entities and DTDs are not fetched while reading.
					xmlFile.XmlResolver = null;
					xmlFile.ReadToDescendant("material"); // Move to first material
					if (xmlFile.Name != "material")
					{
						return ""; // No material present in igm...
					}
					else
					{
						// Read name _element_ in material element.
						string name = "";
						do
						{
							// Subtree read.  "ReadToDescendant("name")" reads to next 'name' element _anywhere_ in xml, which is bad.
							System.Xml.XmlReader materialSubTree = xmlFile.ReadSubtree();
							materialSubTree.Read();
							materialSubTree.ReadStartElement(); // Read 'material' element
							if (materialSubTree.ReadToNextSibling("name"))
								name = materialSubTree.ReadElementContentAsString(); // Gets content of 'name' element, if it's there
						} while (xmlFile.ReadToFollowing("material")); // Move to next material

						return name;
					}
				}
			}
			catch (Exception e)
			{
				RevigoUtils.ErrorMessage(e.Message, "");
				return "";
			}
		}
	}
}
