/*
 * Drives the tool from one window: the user opens a GML export, which Scripts splits into
 * individual scripts, then either generates a default layout file or builds one from an existing
 * folder tree, and finally exports each script into that layout. Buttons are enabled step by step,
 * so Match Dir and Adjust work only after a file with at least one script is loaded, and Export
 * only once a layout is known to exist. The layout file sits beside the GML file with .xml
 * appended, the default path Scripts looks for.
 */
using FolderSelect;
using System;
using System.IO;
using System.Windows.Forms;

namespace GMLScriptExploder
{
    public partial class Form1 : Form
    {
        Scripts ScriptReader;

        ConfigurationDataParser CDP;

        public Form1()
        {
            InitializeComponent();
            lblScripts.Text = "";
            lblError.Text = "";
            btnMatchDirectory.Enabled = false;
            btnAdjustConfig.Enabled = false;
            btnAdjustConfig.Text = "Create Config";
            btnExport.Enabled = false;

            ScriptReader = null;

            LoadApp();
        }

        protected void LoadApp()
        {
            // A null model means the settings file was missing or unreadable, so a fresh one is
            // written holding the current working directory as the last folder.
            CDP = new ConfigurationDataParser();
            if (CDP.IXMLDM == null)
            {
                CDP.writeConfigFile();
            }
        }

        private void btnOpenGML_Click(object sender, EventArgs e)
        {
            Stream gmlStream = null;

            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.InitialDirectory = "c:\\";
            openFileDialog1.Filter = "GML files (*.gml)|*.gml|All files (*.*)|*.*";
            // Index 2 preselects the All files filter; the InitialDirectory set just above is
            // replaced by the remembered folder below.
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Multiselect = false;

            openFileDialog1.InitialDirectory = CDP.lastDirectory;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if ((gmlStream = openFileDialog1.OpenFile()) != null)
                    {
                        using (gmlStream)
                        {
                            ScriptReader = new Scripts(openFileDialog1.FileName, gmlStream);
                            lblScripts.Text = string.Format("{0} Scripts Found", ScriptReader.scriptCount);
                            // Constructing Scripts also tries to match a layout, so a GML file
                            // without one shows the layout-not-found message here even though its
                            // scripts loaded.
                            if ((ScriptReader.ErrorMessage ?? "") != "")
                            {
                                lblError.Text = ScriptReader.ErrorMessage;
                            }
                        }

                        if (ScriptReader.scriptCount > 0)
                        {
                            btnMatchDirectory.Enabled = true;
                            btnAdjustConfig.Enabled = true;
                        }
                        else
                        {
                            btnMatchDirectory.Enabled = false;
                            btnAdjustConfig.Enabled = false;
                        }

                        if (ScriptReader.ScriptStructureFileLoaded)
                        {
                            btnAdjustConfig.Text = "Adjust";
                            btnExport.Enabled = true;
                        }
                        else
                        {
                            btnAdjustConfig.Text = "Create Config";
                            btnExport.Enabled = false;
                        }

                        // The folder of the opened file becomes the starting point for both
                        // dialogs next time and is saved immediately.
                        CDP.setLastDirectory(Path.GetDirectoryName(ScriptReader.fileSource));
                        CDP.writeConfigFile();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not read file. Error: " + ex.Message);
                }
            }
        }

        private void btnMatchDirectory_Click(object sender, EventArgs e)
        {
            FolderSelectDialog directoryPicker = new FolderSelectDialog();
            directoryPicker.Title = "Select a script export directory";
            directoryPicker.InitialDirectory = CDP.lastDirectory;
            if (directoryPicker.ShowDialog(IntPtr.Zero) == false)
            {
                lblError.Text = "Unable to open file";
                return;
            }

            if (!string.IsNullOrWhiteSpace(directoryPicker.FileName))
            {
                string[] folderFiles = Directory.GetFiles(directoryPicker.FileName, "*.*", SearchOption.AllDirectories);
                string[] relativePaths = new string[folderFiles.Length];

                for (int i = 0; i < folderFiles.Length; i++)
                {
                    // Each file path is made relative to the chosen folder, and the folder's own
                    // name becomes the top folder of the generated layout.
                    relativePaths[i] = DataParse.Helpers.GetRelativePath(folderFiles[i], directoryPicker.FileName);
                }

                string selectedFolderName = new DirectoryInfo(directoryPicker.FileName).Name;

                // Writing to the GML file's path plus .xml replaces any existing layout and
                // matches the default location Scripts reads from.
                FolderStructureDataParser fsdP = new FolderStructureDataParser(ScriptReader.fileSource + ".xml");

                if (fsdP.generateFromFileList(relativePaths, selectedFolderName) == true)
                {
                    btnAdjustConfig.Text = "Adjust";
                    btnExport.Enabled = true;
                    lblError.Text = "";
                }
            }

        }

        private void btnAdjustConfig_Click(object sender, EventArgs e)
        {
            // An existing layout is opened with whatever program Windows associates with .xml
            // files so the user can edit it by hand; otherwise a default layout is generated.
            // ScriptReader is not null here because this button is only enabled after a load.
            if(File.Exists(ScriptReader.ScriptStructureFile))
            {
                System.Diagnostics.Process.Start(ScriptReader.ScriptStructureFile);
            }
            else
            {
                if(ScriptReader.createScriptConfig() == false)
                {
                    lblError.Text = ScriptReader.ErrorMessage;
                    return;
                }
                btnAdjustConfig.Text = "Adjust";
                btnExport.Enabled = true;
                lblError.Text = "";
            }
            
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (ScriptReader == null)
            {
                MessageBox.Show("Please select a GML script first");
                return;
            }

            // Stale errors must be cleared first, because matching and writing only set
            // ErrorMessage and writeAllScriptsToFile judges success by whether it is empty.
            ScriptReader.ErrorMessage = null;

            // Matching again picks up any hand edits made to the layout since the file was opened.
            if (ScriptReader.matchScriptsToConfig())
            {
                ScriptReader.writeAllScriptsToFile();
                if (!string.IsNullOrEmpty(ScriptReader.ErrorMessage))
                {
                    lblError.Text = "Error";
                    MessageBox.Show(ScriptReader.ErrorMessage);
                }
                else
                {
                    lblError.Text = "Complete!";
                }
            }
            else
            {
                lblError.Text = ScriptReader.ErrorMessage;
            }
        }
    }
}
