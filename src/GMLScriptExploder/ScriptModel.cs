/*
 * One script's name, output file name, layout-relative path and source lines.
 */
using System.Collections.Generic;

namespace GMLScriptExploder
{
    public class ScriptModel
    {
        public string scriptName = "";
        public string scriptFileName = "";
        public string scriptFileRelativePath = "";
        public List<string> scriptLines = new List<string>();

        public ScriptModel() { }
        public ScriptModel(string fileName)
        {
            scriptFileName = fileName;
        }
        public ScriptModel(string name, string fileName, string fileRelativePath = null)
        {
            scriptName = name;
            scriptFileName = fileName;
            // Unlike the field default, this can leave the relative path null, and writeScriptFile
            // skips any script whose path is null or blank.
            scriptFileRelativePath = fileRelativePath;
        }
    }
}
