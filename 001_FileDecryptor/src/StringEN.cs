/*
 * Holds the fixed user-facing texts of a file viewer as internal static string fields, grouped
 * into labels, buttons, window and status text, list-view column headers, message-box captions and
 * messages, and open and save dialog texts. The fields are not readonly, so any code in the
 * assembly can replace a value at run time.
 */
namespace FileDecryptor
{
    class StringEN
    {
        internal static string labelSource = "Fisier criptat:";
        internal static string labelNoFileSelected = "<niciun fisier selectat>";
        internal static string groupBoxSigners = "Detalii";
        internal static string labelSigners = "Criptat pentru:";
        internal static string buttonShowCertificate = "Certificat";
        internal static string buttonOpenUnsignedFile = "Deschide";
        internal static string buttonSaveUnsignedFile = "Salveaza";
        internal static string buttonQuit = "Iesire";


        /// <summary>
        /// The window title and the status-bar text share the same value.
        /// </summary>
        internal static string formP7MViewer = "P7E Viewer";
        internal static string toolStripStatusLabel = "P7E Viewer";
        /// <summary>
        /// The trailing space keeps text appended after the colon from running into it.
        /// </summary>
        internal static string toolStripSelectedFile = "Selectati fisierul criptat: ";

        internal static string encryptedFileInfoNotValid = "Fisierul selectat nu este valid.";

        /// <summary>
        /// Column headers for the details list, one per property shown.
        /// </summary>
        internal static string listViewSignedFilePropertiesIssuer      = "Emis de";
        internal static string listViewSignedFilePropertiesSubjectName = "Emis pentru";
        internal static string listViewSignedFilePropertiesSigningDate = "Data criptatii";
        internal static string listViewSignedFilePropertiesSigningAlgorithm = "Algoritm";

        internal static string listViewSignedFilePropertiesSignedDocumentName = "Nume document";
        internal static string listViewSignedFilePropertiesDecryption = "Poate fi decriptat";

        internal static string MessageBoxError = "Eroare";
        internal static string MessageBoxWarning = "Atentie";
        internal static string MessageBoxInformation = "Informatii";
        internal static string MessageBoxSaveP7SUnsignedFile = "Fisierul a fost salvat.";
        internal static string InformationUnknown = "Informati necunoscuta";
        internal static string executableNotOpened = "Documentul este un fisier executabil si nu este deschis. Folositi Salveaza pentru a-l pastra.";
        /// <summary>
        /// Extensions of the files that the shell runs rather than opens, each between spaces.
        /// </summary>
        internal static string executableExtensions = " .exe .com .scr .pif .bat .cmd .cpl .msi .msc .hta .js .jse .vbs .vbe .wsf .wsh .ps1 .lnk .reg .jar ";

        internal static string openP7SEncryptedFileTitle = "Selectati fisierul criptat";
        internal static string saveP7SUnsignedFileTitle = "Salveaza";
        /// <summary>
        /// Written in the description|pattern form that a file dialog's Filter property takes.
        /// </summary>
        internal static string saveP7SUnsignedFileFilterAll = "Toate fisierele | *.*";
        /// <summary>
        /// Ends with a space so that an appended file type reads as a separate word.
        /// </summary>
        internal static string saveP7SUnsignedFileFilterFileType = "Tip fisier ";


    }
}
