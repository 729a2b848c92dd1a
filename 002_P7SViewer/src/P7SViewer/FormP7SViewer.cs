/*
 * Shows the signatures inside a PKCS#7 signed file and lets the user open or save the content that
 * was signed. Loading goes through ShowSignedFile, which builds a PKCS7Verify into the shared
 * field pv and fills the signer combo box. Selecting a signer makes ShowSigner fill the property
 * list from that signer's SignatureInfo. The buttons read pv together with the combo box's
 * selected index, whose positions match pv.Signatures, and the open and save handlers also read
 * the document name back from the property list. A separate revocation check uses BouncyCastle to
 * find the certificate's HTTP CRL address, builds the chain to reach the issuer, then downloads
 * and checks the list.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.IO;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Text;
using System.Net;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.X509;
using P7SViewer;

namespace P7SViewer
{
    /// <summary>
    /// Trust Signer Viewer
    /// </summary>
    public partial class FormP7SViewer : Form
    {
        /// <summary>
        /// Holds the parsed signed file and is null until the first file loads. Each later load
        /// replaces it. Every button handler reads it, which is why the designer leaves those
        /// buttons and the signer combo box disabled until ShowSignedFile enables them.
        /// </summary>
        PKCS7Verify pv;

        /// <summary>
        /// Built from the per-user application data folder of the running application, followed by
        /// config.xml.
        /// </summary>
        string _CONFIGURATION_FILE_ = System.Windows.Forms.Application.UserAppDataPath + "\\" + "config.xml";


        /// <summary>
        /// Returns the first CRL distribution point address of the requested kind: the first HTTP
        /// URI when isLdapUrl is false, or the first LDAP URI when it is true. It returns null when
        /// the certificate has no such entry. The certificate is reparsed from its raw DER with
        /// BouncyCastle to get typed access to the extension structures. Any parsing error is
        /// caught and reported as null, the same as when no address is found.
        /// </summary>
        private static string GetCertCRL(X509Certificate2 cert, bool isLdapUrl)
        {
            try
            {
                Asn1Object obj = Asn1Object.FromByteArray(cert.RawData);
                X509CertificateStructure c = X509CertificateStructure.GetInstance(obj);
                TbsCertificateStructure tbsCert = c.TbsCertificate;

                // Extensions
                X509Extensions extensions = tbsCert.Extensions;
                if (extensions != null)
                {
                    // Temporary variables
                    Org.BouncyCastle.Asn1.X509.X509Extension ext;
                    Asn1Object asn1Object;

                    // Enumerate first in order to have CRLDistributionPoints
                    foreach (DerObjectIdentifier oid in extensions.ExtensionOids)
                    {
                        ext = extensions.GetExtension(oid);
                        // Every extension value is parsed here before its OID is compared, so one
                        // extension whose value is not valid DER ends the whole search through the
                        // catch with null.
                        asn1Object = Asn1Object.FromByteArray(ext.Value.GetOctets());

                        if (oid.Equals(X509Extensions.CrlDistributionPoints))
                        {
                            CrlDistPoint distPoints = CrlDistPoint.GetInstance(asn1Object);
                            foreach (DistributionPoint p in distPoints.GetDistributionPoints())
                            {
                                DistributionPointName pName = p.DistributionPointName;

                                // Ignore NameRelativeToCrlIssuer
                                if (pName != null && pName.PointType == DistributionPointName.FullName)
                                {
                                    // Only a full name holds general names. Each one tagged as a
                                    // URI is a candidate address, and candidates are taken in the
                                    // order the certificate lists them.
                                    GeneralName[] genNames = GeneralNames.GetInstance(p.DistributionPointName.Name).GetNames();
                                    for (int j = 0; j < genNames.Length; j++)
                                    {
                                        if (genNames[j].TagNo == GeneralName.UniformResourceIdentifier)
                                        {
                                            String ret = DerIA5String.GetInstance(genNames[j].Name).GetString();
                                            // The crlDistributionPoint distributionPoint is a multi valued field; pick the
                                            // first HTTP value
                                            if (ret.ToLower().StartsWith("http") && isLdapUrl == false)
                                            {
                                                return ret;
                                            }
                                            else if (ret.ToLower().StartsWith("ldap"))
                                            {
                                                if (isLdapUrl == true)
                                                {
                                                    return ret;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches the whole response body with a 15-second timeout, since WebRequest.Timeout is in
        /// milliseconds. Any failure, from a bad address to a timeout, yields null instead of an
        /// exception.
        /// </summary>
        private static byte[] DownloadBytesFromURL(Uri url)
        {
            try
            {
                WebRequest wRequest = System.Net.WebRequest.Create(url);
                wRequest.Timeout = 15000;
                WebResponse wResponse = wRequest.GetResponse();
                Stream streamResponse = wResponse.GetResponseStream();
                byte[] data = ToByteArray(streamResponse);
                streamResponse.Close();
                return data;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the stream into memory in 4096-byte chunks until Read returns 0, which marks the
        /// end of the stream. A read error yields null.
        /// </summary>
        private static byte[] ToByteArray(System.IO.Stream stream)
        {
            try
            {
                byte[] buffer = new byte[4096];
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                int read = 0;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns whether revokedCert is listed in the CRL at crlUrl, after parsing the list from
        /// DER. A failed download gives null bytes, which make parsing throw. That failure, a bad
        /// signature, an out-of-date list and any other error all leave as one exception carrying
        /// the cause after a fixed prefix, so a caller never mistakes them for "not revoked".
        /// </summary>
        private static bool IsRevoked(string crlUrl, Org.BouncyCastle.X509.X509Certificate revokedCert, Org.BouncyCastle.X509.X509Certificate issuerCert)
        {
            try
            {
                byte[] crlBytes = DownloadBytesFromURL(new Uri(crlUrl));
                Asn1Object obj = Asn1Object.FromByteArray(crlBytes);
                Asn1Sequence asnSeqCrl = Asn1Sequence.GetInstance(obj);
                CertificateList certificateList = CertificateList.GetInstance(asnSeqCrl);
                X509Crl crl = new X509Crl(certificateList);
                // The list counts only when its issuer signed it and it is still current.
                crl.Verify(issuerCert.GetPublicKey());
                // NextUpdate is optional in a CRL, so a list without it is never treated as
                // expired here. The comparison is made in UTC.
                if (crl.NextUpdate != null && crl.NextUpdate.Value < DateTime.UtcNow)
                    throw new Exception("CRL-ul a expirat.");
                crl.GetRevokedCertificates();
                // Matches the certificate against the list's revoked entries using BouncyCastle's
                // rules; the result is true only when it is listed.
                if (crl.IsRevoked(revokedCert))
                    return true;

                return false;
            }
            catch (Exception e)
            {
                throw new Exception("Eroare la procesarea fisierului CRL: " + e.Message);
            }
        }

        /// <summary>
        /// Returns true when the certificate is listed as revoked in its HTTP CRL and false when it
        /// is not. Every other outcome is an exception: no HTTP CRL address, no issuer in the
        /// chain, or a CRL that cannot be fetched, verified or is out of date.
        /// buttonCheckCert_Click shows these exceptions as a warning. LDAP addresses are never
        /// used, because GetCertCRL is asked for HTTP only.
        /// </summary>
        public static bool VerifyDigitalCertificate(X509Certificate2 certificate)
        {
            try
            {
                X509CertificateParser certificateParser = new X509CertificateParser();
                try
                {
                    // Extract CRL
                    String crlUrl = FormP7SViewer.GetCertCRL(certificate, false);
                    if (crlUrl == null)
                    {
                        throw new Exception("CRL-ul nu poate fi gasit.");
                    }
                    else
                    {
                        X509Chain chain = new X509Chain();
                        // Revocation checking is turned off for the chain build because the chain
                        // only serves to find the issuer certificate. The revocation answer comes
                        // from the CRL downloaded below.
                        chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                        chain.Build(certificate);
                        // Only the element count is used here. Element 0 is the certificate itself
                        // and element 1 its issuer, so fewer than two elements means no issuer was
                        // located, as with a self-signed certificate.
                        if (chain.ChainElements.Count < 2)
                            throw new Exception("Certificatul emitentului nu poate fi gasit.");
                        // Both certificates are reparsed into BouncyCastle form because IsRevoked
                        // works with those types. The issuer's public key is what the CRL
                        // signature is checked against.
                        return FormP7SViewer.IsRevoked(crlUrl, certificateParser.ReadCertificate(certificate.RawData), certificateParser.ReadCertificate(chain.ChainElements[1].Certificate.RawData));
                    }
                }
                catch
                {
                    throw;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Initialize a new instance of the FormP7SViewer class.
        /// </summary>
        /// 
        public FormP7SViewer()
        {
            try
            {
                InitializeComponent();
                // The window title becomes the designer's title, a space and
                // Application.ProductVersion. A failure during construction is shown in a message
                // box instead of escaping the constructor.
                this.Text = this.Text + " " + System.Windows.Forms.Application.ProductVersion;

            }
            catch (Exception ex)
            {
                MessageBox.Show("Eroare: " + ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        public FormP7SViewer(string sourceFile)
        {
            try
            {
                InitializeComponent();
                this.Text = this.Text + " " + System.Windows.Forms.Application.ProductVersion;
                // The form is shown before the file is processed so the window and the wait cursor
                // are visible while signatures load. ShowSignedFile reports its own errors, so the
                // catch below only sees failures from building or showing the form.
                this.Show();
                inputBox.Text = sourceFile;
                ShowSignedFile(sourceFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Eroare: " + ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Disables or enables the buttons according to the "enabled" parameter.
        /// </summary>
        /// <param name="enabled">
        /// True:
        /// all buttons are enabled.
        /// False:
        /// all buttons are disabled.
        /// </param>
        private void ButtonsEnableButtons(bool enabled)
        {
            // Certificate Panel
            buttonOpenUnsignedFile.Enabled = enabled;
            buttonSaveUnsignedFile.Enabled = enabled;
            buttonShowCertificate.Enabled = enabled;
            buttonCheckCert.Enabled = enabled;
            buttonTimeStampInformation.Enabled = enabled;
            // The combo box is switched together with the buttons, so no signer can be picked
            // while nothing usable is loaded.
            comboBoxSigners.Enabled = enabled;

        }

        private void buttonQuit_Click(object sender, EventArgs e)
        {
            try
            {
                // Application.Exit closes every form and ends the message loop. buttonQuit is also
                // the form's CancelButton, so pressing Escape reaches this handler too.
                Application.Exit();
            }
            catch
            {
                // do not do anything
            }

        }


        /// <summary>
        /// Loads a signed file into the form, and the order matters. The combo box and property
        /// list are cleared first, then ProcessSignedFile replaces pv, and only then are the
        /// controls enabled and the combo box filled. It gets one entry per signature in
        /// pv.Signatures order, so a combo index is also a signature index. On any failure every
        /// button is disabled and the error is shown, leaving the cleared lists empty.
        /// </summary>
        private void ShowSignedFile(string fileName)
        {
            try
            {
                // Set the cursor as hourglass
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // DoEvents lets the wait cursor and the new status text paint before the parse
                // blocks the UI thread.
                Application.DoEvents();

                inputBox.Text = fileName;
                toolStripStatusLabel.Text = StringEN.toolStripSelectedFile + Path.GetFileName(fileName);
                Application.DoEvents();
                comboBoxSigners.Items.Clear();
                listViewSignedFileProperties.Items.Clear();

                // Process
                this.ProcessSignedFile(inputBox.Text);

                this.ButtonsEnableButtons(true);

                if (pv.Signatures.Count != 0)
                    foreach (SignatureInfo si in pv.Signatures)
                        comboBoxSigners.Items.Add(si.SignatureCertificate.GetNameInfo(X509NameType.SimpleName, false));
                else
                {
                    // A file with no signatures still gets one placeholder entry so that index 0
                    // can be selected. The signer-specific buttons are switched back off, while
                    // open and save stay enabled.
                    comboBoxSigners.Items.Add("Semnatar necunoscut");

                    buttonShowCertificate.Enabled = false;
                    buttonTimeStampInformation.Enabled = false;
                    buttonCheckCert.Enabled = false;
                }

                // Selecting index 0 raises SelectedIndexChanged, which displays the first signer.
                // For a file with two signatures the first one's properties appear; for the
                // placeholder that handler skips ShowSigner and the property list stays empty.
                comboBoxSigners.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                this.ButtonsEnableButtons(false);
                MessageBox.Show("Eroare la verificarea semnaturii: " + ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Lets the user pick a signed file. Cancelling the dialog leaves the current file and
        /// display unchanged, while the forced garbage collection in finally runs after every
        /// attempt, including a cancel.
        /// </summary>
        private void buttonSelectSource_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Multiselect = false;
                openFileDialog.Filter = StringEN.openP7SSignedFileFilter;
                openFileDialog.Title = StringEN.openP7SUnsignedFileTitle;
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                ShowSignedFile(openFileDialog.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                try
                {
                    System.GC.Collect();
                }
                catch
                {
                    // do not do anything
                }
            }

        }


        /// <summary>
        /// Gets the content of attribute from input string (,)
        /// </summary>
        private static string GetAttributeValue(string InformationString, string ExpressionString)
        {
            // Splits a distinguished name on commas, trims each field and returns the text after
            // the first field that begins with ExpressionString. For "CN=Name, O=Org, C=XX" with
            // "O=", the fields are "CN=Name", " O=Org" and " C=XX", so the result is "Org". The
            // prefix test is case-sensitive and the split ignores quoting. Null means no field
            // matched or an error occurred.
            try
            {
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(",", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string[] fields = regex.Split(InformationString);

                foreach (string individualField in fields)
                {
                    if (individualField.Trim().StartsWith(ExpressionString))
                    {
                        return individualField.Trim().Substring(ExpressionString.Length);
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Fills the property list for one signer, adding rows in a fixed order: issuer, subject,
        /// organisation or email or subject, signing time, time-stamp server, hash algorithm,
        /// document name, certificate status and integrity. The document name lands at index 6 only
        /// when every earlier row was added. The open and save handlers read it from that position,
        /// so adding or removing an earlier row changes what they take. Image indexes refer to the
        /// designer's image list, for example 20 is accept.png and 22 exclamation.png.
        /// </summary>
        private void ShowSigner(SignatureInfo signer)
        {
            listViewSignedFileProperties.Items.Clear();
            ListViewItem item = new ListViewItem();

            try
            {
                item = listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesIssuer);
                // Passing true to GetNameInfo gives the issuer's simple name instead of the
                // subject's.
                item.SubItems.Add(signer.SignatureCertificate.GetNameInfo(X509NameType.SimpleName, true));
                item.ImageIndex = 24;

                // Persoana fizica / juridica

                item = listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesSubjectName);
                item.SubItems.Add(signer.SignatureCertificate.GetNameInfo(X509NameType.SimpleName, false));
                item.ImageIndex = 17;

                string companyName = GetAttributeValue(signer.SignatureCertificate.Subject, "O=");
                string email = GetAttributeValue(signer.SignatureCertificate.Subject, "E=");

                // The third row shows the first available of the organisation, the email and
                // finally the whole subject string. A subject with no O= field but with an E=
                // field shows the email.
                if (!string.IsNullOrEmpty(companyName))
                {
                    item = listViewSignedFileProperties.Items.Add("Nume companie");
                    item.SubItems.Add(companyName);
                    item.ImageIndex = 15; // icon for company
                }
                else
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(email))
                        {
                            item = listViewSignedFileProperties.Items.Add("Email");
                            item.SubItems.Add(email);
                            item.ImageIndex = 3;
                        }
                        else
                        {
                            item = listViewSignedFileProperties.Items.Add("Subiect");
                            item.SubItems.Add(signer.SignatureCertificate.Subject);
                            item.ImageIndex = 3;
                        }
                    }
                    catch
                    {
                        // do not do anything
                    }
                }

                // Signing time

                try
                {
                    // DateTime.MinValue stands for an unknown signing time. When a time-stamp is
                    // present, the time-stamp's SignatureTime is shown instead of the signer's,
                    // and either one is converted to local time.
                    if (signer.SignatureTime != DateTime.MinValue)
                    {
                        if (signer.Timestamping.IsTimeStamped == false)
                        {
                            item = listViewSignedFileProperties.Items.Add("Momentul semnarii");
                            item.ImageIndex = 25;
                            item.SubItems.Add(signer.SignatureTime.ToLocalTime().ToString());
                        }
                        else
                        {
                            item = listViewSignedFileProperties.Items.Add("Momentul semnarii (TSA)");
                            item.ImageIndex = 25;
                            item.SubItems.Add(signer.Timestamping.SignatureTime.ToLocalTime().ToString());
                        }
                    }
                    else
                    {
                        item = listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesSigningDate);
                        item.ImageIndex = 25;
                        item.SubItems.Add(StringEN.SignerStatusInformationUnknown);
                    }
                }
                catch
                {
                    // do not do anything
                }

                // Time-Stamp Server

                item = listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesTSAServer);
                item.ImageIndex = 2;

                // The time-stamp button follows the selected signer, so switching signers enables
                // or disables it.
                this.buttonTimeStampInformation.Enabled = signer.Timestamping.IsTimeStamped;
                if (signer.Timestamping.IsTimeStamped)
                    item.SubItems.Add(signer.Timestamping.Certificate.GetNameInfo(X509NameType.SimpleName, false));
                else
                    item.SubItems.Add(StringEN.SignerStatusSignatureIsNotTimestamped);

                // Signing algorithm

                item = listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesSigningAlgorithm);
                // When the OID has no friendly name, the dotted OID value is shown instead.
                if (!string.IsNullOrEmpty(signer.HashAlgorithm.FriendlyName))
                    item.SubItems.Add(signer.HashAlgorithm.FriendlyName);
                else
                    item.SubItems.Add(signer.HashAlgorithm.Value);
                item.ImageIndex = 23;

               
               // Document name

                item = listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesSignedDocumentName);
                item.ImageIndex = 29;

                // When the name is empty, the unknown-information text is shown, and that text
                // then becomes the name candidate in the open and save handlers.
                if (!string.IsNullOrEmpty(pv.DocumentName))
                    item.SubItems.Add(pv.DocumentName);
                else
                    item.SubItems.Add(StringEN.SignerStatusInformationUnknown);

                item = listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesCertificateStatus);
                CertificateValidation cs = new CertificateValidation();
                // Validity is checked against the current local time, not the signing time. Any
                // status other than TimeValid is shown with the expired message.
                DigitalCertificateStatus certificateStatus = cs.VerifyDigitalCertificate(signer.SignatureCertificate, VerificationType.LocalTime);
                if (certificateStatus == DigitalCertificateStatus.TimeValid)
                {
                    item.SubItems.Add(StringEN.SignerStatusCertificateStatusValid);
                    item.ImageIndex = 20;
                }
                else
                {
                    item.SubItems.Add("Certificatul este expirat");
                    item.ImageIndex = 22; // exclamation mark
                }

                item = listViewSignedFileProperties.Items.Add(StringEN.listViewIntegrityPropertiesCertificateStatus);
                // This row depends only on SignatureIsValid, independent of the certificate status
                // row above, so a valid signature can appear beside an expired certificate.
                if (signer.SignatureIsValid)
                {
                    // Semnatura PKCS7 este conforma
                    item.SubItems.Add(StringEN.messageIntegrityOK);
                    item.ImageIndex = 20;
                }
                else
                {
                    // Semnatura PKCS7 este invalida
                    item.SubItems.Add("Semnatura electronica este invalida");
                    item.ImageIndex = 22; // exclamation mark
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Parses the file into pv and passes any exception on to ShowSignedFile, which reports it.
        /// The cursor is reset here as well, so it already shows the arrow while ShowSignedFile
        /// fills the controls.
        /// </summary>
        private void ProcessSignedFile(string inputFile)
        {
            try
            {
                // Set the cursor as hourglass
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                Application.DoEvents();

                // pv is replaced only when construction succeeds; if it throws, pv keeps the
                // earlier file.
                pv = new PKCS7Verify(inputFile);

            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
            }
        }

        private void buttonShowCertificate_Click(object sender, EventArgs e)
        {
            // The placeholder for an unsigned file makes the count 1, but this button is disabled
            // in that case, so the selected index points into pv.Signatures when this runs.
            if (comboBoxSigners.Items.Count == 0)
                return;
            try
            {
                // X509Certificate2UI opens the platform's standard certificate dialog for the
                // selected signer.
                X509Certificate2UI.DisplayCertificate(pv.Signatures[comboBoxSigners.SelectedIndex].SignatureCertificate);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void comboBoxSigners_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The guard is needed because the placeholder at index 0 has no matching
                // signature.
                if (pv.Signatures.Count > 0)
                    this.ShowSigner(pv.Signatures[comboBoxSigners.SelectedIndex]);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Eroare la afisarea semnatarului: " + ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Extracts the signed content into the temporary folder and opens it with the program
        /// associated with its extension. The name comes from the document-name row. It falls back
        /// to the source file name without extension when that row is missing, and to the
        /// unknown-information text when the name holds characters not allowed in a file name.
        /// </summary>
        private void buttonOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                // We have to check if the user defines the document name
                // in a wrong manner if the filename contains any of these characters:
                // \ / : * ? " < > |
                //
                string attemptedName = Path.GetFileNameWithoutExtension(this.inputBox.Text);
                try
                {
                    // Row 6, column 1 is the document-name value placed by ShowSigner.
                    attemptedName = listViewSignedFileProperties.Items[6].SubItems[1].Text;
                }
                catch
                {
                    // do not do anything
                }

                if (!isValidPath(attemptedName))
                {
                    attemptedName = StringEN.SignerStatusInformationUnknown;
                }
                // Once isValidPath accepts the name it has no directory parts, because path
                // separators are invalid file-name characters, so the file lands directly in the
                // temp folder. The extension test below first trims trailing dots and spaces,
                // which Windows drops from file names. So "a.exe. " yields ".exe" instead of the
                // empty extension Path.GetExtension gives for "a.exe.". It is then looked up as "
                // .exe " in executableExtensions, which must bound each entry with spaces.
                string destinationPath = Path.GetTempPath() + attemptedName;
                // The signer names the document: a program is not handed to the shell.
                if (StringEN.executableExtensions.Contains(" " + Path.GetExtension(attemptedName.TrimEnd('.', ' ')).ToLower() + " "))
                    throw new Exception(StringEN.executableNotOpened);

                // Open
                File.WriteAllBytes(destinationPath, pv.GetUnsignedDocument(inputBox.Text));
                // WriteAllBytes overwrites any earlier file of that name, and Process.Start on a
                // document path hands it to the shell's associated program.
                System.Diagnostics.Process.Start(destinationPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Eroare la deschiderea documentului original: " + ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                try
                {
                    System.GC.Collect();
                }
                catch
                {
                    // do not do anything
                }
            }
        }

        /// <summary>
        /// Returns false if path chars aren't valid for a filename.
        /// </summary>
        private bool isValidPath(string path)
        {
            // Compares every character with the platform's invalid file-name characters. An empty
            // string passes, and any exception counts as invalid.
            try
            {
                char[] invalids = System.IO.Path.GetInvalidFileNameChars();
                foreach (char c in path)
                {
                    foreach (char i in invalids)
                    {
                        if (c.CompareTo(i) == 0)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the extracted content wherever the user chooses, proposing the same name that
        /// buttonOpenFile_Click computes and starting in the source file's folder. If that folder
        /// cannot be derived, the dialog keeps its default.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                try
                {
                    saveFileDialog.InitialDirectory = Path.GetDirectoryName(this.inputBox.Text);
                }
                catch
                {
                    // do not do anything
                }
                saveFileDialog.AddExtension = true;

                // We have to check if the user defines the document name
                // in a wrong manner if the filename contains any of these characters:
                // \ / : * ? " < > |
                string attemptedName = Path.GetFileNameWithoutExtension(this.inputBox.Text);
                try
                {
                    attemptedName = listViewSignedFileProperties.Items[6].SubItems[1].Text;
                }
                catch
                {
                    // do not do anything
                }

                if (!isValidPath(attemptedName))
                {
                    attemptedName = StringEN.SignerStatusInformationUnknown;
                }

                // Determine filter
                if (
                    Path.GetExtension(attemptedName).Length == 0
                    )
                {
                    // A name with no extension gets the all-files filter. Otherwise, for example
                    // with report.pdf, the filter below becomes the file-type caption followed by
                    // "(*.pdf)|*.pdf".
                    saveFileDialog.Filter = StringEN.saveP7SUnsignedFileFilterAll;
                }
                else
                {
                    saveFileDialog.Filter = StringEN.saveP7SUnsignedFileFilterFileType + "(*" + Path.GetExtension(attemptedName) + ")|*" + Path.GetExtension(attemptedName);
                }
                saveFileDialog.Title = StringEN.saveP7SUnsignedFileTitle;
                saveFileDialog.FileName = attemptedName;
                // Cancelling writes nothing. The content is obtained with GetUnsignedDocument from
                // the source path at the moment of saving.
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                // Save
                File.WriteAllBytes(saveFileDialog.FileName, pv.GetUnsignedDocument(inputBox.Text));
                MessageBox.Show(StringEN.MessageBoxSaveP7SUnsignedFile, StringEN.MessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Eroare la salvarea documentului original: " + ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                try
                {
                    System.GC.Collect();
                }
                catch
                {
                    // do not do anything
                }
            }
        }

        /// <summary>
        /// Opens the time-stamp dialog for the signer selected in the combo box. ShowSigner enables
        /// this button according to whether that signer is time-stamped.
        /// </summary>
        private void buttonTimeStampInformation_Click(object sender, EventArgs e)
        {

            TimeStamp f = new TimeStamp(pv.Signatures[comboBoxSigners.SelectedIndex].Timestamping);
            f.ShowDialog();
        }

        private void buttonCheckCert_Click(object sender, EventArgs e)
        {
            try
            {
                // A true result means revoked. A certificate that cannot be checked reaches the
                // catch and is shown as a warning, neither revoked nor valid.
                bool revoked = VerifyDigitalCertificate(pv.Signatures[comboBoxSigners.SelectedIndex].SignatureCertificate);
                if (revoked == false)
                {
                    MessageBox.Show("Certificatul nu este revocat.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Certificatul este revocat. Nu este recomanda utilizarea acestuia pentru semnarea documentelor.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Certificatul nu poate fi verificat: " + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

    }
}
