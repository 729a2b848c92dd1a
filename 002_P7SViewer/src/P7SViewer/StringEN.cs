/*
 * Holds the Romanian user-interface texts as internal static fields, read without creating an
 * instance. The fields are not readonly, so any code in the assembly can change a text at run
 * time.
 */
namespace P7SViewer
{
	/// <summary>
	/// Parametriii generali
	/// </summary>
	class StringEN
	{
		public StringEN()	{}

		/// <summary>
		/// Ends with ": " so that a file name can follow directly.
		/// </summary>
		internal static string toolStripSelectedFile = "Documentul selectat: ";

		// panel for document content and integrity
		internal static string messageIntegrityOK = "Semnatura este nemodificata";

		// panel for found signatures properties

		internal static string listViewSignedFilePropertiesIssuer = "Emis de";
		internal static string listViewSignedFilePropertiesSubjectName = "Nume semnatar";
		internal static string listViewSignedFilePropertiesSigningDate = "Data semnaturii";
		internal static string listViewSignedFilePropertiesSigningAlgorithm = "Algoritm semnare";
		internal static string listViewSignedFilePropertiesSignedDocumentName = "Nume document";
		internal static string listViewSignedFilePropertiesTSAServer = "Server marcare temporala";

		internal static string listViewSignedFilePropertiesCertificateStatus = "Status certificat digital";
		internal static string listViewIntegrityPropertiesCertificateStatus = "Integritate semnatura electronica";


		// message boxes
		internal static string MessageBoxError = "Eroare";
		/// <summary>
		/// Used as the caption of message boxes, for example by the TimeStamp dialog for errors.
		/// </summary>
		internal static string MessageBoxWarning = "Atenționare";
		internal static string MessageBoxInformation = "Informații";

		internal static string MessageBoxSaveP7SUnsignedFile = "Documentul a fost salvat cu succes.";

		// open P7S signed file dialog
		internal static string openP7SUnsignedFileTitle = "Selectati fisierul semnat";

		// save unsigned file
		internal static string saveP7SUnsignedFileTitle = "Salvati fisierul nesemnat (original)";
		internal static string	saveP7SUnsignedFileFilterAll = "Toate fisierele|*.*";
		/// <summary>
		/// The trailing space keeps any appended type name apart from this text.
		/// </summary>
		internal static string	saveP7SUnsignedFileFilterFileType = "Tip document ";

		/// <summary>
		/// File dialog filter made of description|pattern pairs. The first pair lists three
		/// patterns separated by semicolons, and the second covers .p7s only.
		/// </summary>
		internal static string openP7SSignedFileFilter = "Toate fisierele semnate|*.p7s;*.p7m;*.cms|Documente P7S (p7s)|*.p7s";

		// status icon tool tips
		internal static string SignerStatusFileIsSignedOK = "Semnatura electronicca valida";
		internal static string SignerStatusCertificateStatusValid = "Certificatul nu este expirat";
		internal static string SignerStatusInformationUnknown = "Informatie indisponibila";
		/// <summary>
		/// Lowercase entries mean a case-sensitive lookup needs a lowercased extension. Because
		/// every entry is bounded by spaces, searching for " .js " finds only that entry and not "
		/// .jse ".
		/// </summary>
		internal static string executableNotOpened = "Documentul este un fisier executabil si nu este deschis. Folositi Salveaza pentru a-l pastra.";
		/// <summary>
		/// Extensions of the files that the shell runs rather than opens, each between spaces.
		/// </summary>
		internal static string executableExtensions = " .exe .com .scr .pif .bat .cmd .cpl .msi .msc .hta .js .jse .vbs .vbe .wsf .wsh .ps1 .lnk .reg .jar ";
		internal static string SignerStatusSignatureIsNotTimestamped = "Semnatura nu este marcata temporal";

	}
}
