using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

using System.IO;

using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.X509.Store;
using Org.BouncyCastle.X509;
using System.Security.Cryptography.Xml;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.X9;

/// <summary>
/// Reads a CMS signed package with BouncyCastle and builds one SignatureInfo per signer, in signer
/// order. Parsing failures are swallowed, so callers must handle a null or short Signatures list.
/// </summary>
public class PKCS7Verify
{
    /// <summary>
    /// OID of the unsigned attribute that carries the timestamp token. The attribute's first value
    /// is parsed as a TimeStampToken.
    /// </summary>
    private const string _ID_TIME_STAMP_TOKEN_ = "1.2.840.113549.1.9.16.2.14";

    private List<SignatureInfo> signatureInfos;
    /// <summary>
    /// Numele documentului semnat
    /// </summary>
    public string DocumentName { get; private set; }

    /// <summary>
    /// Lista cu semnaturile descoperite in pachetul semnat
    /// </summary>
    public List<SignatureInfo> Signatures
    {
        // Returns the live list, not a copy. It is null when the package could not be parsed.
        get { return signatureInfos; }
    }

    /// <summary>
    /// Obtinerea documentului nesemnat
    /// </summary>
    /// <param name="signedFile">Ruta catre documentul semnat (fisier p7s)</param>
    /// <returns>Documentul nesemnat</returns>
    public byte[] GetUnsignedDocument(String signedFile)
    {
        // The exception carries no path. Callers that report it must supply the file name
        // themselves.
        if (!File.Exists(signedFile))
            throw new FileNotFoundException();

        return GetUnsignedDocument(File.ReadAllBytes(signedFile));
    }

    /// <summary>
    /// Obtinerea documentului nesemnat
    /// </summary>
    /// <param name="signedFile">Array de bytes cu documentul semnat</param>
    /// <returns>Documentul nesemnat</returns>
    public byte[] GetUnsignedDocument(byte[] signedFile)
    {
        // Any failure surfaces as the same generic exception with no inner exception. This
        // includes a package with no embedded content, where SignedContent is null.
        try
        {
            CmsSignedData cms = new CmsSignedData(signedFile);
            return (byte[])cms.SignedContent.GetContent();
        }
        catch { throw new Exception("Eroare obtinere document original din semnatura."); }
    }    


    /// <summary>
    /// Constructor ce determina si initializeaza lista semnaturilor este apelat la incarcarea
    /// la fiecare posibil punct de input (procesarea unui string ce contine calea documentului)
    ///
    /// Citirea continutului se face folosind clasa Bouncy Castle
    /// </summary>
    /// <param name="signedFile">calea documentului semnat</param>
    public PKCS7Verify(String signedFile)
    {
        if (!File.Exists(signedFile))
            throw new FileNotFoundException();

        // Only a name with a second dot is used. For example, "contract.pdf.p7s" gives
        // "contract.pdf", while "contract.p7s" leaves DocumentName null.
        if (Path.GetFileNameWithoutExtension(signedFile).Contains(".")) // extension included in content data, unlikely
            DocumentName = Path.GetFileNameWithoutExtension(signedFile);

        // DocumentName is set before processing so that a signed document-name attribute, when
        // present, overrides the file-derived name.
        processSignedFile(File.ReadAllBytes(signedFile));
    }

    /// <summary>
    /// Citirea continutului semnat de tip array de bytes
    /// </summary>
    /// <param name="signedArray">continut semnat in format array de bytes</param>
    public PKCS7Verify(Byte[] signedArray)
    {
        // With raw bytes, DocumentName comes only from a signed document-name attribute and stays
        // null otherwise.
        processSignedFile(signedArray);
    }

