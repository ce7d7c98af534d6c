/*
 * Splits a GML export into its scripts and writes each one to its own file in a folder layout read
 * from an XML file. Construction reads the whole export with a "#define " separator, turns each
 * section into a script named after its key, then immediately tries to match the layout.
 * matchScriptsToConfig assigns every script a relative path, and writeAllScriptsToFile writes the
 * scripts under the folder that contains the export, refusing any path that would resolve outside
 * it. ErrorMessage collects failures across these calls and is never cleared here, so callers must
 * reset it between runs.
 */
using DataParse;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GMLScriptExploder
{
    class Scripts
    {
        public List<ScriptModel> ScriptList;
        public int scriptCount { get; set; }
        public string fileSource { get; set; }

        public SeparatorStructureModel SSM { get; set; }

        public string ErrorMessage { get; set; }

        public string ScriptStructureFile { get; set; }

        public bool ScriptStructureFileLoaded { get; set; }

        public Scripts(string filesource, Stream inputStream = null, string scriptStructureSource = null)
        {
            Initializer(filesource, scriptStructureSource, inputStream);
        }

        public Scripts(string filesource, string scriptStructureSource)
        {
            Initializer(filesource, scriptStructureSource);
        }

        private void Initializer(string filesource, string scriptStructureSource, Stream inputStream = null)
        {
            fileSource = filesource;
            ScriptStructureFileLoaded = false;

            if (scriptStructureSource != null)
            {
                ScriptStructureFile = scriptStructureSource;
            }
            else
            {
                // Without an explicit source the layout is expected next to the export, e.g.
                // game.gml uses game.gml.xml.
                ScriptStructureFile = filesource + ".xml";
            }

            ScriptList = new List<ScriptModel>();

            if (inputStream == null)
            {
                inputStream = new System.IO.FileStream(fileSource, System.IO.FileMode.Open);
            }
            SeparatorDataParser sDP = new SeparatorDataParser("#define ", fileSource, inputStream);

            SSM = (SeparatorStructureModel)sDP.getObject();

            ScriptModel SM;

            // Each section key's string form names the script and, with .gml appended, its output
            // file; the section's lines are kept as the script body, so a key of move yields
            // move.gml.
            foreach (KeyValuePair<object, List<string>> kvpl in SSM.sourceSections)
            {
                SM = new ScriptModel();
                SM.scriptName = kvpl.Key.ToString();
                SM.scriptFileName = kvpl.Key.ToString() + ".gml";
                SM.scriptLines = kvpl.Value;

                ScriptList.Add(SM);
            }

            scriptCount = ScriptList.Count;

            // A missing layout is not fatal: the flag stays false and ErrorMessage is set, but the
            // scripts remain loaded.
            ScriptStructureFileLoaded = matchScriptsToConfig();
        }

        /// <summary>
        /// Returns false when there is no readable layout or no scripts. Scripts absent from the
        /// layout fall back to their bare file name and land directly in the export's folder.
        /// </summary>
        public bool matchScriptsToConfig()
        {
            if (!string.IsNullOrWhiteSpace(ScriptStructureFile))
            {
                if (File.Exists(ScriptStructureFile))
                {
                    // With no scripts there is nothing to match, and this returns false without
                    // setting ErrorMessage.
                    if(ScriptList.Count == 0)
                    {
                        return false;
                    }

                    FolderStructureDataParser fsdP = new FolderStructureDataParser(ScriptStructureFile, ScriptStructureFile);

                    folderStructure structure = fsdP.getModel();
                    if (structure == null)
                    {
                        // The parser's own error is reported when it has one; otherwise the file
                        // parsed to nothing.
                        ErrorMessage = fsdP.ErrorMessage ?? "ScriptConfig file is empty";
                        return false;
                    }

                    string scriptPath;
                    foreach (ScriptModel SM in ScriptList)
                    {
                        scriptPath = findScriptInStructure(structure, SM.scriptFileName);
                        if (!string.IsNullOrWhiteSpace(scriptPath))
                        {
                            SM.scriptFileRelativePath = scriptPath;
                        }
                        else
                        {
                            SM.scriptFileRelativePath = SM.scriptFileName;
                        }
                    }
                    return true;
                }
            }
            ErrorMessage = "ScriptConfig file not found!";
            return false;
        }

        public bool createScriptConfig()
        {
            if(!string.IsNullOrWhiteSpace(ScriptStructureFile))
            {
                if (!File.Exists(ScriptStructureFile))
                {
                    // The default layout puts every script directly under one folder named after
                    // the export, e.g. game.gml with scripts move and jump yields folder game
                    // holding move.gml and jump.gml, so writing later places them in game\ beside
                    // the export.
                    string parentFolder = Path.GetFileNameWithoutExtension(fileSource);

                    string[] scriptPaths = new string[ScriptList.Count];

                    for(int i = 0; i < ScriptList.Count; i++)
                    {
                        scriptPaths[i] = ScriptList[i].scriptFileName;
                    }

                    FolderStructureDataParser fsdP = new FolderStructureDataParser(ScriptStructureFile);

                    return fsdP.generateFromFileList(scriptPaths, parentFolder);
                }
                else
                {
                    ErrorMessage = "ScriptConfig file already exists";
                    return false;
                }
                
            }

            ErrorMessage = "ScriptConfig file creation error";
            return false;
        }

        protected string findScriptInStructure(folderStructure fS, string scriptName)
        {
            return findScriptInFolders(scriptName, fS.folders);
        }

        private string findScriptInFolders(string fFile, List<folder> folders, string relPath = "")
        {
            string newPath = "";
            string foundPath = null;

            foreach (folder fold in folders)
            {
                // Paths are built with a backslash per folder level, including the top folder, so
                // a file found in game then ai gives game\ai\move.gml.
                newPath = relPath + fold.folderName + '\\';

                // A folder's own files are checked before its subfolders, and the first match in
                // this depth-first order wins, so a file name listed twice resolves to the
                // earliest one.
                foreach (string s in fold.file)
                {
                    if(s == fFile)
                    {
                        return newPath + fFile;
                    }
                }

                foreach (folder inFold in fold.folders)
                {
                    foundPath = findScriptInFolders(fFile, fold.folders, newPath);
                    if(foundPath != null)
                    {
                        return foundPath;
                    }
                }
            }

            return null;
        }

        public bool writeAllScriptsToFile()
        {
            if (ScriptList.Count == 0)
            {
                return false;
            }

            // Every script is attempted even after one fails; the result depends only on
            // ErrorMessage, which holds the message of the last failure.
            foreach (ScriptModel SM in ScriptList)
            {
                writeScriptFile(SM);
            }
            
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                return false;
            }

            return true;
        }

        protected bool writeScriptFile(ScriptModel SM)
        {
            if (string.IsNullOrWhiteSpace(SM.scriptFileRelativePath))
            {
                return false;
            }

            string filePath;

            try
            {
                // Scripts are written relative to the folder that holds the export, not to the
                // working directory.
                string baseDirectory = Path.GetFullPath(Path.GetDirectoryName(fileSource));
                filePath = Path.GetFullPath(baseDirectory + '\\' + SM.scriptFileRelativePath);
                // GetFullPath resolves .. segments first, so a layout path like ..\x.gml lands
                // outside the base folder and is rejected rather than written.
                if (!isInsideDirectory(filePath, baseDirectory))
                {
                    ErrorMessage = "Script path is outside the export folder: " + SM.scriptFileRelativePath;
                    return false;
                }
                FileInfo fInfo = new FileInfo(filePath);
                // Creates every missing folder on the way to the file; existing folders are left
                // as they are.
                fInfo.Directory.Create();

                using (TextWriter tw = new StreamWriter(filePath))
                {
                    // Each file begins with a #define line naming the script, followed by its
                    // stored lines.
                    tw.WriteLine("#define " + SM.scriptName);
                    foreach (string scriptLine in SM.scriptLines)
                    {
                        tw.WriteLine(scriptLine);
                    }
                    tw.Close();
                }

            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
            return true;

        }

        private static bool isInsideDirectory(string fullPath, string baseDirectory)
        {
            // The trailing separator keeps a sibling such as C:\out2 from passing as inside
            // C:\out, and the case-insensitive comparison matches how Windows treats paths.
            string basePrefix = baseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase);
        }
    }
}
