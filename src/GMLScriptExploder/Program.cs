using System;
using System.Windows.Forms;

namespace GMLScriptExploder
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // STAThread above is needed because the Windows Forms file and folder dialogs run on
            // this thread.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
