/*
 * Abstract base parser that holds a data source (a file path or a stream), the text read from it
 * and a guess at its format, and reports problems through ErrorMessage instead of throwing. Every
 * constructor first calls Initializer to clear state and then stores a path, a model or a stream.
 * parseSource reads the whole source into SourceDataString and then sets SourceDataType, either
 * from an explicit argument or from the first and last characters of the text. Helpers adds two
 * extension methods: one renames a dictionary key and one builds relative paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Web.Script.Serialization;

namespace DataParse
{
    public abstract class DataParser
    {
        public String PathSource { get; set; }

        /// <value>
        /// The Error Message if any.
        /// </value>
        public String ErrorMessage { get; set; }
        public string StackTrace { get; set; }
        /// <value>
        /// The DataModel
        /// </value>
        public IStructureModel DataModel { get; set; }

        public String SourceDataString { get; set; }

        /// <value>
        /// The source data type: XML or JSON
        /// </value>
        public SourceType SourceDataType { get; set; }

        /// <value>
        /// The SourceData is divided by a delimiter for structured parsing
        /// </value>
        public String Delimiter { get; set; }

        Stream STREAM { get; set; }


        /// <param name="_DataModel"></param>
        /// <param name="_PathSource"></param>
        public DataParser(IStructureModel _DataModel, String _PathSource)
        {
            Initializer();
            this.PathSource = _PathSource;
            this.DataModel = _DataModel;
        }
        public DataParser(IStructureModel _DataModel)
        {
            Initializer();
            this.DataModel = _DataModel;
        }
        public DataParser(String _PathSource)
        {
            Initializer();
            this.PathSource = _PathSource;
            
        }
        public DataParser(Stream _STREAM)
        {
            Initializer();
            this.STREAM = _STREAM;
        }
        /// <summary>
        /// Nulls the path, error, model, delimiter and stream, but leaves SourceDataString,
        /// SourceDataType and StackTrace as they are. Every constructor calls it first, so the
        /// values assigned after it are kept.
        /// </summary>
        protected void Initializer()
        {
            this.PathSource = null;
            this.ErrorMessage = null;
            this.DataModel = null;
            this.Delimiter = null;
            this.STREAM = null;
            
        }
        public enum SourceType
        {
            None, XML, JSON, Delimited
        }

        /// <summary>
        /// A stream argument wins over a file path; with neither given and no PathSource already
        /// set, or a file that can't be read, only ErrorMessage is set and SourceDataString and
        /// SourceDataType keep their old values.
        /// </summary>
        public void parseSource(string FilePath=null, Stream DataStream = null, SourceType DataSourceType = SourceType.None)
        {
            // Cleared first so a message left by an earlier call is not mistaken for a new
            // failure.
            ErrorMessage = null;

            if (DataStream != null)
            {
                this.STREAM = DataStream;
            }
            if (FilePath != null)
            {
                this.PathSource = FilePath;
            }

            // Checks the argument, not the stored STREAM, so a stream given only to the
            // constructor is not read here; without an argument the stored PathSource is used.
            if (DataStream != null) // Stream is not NULL so take priority
            {
                // Rewinds so a stream already read or written to its end is read again from the
                // start.
                STREAM.Seek(0, SeekOrigin.Begin); // REset stream pointer.
                var reader = new StreamReader(this.STREAM);
                this.SourceDataString = reader.ReadToEnd();
            }
            else if (this.PathSource != null)
            {
                try
                {
                    this.SourceDataString = File.ReadAllText(this.PathSource);
                }
                catch (Exception e)
                {
                    ErrorMessage = "Unexpected error: " + e.Message;
                    return;
                }
            }
            else
            {
                ErrorMessage = "No source provided";
                return;
            }

            // An explicit type always wins. Otherwise the text is sniffed only while
            // SourceDataType is still None, so a type found by an earlier call stays for later
            // sources. Example: "  {\"a\":1} " trims to start with { and end with } and becomes
            // JSON; "a;b" with Delimiter ";" is neither JSON nor XML and becomes Delimited;
            // anything else stays None.
            if (DataSourceType != SourceType.None)
            {
                this.SourceDataType = DataSourceType;

            }
            else if (this.SourceDataString != null && this.SourceDataType == SourceType.None)
            {
                if (IsProbablyJson(this.SourceDataString))
                    this.SourceDataType = SourceType.JSON;
                else if (IsProbablyXml(this.SourceDataString))
                    this.SourceDataType = SourceType.XML;
                else if (this.Delimiter != null && this.SourceDataString.Contains(this.Delimiter))
                    this.SourceDataType = SourceType.Delimited;


            }
        }

        public void parseSource(Stream DataStream) { parseSource(null, DataStream, SourceType.None); }
        
        /// <summary>
        /// Returns true only for an existing file whose path has an extension, and then stores that
        /// path in PathSource. A path without an extension returns false and leaves ErrorMessage
        /// untouched; a missing folder or file sets "File not found".
        /// </summary>
        public bool validSourcePath(string SourceLocation)
        {
            try
            {
                if (Path.HasExtension(SourceLocation)) // will detect accurately between folder and file
                {
                    if (Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(SourceLocation))))
                    {
                        if (File.Exists(SourceLocation))
                        {
                            PathSource = SourceLocation;
                            return true;
                        }
                        else
                            ErrorMessage = "File not found";
                    }
                    else
                        ErrorMessage = "File not found";
                }

            }
            catch (UnauthorizedAccessException unaEx)
            {
                ErrorMessage = "Unauthorized to open file.";
            }
            catch (Exception e)
            {
                ErrorMessage = "Unexpected error: " + e.Message;
            }

            return false;
        }
        /// <summary>
        /// Checks only the first and last non-space characters and does not parse, so "[1,2]" and
        /// "{oops}" both pass and an empty string fails.
        /// </summary>
        static public bool IsProbablyJson(string input)
        {
            input = input.Trim();
            return (input.StartsWith("{") && input.EndsWith("}")) || //For object
                   (input.StartsWith("[") && input.EndsWith("]")); //For array
        }

        /// <summary>
        /// The same shallow test for angle brackets, so "&lt;a&gt;" and "&lt;not xml&gt;" both
        /// pass.
        /// </summary>
        static public bool IsProbablyXml(string input)
        {
            input = input.Trim();
            return (input.StartsWith("<") && input.EndsWith(">"));

        }

        /// <summary>
        /// This method serializes the classInstance object into a string holding an XMl representation.
        /// </summary>
        /// <param name="serializerOfClass"></param>
        /// <param name="classInstance"></param>
        /// <returns></returns>
        public string serializeXMLToString(XmlSerializer serializerOfClass, object classInstance)
        {
            StringWriter str = new StringWriter();
            using (XmlWriter xmlWriter = XmlWriter.Create(str))
            {
                serializerOfClass.Serialize(xmlWriter, classInstance);
                return str.ToString();
            }
        }

        /// <summary>
        /// This method serializes the classInstance object into an XML and saves it into the filePath
        /// </summary>
        /// <param name="serializerOfClass"></param>
        /// <param name="classInstance"></param>
        /// <param name="filePath"></param>
        public bool serializeXMLToFile(XmlSerializer serializerOfClass, object classInstance, string filePath)
        {
            try
            {
                // Serializes into memory first, so the target file is created only after
                // serialization succeeds; a serialization exception leaves any existing file as it
                // was.
                using (MemoryStream mem = new MemoryStream())
                {
                    StreamWriter writer = new StreamWriter(mem);
                    serializerOfClass.Serialize(writer, classInstance);
                    writer.Flush();

                    // FileMode.Create replaces the contents of an existing file.
                    FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
                    mem.WriteTo(file);
                    file.Close();

                }
                return true;
            }
            catch (Exception e)
            {
                // Failures are reported through ErrorMessage, StackTrace and a false return
                // instead of an exception.
                ErrorMessage = e.Message;
                StackTrace = e.StackTrace;
            }
            return false;

        }
    }

 
    static class Helpers
    {
        /// <summary>
        /// Moves the value stored under oldKey to newKey. Returns false and changes nothing when
        /// oldKey is absent; an existing entry under newKey is overwritten by the indexer, not
        /// rejected.
        /// </summary>
        public static bool ChangeKey<TKey, TValue>(
       this IDictionary<TKey, TValue> dict,
       TKey oldKey, TKey newKey)
        {
            TValue value;
            if (!dict.TryGetValue(oldKey, out value))
                return false;

            dict.Remove(oldKey);
            dict[newKey] = value;
            return true;
        }

        /// <summary>
        /// Returns toPath relative to fromPath. Example: toPath "C:\a\b\c.txt" and fromPath "C:\a"
        /// become the URIs ".../a/" and ".../a/b/c.txt", which give "b/c.txt" and then "b\c.txt" on
        /// Windows. The Uri constructor rejects relative strings, so both arguments must be
        /// absolute.
        /// </summary>
        public static string GetRelativePath(this string toPath, string fromPath)
        {
            // An empty string also raises ArgumentNullException.
            if (string.IsNullOrEmpty(fromPath))
            {
               throw new ArgumentNullException("fromPath");
            }
            if (string.IsNullOrEmpty(toPath))
            {
                throw new ArgumentNullException("toPath");
            }

            var fromUri = new Uri(AppendDirectorySeparatorChar(fromPath));
            var toUri = new Uri(AppendDirectorySeparatorChar(toPath));

            // Different schemes, such as a file path and an http address, have no relative form,
            // so toPath is returned unchanged.
            if (fromUri.Scheme != toUri.Scheme) 
            { 
                return toPath; 
            } 

            var relativeUri = fromUri.MakeRelativeUri(toUri);
            // MakeRelativeUri returns escaped text, for example a space as %20, so it is unescaped
            // back to plain characters.
            var relativePath = Uri.UnescapeDataString(relativeUri.ToString());

            if (string.Equals(toUri.Scheme, Uri.UriSchemeFile, StringComparison.OrdinalIgnoreCase))
            {
                // URIs use forward slashes, so file paths are converted back to the platform
                // separator.
                relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }
            return relativePath;
        }
        /// <summary>
        /// A trailing separator makes Uri treat the path as a folder, so paths are resolved from
        /// inside it. A path with an extension counts as a file and is left as it is, so a folder
        /// named "v1.2" is also treated as a file.
        /// </summary>
        private static string AppendDirectorySeparatorChar(string path)
        { if (!Path.HasExtension(path) && !path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return path + Path.DirectorySeparatorChar;
            }
            return path;
        }
    }
}