    /// <summary>
    /// Any exception that escapes a signer ends the whole loop silently. Signers already added stay
    /// in the list, and later ones are lost.
    /// </summary>
    private void processSignedFile(Byte[] signedArray)
    {
        try
        {
            SignedCms signedContent;

            // ... use Bouncy Castle Crypto for more info about signed attributes
            CmsSignedData csd = new CmsSignedData(signedArray);

            // The list is created only after CmsSignedData parses. Invalid input leaves Signatures
            // null.
            signatureInfos = new List<SignatureInfo>();

            foreach (SignerInformation signer in csd.GetSignerInfos().GetSigners())
            {
                SignatureInfo signatureInfo = new SignatureInfo();

                // Document signed name -- active directory windows signature
                try
                {
                    // A missing attribute, or no signed attributes at all, throws into the empty
                    // catch and keeps the previous DocumentName. With several signers, the last
                    // one carrying a non-empty name wins.
                    Org.BouncyCastle.Asn1.Cms.Attribute adn = signer.SignedAttributes[new DerObjectIdentifier("1.3.6.1.4.1.311.88.2.1")];

                    System.Security.Cryptography.Pkcs.Pkcs9DocumentName pkcs9DocumentName =
                        new System.Security.Cryptography.Pkcs.Pkcs9DocumentName(adn.AttrValues[0].GetEncoded());

                    if (!String.IsNullOrEmpty(pkcs9DocumentName.DocumentName))
                        DocumentName = pkcs9DocumentName.DocumentName;
                }
                catch
                {}

                // Document signing date
                try
                {
                    // DateTime.MinValue marks a signature without a readable signing-time
                    // attribute.
                    Org.BouncyCastle.Asn1.Cms.Attribute sig = signer.SignedAttributes[CmsAttributes.SigningTime];
                    System.Security.Cryptography.Pkcs.Pkcs9SigningTime pkcs9SigTime = new System.Security.Cryptography.Pkcs.Pkcs9SigningTime(sig.AttrValues[0].GetEncoded());
                    signatureInfo.SignatureTime = pkcs9SigTime.SigningTime;
                }
                catch { signatureInfo.SignatureTime = DateTime.MinValue; }

                // Extract timestamp info if exists
                try
                {
                    // This starts false and becomes true only at the end of the block. Fields
                    // assigned before a failure, such as the token time, are kept.
                    signatureInfo.Timestamping.IsTimeStamped = false;

                    // Obtinerea informatiilor despre timestamping
                    // -- OID 1.2.840.113549.1.9.16.2.14
                    Org.BouncyCastle.Asn1.Cms.Attribute att = signer.UnsignedAttributes[new DerObjectIdentifier(_ID_TIME_STAMP_TOKEN_)];

                    // The token is itself a CMS SignedData. Only the attribute's first value is
                    // used.
                    TimeStampToken timeStampToken = new TimeStampToken(new CmsSignedData(att.AttrValues[0].GetEncoded()));

                    signatureInfo.Timestamping.SignatureTime = timeStampToken.TimeStampInfo.GenTime;

                    // Obtinerea certificatului ce a contrasemnat
                    signedContent = new SignedCms();
                    // The same bytes are decoded again with SignedCms to get the token
                    // certificates as X509Certificate2.
                    signedContent.Decode(att.AttrValues[0].GetEncoded());
                    try
                    {
                        // The last certificate in the token's encoded set is taken. An empty set
                        // gives index -1, which leaves Certificate null.
                        signatureInfo.Timestamping.Certificate = signedContent.Certificates[signedContent.Certificates.Count - 1];
                    }
                    catch
                    {
                        signatureInfo.Timestamping.Certificate = null;
                    }

                    try
                    {
                        signatureInfo.Timestamping.HashAlgorithm = new Oid(timeStampToken.TimeStampInfo.HashAlgorithm.ObjectID.Id);
                    }
                    catch
                    {
                        signatureInfo.Timestamping.HashAlgorithm = null;
                    }

                    try
                    {
                        signatureInfo.Timestamping.Policy = new Oid(timeStampToken.TimeStampInfo.Policy);
                    }
                    catch
                    {
                        signatureInfo.Timestamping.Policy = null;
                    }

                    try
                    {
                        // Nonce, TSA name and accuracy are optional in a token. When absent, the
                        // exception leaves the property null.
                        signatureInfo.Timestamping.Nonce = timeStampToken.TimeStampInfo.Nonce.ToString(10);
                    }
                    catch { }

                    try
                    {
                        signatureInfo.Timestamping.SerialNumber = timeStampToken.TimeStampInfo.SerialNumber.ToString(10);
                    }
                    catch { }

                    try
                    {
                        signatureInfo.Timestamping.TSAServerName = timeStampToken.TimeStampInfo.Tsa.Name.ToString();
                    }
                    catch { }

                    try
                    {
                        signatureInfo.Timestamping.Accuracy.Seconds = timeStampToken.TimeStampInfo.Accuracy.Seconds.ToString();
                    }
                    catch { }

                    try
                    {
                        signatureInfo.Timestamping.Accuracy.Milliseconds = timeStampToken.TimeStampInfo.Accuracy.Millis.ToString();
                    }
                    catch { }

                    try
                    {
                        signatureInfo.Timestamping.Accuracy.Microseconds = timeStampToken.TimeStampInfo.Accuracy.Micros.ToString();
                    }
                    catch { }

                    signatureInfo.Timestamping.IsTimeStamped = true;
                }
                catch
                {}

                // verificarea certificatului asociat semnaturii
                try
                {
                    //Create a collection, and then load each certificate found in the signed cms file into this collection.
                    IX509Store store = csd.GetCertificates("Collection");  // -- FROM PKCS7 BOUNCY CASTLE

                    // If no certificate matches SignerID, reading Current throws. The rethrow
                    // below then ends processing for this and all later signers.
                    ICollection certificate = store.GetMatches(signer.SignerID);

                    IEnumerator enumerator = certificate.GetEnumerator();
                    enumerator.MoveNext();

                    Org.BouncyCastle.X509.X509Certificate cert = (Org.BouncyCastle.X509.X509Certificate)enumerator.Current;

                    // first extract as X509Certificate2 from Org.BouncyCastle.X509
                    signatureInfo.SignatureCertificate = new X509Certificate2(cert.GetEncoded());

                    try
                    {
                        // This checks only the signature against the certificate's public key.
                        // Chain, dates and revocation are left to CertificateValidation.
                        signatureInfo.SignatureIsValid = signer.Verify(cert.GetPublicKey());
                    }
                    catch
                    {
                        signatureInfo.SignatureIsValid = false;
                    }
                }
                catch (Exception e)
                {
                   throw new Exception("Verificarea certificatului asociat semnaturii nu poate fi facuta: "+e.Message);
                }

                // Extract hashing algorithm object for reporting purpose
                try
                {
                    signatureInfo.HashAlgorithm = new System.Security.Cryptography.Oid(signer.DigestAlgOid);
                }
                catch { }  
                  

                // A signer is added only after its certificate was found.
                signatureInfos.Add(signatureInfo);
            }
        }
        catch {}
    }
}
