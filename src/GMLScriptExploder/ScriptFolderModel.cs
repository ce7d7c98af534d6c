/*
 * A folder node holding a name, its script models and nested folders, each starting empty.
 */
using System.Collections.Generic;

namespace GMLScriptExploder
{
    public class ScriptFolderModel
    {
        public string folderName = "";

        public List<ScriptModel> scriptFiles = new List<ScriptModel>();

        public List<ScriptFolderModel> subFolders = new List<ScriptFolderModel>();
    }
}
