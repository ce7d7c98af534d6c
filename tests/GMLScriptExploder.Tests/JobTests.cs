/*
 * Runs each job through the classes the way Form1 joins them, on real files. Each test gets its
 * own temp folder from NewFolder, writes a two-script export with WriteExport and reads it with
 * Open. The layout always sits beside the export, at the export path plus ".xml". The tests either
 * leave the layout missing, let Scripts create it, generate it from a file list or write it by
 * hand, and then check matching and writing. The settings test moves the process's current
 * directory, because ConfigurationDataParser keeps its file there, and restores it in finally.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace GMLScriptExploder.Tests
{
    /// <summary>
    /// One test a job, through the classes as Form1 joins them, on files in a temp folder of its own.
    /// </summary>
    public class JobTests
    {
        internal static string NewFolder()
        {
            // A random name gives each test a fresh folder, so no test sees another's export or
            // layout.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        internal static string WriteExport(string folder)
        {
            string gml = Path.Combine(folder, "game.gml");
            // Each script opens with a "#define " line and ends at the next one. Traced: scr_a
            // gets ["a1"] and scr_b gets ["b1", "b2"], which the export test expects back in the
            // written files.
            File.WriteAllText(gml, "#define scr_a\r\na1\r\n#define scr_b\r\nb1\r\nb2\r\n");
            return gml;
        }

        internal static Scripts Open(string gml)
        {
            // The stream is disposed as soon as the constructor returns, so these tests rely on
            // Scripts reading all of the export while it is being built.
            using (Stream gmlStream = File.OpenRead(gml))
            {
                return new Scripts(gml, gmlStream);
            }
        }

        [Fact]
        public void OpenExportSplitsScriptsAndReportsMissingLayout()
        {
            Scripts reader = Open(WriteExport(NewFolder()));

            Assert.Equal(2, reader.scriptCount);
            Assert.Equal(new[] { "scr_a", "scr_b" }, reader.ScriptList.Select(s => s.scriptName));
            Assert.Equal(new[] { "b1", "b2" }, reader.ScriptList[1].scriptLines);
            // No game.gml.xml exists yet, so opening splits the scripts but reports the layout as
            // not loaded.
            Assert.False(reader.ScriptStructureFileLoaded);
            Assert.Equal("ScriptConfig file not found!", reader.ErrorMessage);
        }

        [Fact]
        public void CreateConfigListsEveryScriptUnderOneFolder()
        {
            Scripts reader = Open(WriteExport(NewFolder()));

            Assert.True(reader.createScriptConfig());

            // Reading the new layout shows what createScriptConfig writes: one top folder named
            // after the export file without its extension, listing each script as its name plus
            // ".gml".
            folderStructure layout = new FolderStructureDataParser(reader.ScriptStructureFile, reader.ScriptStructureFile).getModel();
            folder top = Assert.Single(layout.folders);
            Assert.Equal("game", top.folderName);
            Assert.Equal(new[] { "scr_a.gml", "scr_b.gml" }, top.file);
            // The layout just written matches every script, so the match succeeds.
            Assert.True(reader.matchScriptsToConfig());
        }

        [Fact]
        public void MatchDirWritesLayoutFromFilesUnderFolder()
        {
            string folder = NewFolder();
            string gml = WriteExport(folder);
            string picked = Path.Combine(folder, "scripts");
            Directory.CreateDirectory(Path.Combine(picked, "objects"));
            File.WriteAllText(Path.Combine(picked, "objects", "scr_a.gml"), "");
            File.WriteAllText(Path.Combine(picked, "scr_b.gml"), "");

            // GetRelativePath takes the file first and the base folder second. Traced: one path
            // becomes "objects\scr_a.gml" and the other "scr_b.gml".
            string[] relativePaths = Directory.GetFiles(picked, "*.*", SearchOption.AllDirectories)
                .Select(f => DataParse.Helpers.GetRelativePath(f, picked)).ToArray();
            // The layout is written to gml + ".xml", the path Scripts looks for, with "scripts" as
            // its root folder.
            Assert.True(new FolderStructureDataParser(gml + ".xml").generateFromFileList(relativePaths, "scripts"));

            Scripts reader = Open(gml);
            Assert.True(reader.ScriptStructureFileLoaded);
            // The relative paths now start with the root folder name given to
            // generateFromFileList.
            Assert.Equal(new[] { "scripts\\objects\\scr_a.gml", "scripts\\scr_b.gml" }, reader.ScriptList.Select(s => s.scriptFileRelativePath));
        }

        [Fact]
        public void ExportWritesEachScriptToItsLayoutPath()
        {
            string folder = NewFolder();
            string gml = WriteExport(folder);
            Scripts reader = Open(gml);
            // Written after opening: Export reads the layout again. scr_b is not listed.
            File.WriteAllText(gml + ".xml", "<folderStructure><folders><folder folderName=\"game\"><folders>"
                + "<folder folderName=\"sub\"><file>scr_a.gml</file><folders /></folder></folders></folder></folders></folderStructure>");

            // Opening without a layout left the not-found message, so it is cleared before the
            // match.
            reader.ErrorMessage = null;
            Assert.True(reader.matchScriptsToConfig());
            Assert.True(reader.writeAllScriptsToFile());

            // scr_a is listed under game/sub, so it is written to export folder\game\sub. The file
            // starts with its "#define" line and then its body.
            Assert.Equal(new[] { "#define scr_a", "a1" }, File.ReadAllLines(Path.Combine(folder, "game", "sub", "scr_a.gml")));
            // scr_b is missing from the layout, so it is written straight into the export folder.
            Assert.Equal(new[] { "#define scr_b", "b1", "b2" }, File.ReadAllLines(Path.Combine(folder, "scr_b.gml")));

            // A truncated layout makes the next match fail with a parse message instead of reusing
            // the earlier result.
            File.WriteAllText(gml + ".xml", "<folderStructure><folders>");
            Assert.False(reader.matchScriptsToConfig());
            Assert.StartsWith("Parsing error: ", reader.ErrorMessage);
        }

        [Fact]
        public void SettingsKeepLastFolderAcrossLoads()
        {
            string before = Directory.GetCurrentDirectory();
            string folder = NewFolder();
            try
            {
                Directory.SetCurrentDirectory(folder);
                ConfigurationDataParser first = new ConfigurationDataParser();
                // With no settings file in the current directory, no data model is loaded and
                // lastDirectory falls back to the current directory.
                Assert.Null(first.IXMLDM);
                Assert.Equal(folder, first.lastDirectory);
                first.setLastDirectory(Path.Combine(folder, "exports"));
                first.writeConfigFile();

                ConfigurationDataParser second = new ConfigurationDataParser();
                // writeConfigFile stored GMLSEConfig.xml in the current directory, and a second
                // instance reads the saved folder from it.
                Assert.True(File.Exists(Path.Combine(folder, "GMLSEConfig.xml")));
                Assert.NotNull(second.IXMLDM);
                Assert.Equal(Path.Combine(folder, "exports"), second.lastDirectory);
                Assert.True(second.validSourcePath("GMLSEConfig.xml"));
            }
            finally
            {
                Directory.SetCurrentDirectory(before);
            }
        }
    }
}
