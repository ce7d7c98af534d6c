/*
 * Reads text that is split into named sections by marker lines containing a separator string.
 * SeparatorDataParser reads its own stream when one was given and otherwise its PathSource, and
 * hands the source to SeparatorDataSerializer. Exceptions become ErrorMessage and a null result.
 * SeparatorParser walks the lines once: a marker line closes the current section and opens a new
 * one, and any other line is appended to the current section. The sections end up in a
 * SeparatorStructureModel keyed by marker text (string) or a section counter (int).
 */
using System;
using System.IO;

namespace DataParse
{

    class SeparatorDataParser : DataParser
    {
        
        /// <summary>
        /// Kept apart from the base class's private STREAM that parseSource uses; getObject reads
        /// only this one.
        /// </summary>
        Stream STREAM { get; set; }


        /// <summary>
        /// The base constructor runs Initializer, which clears Delimiter, so the separator is
        /// assigned afterwards.
        /// </summary>
        public SeparatorDataParser(string Separator, String SourceDataLocation, Stream filestream=null)
            : base(SourceDataLocation)
        {
            SeparatorDataParserInit(SourceDataLocation, filestream);
            this.Delimiter = Separator;

        }
        
        void SeparatorDataParserInit(string SourceDataLocation, Stream filestream)
        {
            STREAM = filestream;
        }

        public IStructureModel getObject()
        {
            if (STREAM != null)
            {
              return  parseFile(STREAM);

            }
                return parseFile(PathSource);
        }

        protected IStructureModel parseFile(string FilePath,Stream DataStream=null)
        {
            // A stream skips path checking; otherwise validSourcePath must accept the path, and it
            // sets ErrorMessage when it doesn't.
            if (DataStream!=null || this.validSourcePath(FilePath))
            {

                try
                {
                    SeparatorStructureModel result;
                    if (DataStream == null) { 
                    result = new SeparatorDataSerializer().DeSerialize(FilePath, this.Delimiter);
                        }
                    else
                    {
                        result = new SeparatorDataSerializer().DeSerializeStream(DataStream, this.Delimiter);
                    }
                    return result;
                }
                catch (Exception e)
                {
                    this.ErrorMessage = "Parsing error: " + e.Message;
                }
            }
            return null;
        }

        protected IStructureModel parseFile(Stream DataStream) { return parseFile("",DataStream); }
    }

    public class SeparatorDataSerializer
    {

        string Separator;
        public SeparatorDataSerializer()
        {


        }
        public SeparatorStructureModel DeSerialize(String path, string separator=null)
        {
            this.Separator = separator;

            // This file stream is closed when SeparatorParser disposes its StreamReader; a stream
            // passed to DeSerializeStream is disposed the same way.
            var fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None);
            return SeparatorParser(fs, separator);
        }

        public SeparatorStructureModel DeSerializeStream(Stream stream, string separator = null)
        {
            return SeparatorParser(stream, separator);
        }
            /// <summary>
            /// Each section is stored only when the next marker or the end of input closes it,
            /// under the key of the marker that opened it. Example with "##" and the lines "x",
            /// "##A", "1", "##", "2": "x" is dropped because the counter is still -1, "A" gets
            /// ["1"], and the bare "##" section takes the int key 1, giving {"A": ["1"], 1: ["2"]}.
            /// A repeated marker text makes Dictionary.Add throw.
            /// </summary>
            protected SeparatorStructureModel SeparatorParser(Stream stream, string separator = null)
        {
            string line = null;
            int separatorIndex = 0;
            int categoryint = -1;
            string categorystring = "";
            object categorykey;
            SeparatorStructureModel obj = new SeparatorStructureModel();
            var objsection = new System.Collections.Generic.List<string>();
            
                using (StreamReader Stream_Reader = new StreamReader(stream))
                {
                    while (Stream_Reader.Peek() >= 0)
                    {
                        line = Stream_Reader.ReadLine();
                        // With a null separator every line goes into one section keyed -1, and
                        // empty input gives {-1: []}.
                        if (separator != null && line.Contains(separator))
                        {

                            if ((categorystring ?? "") == "")

                                categorykey = categoryint;
                            else
                            {

                                categorykey = categorystring;
                            }

                            if (categoryint >-1)
                            {
                                obj.sourceSections.Add(categorykey, objsection);
                            }
                            objsection = new System.Collections.Generic.List<string>();
                         
                            separatorIndex = line.IndexOf(separator);
                            if (separator != null)
                            {
                                // The key is all text after the first occurrence of the separator,
                                // untrimmed; a bare marker gives "" and later falls back to the
                                // counter.
                                categorystring = line.Substring(separatorIndex + separator.Length);
                                if (categorystring == null)
                                    categorystring = categoryint.ToString();

                            }
                            categoryint = categoryint + 1;
                        }
                        else
                        { objsection.Add(line); }
                    }
                // The last section is always added, even when it is empty. With no separator all
                // lines go under key -1. A bare last marker line gets the integer count, as
                // earlier bare markers do.
                if (separator!=null && categorystring != "")
                    categorykey = categorystring;
                else
                    categorykey = categoryint;

                obj.sourceSections.Add(categorykey, objsection);

            }
            return obj;

        }
    }
    [Serializable]
    public class SeparatorStructureModel : IStructureModel
    {
        public string SourceString {get;set;}
        /// <summary>
        /// Keys are strings or ints, so "1" and 1 are different keys.
        /// </summary>
        public System.Collections.Generic.Dictionary<object, System.Collections.Generic.List<string>> sourceSections;

        public SeparatorStructureModel(System.Collections.Generic.Dictionary<object, System.Collections.Generic.List<string>> sourcesections)
        {
            this.sourceSections = sourcesections;
        }
        public SeparatorStructureModel()
        {
            this.sourceSections = new System.Collections.Generic.Dictionary<object, System.Collections.Generic.List<string>>();
        }



    }
    public class IDataModel
    {
        public IDataModel()
        {
            
        }

    }
}
