/*
 * Loads and saves a small XML settings file that remembers the last folder the user worked in.
 * Construction fixes the file's location to the process's current working directory, seeds
 * lastDirectory with that same directory, and then tries to load the file, leaving IXMLDM null if
 * loading fails. getModel overwrites lastDirectory only when the stored value is non-empty, so the
 * seeded default survives a blank entry. Callers change lastDirectory through setLastDirectory and
 * persist it with writeConfigFile, which builds a model on demand when none was loaded.
 */
using DataParse;
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace GMLScriptExploder
{
    public class ConfigurationDataParser : DataParser
    {
        public configStructure IXMLDM { get; set; }

        private string configFilename = "GMLSEConfig.xml";
        private string configLocation { get; set; }

        public string lastDirectory { get; set; }


        public ConfigurationDataParser(Stream filestream)
            : base(filestream)
        {
            DPInit();
        }
        public ConfigurationDataParser(string SourceDataLocation = null)
            : base(SourceDataLocation)
        {
            DPInit();
        }

        private void DPInit()
        {
            IXMLDM = null;

            SetDefaults();

            string localPath = Directory.GetCurrentDirectory();
            // The path depends on the working directory at construction time, not on where the
            // executable lives; a working directory of C:\Tools gives C:\Tools\GMLSEConfig.xml,
            // which writeConfigFile later writes back to.
            configLocation = localPath + '\\' + configFilename;

            PathSource = configLocation;
            IXMLDM = getModel(configLocation);
        }

        private void SetDefaults()
        {
            lastDirectory = Directory.GetCurrentDirectory();
        }

        public configStructure getModel(string ProcessPathSource = null, Stream fileStream = null)
        {
            configStructure cfg = null;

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
                cfg = loadConfigFile(PathSource, fileStream);
            }
            else
            {
                cfg = loadConfigFile(PathSource);
            }
            // Besides a null result, any non-empty ErrorMessage makes this return null, including
            // one left by an earlier call, since nothing in this class clears it.
            if (cfg == null || (ErrorMessage ?? "") != "")
            {
                return null;
            }

            if (!string.IsNullOrEmpty(cfg.LastDirectory))
            {
                lastDirectory = cfg.LastDirectory;
            }

            return cfg;
        }

        protected configStructure loadConfigFile(string FilePath, Stream DataStream = null)
        {
            if (validSourcePath(FilePath))
            {
                try
                {
                    configStructure configInstantiation = null;
                    parseSource(FilePath, DataStream);
                    if ((SourceDataString ?? "") != "")
                    {
                        // An empty source string skips deserialization and yields null, which
                        // getModel treats as failure; exceptions are caught below and turned into
                        // an ErrorMessage.
                        configInstantiation = ParseHelpers.ParseXML<configStructure>(this);
                    }
                    return configInstantiation;
                }
                catch (Exception ex)
                {
                    ErrorMessage = "Parsing error: " + ex.Message;
                }
            }
            return null;
        }

        protected configStructure parse(Stream DataStream)
        {
            return loadConfigFile("", DataStream);
        }

        public void setLastDirectory(string LastDirectory)
        {
            lastDirectory = LastDirectory;
        }

        public void writeConfigFile()
        {
            if(IXMLDM == null)
            {
                IXMLDM = new configStructure();
            }
            // The current lastDirectory is copied into the model just before serializing, so
            // whatever setLastDirectory stored last is what reaches the file.
            IXMLDM.LastDirectory = lastDirectory;

            XmlSerializer serializer = new XmlSerializer(typeof(configStructure));
            if (serializeXMLToFile(serializer, IXMLDM, configLocation) == false)
            {
                MessageBox.Show("Failed to update configuration settings");
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class configStructure : IDataModel
    {
        private string lastDirectory;

        public string LastDirectory
        {
            get
            {
                return this.lastDirectory;
            }
            set
            {
                this.lastDirectory = value;
            }
        }
    }
}
