/*
 * Holds the user-facing texts of the signer as static fields that code reads by name for message
 * box captions, dialog titles, status bar labels and certificate messages. The texts are Romanian
 * even though the class is called StringEN. They are mutable static fields, not constants, so any
 * code can replace one at run time.
 */
namespace P7SSigner
{
    class StringEN
    {
        internal static string MessageBoxError = "Eroare";
        internal static string MessageBoxWarning = "Atenționare";
        internal static string MessageBoxInformation = "Informații";
        internal static string MessageBoxSelectDestinationFile = "Selectați documentul destinație.";
        internal static string MessageBoxDestinationSourceSameFolder = "Directorul sursă este același cu directorul destinație.";
        internal static string MessageBoxDestinationSourceSameFile = "Documentul sursă este același cu documentul destinație.";
        internal static string MessageBoxFileSignedSuccessfully = "Documentul a fost semnat cu succes.";
        internal static string MessageBoxFolderSignedSuccessfully = "Operația de semnare a fost finalizată.";

        //OpenFileDialog
        internal static string openP7SUnsignedFileTitle = "Selectați documentul pentru semnare";
        /// <summary>
        /// A short marker text rather than a dialog title, even though it sits under the
        /// OpenFileDialog group.
        /// </summary>
        internal static string signedFileSuffix = "(semnat)";

        //FolderBrowserDialog
        internal static string openP7SUnsignedDirectoryDescription = "Selectați directorul sursă";

        //SaveFileDialog
        internal static string saveP7SSignedFileTitle = "Salvați documentul semnat electronic";

        //FolderBrowserDialog
        internal static string saveP7SSignedDirectoryDescription = "Selectați directorul destinație";

        internal static string MessageBoxNuberOfFilesZero = "Directorul sursă nu conține documente.";
        internal static string MessageBoxDestinationFileExists = "Documetul destinație există deja.";
        
        //toolStrip
        internal static string toolStripSelectedFile = "Documentul selectat: ";
        /// <summary>
        /// Labels that start or end with a space can be joined directly to a count or a name
        /// without adding a separator.
        /// </summary>
        internal static string toolStripStatusLabelNumberOfP7SDocuments = "Numărul de documente: ";
        internal static string toolStripStatusLabelPleaseWait = "Vă rugăm așteptați...";
        /// <summary>
        /// This piece and the next one can be joined around two numbers to form a progress phrase.
        /// </summary>
        internal static string toolStripStatusLabelProgress = "Progres: document ";
        internal static string toolStripStatusLabelOf = " din ";
        /// <summary>
        /// The leading and trailing spaces in this text and the next let them sit between
        /// certificate fields when they are concatenated.
        /// </summary>
        internal static string validUntil = " valid până la ";
        internal static string issuedBy = " emis de ";

        //Certificate
        internal static string noCertificatesFound = "Nu a fost găsit niciun certificat digital emis de JalleLin";
    }
}
