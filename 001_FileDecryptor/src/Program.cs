using System;
using System.Windows.Forms;

namespace FileDecryptor
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application. A path argument opens that encrypted file.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				if (args.Length == 0)
					Application.Run(new FormP7MViewer());
				else
					Application.Run(new FormP7MViewer(args[0]));
			}
			catch (Exception e) { MessageBox.Show(e.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error); }
		}
	}
}
