/*
 * Checks the rules under the jobs. These cover how parseSource picks a format, the messages for a
 * missing source or file, the XML and JSON helpers, how the separator serializer keys its
 * sections, and two cases where Scripts refuses to write. Detect feeds text as a stream with the
 * "#define " delimiter set and returns the format the parser settled on.
 */
using DataParse;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace GMLScriptExploder.Tests
{
    /// <summary>
    /// The parsing and file rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        private static DataParser.SourceType Detect(string text, DataParser.SourceType given = DataParser.SourceType.None)
        {
            FolderStructureDataParser parser = new FolderStructureDataParser("unused.xml");
            parser.Delimiter = "#define ";
            // A null path with a stream parses the stream. A given type other than None is kept as
            // it is, which is why the JSON text below comes back as XML.
            parser.parseSource(null, ParseHelpers.ToStream(text), given);
            return parser.SourceDataType;
        }

        [Fact]
        public void ParseSourceDetectsFormatOrReportsMissingSource()
        {
            // Outer spaces do not stop JSON detection. Text starting with "<" counts as XML, and
            // text opening with the delimiter counts as Delimited. Anything else stays None.
            Assert.Equal(DataParser.SourceType.JSON, Detect(" {\"a\":1} "));
            Assert.Equal(DataParser.SourceType.XML, Detect("<a/>"));
            Assert.Equal(DataParser.SourceType.Delimited, Detect("#define scr_a\na1"));
            Assert.Equal(DataParser.SourceType.None, Detect("plain text"));
            Assert.Equal(DataParser.SourceType.XML, Detect("{\"a\":1}", DataParser.SourceType.XML));

            FolderStructureDataParser noSource = new FolderStructureDataParser("unused.xml");
            // With no path and no stream, the parser sets a message rather than failing.
            noSource.parseSource();
            Assert.Equal("No source provided", noSource.ErrorMessage);
            noSource.parseSource(Path.Combine(JobTests.NewFolder(), "missing.xml"));
            // parseSource on a missing file reports it as an unexpected error, while
            // validSourcePath below gives "File not found".
            Assert.StartsWith("Unexpected error: ", noSource.ErrorMessage);
        }

        [Fact]
        public void ValidSourcePathReportsMissingFile()
        {
            FolderStructureDataParser parser = new FolderStructureDataParser("unused.xml");

            Assert.False(parser.validSourcePath(Path.Combine(JobTests.NewFolder(), "missing.xml")));
            Assert.Equal("File not found", parser.ErrorMessage);
        }

        [Fact]
        public void ParseHelpersReadXmlAndJson()
        {
            FolderStructureDataParser parser = new FolderStructureDataParser("unused.xml");

            // A line break before the root element still parses.
            parser.SourceDataString = "\r\n<configStructure><LastDirectory>xml</LastDirectory></configStructure>";
            Assert.Equal("xml", parser.ParseXML<configStructure>().LastDirectory);

            // The output of serializeXMLToString must parse back to the same value.
            parser.SourceDataString = parser.serializeXMLToString(new XmlSerializer(typeof(configStructure)), new configStructure { LastDirectory = "utf-16" });
            Assert.Equal("utf-16", parser.ParseXML<configStructure>().LastDirectory);

            parser.SourceDataString = "{\"LastDirectory\":\"json\"}";
            Assert.Equal("json", parser.ParseJSON<configStructure>().LastDirectory);
        }

        [Fact]
        public void SeparatorSectionKeysDropLinesBeforeFirstMarker()
        {
            // Traced: "// exported" comes before the first marker and is dropped. The marker with
            // an empty name gets the int key 1 instead of a name, so the keys mix strings and
            // ints. scr_b has no lines and gets an empty list.
            Dictionary<object, List<string>> sections = new SeparatorDataSerializer().DeSerializeStream(
                ParseHelpers.ToStream("// exported\n#define scr_a\na1\n#define \nx\n#define scr_b\n"), "#define ").sourceSections;

            Assert.Equal(new object[] { "scr_a", 1, "scr_b" }, sections.Keys);
            Assert.Equal(new[] { "a1" }, sections["scr_a"]);
            Assert.Equal(new[] { "x" }, sections[1]);
            Assert.Empty(sections["scr_b"]);
        }

        [Fact]
        public void ExportRefusesLayoutPathOutsideExportFolder()
        {
            string folder = JobTests.NewFolder();
            // The export sits one level down, so a layout folder named ".." would put scr_a beside
            // the export folder.
            string gml = JobTests.WriteExport(Directory.CreateDirectory(Path.Combine(folder, "export")).FullName);
            File.WriteAllText(gml + ".xml", "<folderStructure><folders><folder folderName=\"..\"><file>scr_a.gml</file><folders /></folder></folders></folderStructure>");
            Scripts reader = JobTests.Open(gml);

            Assert.False(reader.writeAllScriptsToFile());
            Assert.Equal("Script path is outside the export folder: ..\\scr_a.gml", reader.ErrorMessage);
            // The refusal happens before anything is written outside the export folder.
            Assert.False(File.Exists(Path.Combine(folder, "scr_a.gml")));
        }

        [Fact]
        public void CreateConfigRefusesToOverwriteLayout()
        {
            string gml = JobTests.WriteExport(JobTests.NewFolder());
            // An existing layout makes createScriptConfig fail and leaves the file's text exactly
            // as it was.
            File.WriteAllText(gml + ".xml", "<folderStructure><folders /></folderStructure>");
            Scripts reader = JobTests.Open(gml);

            Assert.False(reader.createScriptConfig());
            Assert.Equal("ScriptConfig file already exists", reader.ErrorMessage);
            Assert.Equal("<folderStructure><folders /></folderStructure>", File.ReadAllText(gml + ".xml"));
        }
    }
}
