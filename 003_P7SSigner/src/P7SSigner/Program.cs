/*
 * Drives one signing run as a chain of dialogs, and any of them can end the run quietly. The
 * source file comes from the first argument or an open dialog, the certificate from
 * CertificateSelection, and the destination from a save dialog. Only after all three does
 * PKCS7Sign read the source and the signature bytes get written. The signer is created first so
 * that a time-stamping address from the second argument is already set. Any exception along the
 * way ends in a single error message box.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace P7SSigner
{
    static class Program
    {
        /// <summary>
        /// Signs one file as .p7s: the file from the first argument or an open dialog, the certificate
        /// from CertificateSelection, the destination from a save dialog. An optional second argument
        /// is the address of the time-stamping server.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                PKCS7Sign signer = new PKCS7Sign();
                // The server address is set only when a second argument exists. Otherwise it keeps
                // the TSAConfiguration default.
                if (args.Length > 1)
                    signer.TimeStamping.ServerURL = args[1];

                string sourceFile;
                if (args.Length > 0)
                    sourceFile = args[0];
                else
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.Title = StringEN.openP7SUnsignedFileTitle;
                    if (openFileDialog.ShowDialog() != DialogResult.OK)
                        return;
                    sourceFile = openFileDialog.FileName;
                }

                CertificateSelection certificateSelection = new CertificateSelection();
                certificateSelection.ShowDialog();
                // Cancel, closing the dialog, or an empty certificate list all leave the field
                // null, which ends the run before any file is written.
                if (certificateSelection.selectedSigningCert == null)
                    return;
                signer.DigitalSignatureCertificate = certificateSelection.selectedSigningCert;

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = StringEN.saveP7SSignedFileTitle;
                // The overwrite prompt is off because the checks below refuse an existing
                // destination rather than asking to replace it.
                saveFileDialog.OverwritePrompt = false;
                // GetFullPath resolves a relative argument against the current directory, so the
                // dialog opens beside the source. For a source named a.txt the suggested name is
                // a.txt.p7s.
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(sourceFile));
                saveFileDialog.FileName = Path.GetFileName(sourceFile) + ".p7s";
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                // Compared as full paths, so the same file reached through different relative
                // forms is still caught. Together with the File.Exists check, no existing file is
                // ever replaced.
                if (Path.GetFullPath(saveFileDialog.FileName) == Path.GetFullPath(sourceFile))
                    MessageBox.Show(StringEN.MessageBoxDestinationSourceSameFile, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (File.Exists(saveFileDialog.FileName))
                    MessageBox.Show(StringEN.MessageBoxDestinationFileExists, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                {
                    // SignFile runs before the write, so a failure while signing or time-stamping
                    // leaves no destination file behind.
                    File.WriteAllBytes(saveFileDialog.FileName, signer.SignFile(sourceFile));
                    MessageBox.Show(StringEN.MessageBoxFileSignedSuccessfully, StringEN.MessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception e) { MessageBox.Show(e.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
    }
}
