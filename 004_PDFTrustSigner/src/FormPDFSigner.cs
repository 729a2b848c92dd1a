/*
 * Signs one PDF, or every PDF in a folder, with a certificate the user picks, and can add a
 * visible signature box, an image, certification and a timestamp token from a timestamping server.
 * buttonSign_Click checks the paths and calls SignPdf for each file. SignPdf uses iTextSharp to
 * reserve a signature placeholder and collect the bytes to be signed, then gets a detached CMS
 * signature from SignMsg, or from SignMsgTSA, which also fetches a token through GetTimestampToken
 * and GetTSAResponse using BouncyCastle. Most options are read straight from the form controls
 * while signing, so control state is what the UI handlers and the signing code share. The static
 * cancelSign flag carries a user's abort back to the caller. Settings are written to an XML file
 * and read back in the constructor, and the write order and read order of the elements must match.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Net;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.X509;

namespace PDFTrustSigner
{
    public partial class FormPDFSigner : System.Windows.Forms.Form
    {

        /// <summary>
        /// Attribute type under which SignMsgTSA stores the server's timestamp token as an unsigned
        /// attribute of the signer.
        /// </summary>
        public const string ID_TIME_STAMP_TOKEN = "1.2.840.113549.1.9.16.2.14";

        /// <summary>
        /// Endpoint SignPdf uses by default, whenever the server combo is at any index other than
        /// 1.
        /// </summary>
        public const string _TSA_DEMO_ = "http://tsa.example/TSADemo/get.aspx";
        /// <summary>
        /// Endpoint SignPdf chooses only when comboBoxTimestampingServer.SelectedIndex is 1. Its
        /// combo item says it needs authentication, which GetTSAResponse sends as a Basic header
        /// when the auth checkbox is checked.
        /// </summary>
        public const string _TSA_OFFICIAL_ = "http://tsa.example/TSAServer/get.aspx";
        /// <summary>
        /// Shared abort flag. buttonSign_Click resets it to false before each run, and SignMsgTSA
        /// sets it to true when the user declines to go on without a timestamp. The caller reads it
        /// to choose the status text or, in folder mode, to stop before the next file. Because it
        /// is static, every instance of the form shares it.
        /// </summary>
        public static bool cancelSign = false;

        #region OS Detection
        /// <summary>
        /// Decides the default digest in the constructor. A Windows major version of 5 or lower
        /// selects index 0 (SHA1) in comboBoxHash, and any later version selects index 1 (SHA256).
        /// For example, version 6.1 has Major 6 and returns false. LoadConfigurationFile may then
        /// replace this with the saved choice.
        /// </summary>
        private bool IsWinXP()
        {
            OperatingSystem os = System.Environment.OSVersion;
            if (os.Version.Major <= 5) //XP OR 2000 OR LESS
            {
                //CAPI 1 -> SHA1
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion


        /// <summary>
        /// Dialog fields. Each browse handler replaces the relevant one with a fresh instance
        /// before showing it, so no dialog settings carry over between uses.
        /// </summary>
        OpenFileDialog openPDFFile = new OpenFileDialog();
        FolderBrowserDialog openPDFDirectory = new FolderBrowserDialog();
        SaveFileDialog savePDFSignedFile = new SaveFileDialog();
        FolderBrowserDialog savePDFSignedDirectory = new FolderBrowserDialog();
        OpenFileDialog openImageFile = new OpenFileDialog();

        private string _CONFIGURATION_FILE_DEMO_ = Application.UserAppDataPath + "\\config.xml";
        /// <summary>
        /// Settings file in the per-user application data folder. SaveConfigurationFile rewrites it
        /// from scratch, and LoadConfigurationFile reads it in the constructor.
        /// </summary>
        private string _CONFIGURATION_FILE_ = Application.UserAppDataPath + "\\settings.xml";

        /// <summary>
        /// The order here matters. SetLanguage must fill the combo boxes before any SelectedIndex
        /// is set, because assigning index 0 to an empty ComboBox throws. Any failure in this
        /// sequence, including one from loading settings, is shown in a message box and not
        /// rethrown, so the form still opens with whatever state had been reached.
        /// </summary>
        public FormPDFSigner()
        {
            try
            {
                InitializeComponent();
                SetLanguage();
                // These defaults are what a first-run settings file records, because
                // LoadConfigurationFile saves the current control state when the file is missing.
                comboBoxBasicSignaturePosition.SelectedIndex = 0; //top right
                comboBoxBasicSignaturePage.SelectedIndex = 0;
                comboBoxTimestampingServer.SelectedIndex = 0;
                // Appends the product version to the title text the designer set.
                this.Text += " " + Application.ProductVersion;
                // SignMsg switches to SHA256 only when this index is non-zero, so index 0 keeps
                // the CmsSigner default digest.
                if (IsWinXP())
                {
                    comboBoxHash.SelectedIndex = 0;
                }
                else
                {
                    comboBoxHash.SelectedIndex = 1;
                }
                // Runs last so that saved values overwrite the defaults above. Setting checkboxes
                // there raises their CheckedChanged handlers, so the enabled states follow the
                // loaded values.
                LoadConfigurationFile();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Functions
        /// <summary>
        /// SetLanguage
        /// </summary>
        private void SetLanguage()
        {
            // The item order in these arrays defines the indexes used elsewhere. SignPdf treats
            // the position index as location codes 0 to 5 and the page index as 0 for the first
            // page, 1 for the last page and 2 for all pages. The settings file stores these
            // indexes, not the texts.
            comboBoxBasicSignaturePosition.Items.AddRange(StringEN.comboBoxPosition);
            comboBoxBasicSignaturePage.Items.AddRange(StringEN.comboBoxPage);
            // reasonText is an editable combo, so these items are only suggestions and any typed
            // text becomes the signing reason.
            reasonText.Items.AddRange(StringEN.comboboxReason);
        }

        /// <summary>
        /// Get certificate from Cryptoki
        /// </summary>
        /// <returns></returns>
        private X509Certificate2 GetCertificate()
        {
            try
            {
                // CertificateSelection is a modal dialog. After ShowDialog returns, its
                // selectedSigningCert field holds the chosen certificate or null.
                CertificateSelection signingCard = new CertificateSelection();
                signingCard.ShowDialog();
                // If this is null, or an exception occurs and is mapped to null below,
                // buttonSign_Click stops without a message.
                return signingCard.selectedSigningCert;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Computes the hash value of the specified byte array using the hash algorithm SHA256
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private byte[] ComputeHash(byte[] msg)
        {
            try
            {
                // Always SHA-256, whatever comboBoxHash says. SignMsgTSA uses this to build the
                // timestamp imprint, and GetTimestampToken declares that imprint as SHA-256, so
                // the two must change together.
                SHA256Managed sha256 = new SHA256Managed();
                return sha256.ComputeHash(msg);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the certificate path for a signing X.509 certificate.
        /// </summary>
        /// <param name="signingCertificate"></param>
        /// <returns></returns>
        private X509Chain GetChain(X509Certificate2 signingCertificate)
        {
            try
            {
                X509Chain x509Chain = new X509Chain();
                // Revocation is not checked, so building the chain needs no network access for
                // revocation data. The true or false result of Build is ignored and the chain is
                // returned with whatever elements could be assembled, so SignMsg may embed an
                // incomplete path. Null comes only from an exception.
                x509Chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                x509Chain.Build(signingCertificate);
                return x509Chain;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Compute hash value using alg. algorithm
        /// </summary>
        /// <param name="algorithm"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        public static byte[] CalculateDigest(String algorithm, byte[] input)
        {
            // Looks up a BouncyCastle digest by name and runs it over the whole input in one
            // block. GetEssCertId passes a name derived from an OID, and an unknown name makes
            // GetDigest throw.
            IDigest digest = DigestUtilities.GetDigest(algorithm);

            digest.BlockUpdate(input, 0, input.Length);
            return DigestUtilities.DoFinal(digest);
        }

        /// <summary>
        /// Builds the signed attribute that ties the signature to the signer certificate through
        /// the certificate's hash. The hash covers the certificate's DER bytes and uses the same
        /// algorithm as the CMS digest. SHA1 gives a version-1 SigningCertificate whose EssCertID
        /// holds only the hash. Any other algorithm gives a SigningCertificateV2 whose EssCertIDv2
        /// also names the algorithm.
        /// </summary>
        private AsnEncodedData GetEssCertId(X509Certificate2 signingCert, Oid hashAlgorithmOid)
        {
            byte[] hashValue = CalculateDigest(DigestUtilities.GetAlgorithmName(new DerObjectIdentifier(hashAlgorithmOid.Value)), signingCert.RawData);
            // CmsSignedGenerator.DigestSha1 is the dotted SHA1 OID, so this test and the
            // DerObjectIdentifier above both need hashAlgorithmOid.Value in dotted form.
            if (hashAlgorithmOid.Value == CmsSignedGenerator.DigestSha1)  // if SHA1 hash -> use SigningCertificate version to store certificate id
            {
                EssCertID essCertId = new EssCertID(hashValue);
                SigningCertificate encodedEssCertV1 = new SigningCertificate(essCertId);
                return new AsnEncodedData(
                    new Oid(PkcsObjectIdentifiers.IdAASigningCertificate.Id),
                        encodedEssCertV1.GetEncoded());
            }
            else // if SHA2 -> use SigningCertificateV2 version to store ID
            {
                EssCertIDv2 essCertId = new EssCertIDv2(new AlgorithmIdentifier(new DerObjectIdentifier(hashAlgorithmOid.Value)), hashValue);
                SigningCertificateV2 encodedEssCertV2 = new SigningCertificateV2(new EssCertIDv2[] { essCertId });
                return new AsnEncodedData(
                    new Oid(PkcsObjectIdentifiers.IdAASigningCertificateV2.Id),
                        encodedEssCertV2.GetEncoded());
            }
        }

        /// <summary>
        /// http://www.ietf.org/rfc/rfc3852.txt
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="signerCert"></param>
        /// <returns></returns>
        private byte[] SignMsg(byte[] msg, X509Certificate2 signerCert)
        {
            // Produces a detached CMS SignedData over msg, so the content itself is not embedded,
            // which matches the detached subfilter SignPdf declares in the signature dictionary.
            // The result is DER bytes that SignPdf pads into the reserved Contents space, or that
            // SignMsgTSA extends with a timestamp.
            try
            {
                // Place message in a ContentInfo object.
                // This is required to build a SignedCms object.
                System.Security.Cryptography.Pkcs.ContentInfo contentInfo = new System.Security.Cryptography.Pkcs.ContentInfo(msg);

                // Instantiate SignedCms object with the ContentInfo above.
                // Has default SubjectIdentifierType IssuerAndSerialNumber.
                System.Security.Cryptography.Pkcs.SignedCms signedCms = new System.Security.Cryptography.Pkcs.SignedCms(contentInfo, true);

                // Formulate a CmsSigner object for the signer.
                System.Security.Cryptography.Pkcs.CmsSigner cmsSigner = new System.Security.Cryptography.Pkcs.CmsSigner(signerCert);
                // Starts with only the end certificate. This is replaced below when a chain is
                // available.
                cmsSigner.IncludeOption = X509IncludeOption.EndCertOnly; // choose to include only signer certificate

                // include certificate chain for signature verification
                X509Chain x509Chain = GetChain(signerCert);
                if (x509Chain != null)
                {
                    // With IncludeOption None, SignedCms adds no certificates by itself, so the
                    // embedded set is exactly the chain elements added here. The signer
                    // certificate is the first element, followed by any intermediates and the
                    // root, for verification.
                    cmsSigner.IncludeOption = X509IncludeOption.None;
                    foreach (X509ChainElement x509ChainElement in x509Chain.ChainElements)
                    {
                        cmsSigner.Certificates.Add(x509ChainElement.Certificate);
                    }
                }

                //set hash algoritm
                if (comboBoxHash.SelectedIndex != 0)
                {
                    // The friendly name resolves to the dotted SHA-256 OID, which GetEssCertId
                    // relies on. With index 0 the CmsSigner default digest stays, and GetEssCertId
                    // follows it.
                    cmsSigner.DigestAlgorithm = new Oid("SHA256");
                }
                // The signing time is read from the local clock here, separately from the SignDate
                // that SignPdf puts into the PDF, so the two can differ slightly.
                cmsSigner.SignedAttributes.Add(new System.Security.Cryptography.Pkcs.Pkcs9SigningTime(DateTime.Now));
                // Must be added after the digest is chosen, because the ESS certificate hash uses
                // cmsSigner.DigestAlgorithm.
                cmsSigner.SignedAttributes.Add(new System.Security.Cryptography.Pkcs.Pkcs9AttributeObject(GetEssCertId(signerCert, cmsSigner.DigestAlgorithm)));

                // ComputeSignature with silent set to false lets the key's provider show its own
                // UI, such as a PIN prompt for a smart card. Encode returns the DER-encoded
                // SignedData.
                try
                {
                    // sign
                    signedCms.ComputeSignature(cmsSigner, false);
                    return signedCms.Encode();
                }
                catch (System.Exception ex)
                {
                    // The caught exception is replaced by a plain Exception with a prefixed
                    // message. SignPdf's catch shows it with the file name, and SignMsgTSA's catch
                    // shows it directly.
                    throw new System.Exception("A aparut o eroare: " + ex.Message);
                }
            }
            catch
            {
                // Rethrows unchanged, so errors raised before signing, such as while building the
                // ESS attribute, reach the caller as they are.
                throw;
            }
        }

        /// <summary>
        /// Signs as SignMsg does, then asks a timestamping server to stamp the hash of the
        /// signature value. It stores the returned token as an unsigned attribute, which leaves the
        /// signed attributes and signature bytes untouched. It returns the stamped encoding, the
        /// unstamped one if the user agrees to continue without a timestamp, or null on refusal or
        /// any other failure. Only the refusal sets cancelSign.
        /// </summary>
        private byte[] SignMsgTSA(byte[] msg, X509Certificate2 signerCert, string TSAServer, X509Certificate2 tsaCert)
        {
            try
            {
                // Errors from SignMsg reach the catch below and end as a message box and a null
                // result.
                byte[] msgSignature = SignMsg(msg, signerCert);
                CmsSignedData cms = new CmsSignedData(msgSignature);
                byte[] signerSignatureHash = null;
                //get signer info
                foreach (SignerInformation signer in cms.GetSignerInfos().GetSigners())
                {
                    // The imprint is the SHA-256 of the raw signature value, not of the document.
                    // SignMsg creates one signer, so the loop sees a single entry.
                    signerSignatureHash = ComputeHash(signer.GetSignature());
                }

                byte[] tsaResponse = null;
                // The credentials come straight from the form's text boxes, and GetTSAResponse
                // sends them only when the authentication checkbox is checked and a username is
                // given. Any failure, including a rejected or mismatched response, lands in the
                // prompt below.
                try
                {
                    //TSA request
                    tsaResponse = GetTimestampToken(TSAServer, textBoxUsername.Text, textBoxPassword.Text, signerSignatureHash, tsaCert, "1.3.6.1.4.1.601.10.3.1");
                }
                catch (System.Exception ex)
                {
                    // The user decides here. Yes continues without a timestamp, and No aborts this
                    // file.
                    DialogResult dialogResult = MessageBox.Show(ex.Message + StringEN.MessageBoxNoTSA, StringEN.MessageBoxWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dialogResult == DialogResult.Yes)
                    {
                        this.Cursor = Cursors.Arrow;
                        // Unchecking the box also turns timestamping off for the remaining files
                        // of a folder run and in the saved settings, so the prompt is not
                        // repeated. The change raises checkBoxTSA_CheckedChanged, which disables
                        // the server controls.
                        checkBoxTimestampDocument.Checked = false;
                        return msgSignature;
                    }
                    else if (dialogResult == DialogResult.No)
                    {
                        this.Cursor = Cursors.Arrow;
                        // Returning null with cancelSign set makes SignPdf delete the partial
                        // output. buttonSign_Click then reports an abort, or stops a folder run
                        // before its next file.
                        cancelSign = true;
                        return null;
                    }
                }

                // The same bytes are parsed again. The first signer is the only one SignMsg
                // produced.
                CmsSignedData cmsSignedData = new CmsSignedData(msgSignature);
                SignerInformation signerInformation = cmsSignedData.GetSignerInfos().GetSigners()[0];
                System.Collections.Generic.Dictionary<DerObjectIdentifier, object> unsignedAtrributes = new System.Collections.Generic.Dictionary<DerObjectIdentifier, object>();
                // The token bytes are parsed as one ASN.1 object and wrapped in a SET, the form an
                // attribute value takes. A null or malformed response throws here and ends in the
                // error box below.
                DerSet derSetTST = new DerSet(new Asn1InputStream(tsaResponse).ReadObject());
                Org.BouncyCastle.Asn1.Cms.Attribute attributeTimeStampToken = new Org.BouncyCastle.Asn1.Cms.Attribute(new DerObjectIdentifier(FormPDFSigner.ID_TIME_STAMP_TOKEN), derSetTST);
                // Holds the single unsigned attribute, keyed by its type.
                // ReplaceUnsignedAttributes swaps the signer's whole unsigned set for this table
                // rather than merging with it.
                unsignedAtrributes.Add(attributeTimeStampToken.AttrType, attributeTimeStampToken);

                Org.BouncyCastle.Asn1.Cms.AttributeTable attributeTable = new Org.BouncyCastle.Asn1.Cms.AttributeTable(unsignedAtrributes);
                System.Collections.Generic.List<SignerInformation> signers = new System.Collections.Generic.List<SignerInformation>();
                signers.Add(SignerInformation.ReplaceUnsignedAttributes(signerInformation, attributeTable));
                SignerInformationStore newSignerStore = new SignerInformationStore(signers);

                // ReplaceSigners keeps the content, certificates and CRLs of the input SignedData
                // and swaps in the new signer store.
                CmsSignedData newCms = CmsSignedData.ReplaceSigners(cmsSignedData, newSignerStore);
                return newCms.GetEncoded();
                
            }
            catch (System.Exception ex)
            {
                // Restores the cursor that SignPdf set to wait, shows the error and returns null
                // without setting cancelSign, so the caller reports a plain failure.
                this.Cursor = Cursors.Arrow;
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }


        /// <summary>
        /// GetTimestampToken
        /// http://www.itextpdf.com/examples/iia.php?id=217
        /// http://www.codeproject.com/dotnet/Valicert_TSA_Service_Sig.asp
        /// </summary>
        /// <param name="tsaURL"></param>
        /// <param name="tsaUserName"></param>
        /// <param name="tsaPassword"></param>
        /// <param name="imprint"></param>
        /// <param name="tsaCert"></param>
        /// <returns></returns>
        private byte[] GetTimestampToken(string tsaURL, string tsaUserName, string tsaPassword, byte[] imprint, X509Certificate2 tsaCert, string TSAPolicy)
        {
            // Builds a timestamp request for the imprint, posts it and returns the DER-encoded
            // token. Every failure is rethrown as a plain Exception that carries only the message,
            // so SignMsgTSA never sees the type or stack of the caught exception.
            try
            {
                TimeStampRequestGenerator generator = new TimeStampRequestGenerator();
                // Asks the server to include its certificate in the token, so a verifier can check
                // the token without fetching that certificate separately.
                generator.SetCertReq(true);

                // The clock's tick count serves as the nonce, and Validate below checks that the
                // response echoes it.
                BigInteger nonce = BigInteger.ValueOf(DateTime.Now.Ticks);
                // The declared algorithm must match how the imprint was made. SignMsgTSA passes a
                // SHA-256 hash from ComputeHash.
                TimeStampRequest request = generator.Generate(TspAlgorithms.Sha256, imprint, nonce);
                byte[] requestBytes = request.GetEncoded();

                // Calling the timestamping server
                byte[] respBytes = GetTSAResponse(tsaURL, tsaUserName, tsaPassword, requestBytes, tsaCert);
                

                TimeStampResponse response = new TimeStampResponse(respBytes);
                // Validate checks the response against this request, including the imprint and
                // nonce, and throws if they differ. That exception reaches the caller as a plain
                // message.
                response.Validate(request);

                // Check if the TSA request was successful
                if (response.GetFailInfo() != null)
                {
                    // Since we're not supporting any extensions 
                    // and TSA did not succeed, we throw an error
                    throw new WebException(StringEN.invalidTSAResponse + " Status: " + response.Status.ToString() + "; Status information : " + response.GetStatusString() + "\r\n");
                }

                // A granted status still needs a token. A missing token is reported with the
                // server address in the message.
                TimeStampToken tsToken = response.TimeStampToken;
                if (tsToken == null)
                {
                    throw new System.Exception("TSA: '" + tsaURL + "' " + StringEN.invalidTSAToken);
                }
                return tsToken.GetEncoded();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// Sends the DER request as an HTTP POST and returns the whole response body. On failure it
        /// shows the raw error in a message box and then rethrows, so a network failure produces
        /// this box followed by the continue-or-abort prompt in SignMsgTSA.
        /// </summary>
        private byte[] GetTSAResponse(string tsaURL, string tsaUserName, string tsaPassword, byte[] requestBytes, X509Certificate2 tsaCert)
        {
            try
            {
                // Setup the web request for the timestamp server
                HttpWebRequest tsaWebRequest = (HttpWebRequest)WebRequest.Create(tsaURL);
                // Tells the server that the body is a timestamp query.
                tsaWebRequest.ContentType = "application/timestamp-query";
                tsaWebRequest.Method = "POST";

                // The header is added only when the auth checkbox is checked and the username is
                // neither null nor empty; the password may be empty. For user u and password p,
                // the value is Basic followed by the Base64 of u:p, which is dTpw. ASCII encoding
                // turns any non-ASCII character into a question mark.
                if (checkBoxTSAAuth.Checked && tsaUserName != null && tsaUserName != "")
                {
                    tsaWebRequest.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(tsaUserName + ":" + tsaPassword)));
                }

                // ContentLength must be set before GetRequestStream, so the body goes out in one
                // piece of known length.
                tsaWebRequest.ContentLength = requestBytes.Length;

                Stream requestStream = tsaWebRequest.GetRequestStream();
                requestStream.Write(requestBytes, 0, requestBytes.Length);
                requestStream.Close();

                // GetResponse throws a WebException for HTTP error statuses, which ends in the
                // catch below.
                WebResponse tsaWebResponse = tsaWebRequest.GetResponse();
                Stream responseStream = tsaWebResponse.GetResponseStream();

                byte[] buffer = new byte[4096];
                byte[] response;

                using (MemoryStream resultStream = new MemoryStream())
                {
                    int numRead;
                    // Reads in 4096-byte chunks until Read returns 0 at the end of the body. For
                    // example, a 5000-byte reply could arrive as 4096 bytes and then 904 bytes.
                    do
                    {
                        numRead = responseStream.Read(buffer, 0, buffer.Length);
                        resultStream.Write(buffer, 0, numRead);
                    } while (numRead != 0);
                    response = resultStream.ToArray();
                }
                tsaWebResponse.Close();
                return response;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                throw new System.Exception(ex.Message);
            }

        }

        #endregion

        #region Sign PDF files function
        /// <summary>
        /// SignPDF
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="outputFile"></param>
        /// <param name="location"></param>
        /// <param name="page"></param>
        /// <param name="card"></param>
        /// <returns></returns>
        private bool SignPdf(string inputFile, string outputFile, int location, int page, X509Certificate2 card)
        {
            #region Signature Dimension settings
            // Signs inputFile into outputFile in stages. It opens a reader and an appending
            // stamper, configures the appearance and dictionary from the form controls, reserves
            // space for the signature, and collects the bytes to be signed. It then gets a
            // detached CMS signature and writes it into the reserved space. It returns true only
            // when the file was written; on any failure or abort the partial output is deleted,
            // false is returned and errors have already been shown.
            int border = 50;
            int axisXl = 150;
            // Offsets for the basic placements, in PDF points from the page edges. The box is
            // axisXl minus border wide (100) and axisY minus axisYl tall (50).
            int axisY = 100;
            int axisYl = 50;
            int pageNumber = 1; //default 1 - first page
            #endregion Signature Dimension settings

            PdfSignatureAppearance signatureAppearance;
            PdfDictionary pdfDictionary;

            PdfReader pdfReader = null;
            FileStream fileStream = null;
            try
            {
                // Shows the wait cursor during the work. DoEvents lets the cursor change paint
                // before the blocking steps start, and every exit path below sets it back to the
                // arrow.
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                pdfReader = new PdfReader(inputFile); // Creating a reader
                // A one-element chain holding only the signer certificate, converted to
                // BouncyCastle form for iTextSharp.
                Org.BouncyCastle.X509.X509Certificate[] x509Certificate = new Org.BouncyCastle.X509.X509Certificate[1];         //Create certificate
                // With a null certificate nothing is written, and the method falls through to
                // return false.
                if (card != null)
                {
                    X509CertificateParser certificateParser = new X509CertificateParser();
                    x509Certificate[0] = certificateParser.ReadCertificate(card.RawData);

                    // FileMode.Create overwrites an existing file. The single-document path
                    // refuses existing outputs beforehand, but the folder path does not check.
                    fileStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write);                // Create signing Request


                    // The null character keeps the input's PDF version, and null means no
                    // temporary file. true appends the signature as an incremental update, so the
                    // input's bytes stay intact, which any existing signatures need.
                    PdfStamper stamper = PdfStamper.CreateSignature(pdfReader, fileStream, '\0', null, true);   //Create signing stamper
                    signatureAppearance = stamper.SignatureAppearance;                                          //Create signing appearance
                    try
                    {
                        // If the font cannot be created, the error is swallowed and the appearance
                        // keeps its default font.
                        BaseFont helvetica = BaseFont.CreateFont("Helvetica", "Cp1250", true); //"Cp1250" YU, "UniEE"
                        signatureAppearance.Layer2Font = new iTextSharp.text.Font(helvetica, -10);
                    }
                    catch
                    { }

                    // Page codes: 0 keeps page 1, 1 moves the box to the last page, and 2 marks
                    // all pages while the box is still anchored to page 1.
                    if (page == 1)
                    {
                        pageNumber = pdfReader.NumberOfPages; //last page
                    }
                    if (page == 2)
                    {
                        signatureAppearance.SignAllPages = true; //On all pages. White icon as background
                    }


                    #region Signature Dimension settings

                    // Placement always uses the rotated size of page 1, whichever page the box
                    // lands on.
                    Rectangle rectangle = pdfReader.GetPageSizeWithRotation(1); //page size first page
                    // Without this checkbox no rectangle is set, and the signature field stays
                    // invisible.
                    if (checkBoxShowSignature.Checked)
                    {
                        if (radioButtonBasicSignature.Checked)
                        {
                            //Top Right (PDF's y axis points up)
                            if (location == 0)
                            {
                                // Worked example for a 595 by 842 page: x runs from 445 to 545 and
                                // y between 742 and 792. That is a 100 by 50 box whose top edge
                                // sits 50 points below the page top and whose right edge sits 50
                                // points from the right side.
                                signatureAppearance.SetVisibleSignature(new Rectangle(rectangle.Width - axisXl, rectangle.Height - axisYl, rectangle.Width - border, rectangle.Height - axisY), pageNumber, null);
                            }
                            //Top Maximized
                            if (location == 1)
                            {
                                // Centred variant. For a page 595 wide, x runs from (595-50)/2 =
                                // 272.5 to (595-150)/2+150 = 372.5, again 100 wide. The division
                                // is in floating point because the page width is a float.
                                signatureAppearance.SetVisibleSignature(new Rectangle((rectangle.Width - border) / 2, rectangle.Height - axisYl, (rectangle.Width - axisXl) / 2 + axisXl, rectangle.Height - axisY), pageNumber, null);
                            }
                            //Top Left
                            if (location == 2)
                            {
                                // x runs from 50 to 150, at the same height as the other top
                                // placements.
                                signatureAppearance.SetVisibleSignature(new Rectangle(border, rectangle.Height - axisYl, axisXl, rectangle.Height - axisY), pageNumber, null);
                            }
                            //Bottom Right
                            if (location == 3)
                            {
                                // Same x range as the top-right box, with y between 50 and 100
                                // measured from the page bottom.
                                signatureAppearance.SetVisibleSignature(new Rectangle(rectangle.Width - axisXl, axisYl, rectangle.Width - border, axisY), pageNumber, null);
                            }
                            //Bottom Maximized
                            if (location == 4)
                            {
                                signatureAppearance.SetVisibleSignature(new Rectangle((rectangle.Width - border) / 2, axisYl, (rectangle.Width - axisXl) / 2 + axisXl, axisY), pageNumber, null);
                            }
                            //Bottom Left
                            if (location == 5)
                            {
                                signatureAppearance.SetVisibleSignature(new Rectangle(border, axisYl, axisXl, axisY), pageNumber, null);
                            }
                        }
                        if (radioButtonAdvancedSignature.Checked)
                        {
                            // Uses the rectangle the user typed. Invalid numbers throw from
                            // GetSignatureRectangle and end in the catch below, which deletes the
                            // output and shows the message.
                            signatureAppearance.SetVisibleSignature(GetSignatureRectangle(), pageNumber, null);
                        }
                    }
                    #endregion Signature Dimension settings



                    // This date goes both into the appearance and, below, into the signature
                    // dictionary.
                    signatureAppearance.SignDate = DateTime.Now;
                    // Passes only the certificate and no private key, because SignMsg or
                    // SignMsgTSA produces the signature bytes outside iTextSharp and they are
                    // inserted after PreClose.
                    signatureAppearance.SetCrypto(null, x509Certificate, null, PdfSignatureAppearance.WincerSigned);
                    //Set transaction information
                    try
                    {
                        // The email part of the subject is optional. If reading it throws, Contact
                        // stays unset and is left out of the dictionary.
                        signatureAppearance.Contact = card.GetNameInfo(X509NameType.EmailName, false); // read email address from cert
                    }
                    catch { }

                    string signatureDescription;
                    // The appearance text has four lines: the signer's simple name, the local time
                    // as year.month.day hours:minutes, the reason and the location. An empty
                    // reason or location still leaves its line.
                    signatureDescription = card.GetNameInfo(X509NameType.SimpleName, false) + "\n" +
                                                   DateTime.Now.ToString("yyyy.MM.dd HH:mm") + "\n" + //HH for 24h 
                                                   reasonText.Text + "\n" +
                                                   locationText.Text;
                    signatureAppearance.Layer2Text = signatureDescription;

                    // Reason and Location are set only when non-empty, so otherwise the dictionary
                    // below leaves them out.
                    if (reasonText.Text.Length > 0)
                        signatureAppearance.Reason = reasonText.Text;
                    if (locationText.Text.Length > 0)
                        signatureAppearance.Location = locationText.Text;

                    // The default render is text only, and only the image-and-text option changes
                    // it. An image is applied only when its file exists and the checkbox is on, so
                    // in folder mode a missing image file is skipped without a message.
                    signatureAppearance.Render = PdfSignatureAppearance.SignatureRender.Description;  //set as default

                    //use a different graphic depending on the setting
                    //The options are:
                    //Image and description
                    //Image as background without text
                    //or just the image without text

                    if (File.Exists(textBoxImageFile.Text) && checkBoxIncludeImage.Checked)
                    {
                        //load image
                        iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(textBoxImageFile.Text);
                        //use image as background
                        if (radioButtonImageAsBackgorund.Checked)
                        {
                            // Background mode sets Image but keeps the description render, so the
                            // text is drawn over the image.
                            signatureAppearance.Image = image;
                        }
                        //use image only
                        if (radioButtonImageNoText.Checked)
                        {
                            signatureAppearance.Image = image;
                            // Image only: the same background image with the text cleared, so
                            // nothing is drawn over it.
                            signatureAppearance.Layer2Text = "";
                        }
                        //Image and text
                        if (radioButtonImageAndText.Checked)
                        {
                            signatureAppearance.SignatureGraphic = image;
                            // Image and text: the image becomes the signature graphic beside the
                            // description instead of behind it.
                            signatureAppearance.Render = PdfSignatureAppearance.SignatureRender.GraphicAndDescription;

                        }
                    }

                    signatureAppearance.Acro6Layers = true;
                    // The dictionary declares the detached PKCS#7 subfilter, which matches the
                    // detached CMS that SignMsg produces. Assigning CryptoDictionary replaces the
                    // dictionary SetCrypto would otherwise supply.
                    PdfSignature dic = new PdfSignature(PdfName.AdobePpklite, PdfName.AdbePkcs7Detached);
                    dic.Date = new PdfDate(signatureAppearance.SignDate);
                    // The signer name comes from the certificate's simple name, the same text
                    // shown on the first line of the appearance.
                    dic.Name = card.GetNameInfo(X509NameType.SimpleName, false);
                    if (signatureAppearance.Reason != null)
                        dic.Reason = signatureAppearance.Reason;
                    if (signatureAppearance.Location != null)
                        dic.Location = signatureAppearance.Location;
                    if (signatureAppearance.Contact != null)
                        dic.Contact = signatureAppearance.Contact;
                    // Certification allows only form filling afterwards. Without it, the signature
                    // is an ordinary approval signature.
                    if (checkBoxCertify.Checked)
                        signatureAppearance.CertificationLevel = PdfSignatureAppearance.CERTIFIED_FORM_FILLING;
                    signatureAppearance.CryptoDictionary = dic;

                    // Reserves 20480 bytes for the signature. Contents is written as hex, two
                    // characters per byte plus the two angle brackets, so 20480 * 2 + 2 = 40962
                    // characters are left out of the signed ranges.
                    int contentEstimated = 20480;
                    System.util.NullValueDictionary<PdfName, int> hashtable = new System.util.NullValueDictionary<PdfName, int>();
                    hashtable[PdfName.Contents] = contentEstimated * 2 + 2;
                    // PreClose writes the document with the placeholder and fixes the byte ranges.
                    // From here on the appearance can no longer change.
                    signatureAppearance.PreClose(hashtable, pdfReader.NumberOfPages);


                    // RangeStream yields the file bytes outside the Contents placeholder, which is
                    // exactly the data the detached signature must cover.
                    Stream rangeStream = signatureAppearance.RangeStream;


                    // this stream is the 'Data' part for CMS signing
                    MemoryStream bOut = new MemoryStream();
                    int signLenght = 0;
                    byte[] bytesBuffer = new byte[8192];
                    // Copies the ranges into memory 8192 bytes at a time, so bOut holds all of the
                    // signed data.
                    while ((signLenght = rangeStream.Read(bytesBuffer, 0, bytesBuffer.Length)) > 0)
                    {
                        bOut.Write(bytesBuffer, 0, signLenght);
                    }

                    byte[] signature = null;
                    // Do the signature
                    if (checkBoxTimestampDocument.Checked)
                    {
                        // Server index 1 selects the official endpoint; any other index keeps the
                        // demo one.
                        string TSAServer = _TSA_DEMO_;
                        if (comboBoxTimestampingServer.SelectedIndex == 1)
                        {
                            TSAServer = _TSA_OFFICIAL_;
                        }
                        signature = SignMsgTSA(bOut.ToArray(), card, TSAServer, null); //if null use default TSA certificate
                    }
                    else
                    {
                        signature = SignMsg(bOut.ToArray(), card);
                    }

                    // Null means the user aborted or a failure was already shown. The output
                    // written by PreClose is closed and deleted so that no unsigned file remains.
                    if (signature == null)
                    {
                        try
                        {
                            pdfReader.Close();
                            fileStream.Close();
                            signatureAppearance = null;
                        }
                        catch
                        { }
                        try
                        {
                            File.Delete(outputFile);
                        }
                        catch
                        { }
                        this.Cursor = Cursors.Arrow;
                        return false;
                    }

                    // The signature is copied into a zero-filled buffer of the reserved size, so
                    // the hex string fills the placeholder exactly. A signature longer than 20480
                    // bytes makes Array.Copy throw, which ends in the catch that deletes the
                    // output.
                    byte[] paddedSignature = new byte[contentEstimated];
                    pdfDictionary = new PdfDictionary();

                    Array.Copy(signature, 0, paddedSignature, 0, signature.Length);

                    // Hex writing matches the placeholder length computed for PreClose.
                    pdfDictionary.Put(PdfName.Contents, new PdfString(paddedSignature).SetHexWriting(true));
                    // Close writes the Contents value into the reserved gap and finishes the file.
                    signatureAppearance.Close(pdfDictionary);

                    try
                    {
                        pdfReader.Close();
                        fileStream.Close();
                    }
                    catch
                    { }
                    this.Cursor = Cursors.Arrow;
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    // This cleanup copes with partial setup. If the file stream was never opened,
                    // its Close throws and the empty catch ends the cleanup quietly.
                    pdfReader?.Close();
                    pdfReader = null;
                    fileStream.Close();
                    signatureAppearance = null;
                }
                catch
                { }
                try
                {
                    // The output is removed even if it was never created, since File.Delete does
                    // not throw for a missing file.
                    File.Delete(outputFile);
                }
                catch
                { }

                // An encrypted input is recognised when the message text contains
                // StringEN.PDFReaderPassword, and it gets a dedicated message. Other errors show
                // the raw message with the input file name.
                if (ex.Message.Contains(StringEN.PDFReaderPassword))
                {
                    MessageBox.Show(StringEN.MessageBoxFileError + inputFile + "\n" + StringEN.PDFIsEncrypted, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(StringEN.MessageBoxFileError + inputFile + "\n" + ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this.Cursor = Cursors.Arrow;
            }
            return false;
        }

        /// <summary>
        /// Reads the four advanced text boxes as X, Y, width and height, and returns a box from (X,
        /// Y) to (X + width, Y + height), with Y as the lower edge. Each field is checked first, so
        /// any non-integer gives the same localized error, which SignPdf reports. For X 100, Y 50,
        /// width 200 and height 80, the box runs from (100, 50) to (300, 130).
        /// </summary>
        private Rectangle GetSignatureRectangle()
        {
            try
            {
                int.Parse(textBoxAdvancedXCoord.Text);
            }
            catch
            {
                throw new Exception(StringEN.invalidNumericArgument);
            }
            try
            {
                int.Parse(textBoxAdvancedYCoord.Text);
            }
            catch
            {
                throw new Exception(StringEN.invalidNumericArgument);
            }
            try
            {
                int.Parse(textBoxAdvancedWidth.Text);
            }
            catch
            {
                throw new Exception(StringEN.invalidNumericArgument);
            }
            try
            {
                int.Parse(textBoxAdvancedHeight.Text);
            }
            catch
            {
                throw new Exception(StringEN.invalidNumericArgument);
            }

            return new Rectangle(int.Parse(textBoxAdvancedXCoord.Text), int.Parse(textBoxAdvancedYCoord.Text), int.Parse(textBoxAdvancedWidth.Text) + int.Parse(textBoxAdvancedXCoord.Text), int.Parse(textBoxAdvancedHeight.Text) + int.Parse(textBoxAdvancedYCoord.Text));
        }

        #endregion


        #region Buttons

        /// <summary>
        /// Lets the user pick the source according to the mode radio buttons. For a single file it
        /// also proposes an output path beside the source. Picking anything disables the
        /// open-signed button, because the output shown no longer belongs to a finished signing.
        /// </summary>
        private void buttonSource_Click(object sender, System.EventArgs e)
        {
            try
            {
                buttonOpenSignedDocument.Enabled = false;
                if (radioButtonSingleDocument.Checked)
                {
                    openPDFFile = new OpenFileDialog();
                    openPDFFile.Multiselect = false;
                    openPDFFile.Filter = StringEN.PDFFileFilter;
                    openPDFFile.Title = StringEN.openPDFFileTitle;
                    if (openPDFFile.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    inputBox.Text = openPDFFile.FileName;
                    // The default output is the source name with StringEN.signedFileSuffix
                    // inserted before the extension, in the same folder. For a source report.pdf
                    // it is report, then the suffix, then .pdf.
                    outputBox.Text = Path.Combine(Path.GetDirectoryName(openPDFFile.FileName), Path.GetFileNameWithoutExtension(openPDFFile.FileName) + StringEN.signedFileSuffix + Path.GetExtension(openPDFFile.FileName));
                    toolStripStatusLabel.Text = StringEN.toolStripSelectedFile + Path.GetFileName(openPDFFile.FileName);
                }

                if (radioButtonFolderWithDocuments.Checked)
                {
                    openPDFDirectory = new FolderBrowserDialog();
                    try
                    {
                        // Starting the browser at the current input path is best effort, and a bad
                        // value is ignored.
                        openPDFDirectory.SelectedPath = inputBox.Text;
                    }
                    catch
                    { }
                    openPDFDirectory.ShowNewFolderButton = false;
                    openPDFDirectory.Description = StringEN.openPDFDirectoryDescription;
                    if (openPDFDirectory.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    inputBox.Text = openPDFDirectory.SelectedPath;
                    // The comparison is trimmed and ignores case. When the warning returns, the
                    // input box already holds the new path.
                    if (openPDFDirectory.SelectedPath.Trim().ToUpper() == outputBox.Text.Trim().ToUpper())
                    {
                        MessageBox.Show(StringEN.MessageBoxDestinationSourceSameFolder, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // list pdf files in folder
                    try
                    {
                        DirectoryInfo sourceDirectory = new DirectoryInfo(inputBox.Text);
                        // Only files matching *.pdf directly in the folder count, not those in
                        // subfolders. The count goes to the status bar, and zero files gives a
                        // warning.
                        FileInfo[] filesInDirectory = sourceDirectory.GetFiles("*.pdf");
                        toolStripStatusLabel.Text = StringEN.toolStripStatusLabelNumberOfPDFDocuments + filesInDirectory.Length.ToString();
                        if (filesInDirectory.Length <= 0)
                        {
                            MessageBox.Show(StringEN.MessageBoxNuberOfFilesZero, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    catch
                    { return; }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lets the user choose where signed output goes. In folder mode the chosen folder must
        /// differ from the source. Only the boxes change here, and buttonSign_Click repeats the
        /// checks before signing.
        /// </summary>
        private void buttonDestination_Click(object sender, System.EventArgs e)
        {
            try
            {
                buttonOpenSignedDocument.Enabled = false;
                if (radioButtonSingleDocument.Checked)
                {
                    savePDFSignedFile = new SaveFileDialog();
                    try
                    {
                        // Opens in the source folder with the source name proposed. Errors from an
                        // empty or invalid input path are ignored.
                        savePDFSignedFile.InitialDirectory = Path.GetDirectoryName(inputBox.Text);
                        savePDFSignedFile.FileName = Path.GetFileName(inputBox.Text);
                    }
                    catch
                    { }
                    // AddExtension adds the filter's extension when the user types a name without
                    // one.
                    savePDFSignedFile.AddExtension = true;
                    savePDFSignedFile.Filter = StringEN.PDFFileFilter;
                    savePDFSignedFile.Title = StringEN.savePDFSignedFileTitle;
                    if (savePDFSignedFile.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    outputBox.Text = savePDFSignedFile.FileName;
                }
                if (radioButtonFolderWithDocuments.Checked)
                {
                    savePDFSignedDirectory = new FolderBrowserDialog();
                    try
                    {
                        savePDFSignedDirectory.SelectedPath = inputBox.Text;
                    }
                    catch
                    { }
                    // Unlike the source browser, this one allows creating a new folder.
                    savePDFSignedDirectory.ShowNewFolderButton = true;
                    savePDFSignedDirectory.Description = StringEN.savePDFSignedDirectoryDescription;
                    if (savePDFSignedDirectory.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    outputBox.Text = savePDFSignedDirectory.SelectedPath;
                    if (savePDFSignedDirectory.SelectedPath.Trim().ToUpper() == inputBox.Text.Trim().ToUpper())
                    {
                        MessageBox.Show(StringEN.MessageBoxDestinationSourceSameFolder, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    try
                    {
                        DirectoryInfo targetDirectory = new DirectoryInfo(outputBox.Text);
                        FileInfo[] filesInDirectory = targetDirectory.GetFiles("*.pdf");
                    }
                    catch
                    { return; }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks the paths for the chosen mode, asks once for the certificate, and signs either
        /// one file or every PDF in the source folder with SignPdf. The same certificate serves a
        /// whole folder run. Nothing is signed if any check fails or the certificate dialog returns
        /// nothing.
        /// </summary>
        private void buttonSign_Click(object sender, System.EventArgs e)
        {
            try
            {
                X509Certificate2 cardReader = null;
                if (radioButtonSingleDocument.Checked)
                {
                    //single document
                    cancelSign = false;
                    buttonOpenSignedDocument.Enabled = false;
                    // The checks run in this order: the source exists, the destination is a valid
                    // path, source and destination differ (trimmed, ignoring case), and the
                    // destination does not exist yet.
                    if (!File.Exists(inputBox.Text))
                    {
                        MessageBox.Show(StringEN.MessageBoxSelectSourceFile, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    try
                    {
                        // GetFullPath throws for an empty or malformed path, so it serves only as
                        // a validity test here.
                        Path.GetFullPath(outputBox.Text);
                    }
                    catch
                    {
                        MessageBox.Show(StringEN.MessageBoxSelectDestinationFile, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (inputBox.Text.Trim().ToUpper() == outputBox.Text.Trim().ToUpper())
                    {
                        MessageBox.Show(StringEN.MessageBoxDestinationSourceSameFile, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (File.Exists(outputBox.Text))
                    {
                        MessageBox.Show(StringEN.MessageBoxDestinationFileExists, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The image file is required only when the signature is visible and includes
                    // an image.
                    if (checkBoxShowSignature.Checked && checkBoxIncludeImage.Checked)
                    {
                        if (!File.Exists(textBoxImageFile.Text.Trim()))
                        {
                            MessageBox.Show(StringEN.imageNotExists, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    cardReader = GetCertificate(); //card reader
                    if (cardReader == null)
                    {
                        return;
                    }

                    // The combo indexes are passed as the location and page codes that SignPdf
                    // understands.
                    if (!SignPdf(inputBox.Text, outputBox.Text, comboBoxBasicSignaturePosition.SelectedIndex, comboBoxBasicSignaturePage.SelectedIndex, cardReader))
                    {
                        toolStripStatusLabel.Text = StringEN.toolStripStatusLabelError; //"Erro de assinatura";
                        // cancelSign tells a user abort apart from an error, since both return
                        // false.
                        if (cancelSign)
                        {
                            toolStripStatusLabel.Text = StringEN.toolStripSignedAborted;
                        }
                        return;
                    }
                    // Only a successful single-file run enables opening the result.
                    buttonOpenSignedDocument.Enabled = true;
                    toolStripStatusLabel.Text = StringEN.MessageBoxFileSignedSuccessfully; //"Documento assinado com sucesso.";
                    MessageBox.Show(StringEN.MessageBoxFileSignedSuccessfully, StringEN.MessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                if (radioButtonFolderWithDocuments.Checked)
                {
                    cancelSign = false;
                    //directory
                    if (!Directory.Exists(inputBox.Text))
                    {
                        MessageBox.Show(StringEN.MessageBoxSelectSourceFolder, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // In folder mode the destination folder must already exist, and the signed
                    // files keep the source file names.
                    if (!Directory.Exists(outputBox.Text))
                    {
                        MessageBox.Show(StringEN.MessageBoxSelectDestinationFolder, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (inputBox.Text.Trim().ToUpper() == outputBox.Text.Trim().ToUpper())
                    {
                        MessageBox.Show(StringEN.MessageBoxDestinationSourceSameFolder, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    //count number of pdf documents in folder

                    DirectoryInfo sourceDirectory;
                    FileInfo[] filesInSource;
                    try
                    {
                        sourceDirectory = new DirectoryInfo(inputBox.Text);
                        // Lists only *.pdf files at the top level of the folder. An unreadable
                        // folder ends the run silently.
                        filesInSource = sourceDirectory.GetFiles("*.pdf");
                    }
                    catch
                    {
                        return;
                    }

                    if (filesInSource.Length <= 0)
                    {
                        MessageBox.Show(StringEN.MessageBoxNuberOfFilesZero, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    cardReader = GetCertificate(); //card reader
                    if (cardReader == null)
                    {
                        return;
                    }

                    

                    //sign files

                    toolStripProgressBarSign.Maximum = filesInSource.Length + 1;
                    // Minimum is 1 from the designer and Maximum is one more than the file count.
                    // For three files the range is 1 to 4, and the bar shows 1, 2 and 3.
                    toolStripProgressBarSign.Visible = true;
                    int i = 1;
                    foreach (FileInfo fi in filesInSource)
                    {
                        try
                        {
                            // Resets the source file's attributes to Normal, which clears
                            // read-only and similar flags on the file itself before it is read.
                            fi.Attributes = FileAttributes.Normal; //normalize
                            toolStripStatusLabel.Text = StringEN.toolStripStatusLabelProgress + i.ToString() + StringEN.toolStripStatusLabelOf + filesInSource.Length.ToString();
                            toolStripProgressBarSign.Value = i;

                            i++;
                            // DoEvents keeps the status and progress updates painted and lets
                            // queued UI events run between files.
                            Application.DoEvents();
                            // A cancel recorded while signing the previous file stops the run
                            // here, before the next file. Files already signed stay in place.
                            if (cancelSign)
                            {
                                toolStripProgressBarSign.Visible = false;
                                toolStripStatusLabel.Text = StringEN.toolStripSignedAborted;
                                return;
                            }
                            // The result is not checked, because failures have already shown their
                            // own messages, and the loop moves on. Outputs take the source names
                            // and overwrite existing files.
                            SignPdf(inputBox.Text + "\\" + fi.Name, outputBox.Text + "\\" + fi.Name, comboBoxBasicSignaturePosition.SelectedIndex, comboBoxBasicSignaturePage.SelectedIndex, cardReader);
                        }
                        catch (System.Exception ex)
                        {
                            // Errors outside SignPdf, such as a file whose attributes cannot be
                            // changed, are shown and the loop continues.
                            MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    toolStripProgressBarSign.Visible = false;
                    // The completion message is shown even if some files failed.
                    toolStripStatusLabel.Text = StringEN.MessageBoxFolderSignedFinised; //"Documentos assinados";
                    MessageBox.Show(StringEN.MessageBoxFolderSignedFinised, StringEN.MessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonAbout_Click(object sender, System.EventArgs e)
        {
            AboutBox aboutForm = new AboutBox();
            aboutForm.ShowDialog();
        }

        private void buttonQuit_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Settings are saved here and again in FormPDFSigner_FormClosing, because
                // Application.Exit raises FormClosing for the open form.
                SaveConfigurationFile();
                Application.Exit();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonOpenSigned_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens the path with the shell's default handler for its file type. Any error,
                // such as no associated program, is ignored.
                System.Diagnostics.Process.Start(outputBox.Text); //open outputfilename
            }
            catch { }
        }
        #endregion

        #region Image Browse
        private void buttonSelectImage_Click(object sender, EventArgs e)
        {
            //SignatureImage

            openImageFile = new OpenFileDialog();
            openImageFile.Multiselect = false;
            openImageFile.Filter = StringEN.ImageFileFilter;
            openImageFile.Title = StringEN.openImageFileTitle;
            // A cancelled dialog leaves the current image path unchanged.
            if (openImageFile.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The path is only stored here. The file's existence is checked again when signing and
            // when loading settings.
            textBoxImageFile.Text = openImageFile.FileName;
        }
        #endregion
        #region Checkbox events

        private void radioButtonFile_CheckedChanged(object sender, System.EventArgs e)
        {
            // Wired to both mode radio buttons, so it runs for the button being cleared and for
            // the one being set. Both paths and the open button are reset, because a file path
            // makes no sense in folder mode and a folder path makes no sense in file mode.
            buttonOpenSignedDocument.Enabled = false;
            inputBox.Text = null;
            outputBox.Text = null;
        }

        //selection of simple or advanced signature object dimensions
        private void radioButtonAdvancedSignature_CheckedChanged(object sender, System.EventArgs e)
        {
            // All four advanced labels and boxes follow the advanced radio button, so they can be
            // edited only in advanced mode.
            labelAdvancedTopLeft.Enabled = radioButtonAdvancedSignature.Checked;
            textBoxAdvancedXCoord.Enabled = radioButtonAdvancedSignature.Checked;

            labelAdvancedTopRight.Enabled = radioButtonAdvancedSignature.Checked;
            textBoxAdvancedYCoord.Enabled = radioButtonAdvancedSignature.Checked;
            
            labelAdvancedWidth.Enabled = radioButtonAdvancedSignature.Checked;
            textBoxAdvancedWidth.Enabled = radioButtonAdvancedSignature.Checked;

            labelAdvancedHeight.Enabled = radioButtonAdvancedSignature.Checked;
            textBoxAdvancedHeight.Enabled = radioButtonAdvancedSignature.Checked;
        }
        private void radioButtonBasicSignature_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only the position combo follows basic mode. The page combo stays enabled because
            // SignPdf uses the page choice in both modes.
            comboBoxBasicSignaturePosition.Enabled = radioButtonBasicSignature.Checked;
        }

        //visible signature
        private void checkBoxVisible_CheckedChanged(object sender, System.EventArgs e)
        {
            // Hiding the signature disables the position group, the image checkbox and the image
            // group. Showing it again re-enables the image group only if the image option was
            // already checked.
            groupBoxSignaturePosition.Enabled = checkBoxShowSignature.Checked;
            checkBoxIncludeImage.Enabled = checkBoxShowSignature.Checked;
            if (!checkBoxShowSignature.Checked)
            {
                groupBoxSignatureImage.Enabled = checkBoxShowSignature.Checked;
            }

            if (checkBoxShowSignature.Checked && checkBoxIncludeImage.Checked)
            {
                groupBoxSignatureImage.Enabled = checkBoxShowSignature.Checked;
            }
        }

        //TSA authentication
        private void checkBoxTSAAuth_CheckedChanged(object sender, System.EventArgs e)
        {
            //activate username/password fields
            if (checkBoxTimestampDocument.Checked)
            {
                // Username and password become editable only when timestamping is also on.
                // checkBoxTSA_CheckedChanged covers the case where the boxes are clicked in the
                // opposite order.
                textBoxUsername.Enabled = checkBoxTSAAuth.Checked;
                textBoxPassword.Enabled = checkBoxTSAAuth.Checked;
                labelPassword.Enabled = checkBoxTSAAuth.Checked;
                labelUsername.Enabled = checkBoxTSAAuth.Checked;
            }
        }

        //sets the image enabled
        private void checkBoxIncludeImage_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBoxShowSignature.Checked)
            {
                // The image group follows the image checkbox only while the signature is visible,
                // which keeps it disabled for invisible signatures.
                groupBoxSignatureImage.Enabled = checkBoxIncludeImage.Checked;
            }
        }

        //TSA option that activate/deactivate tsa options
        private void checkBoxTSA_CheckedChanged(object sender, System.EventArgs e)
        {
            // The server choice and the auth checkbox follow timestamping. The credential fields
            // turn off with it and turn back on only when authentication was already checked.
            labelTimestampingServer.Enabled = checkBoxTimestampDocument.Checked;
            comboBoxTimestampingServer.Enabled = checkBoxTimestampDocument.Checked;
            checkBoxTSAAuth.Enabled = checkBoxTimestampDocument.Checked;
            if (!checkBoxTimestampDocument.Checked)
            {
                textBoxUsername.Enabled = checkBoxTimestampDocument.Checked;
                textBoxPassword.Enabled = checkBoxTimestampDocument.Checked;
                labelPassword.Enabled = checkBoxTimestampDocument.Checked;
                labelUsername.Enabled = checkBoxTimestampDocument.Checked;
            }
            if (checkBoxTimestampDocument.Checked && checkBoxTSAAuth.Checked)
            {
                textBoxUsername.Enabled = checkBoxTimestampDocument.Checked; 
                textBoxPassword.Enabled = checkBoxTimestampDocument.Checked; 
                labelPassword.Enabled = checkBoxTimestampDocument.Checked;
                labelUsername.Enabled = checkBoxTimestampDocument.Checked;
            }
        }

        #endregion

        //exit and save configuration file
        private void FormPDFSigner_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Saving on every close keeps the settings file in step with the form, however the
                // window is closed. Errors are shown but do not stop the form from closing.
                SaveConfigurationFile();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Drag and Drop

        private void FormPDFSigner_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped item is used. It fills the input box whichever mode is
            // selected, and the output is proposed beside it as in buttonSource_Click.
            Array myData = (Array)e.Data.GetData(DataFormats.FileDrop);
            if (myData != null)
            {
                String DraggedFile = myData.GetValue(0).ToString();
                inputBox.Text = DraggedFile;
                outputBox.Text = Path.Combine(Path.GetDirectoryName(DraggedFile), Path.GetFileNameWithoutExtension(DraggedFile) + StringEN.signedFileSuffix + Path.GetExtension(DraggedFile));
                toolStripStatusLabel.Text = StringEN.toolStripSelectedFile + Path.GetFileName(DraggedFile);
                // Activate brings the form to the front after a drop from another window.
                Activate();
            }
        }

        private void FormPDFSigner_DragEnter(object sender, DragEventArgs e)
        {
            // The copy cursor is offered only when the first file's extension, lowercased, is
            // .pdf. For other files Effect is left as it was, and non-file data gets None.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                Array myData = (Array)e.Data.GetData(DataFormats.FileDrop);
                if (Path.GetExtension(myData.GetValue(0).ToString().ToLower()) == ".pdf")
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        #endregion

        #region XML configuration file

        //password is stored encrypted for the current Windows user
        private static string ProtectPassword(string password)
        {
            // Encrypts the password with the Windows data protection API in CurrentUser scope, so
            // only the same Windows user account can decrypt it, and stores the result as Base64.
            // A null or empty password is stored as an empty string.
            if (string.IsNullOrEmpty(password))
            {
                return "";
            }
            byte[] data = ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        //settings written by earlier versions hold the password as plain text
        private static string UnprotectPassword(string stored)
        {
            // A null or empty value is returned unchanged.
            if (string.IsNullOrEmpty(stored))
            {
                return stored;
            }
            try
            {
                // If the value is not Base64 or cannot be decrypted for this user, it is returned
                // as it stands. So a plain-text value in the file is used as typed, and a value
                // protected by another user comes back as its Base64 text.
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return System.Text.Encoding.UTF8.GetString(data);
            }
            catch
            {
                return stored;
            }
        }

        //xml elements
        //page, position, reason, location, tsadocument, tsaserver, visible, certify, image
        private void WriteConfigurationElements(XmlDocument config)
        {
            // Appends one element per setting under the root of config, in a fixed order that
            // LoadConfigurationFile reads back strictly forward. Adding, removing or reordering
            // elements here needs the same change there. Booleans are written as True or False,
            // and combo choices as their indexes. Any error is shown, and the elements written so
            // far stay in the document.
            try
            {
                //visible simple signature position
                XmlElement xmlePosition = config.CreateElement("Position");
                // The index is stored, not the text, so -1 would be written if nothing were
                // selected.
                xmlePosition.InnerText = comboBoxBasicSignaturePosition.SelectedIndex.ToString();
                config.DocumentElement.AppendChild(xmlePosition);

                //visible simple signature page
                XmlElement xmlePage = config.CreateElement("Page");
                xmlePage.InnerText = comboBoxBasicSignaturePage.SelectedIndex.ToString();
                config.DocumentElement.AppendChild(xmlePage);

                //visible checkbox
                XmlElement xmleShowSig = config.CreateElement("ShowSignature");
                xmleShowSig.InnerText = checkBoxShowSignature.Checked.ToString();
                config.DocumentElement.AppendChild(xmleShowSig);

                //signing reason
                XmlElement xmleSignReason = config.CreateElement("SigningReason");
                // Free text from the editable reason combo. InnerText escapes XML special
                // characters.
                xmleSignReason.InnerText = reasonText.Text;
                config.DocumentElement.AppendChild(xmleSignReason);

                //signing location
                XmlElement xmleSignLocation = config.CreateElement("SigningLocation");
                xmleSignLocation.InnerText = locationText.Text;
                config.DocumentElement.AppendChild(xmleSignLocation);

                //timestampdocument
                XmlElement xmleTSADoc = config.CreateElement("TimeStampDocument");
                xmleTSADoc.InnerText = checkBoxTimestampDocument.Checked.ToString();
                config.DocumentElement.AppendChild(xmleTSADoc);

                //timestamp server
                XmlElement xmleTSAServer = config.CreateElement("TimeStampingServer");
                xmleTSAServer.InnerText = comboBoxTimestampingServer.SelectedIndex.ToString();
                config.DocumentElement.AppendChild(xmleTSAServer);

                //timestamp auth
                XmlElement xmleTSAAuth = config.CreateElement("TSAAuthentication");
                try
                {
                    xmleTSAAuth.InnerText = checkBoxTSAAuth.Checked.ToString();
                }
                catch
                {
                    xmleTSAAuth.InnerText = "false";
                }
                config.DocumentElement.AppendChild(xmleTSAAuth);

                //timestamp username
                XmlElement xmleTSAUsername = config.CreateElement("TSAUsername");
                // The username is stored as plain text, while the password below goes through
                // ProtectPassword.
                xmleTSAUsername.InnerText = textBoxUsername.Text;
                config.DocumentElement.AppendChild(xmleTSAUsername);

                //timestamp password
                XmlElement xmleTSAPassword = config.CreateElement("TSAPassword");
                xmleTSAPassword.InnerText = ProtectPassword(textBoxPassword.Text);
                config.DocumentElement.AppendChild(xmleTSAPassword);

                //certify
                XmlElement xmleCertify = config.CreateElement("Certify");
                xmleCertify.InnerText = checkBoxCertify.Checked.ToString();
                config.DocumentElement.AppendChild(xmleCertify);

                //advanced position
                XmlElement xmleAdvanced = config.CreateElement("SignaturePositionAdvanced");
                xmleAdvanced.InnerText = radioButtonAdvancedSignature.Checked.ToString();
                config.DocumentElement.AppendChild(xmleAdvanced);

                //xml advanced signature position values

                XmlElement xmleSignTopLeft = config.CreateElement("TopLeft");
                try
                {
                    xmleSignTopLeft.InnerText = int.Parse(textBoxAdvancedXCoord.Text).ToString();
                }
                catch
                {
                    xmleSignTopLeft.InnerText = "0";
                }
                config.DocumentElement.AppendChild(xmleSignTopLeft);

                XmlElement xmleSignTopRight = config.CreateElement("TopRight");
                try
                {
                    xmleSignTopRight.InnerText = int.Parse(textBoxAdvancedYCoord.Text).ToString();
                }
                catch
                {
                    xmleSignTopRight.InnerText = "0";
                }
                config.DocumentElement.AppendChild(xmleSignTopRight);

                XmlElement xmleSignBottomLeft = config.CreateElement("BottomLeft");
                try
                {
                    xmleSignBottomLeft.InnerText = int.Parse(textBoxAdvancedWidth.Text).ToString();
                }
                catch
                {
                    xmleSignBottomLeft.InnerText = "0";
                }
                config.DocumentElement.AppendChild(xmleSignBottomLeft);

                XmlElement xmleSignBottomRight = config.CreateElement("BottomRight");
                try
                {
                    xmleSignBottomRight.InnerText = int.Parse(textBoxAdvancedHeight.Text).ToString();
                }
                catch
                {
                    xmleSignBottomRight.InnerText = "0";
                }
                config.DocumentElement.AppendChild(xmleSignBottomRight);

                //visual signature include image
                XmlElement xmleSignatureImage = config.CreateElement("SignatureImage");
                try
                {
                    xmleSignatureImage.InnerText = checkBoxIncludeImage.Checked.ToString();

                }
                catch
                {
                    xmleSignatureImage.InnerText = "false";
                }
                config.DocumentElement.AppendChild(xmleSignatureImage);

                //image path
                XmlElement xmleSignatureImagePath = config.CreateElement("SignatureImagePath");
                xmleSignatureImagePath.InnerText = textBoxImageFile.Text;
                config.DocumentElement.AppendChild(xmleSignatureImagePath);

                //image type
                XmlElement xmlImageType = config.CreateElement("SignatureImageType");
                // Image mode codes are 0 for image and text, 1 for image as background and 2 for
                // image without text. LoadConfigurationFile maps them back to the same radio
                // buttons.
                string imageType = "0";
                if (radioButtonImageAndText.Checked)
                {
                    imageType = "0";
                }
                if (radioButtonImageAsBackgorund.Checked)
                {
                    imageType = "1";
                }
                if (radioButtonImageNoText.Checked)
                {
                    imageType = "2";
                }

                xmlImageType.InnerText = imageType;
                config.DocumentElement.AppendChild(xmlImageType);

                //hash algorithm
                XmlElement xmleSignatureHashAlg = config.CreateElement("HashAlgorithm");
                // 0 means SHA1 and 1 means SHA256, following the order of comboBoxHash's items.
                xmleSignatureHashAlg.InnerText = comboBoxHash.SelectedIndex.ToString();
                config.DocumentElement.AppendChild(xmleSignatureHashAlg);

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Save configuration file
        /// </summary>
        private void SaveConfigurationFile()
        {
            try
            {
                // The file is first replaced by an empty root element, then reloaded and filled.
                // Each save therefore writes a complete fresh set and never appends duplicates to
                // older content.
                NewConfigurationFile();
                //load default configuration file
                XmlDocument configDoc = new XmlDocument();
                // With no resolver, no external DTDs or entities are fetched while loading.
                configDoc.XmlResolver = null;
                configDoc.Load(_CONFIGURATION_FILE_);
                WriteConfigurationElements(configDoc);

                // make XML file look pretty
                XmlTextWriter xtwDocument = new XmlTextWriter(_CONFIGURATION_FILE_, null);
                // Writes the whole document back over the same file with indentation. Closing the
                // writer flushes it and releases the file.
                xtwDocument.Formatting = Formatting.Indented;
                configDoc.WriteContentTo(xtwDocument);
                xtwDocument.Close();
            }
            catch (System.Exception ex)
            {
                // Failures end here as a message box, including a failed NewConfigurationFile that
                // leaves no readable file.
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Create new configuration file
        /// </summary>
        private void NewConfigurationFile()
        {
            // Overwrites the settings file with an XML declaration, a comment and an empty
            // PDFSignerConfig root. Both saving and the first load rely on this root existing.
            try
            {
                //create default configuration file
                XmlTextWriter xtwDocument = new XmlTextWriter(_CONFIGURATION_FILE_, null);
                //set formatting
                xtwDocument.Formatting = Formatting.Indented;
                //create root node
                xtwDocument.WriteStartDocument();
                //mark comment
                xtwDocument.WriteComment("PDF Signer Configuration File");
                //mark root node
                xtwDocument.WriteStartElement("PDFSignerConfig");
                xtwDocument.WriteEndElement();
                //close node
                xtwDocument.WriteEndDocument();
                // Flushes before closing so the declaration and root reach the file before
                // SaveConfigurationFile reloads it.
                xtwDocument.Flush();
                //close file
                xtwDocument.Close();
                
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Load configuration file
        /// </summary>
        private void LoadConfigurationFile()
        {
            // Reads the settings back into the controls in the same order
            // WriteConfigurationElements wrote them, because the reader only moves forward. Each
            // value has its own try block with a default, so a missing or unparsable entry resets
            // only that control. Assigning Checked or SelectedIndex raises the controls' change
            // handlers, which updates the enabled state of dependent controls as a user's click
            // would.
            XmlTextReader xmlTextReader = null;
            try 
            {
                // A missing file is created from the constructor's current control values, so the
                // first run reads back those defaults.
                if (!File.Exists(_CONFIGURATION_FILE_))
                {
                    NewConfigurationFile();
                    SaveConfigurationFile();
                }
                //open configuration file
                xmlTextReader = new XmlTextReader(_CONFIGURATION_FILE_);
                xmlTextReader.XmlResolver = null;

                xmlTextReader.ReadToDescendant("Position");
                try
                {
                    // ReadElementString returns the text of the current element and moves past it,
                    // ready for the next one.
                    comboBoxBasicSignaturePosition.SelectedIndex = int.Parse(xmlTextReader.ReadElementString());
                }
                catch
                {
                    comboBoxBasicSignaturePosition.SelectedIndex = 0;
                }
                xmlTextReader.ReadToDescendant("Page");
                try
                {
                    comboBoxBasicSignaturePage.SelectedIndex = int.Parse(xmlTextReader.ReadElementString());
                }
                catch
                {
                    comboBoxBasicSignaturePage.SelectedIndex = 0;
                }
                xmlTextReader.ReadToDescendant("ShowSignature");
                try
                {
                    checkBoxShowSignature.Checked = bool.Parse(xmlTextReader.ReadElementString());
                }
                catch
                {
                    // Falls back to a visible signature, matching the designer's default.
                    checkBoxShowSignature.Checked = true;
                }
                xmlTextReader.ReadToDescendant("SigningReason");
                try
                {
                    reasonText.Text = xmlTextReader.ReadElementString().Trim();
                }
                catch
                {
                    reasonText.Text = null;
                }
                xmlTextReader.ReadToDescendant("SigningLocation");
                try
                {
                    locationText.Text = xmlTextReader.ReadElementString().Trim();
                }
                catch
                {
                    locationText.Text = null;
                }
                xmlTextReader.ReadToDescendant("TimeStampDocument");
                try
                {
                    // Loaded before TSAAuthentication, so that when the auth checkbox is set next,
                    // its handler already sees timestamping on and enables the credential fields.
                    checkBoxTimestampDocument.Checked = bool.Parse(xmlTextReader.ReadElementString());
                }
                catch
                {
                    checkBoxTimestampDocument.Checked = false;
                }
                xmlTextReader.ReadToDescendant("TimeStampingServer");
                try
                {
                    // An index outside the combo's range throws and falls back to 0, the demo
                    // server.
                    comboBoxTimestampingServer.SelectedIndex = int.Parse(xmlTextReader.ReadElementString());
                }
                catch
                {
                    comboBoxTimestampingServer.SelectedIndex = 0;
                }
                xmlTextReader.ReadToDescendant("TSAAuthentication");
                try
                {
                    checkBoxTSAAuth.Checked = bool.Parse(xmlTextReader.ReadElementString().Trim());
                }
                catch
                {
                    checkBoxTSAAuth.Checked = false;
                }
                xmlTextReader.ReadToDescendant("TSAUsername");
                try
                {
                    textBoxUsername.Text = xmlTextReader.ReadElementString().Trim();
                }
                catch
                {
                    textBoxUsername.Text = null;
                }
                xmlTextReader.ReadToDescendant("TSAPassword");
                try
                {
                    // The value passes through UnprotectPassword, so a protected value and a plain
                    // one both end up in the box as clear text.
                    textBoxPassword.Text = UnprotectPassword(xmlTextReader.ReadElementString().Trim());
                }
                catch
                {
                    textBoxPassword.Text = null;
                }
                xmlTextReader.ReadToDescendant("Certify");
                try
                {
                    checkBoxCertify.Checked = bool.Parse(xmlTextReader.ReadElementString().Trim());
                }
                catch
                {
                    checkBoxCertify.Checked = false;
                }
                //position values
                xmlTextReader.ReadToDescendant("SignaturePositionAdvanced");
                try
                {
                    // The basic radio button is set explicitly to the opposite value. If parsing
                    // fails, both buttons keep their current state.
                    radioButtonAdvancedSignature.Checked = bool.Parse(xmlTextReader.ReadElementString());
                    radioButtonBasicSignature.Checked = !radioButtonAdvancedSignature.Checked;
                }
                catch
                { }

                xmlTextReader.ReadToDescendant("TopLeft");
                try
                {
                    // Each of the four numbers is trimmed, parsed and printed again, so stored
                    // text such as 42 with surrounding spaces becomes 42, and anything non-numeric
                    // becomes 0.
                    textBoxAdvancedXCoord.Text = int.Parse(xmlTextReader.ReadElementString().Trim()).ToString();
                }
                catch
                {
                    textBoxAdvancedXCoord.Text = "0";
                }
                xmlTextReader.ReadToDescendant("TopRight");
                try
                {
                    textBoxAdvancedYCoord.Text = int.Parse(xmlTextReader.ReadElementString().Trim()).ToString();
                }
                catch
                {
                    textBoxAdvancedYCoord.Text = "0";
                }
                xmlTextReader.ReadToDescendant("BottomLeft");
                try
                {
                    textBoxAdvancedWidth.Text = int.Parse(xmlTextReader.ReadElementString().Trim()).ToString();
                }
                catch
                {
                    textBoxAdvancedWidth.Text = "0";
                }
                xmlTextReader.ReadToDescendant("BottomRight");
                try
                {
                    textBoxAdvancedHeight.Text = int.Parse(xmlTextReader.ReadElementString().Trim()).ToString();
                }
                catch
                {
                    textBoxAdvancedHeight.Text = "0";
                }


                //include image
                xmlTextReader.ReadToDescendant("SignatureImage");
                try
                {
                    // Set before the path is read. The path step below clears it again if the
                    // image file no longer exists.
                    checkBoxIncludeImage.Checked = bool.Parse(xmlTextReader.ReadElementString().Trim());
                }
                catch
                {
                    checkBoxIncludeImage.Checked = false;
                }

                //image path
                xmlTextReader.ReadToDescendant("SignatureImagePath");
                try
                {
                    textBoxImageFile.Text = xmlTextReader.ReadElementString().Trim();
                    // A saved path to a file that no longer exists is dropped, and the image
                    // option is turned off.
                    if (!File.Exists(textBoxImageFile.Text))
                    {
                        checkBoxIncludeImage.Checked = false;
                        textBoxImageFile.Text = null;
                    }
                }
                catch
                {
                    textBoxImageFile.Text = null;
                    checkBoxIncludeImage.Checked = false;
                }

                //image type
                xmlTextReader.ReadToDescendant("SignatureImageType");
                try
                {
                    string imageType = "0";
                    // Codes other than 0, 1 and 2 leave the radio buttons as they were.
                    imageType = xmlTextReader.ReadElementString().Trim();
                    if (imageType == "0")
                    {
                        radioButtonImageAndText.Checked = true;
                    }
                    if (imageType == "1")
                    {
                        radioButtonImageAsBackgorund.Checked = true;
                    }
                    if (imageType == "2")
                    {
                        radioButtonImageNoText.Checked = true;
                    }
                }
                catch
                { }

                //hash
                xmlTextReader.ReadToDescendant("HashAlgorithm");
                try
                {
                    // On failure the hash falls back to index 0 (SHA1), not to the OS-based
                    // default chosen in the constructor.
                    comboBoxHash.SelectedIndex = int.Parse(xmlTextReader.ReadElementString());
                }
                catch
                {
                    comboBoxHash.SelectedIndex = 0;
                }
                xmlTextReader.Close();
            }
            catch (System.Exception ex)
            {
                // Any error outside the per-value blocks, such as a file that is not valid XML,
                // closes the reader and is shown. Controls read before the error keep their loaded
                // values.
                xmlTextReader?.Close();
                MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

    }
}
