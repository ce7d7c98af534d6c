/*
 * Defines the XML shapes the tool serializes, chiefly the folder layout that maps each script file
 * to a subfolder. A folderStructure root holds a list of folder entries, and each folder carries
 * its name as an attribute, its file names as repeated file elements and nested folders in a
 * folders list, so the tree can nest to any depth.
 */
using DataParse;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace GMLScriptExploder
{
    #region XML Definition
    public class scriptStructure : IDataModel
    {
        private scriptStructureScript _script;

        private string _scriptName;

        public scriptStructureScript script
        {
            get
            {
                return this._script;
            }
            set
            {
                this._script = value;
            }
        }

        public string scriptName
        {
            get
            {
                return this._scriptName;
            }
            set
            {
                this._scriptName = value;
            }
        }
    }

    public class scriptStructureScript
    {
        private string[] _scriptLines;

        public string[] scriptLines
        {
            get
            {
                return this._scriptLines;
            }
            set
            {
                this._scriptLines = value;
            }
        }
    }

    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class folderStructure : IDataModel
    {
        private List<folder> folderField = new List<folder>();

        public List<folder> folders
        {
            get
            {
                return this.folderField;
            }
            set
            {
                this.folderField = value;
            }
        }
    }

    [XmlTypeAttribute(AnonymousType = true)]
    public class folder
    {

        /// <summary>
        /// Unlike folders, the file list starts null, so code building a folder by hand must assign
        /// a list before adding to it, as generateFromFileList does.
        /// </summary>
        private List<string> fileField;

        private List<folder> folderField = new List<folder>();

        private string folderNameField;

        [XmlElementAttribute("file")]
        public List<string> file
        {
            get
            {
                return this.fileField;
            }
            set
            {
                this.fileField = value;
            }
        }

        public List<folder> folders
        {
            get
            {
                return this.folderField;
            }
            set
            {
                this.folderField = value;
            }
        }

        /// <summary>
        /// Stored as an attribute; the name becomes one path segment when Scripts builds a script's
        /// relative path.
        /// </summary>
        [XmlAttributeAttribute()]
        public string folderName
        {
            get
            {
                return this.folderNameField;
            }
            set
            {
                this.folderNameField = value;
            }
        }
    }

    #endregion
}
