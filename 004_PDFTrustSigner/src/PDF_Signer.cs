/*
 * Starts the Windows Forms PDF signing application and holds the fixed Romanian text its interface
 * shows. Main configures text rendering and visual styles, then hands control to the FormPDFSigner
 * message loop. StringEN keeps only static fields: option lists for combo boxes, dialog filters
 * and titles, message box text, status bar fragments, and the text of a PDF reader exception. It
 * has no other state.
 */
using System;
using System.Windows.Forms;

namespace PDFTrustSigner
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window exists, or it throws InvalidOperationException.
            // Passing false makes controls default to GDI TextRenderer drawing rather than GDI+.
            Application.SetCompatibleTextRenderingDefault(false);
            // Run blocks on the message loop and returns only when this form closes, which ends
            // Main and the process.
            Application.Run(new FormPDFSigner());
        }
    }

    /// <summary>
    /// Every member is static, so the public constructor yields an instance that carries nothing.
    /// The fields are read straight off the class.
    /// </summary>
    internal class StringEN
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StringEN"/> class.
        /// </summary>
        public StringEN() { }

        // Parametrii formularului semnatura PDF
        internal static string[] comboBoxPosition = { "Dreapta sus", "Mijloc sus", "Stânga sus", "Dreapta jos", "Mijloc jos", "Stânga jos" };
        internal static string[] comboBoxPage = { "Prima pagină", "Ultima pagină", "Toate paginile" };
        internal static string[] comboboxReason = {"Sunt autorul acestui document",
                                                        "Am revizuit acest document", "Aprob acest document",
                                                     "Atest integritatea acestui document"};

        // PDF files
        internal static string PDFFileFilter = "Documente PDF *.pdf|*.pdf";

        // MessageBox
        internal static string MessageBoxError = "Eroare";
        internal static string MessageBoxWarning = "Atenționare";
        internal static string MessageBoxInformation = "Informații";
        internal static string MessageBoxSelectSourceFile = "Selectați documentul ce doriți să îl semnați electronic.";
        internal static string MessageBoxSelectSourceFolder = "Selectați directorul sursă.";
        internal static string MessageBoxSelectDestinationFile = "Selectați documentul destinație.";
        internal static string MessageBoxSelectDestinationFolder = "Selectați directorul destinație.";
        internal static string MessageBoxDestinationSourceSameFolder = "Directorul sursă este același cu directorul destinație.";
        internal static string MessageBoxDestinationSourceSameFile = "Documentul sursă este același cu documentul destinație.";
        internal static string MessageBoxDestinationFileExists = "Documetul destinație există deja.";
        internal static string MessageBoxFileSignedSuccessfully = "Documentul a fost semnat cu succes!";
        internal static string MessageBoxFolderSignedFinised = "Operația de semnare a fost finalizată.";
        /// <summary>
        /// The leading newline and the embedded line breaks split the warning over several lines.
        /// The text ends in a question, which suits a yes/no box.
        /// </summary>
        internal static string MessageBoxNoTSA = "\nMarcă temporală invalidă. Semnătura electronică va fi adaugată \nfără a include o marcă temporală.\n\nDoriți să continuați?";
        internal static string MessageBoxFileError = "Eroare la documentul: ";
        internal static string MessageBoxNuberOfFilesZero = "Directorul sursă nu conține documente PDF.";
        internal static string MessageBoxTSAServerURL = "Selectați sau adăugați un server de marcare temporală.";

        // OpenFileDialog/SaveFileDialog
        internal static string openPDFFileTitle = "Selectați documentul PDF pentru semnare";
        /// <summary>
        /// The suffix has no leading space or extension, so any space or ".pdf" around it must be
        /// added where it is joined to a file name.
        /// </summary>
        internal static string signedFileSuffix = "(semnat)";

        // FolderBrowserDialog
        internal static string openPDFDirectoryDescription = "Selectați directorul ce conține documente PDF";
        internal static string savePDFSignedFileTitle = "Salvați documentul PDF semnat electronic";

        // FolderBrowserDialog
        internal static string savePDFSignedDirectoryDescription = "Selectați directorul destinație pentru documentele PDF";

        // MyToolStrip
        internal static string toolStripSelectedFile = "Documentul selectat: ";
        internal static string toolStripStatusLabelNumberOfPDFDocuments = "Numărul de documente PDF: ";
        internal static string toolStripStatusLabelPleaseWait = "Vă rugăm așteptați...";
        internal static string toolStripStatusLabelError = "A intervenit o eroare.";
        /// <summary>
        /// This is a fragment joined with toolStripStatusLabelOf: "Progres: document " + 3 + " din
        /// " + 10 gives "Progres: document 3 din 10". The trailing and leading spaces supply the
        /// gaps around the numbers.
        /// </summary>
        internal static string toolStripStatusLabelProgress = "Progres: document ";
        internal static string toolStripStatusLabelOf = " din ";
        internal static string toolStripSignedAborted = "Operație abandonată.";

        // Return from code
        internal static string invalidTSAResponse = "Marcă temporală invalidă";
        /// <summary>
        /// This differs from invalidTSAResponse only in the case of its first letter, so any code
        /// that uses it should not assume the two are interchangeable.
        /// </summary>
        internal static string invalidTSAToken = "marcă temporală invalidă";

        // Exception from iTextSharp Reader
        internal static string PDFReaderPassword = "PdfReader not opened with owner password";
        internal static string PDFIsEncrypted = "Documentul PDF este criptat. Pentru aplicarea semnaturii introduceti parola de decriptare!";

        // Form field PDF signature image
        /// <summary>
        /// Each filter entry is a "description|pattern" pair, and patterns in one entry are
        /// separated by semicolons, so adding a format means adding it both to the combined first
        /// entry and as its own pair.
        /// </summary>
        internal static string ImageFileFilter = "Toate fișierele de tip imagine|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.wmf" +
                                                        "|Fișiere BMP (*.bmp)|*.bmp" +
                                                        "|Fișiere GIF (*.gif)|*.gif" +
                                                        "|Fișiere JPEG (*.jpg, *.jpeg)|*.jpg;*.jpeg" +
                                                        "|Fișiere PNG (*.png)|*.png" +
                                                        "|Fișiere TIFF (*.tif, *.tiff)|*.tif;*.tiff" +
                                                        "|Fișiere WMF (*.wmf)|*.wmf";

        internal static string openImageFileTitle = "Selectați fișierul imagine";

        /// <summary>
        /// This is shown when a value must be a positive number.
        /// </summary>
        internal static string invalidNumericArgument = "Introduceți ca parametru un număr pozitiv";

        internal static string imageNotExists = "Pentru a adăuga o imagine în semnătură, selectați fișierul corespunzător acesteia!";

    }

}
