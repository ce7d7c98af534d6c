using System;
using System.IO;
using System.Web.Script.Serialization;
using System.Xml.Serialization;


namespace DataParse
{
    static class ParseHelpers
    {
        static JavaScriptSerializer json;
        /// <summary>
        /// One serializer is created on first use and then shared by every ParseJSON call.
        /// </summary>
        static JavaScriptSerializer JSON
        {
            get
            {
                return json
                    ?? (json = new JavaScriptSerializer());
            }
        }
        /// <summary>
        /// The stream is rewound so callers read from the start; the writer is not disposed,
        /// because disposing it would close the stream.
        /// </summary>
        public static Stream ToStream(this string @this)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(@this);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        public static T ParseXML<T>(this DataParser @this) where T : class
        {
            // ConformanceLevel.Document requires a single root element. The text is trimmed
            // because whitespace before an XML declaration makes it invalid. Reading the string
            // itself, not bytes, lets a declaration name any encoding, e.g. utf-16.
            var reader = System.Xml.XmlReader.Create(new StringReader(@this.SourceDataString.Trim()), new System.Xml.XmlReaderSettings() { ConformanceLevel = System.Xml.ConformanceLevel.Document });

            // The "as T" cast returns null instead of throwing when the result is not a T.
            return new XmlSerializer(typeof(T)).Deserialize(reader) as T;
        }

        public static T ParseJSON<T>(this DataParser @this) where T : class
        {
            return JSON.Deserialize<T>(@this.SourceDataString.Trim());
        }
    }
}
