/*
 * Produces CMS/PKCS#7 SignedData over a file or byte array, with the content embedded, using an
 * X509Certificate2 and an optional token PIN. SignFile chooses the path: SignMsg builds the
 * signature with the .NET SignedCms API, and SignMsgTSA calls SignMsg, re-parses the result with
 * BouncyCastle, asks the configured time-stamping server for an RFC 3161 token over the new
 * signature value, and stores that token as an unsigned attribute. Whether TimeStamping.ServerURL
 * is null decides whether a timestamp is added. Any token PIN is presented only once per instance;
 * after a successful logon, useSmartCardPIN stays true and later signatures skip the logon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Tsp;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;

/// <summary>
/// The member names also act as friendly names: GetTimestampToken turns
/// TimeStamping.HashAlgorithm.ToString() into an Oid, so SHA256 is looked up through the name
/// "SHA256".
/// </summary>
public enum DigestAlgorithm
{
    SHA1,
    SHA256,
    SHA384,
    SHA512,
    MD5
};

public class PKCS7Sign
{
    private const string _SHA1_ = "sha1";
    private const string _SHA256_ = "sha256";
    private const string _SHA384_ = "sha384";
    private const string _SHA512_ = "sha512";
    private const string _MD5_ = "md5";
    /// <summary>
    /// Attribute type of the RFC 3161 signature timestamp, written by SignMsgTSA as an unsigned
    /// attribute.
    /// </summary>
    private const string _ID_TIME_STAMP_TOKEN_ = "1.2.840.113549.1.9.16.2.14";
    /// <summary>
    /// SHA-1 OID; GetEssCertId compares against it to choose the version 1 ESS signing-certificate
    /// attribute.
    /// </summary>
    private const string _ID_SHA1_OID_ = "1.3.14.3.2.26";
    private const string _PKCS7_DATA_ = "1.2.840.113549.1.7.1";
    /// <summary>
    /// Set only by LogOnEToken after a test signature succeeds; while it is true, SignMsg does not
    /// log on again.
    /// </summary>
    private bool useSmartCardPIN;
    private DateTime signingDate;

    public X509Certificate2 DigitalSignatureCertificate { get; set; }

    public string SmartCardPIN { get; set; } // For eToken

    public DigestAlgorithm HashAlgorithm { get; set; }

    public TSAConfiguration TimeStamping { get; set; }

    /// <summary>
    /// Defaults are SHA-256, no PIN and a new TSAConfiguration; whether its ServerURL is null
    /// decides if a timestamp is added.
    /// </summary>
    public PKCS7Sign()
    {
        TimeStamping = new TSAConfiguration();
        signingDate = DateTime.MinValue;
        HashAlgorithm = DigestAlgorithm.SHA256;
        SmartCardPIN = null;
        useSmartCardPIN = false;
    }

    /// <summary>
    /// Reads the whole file into memory and signs it. It checks that the file exists before
    /// checking the certificate, so a missing file is reported first.
    /// </summary>
    public byte[] SignFile(string inputFile)
    {
        try
        {
            if (!File.Exists(inputFile))
                throw new FileNotFoundException();

            if (DigitalSignatureCertificate is null)
                throw new NullReferenceException("Certificatul digital nu este selectat.");

            // Any non-null URL takes the timestamp path, even an empty one.
            if (TimeStamping.ServerURL != null)
                return SignMsgTSA(File.ReadAllBytes(inputFile), DigitalSignatureCertificate); // with TSA
            else
                return SignMsg(File.ReadAllBytes(inputFile), DigitalSignatureCertificate); // without TSA
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Signs bytes that are already in memory. It does the same certificate check and path choice
    /// as the file overload, without any file check.
    /// </summary>
    public byte[] SignFile(byte[] unsignedArray, string documentName)
    {
        try
        {         
            if (DigitalSignatureCertificate is null)
                throw new NullReferenceException("Certificatul digital nu este selectat.");

            if (TimeStamping.ServerURL != null)
                return SignMsgTSA(unsignedArray, DigitalSignatureCertificate); // with TSA
            else
                return SignMsg(unsignedArray, DigitalSignatureCertificate); // without TSA             
        }
        catch
        {
            throw;
        }      
    }

    /// <summary>
    /// Builds the chain with revocation checking turned off, so no CRL or OCSP lookup happens. The
    /// result of Build is ignored, so a partial chain is still returned; null comes back only when
    /// Build throws.
    /// </summary>
    private X509Chain GetChain(X509Certificate2 signingCertificate)
    {
        try
        {
            X509Chain chain = new X509Chain();
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.Build(signingCertificate);
            return chain;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Signs a fixed small buffer only to make the private key get used, so a wrong PIN or an
    /// unreachable token fails here instead of during the real signing. The encoded output is
    /// discarded, and a failure comes back as a plain Exception that keeps only the message.
    /// </summary>
    private void SignTestMessage(X509Certificate2 cert)
    {
        try
        {
            byte[] msg = { 0xa6, 0x64, 0xea, 0xb8, 0x89, 0x04, 0xc2, 0xac, 0x48, 0x43, 0x41, 0x0e };
            var contentInfo = new ContentInfo(msg);
            var signedCms = new SignedCms(contentInfo);
            var cmsSigner = new CmsSigner(cert);
            cmsSigner.IncludeOption = X509IncludeOption.EndCertOnly;
            // silent is false, so the key provider may show its own PIN prompt.
            signedCms.ComputeSignature(cmsSigner, false);
            var encoded = signedCms.Encode();
        }
        catch (Exception e)
        {
            throw new Exception(e.Message);
        }
    }

    /// <summary>
    /// Opens the certificate's CSP again with the same provider type and name, using the exchange
    /// key in the default container. When the PIN is non-empty it goes in as KeyPassword. A test
    /// signature then confirms access, and only after that is useSmartCardPIN set. The method
    /// always returns null on success. The finally block clears whichever RSA object is held last.
    /// </summary>
    private String LogOnEToken(X509Certificate2 cert, string password)
    {
        var rsa = new RSACryptoServiceProvider();
        try
        {
            if (cert.HasPrivateKey)
            {
                rsa = cert.PrivateKey as RSACryptoServiceProvider;
            }
            else
            {
                throw new CryptographicException("Cheia privata nu este accesibila.");
            }

            var parms = new CspParameters(rsa.CspKeyContainerInfo.ProviderType, rsa.CspKeyContainerInfo.ProviderName);
            parms.KeyNumber = (int)KeyNumber.Exchange;
            parms.Flags = CspProviderFlags.UseDefaultKeyContainer;

            if (password.Length > 0)
            {
                var securePassword = new SecureString();
                foreach (char c in password)
                    securePassword.AppendChar(c);
                parms.KeyPassword = securePassword;
            }

            rsa = new RSACryptoServiceProvider(parms);
            SignTestMessage(cert);
            useSmartCardPIN = true;
            return null;
        }
        catch
        {
            throw;
        }
        finally
        {
            rsa.Clear();
        }
    }

    /// <summary>
    /// Hashes the certificate's DER bytes with the signature digest and wraps the hash in an ESS
    /// signing-certificate attribute, which ties the signer certificate into the signed attributes.
    /// SHA-1 gives the version 1 SigningCertificate. Any other digest gives SigningCertificateV2,
    /// which also records the algorithm; for example, SHA-256 gives a V2 attribute holding the
    /// SHA-256 of the certificate.
    /// </summary>
    private AsnEncodedData GetEssCertId(X509Certificate2 signingCert, Oid hashAlgorithmOid)
    {
        byte[] certHash = DigestUtilities.CalculateDigest(DigestUtilities.GetAlgorithmName(new DerObjectIdentifier(hashAlgorithmOid.Value)), signingCert.RawData);

        if (hashAlgorithmOid.Value == _ID_SHA1_OID_)
        {
            var essCertId = new EssCertID(certHash);
            var signingCertificate = new SigningCertificate(essCertId);
            return new AsnEncodedData(new Oid(Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAASigningCertificate.Id), signingCertificate.GetEncoded());
        }

        var essCertIdV2 = new EssCertIDv2(new Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier(hashAlgorithmOid.Value), certHash);
        var signingCertificateV2 = new SigningCertificateV2(new EssCertIDv2[] { essCertIdV2 });
        return new AsnEncodedData(new Oid(Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAASigningCertificateV2.Id), signingCertificateV2.GetEncoded());
    }

    /// <summary>
    /// Builds one new signer over msg with a signing time and an ESS certificate attribute, and
    /// returns the DER-encoded SignedData.
    /// </summary>
    private byte[] SignMsg(byte[] msg, X509Certificate2 signerCert)
    {
        try
        {
            if (SmartCardPIN != null && !useSmartCardPIN)
                LogOnEToken(signerCert, SmartCardPIN);

            var contentInfo = new ContentInfo(msg);
            var signedCms = new SignedCms(contentInfo);
            var cmsSigner = new CmsSigner(signerCert);
            cmsSigner.IncludeOption = X509IncludeOption.EndCertOnly;

            // When a chain is built, every chain element is added explicitly, including the end
            // certificate, and IncludeOption is set to None so certificates are not added twice.
            // With no chain, only the end certificate goes in.
            X509Chain chain = GetChain(signerCert);
            if (chain != null)
            {
                cmsSigner.IncludeOption = X509IncludeOption.None;
                foreach (X509ChainElement element in chain.ChainElements)
                    cmsSigner.Certificates.Add(element.Certificate);
            }

            // If the input is already SignedData, either binary DER or Base64 text, signedCms
            // takes on its content and existing signers, so the new signature is added beside them
            // instead of wrapping the whole file. If both decodes fail, the error is ignored and
            // msg itself is signed.
            try
            {
                try
                {
                    signedCms.Decode(msg);
                }
                catch
                {
                    byte[] decodedMsg = Convert.FromBase64String(Encoding.ASCII.GetString(msg));
                    signedCms.Decode(decodedMsg);
                }
            }
            catch
            {
            }

            // Only one of these comparisons matches; the friendly name becomes the digest OID used
            // for both the signature and the ESS hash.
            if (HashAlgorithm == DigestAlgorithm.SHA1)
                cmsSigner.DigestAlgorithm = new Oid(_SHA1_);
            if (HashAlgorithm == DigestAlgorithm.MD5)
                cmsSigner.DigestAlgorithm = new Oid(_MD5_);
            if (HashAlgorithm == DigestAlgorithm.SHA256)
                cmsSigner.DigestAlgorithm = new Oid(_SHA256_);
            if (HashAlgorithm == DigestAlgorithm.SHA384)
                cmsSigner.DigestAlgorithm = new Oid(_SHA384_);
            if (HashAlgorithm == DigestAlgorithm.SHA512)
                cmsSigner.DigestAlgorithm = new Oid(_SHA512_);

            // The signing time is taken from the local clock at this point.
            cmsSigner.SignedAttributes.Add(new Pkcs9SigningTime(DateTime.Now));
            cmsSigner.SignedAttributes.Add(new Pkcs9AttributeObject(GetEssCertId(signerCert, cmsSigner.DigestAlgorithm)));

            try
            {
                signedCms.ComputeSignature(cmsSigner, false);
                return signedCms.Encode();
            }
            catch (Exception ex)
            {
                // Replaces the exception with a general one that has a Romanian prefix; only the
                // inner message is kept.
                throw new Exception("A aparut o eroare: " + ex.Message);
            }
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// The signed bytes are parsed again with BouncyCastle because SignedCms cannot replace one
    /// signer's unsigned attributes.
    /// </summary>
    private byte[] SignMsgTSA(byte[] msg, X509Certificate2 signerCert)
    {
        try
        {
            byte[] signedData = SignMsg(msg, signerCert);
            var cmsSignedData = new CmsSignedData(signedData);
            SignerInformationStore signerInfos = cmsSignedData.GetSignerInfos();
            byte[] signature = null;
            SignerInformation signerInfo = null;
            var certParser = new X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate bcCert = certParser.ReadCertificate(signerCert.RawData);
            IList signers = new ArrayList();

            foreach (SignerInformation signer in signerInfos.GetSigners())
            {
                // The new signature is the one of this certificate without a timestamp yet; an
                // earlier one of the same certificate stays as it is.
                if (signer.SignerID.SerialNumber.ToString() == bcCert.SerialNumber.ToString() && signer.UnsignedAttributes == null)
                {
                    // If several signers match, every earlier match is kept unchanged and the last
                    // one is timestamped. For example, with matches A and then B, A goes into
                    // signers and B gets the token.
                    if (signerInfo != null)
                        signers.Add(signerInfo);
                    signerInfo = signer;
                }
                else
                    signers.Add(signer);
            }

            // The timestamp imprint is the hash of the signature value under
            // TimeStamping.HashAlgorithm, not a hash of the document.
            signature = signerInfo.GetSignature();
            byte[] timestampToken = GetTimestampToken(ComputeHash(signature, TimeStamping.HashAlgorithm));

            // The token becomes an id-aa-timeStampToken attribute whose value set holds the
            // token's ASN.1 sequence.
            var tokenStream = new Asn1InputStream(new MemoryStream(timestampToken));
            var unsignedAttributes = new Asn1EncodableVector();
            var timeStampAttribute = new Asn1EncodableVector();
            timeStampAttribute.Add(new DerObjectIdentifier(_ID_TIME_STAMP_TOKEN_));
            var tokenSequence = (Asn1Sequence)tokenStream.ReadObject();
            timeStampAttribute.Add(new DerSet(tokenSequence));
            unsignedAttributes.Add(new DerSequence(timeStampAttribute));

            // A second stream is opened because the first one has already been read. The same
            // token is also added under the ESC timestamp attribute.
            var escTokenStream = new Asn1InputStream(new MemoryStream(timestampToken));
            var escTimeStampAttribute = new Asn1EncodableVector();
            escTimeStampAttribute.Add(Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAAEtsEscTimeStamp);
            var escTokenSequence = (Asn1Sequence)escTokenStream.ReadObject();
            escTimeStampAttribute.Add(new DerSet(escTokenSequence));
            unsignedAttributes.Add(new DerSequence(escTimeStampAttribute));

            var attributeTable = new Org.BouncyCastle.Asn1.Cms.AttributeTable(unsignedAttributes);
            // The whole unsigned attribute table is replaced; the chosen signer had none, so
            // nothing is lost.
            signerInfo = SignerInformation.ReplaceUnsignedAttributes(signerInfo, attributeTable);
            // The timestamped signer is added after the others, so the order of signers in the
            // output can differ from the input.
            signers.Add(signerInfo);
            cmsSignedData = CmsSignedData.ReplaceSigners(cmsSignedData, new SignerInformationStore(signers));
            signedData = cmsSignedData.GetEncoded();
            return signedData;
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Maps the enum to a hash implementation. A value outside the five members leaves hasher null
    /// and fails at ComputeHash.
    /// </summary>
    private byte[] ComputeHash(byte[] msg, DigestAlgorithm hashAlgorithm)
    {
        try
        {
            HashAlgorithm hasher = null;
            if (hashAlgorithm == DigestAlgorithm.SHA1)
                hasher = new SHA1CryptoServiceProvider();
            if (hashAlgorithm == DigestAlgorithm.MD5)
                hasher = new MD5CryptoServiceProvider();
            if (hashAlgorithm == DigestAlgorithm.SHA256)
                hasher = new SHA256Managed();
            if (hashAlgorithm == DigestAlgorithm.SHA384)
                hasher = new SHA384Managed();
            if (hashAlgorithm == DigestAlgorithm.SHA512)
                hasher = new SHA512Managed();
            return hasher.ComputeHash(msg);
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Builds an RFC 3161 request for the imprint. SetCertReq(true) asks the server to include its
    /// certificate in the token, and an optional policy and a 64-bit random nonce can be added.
    /// </summary>
    private byte[] GetTimestampToken(byte[] imprint)
    {
        try
        {
            string hashOid = new Oid(TimeStamping.HashAlgorithm.ToString()).Value;
            var requestGenerator = new TimeStampRequestGenerator();
            requestGenerator.SetCertReq(true);
            if (TimeStamping.PolicyOID != null)
                requestGenerator.SetReqPolicy(TimeStamping.PolicyOID.Value);

            TimeStampRequest request = null;
            if (TimeStamping.UseNonce)
            {
                BigInteger nonce = new BigInteger(64, new SecureRandom());
                request = requestGenerator.Generate(hashOid, imprint, nonce);
            }
            else
            {
                request = requestGenerator.Generate(hashOid, imprint);
            }

            byte[] requestBytes = request.GetEncoded();
            byte[] responseBytes = GetTSAResponse(requestBytes);
            var response = new TimeStampResponse(responseBytes);
            // Validate throws if the response does not match the request, for example a different
            // imprint or nonce.
            response.Validate(request);

            // A server-side failure, and a response without a token, both surface as WebException.
            if (response.GetFailInfo() != null)
                throw new WebException("Eroare obtinere marca temporala.Status: " + response.Status.ToString() + "; Informatii : " + response.GetStatusString());

            TimeStampToken token = response.TimeStampToken;
            if (token == null)
                throw new WebException("Eroare obtinere marca temporala.");

            return token.GetEncoded();
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Posts the DER request as application/timestamp-query. Basic authentication is added only
    /// when UserName is non-empty, and a client certificate only when one is configured. An HTTP
    /// error status makes GetResponse throw.
    /// </summary>
    private byte[] GetTSAResponse(byte[] requestBytes)
    {
        try
        {
            var request = (HttpWebRequest)WebRequest.Create(TimeStamping.ServerURL);
            request.Timeout = TimeStamping.ServerTimeout;
            request.ContentType = "application/timestamp-query";
            request.Method = "POST";

            if (!string.IsNullOrEmpty(TimeStamping.UserName))
                request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(TimeStamping.UserName + ":" + TimeStamping.Password)));

            if (TimeStamping.AuthenticationCertificate != null)
                request.ClientCertificates.Add(TimeStamping.AuthenticationCertificate);

            request.ContentLength = requestBytes.Length;
            Stream requestStream = request.GetRequestStream();
            requestStream.Write(requestBytes, 0, requestBytes.Length);
            requestStream.Close();

            WebResponse response = request.GetResponse();
            Stream responseStream = response.GetResponseStream();
            byte[] responseBytes;
            byte[] buffer = new byte[4096];
            using (var memoryStream = new MemoryStream())
            {
                int bytesRead = 0;
                // Copies the body in 4096-byte chunks until Read returns 0; the final zero-length
                // write has no effect.
                do
                {
                    bytesRead = responseStream.Read(buffer, 0, buffer.Length);
                    memoryStream.Write(buffer, 0, bytesRead);
                } while (bytesRead != 0);
                responseBytes = memoryStream.ToArray();
            }
            response.Close();
            return responseBytes;
        }
        catch
        {
            throw;
        }
    }
}
