/*
 * Application entry point. With no arguments it opens an empty viewer. With arguments it opens the
 * first one only if that file exists and ends in .p7s, .p7m or .cms. Any other argument exits
 * without a window or a message.
 */
using System;
using System.Windows.Forms;

using System.IO;

namespace P7SViewer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                try
                {
                    Application.EnableVisualStyles();
                    // WinForms requires this call before any window is created.
                    Application.SetCompatibleTextRenderingDefault(false);

                    if (args.Length == 0)
                        Application.Run(new FormP7SViewer());

                    else
                    {
                        if (File.Exists(args[0]))
                        {
                            // The extension is uppercased before comparison, so "act.P7m" gives
                            // ".P7M" and matches. Any extra arguments are ignored.
                            if (Path.GetExtension(args[0]).ToUpper() == ".P7S" || Path.GetExtension(args[0]).ToUpper() == ".P7M" || Path.GetExtension(args[0]).ToUpper() == ".CMS")
                            {
                                Application.Run(new FormP7SViewer(args[0]));
                            }
                        }
                    }

                }
                catch (Exception e) { MessageBox.Show(e.Message, "Eroare", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                
            }
            catch (Exception e) { MessageBox.Show(e.Message, "Eroare", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
    }
}
