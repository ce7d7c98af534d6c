/*
 * Turns a flat list of relative file paths into a nested folder tree and saves it as XML, and
 * reads such a tree back. generateFromFileList splits each path on the directory separator, reuses
 * or creates a child folder for every segment under one named top folder, and adds the final
 * segment as a file; the result is written to the path given at construction. getModel and the
 * parse overloads load a folderStructure from a path or stream, returning null when ErrorMessage
 * is set or the source is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataParse;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace GMLScriptExploder
{
    public class FolderStructureDataParser : DataParser
    {
        IStructureModel IXMLDM { get; set; }
        private string structureFile { get; set; }

        public FolderStructureDataParser(Stream filestream, string saveStructureFilePath)
            : base(filestream)
        {
            DPInit(saveStructureFilePath);
        }
        public FolderStructureDataParser(string saveStructureFilePath, string SourceDataLocation = null)
            : base(SourceDataLocation)
        {
            DPInit(saveStructureFilePath);
        }

        private void DPInit(string _saveStructureFilePath)
        {
            IXMLDM = null;
            // structureFile is only used as the write target of generateFromFileList; reading goes
            // through PathSource instead.
            structureFile = _saveStructureFilePath;
        }

        public folderStructure getModel(string ProcessPathSource = null, Stream fileStream = null)
        {
            folderStructure fS = null;

            if (ProcessPathSource != null)
            {
                PathSource = ProcessPathSource;
            }

            if (PathSource == null)
            {
                ErrorMessage = "No source provided.";
                return null;
            }

            if (fileStream != null)
            {
                fS = parse(PathSource, fileStream);
            }
            else
            {
                fS = parse(PathSource, null);
            }
            if (fS == null || (ErrorMessage ?? "") != "")
            {
                return null;
            }
            return fS;
        }

        protected folderStructure parse(string FilePath, Stream DataStream = null)
        {
            // A supplied stream lets parsing proceed even when the path does not pass
            // validSourcePath.
            if (DataStream != null || validSourcePath(FilePath))
            {
                try
                {
                    folderStructure structureInstantiation = null;
                    parseSource(FilePath, DataStream);
                    if ((SourceDataString ?? "") != "")
                    {
                        structureInstantiation = ParseHelpers.ParseXML<folderStructure>(this);
                    }
                    return structureInstantiation;
                }
                catch (Exception ex)
                {
                    ErrorMessage = "Parsing error: " + ex.Message;
                }
            }
            return null;
        }

        protected folderStructure parse(Stream DataStream)
        {
            return parse("", DataStream);
        }

        public bool generateFromFileList(string[] relativePathFileList, string parentFolder)
        {
            folderStructure xmlStruct = new folderStructure();
            xmlStruct.folders = new List<folder>();

            folder topFolder = new folder();
            topFolder.folderName = parentFolder;
            topFolder.folders = new List<folder>();
            topFolder.file = new List<string>();
            xmlStruct.folders.Add(topFolder);

            folder folderFocus = null;

            folder nextFolder = null;

            string nextFolderName;

            string checkPath;
            foreach (string targetPath in relativePathFileList)
            {
                // Every path starts from the top folder, so all paths in the list are placed
                // relative to the same root.
                folderFocus = topFolder;
                checkPath = targetPath;

                // Worked example with top folder proj: for scripts\ai\move.gml the loop takes
                // scripts, then ai, creating each under the previous one if missing, and leaves
                // move.gml, which is added as a file of ai. Paths sharing a prefix reuse the
                // existing folders through folderExistsInStructure.
                while (checkPath.Contains(Path.DirectorySeparatorChar))
                {
                    // A separator in the last position, as in scripts\, ends the loop with an
                    // empty remainder, so nothing is added and that final segment never becomes a
                    // folder.
                    if (checkPath.IndexOf(Path.DirectorySeparatorChar) + 1 < checkPath.Length)
                    {
                        nextFolderName = checkPath.Substring(0, checkPath.IndexOf(Path.DirectorySeparatorChar));

                        nextFolder = folderExistsInStructure(folderFocus, nextFolderName);
                        if (nextFolder == null)
                        {
                            nextFolder = new folder();
                            nextFolder.folderName = nextFolderName;
                            nextFolder.folders = new List<folder>();
                            nextFolder.file = new List<string>();

                            folderFocus.folders.Add(nextFolder);                            
                        }

                        folderFocus = nextFolder;

                        checkPath = checkPath.Substring(checkPath.IndexOf(Path.DirectorySeparatorChar) + 1);
                    }
                    else
                    {
                        checkPath = "";
                    }
                }

                // A path with no separator at all, such as move.gml, skips the loop and lands
                // directly in the top folder.
                if (!string.IsNullOrWhiteSpace(checkPath))
                {
                    folderFocus.file.Add(checkPath);
                }
            }

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(folderStructure));
                // Serialization happens once, after every path is placed; a false return and a
                // thrown exception both end in a false result, with the exception's text also
                // shown in a message box.
                if (serializeXMLToFile(serializer, xmlStruct, structureFile))
                {
                    return true;
                }
                else
                {
                    ErrorMessage = "Failed to overwrite the folder structure.";
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                ErrorMessage = "Failed to save config";
            }
            return false;
        }

        private folder folderExistsInStructure(folder ownModel, string folderName)
        {
            // Matches by exact, case-sensitive name among the direct children only and returns the
            // first hit, or null when none matches.
            foreach(folder childFolder in ownModel.folders)
            {
                if(childFolder.folderName == folderName)
                {
                    return childFolder;
                }
            }
            return null;
        }

    }
}
