// Stand-in for the outside FolderSelect library, which no package registry serves. It holds only
// the members Form1 calls and hands the work to Windows Forms' FolderBrowserDialog.
using System;
using System.Windows.Forms;

namespace FolderSelect
{
    public class FolderSelectDialog
    {
        public string Title { get; set; }

        public string InitialDirectory { get; set; }

        /// <summary>
        /// The chosen folder.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Returns false when no folder was picked.
        /// </summary>
        public bool ShowDialog(IntPtr hWndOwner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = Title;
                dialog.SelectedPath = InitialDirectory;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                FileName = dialog.SelectedPath;
                return true;
            }
        }
    }
}
