/*
 * Tests signing end to end by reading every produced signature back with PKCS7Verify. The cases
 * are: the entry point driven through its dialogs, plain and time-stamped signatures, each digest
 * algorithm, adding a signer to an existing signature, time-stamping credentials and unreachable
 * servers, the certificate filter, and a smart card PIN. Signer builds a PKCS7Sign with the test
 * signer's certificate and an optional time-stamping address.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Windows.Forms;
using Xunit;

public class P7SSignerTests
{
    static PKCS7Sign Signer(string tsa = null)
    {
        PKCS7Sign signer = new PKCS7Sign();
        signer.DigitalSignatureCertificate = Data.Cert("signer");
        signer.TimeStamping.ServerURL = tsa;
        return signer;
    }

    [Fact]
    public void StartSignsTheFileWithTheChosenCertificateAndTimestamp()
    {
        string source = Path.Combine(Data.Dir, "pornire.txt");
        File.WriteAllText(source, "de semnat");
        File.Delete(source + ".p7s");
        // Main is private and static, so reflection with NonPublic is needed to call it.
        System.Reflection.MethodInfo main = typeof(PKCS7Sign).Assembly.GetType("P7SSigner.Program").GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        var seen = Ui.Run(() => main.Invoke(null, new object[] { new[] { source, "http://127.0.0.1:" + Data.TsaPort + "/tsa" } }), f =>
            {
                if (f is CertificateSelection)
                {
                    ListBox list = Ui.Field<ListBox>(f, "listBoxCertificates");
                    // The entry is picked by the start of its text, the subject's simple name,
                    // because the list order follows the store.
                    list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(s => s.StartsWith("Ion Popescu"));
                    Ui.Click(f, "buttonOK");
                    return true;
                }
                // Every other dialog is the save dialog, answered with the .p7s name beside the
                // source.
                return Ui.FileName(source + ".p7s")(f);
            });
        Assert.Contains("Documentul a fost semnat cu succes.", seen);
        SignatureInfo signature = new PKCS7Verify(source + ".p7s").Signatures.Single();
        Assert.Equal("Ion Popescu", signature.SignatureCertificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false));
        Assert.True(signature.Timestamping.IsTimeStamped);

        // On the second run the certificate dialog is not answered with OK, and the run must end
        // without the success message.
        seen = Ui.Run(() => main.Invoke(null, new object[] { new[] { source } }), f => f is CertificateSelection ? false : Ui.FileName(source + ".p7s")(f));
        Assert.DoesNotContain("Documentul a fost semnat cu succes.", seen);
    }

    [Fact]
    public void SignFileReadsBackWithSignerDigestAndToken()
    {
        string source = Path.Combine(Data.Dir, "simplu.txt");
        File.WriteAllText(source, "simplu");
        SignatureInfo plain = new PKCS7Verify(Signer().SignFile(source)).Signatures.Single();
        Assert.True(plain.SignatureIsValid);
        Assert.False(plain.Timestamping.IsTimeStamped);
        Assert.Equal("2.16.840.1.101.3.4.2.1", plain.HashAlgorithm.Value);

        PKCS7Sign timestamped = Signer("http://127.0.0.1:" + Data.TsaPort + "/tsa");
        // With UseNonce off, the token read back must carry no nonce.
        timestamped.TimeStamping.UseNonce = false;
        SignatureInfo stamped = new PKCS7Verify(timestamped.SignFile(source)).Signatures.Single();
        Assert.True(stamped.SignatureIsValid);
        Assert.True(stamped.Timestamping.IsTimeStamped);
        Assert.Null(stamped.Timestamping.Nonce);
        // This signer sets no PolicyOID, so the expected policy is the one the server puts in its
        // token by default.
        Assert.Equal("1.3.6.1.4.1.601.10.3.1", stamped.Timestamping.Policy.Value);
        Assert.Equal("TSA Test", stamped.Timestamping.Certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false));
    }

    [Fact]
    public void EachDigestAlgorithmSigns()
    {
        // Each digest enum value paired with the standard algorithm OID that must appear in the
        // resulting SignerInfo.
        var expected = new[] { Tuple.Create(DigestAlgorithm.SHA1, "1.3.14.3.2.26"), Tuple.Create(DigestAlgorithm.SHA256, "2.16.840.1.101.3.4.2.1"),
            Tuple.Create(DigestAlgorithm.SHA384, "2.16.840.1.101.3.4.2.2"), Tuple.Create(DigestAlgorithm.SHA512, "2.16.840.1.101.3.4.2.3"), Tuple.Create(DigestAlgorithm.MD5, "1.2.840.113549.2.5") };
        foreach (var digest in expected)
        {
            PKCS7Sign signer = Signer();
            signer.HashAlgorithm = digest.Item1;
            // The byte-array overload signs in-memory content under a given name, with no source
            // file on disk.
            SignatureInfo signature = new PKCS7Verify(signer.SignFile(new byte[] { 1, 2, 3 }, "a.bin")).Signatures.Single();
            Assert.Equal(digest.Item2, signature.HashAlgorithm.Value);
            Assert.True(signature.SignatureIsValid);
        }
    }

    [Fact]
    public void SigningASignedFileAddsASigner()
    {
        byte[] once = Signer().SignFile(System.Text.Encoding.UTF8.GetBytes("comun"), "comun.txt");
        PKCS7Sign second = new PKCS7Sign();
        second.DigitalSignatureCertificate = Data.Cert("second");
        // Signing bytes that already hold a signature adds a second signer instead of wrapping
        // them, so both subjects are read back.
        PKCS7Verify both = new PKCS7Verify(second.SignFile(once, "comun.txt.p7s"));
        Assert.Equal(new[] { "Ion Popescu", "Maria Ionescu" }, both.Signatures.Select(s => s.SignatureCertificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false)).OrderBy(n => n));
        // Even under the name x, with no .p7s ending, the unsigned content is still the original
        // text.
        Assert.Equal("comun", System.Text.Encoding.UTF8.GetString(both.GetUnsignedDocument(second.SignFile(once, "x"))));

        // Base64 text of a signature is handled the same way: it still ends with two signers over
        // the original content.
        byte[] fromText = second.SignFile(System.Text.Encoding.ASCII.GetBytes(Convert.ToBase64String(once)), "comun.txt.p7s");
        Assert.Equal(2, new PKCS7Verify(fromText).Signatures.Count);
        Assert.Equal("comun", System.Text.Encoding.UTF8.GetString(both.GetUnsignedDocument(fromText)));

        PKCS7Sign stamped = Signer("http://127.0.0.1:" + Data.TsaPort + "/tsa");
        // Both signers of the twice-signed content must carry a valid time stamp.
        PKCS7Verify again = new PKCS7Verify(stamped.SignFile(stamped.SignFile(new byte[] { 5 }, "a"), "a.p7s"));
        Assert.Equal(2, again.Signatures.Count(s => s.Timestamping.IsTimeStamped && s.SignatureIsValid));
    }

    [Fact]
    public void TimestampNeedsTheServersCredentialsAndAServer()
    {
        PKCS7Sign signer = Signer("http://127.0.0.1:" + Data.AuthTsaPort + "/tsa");
        // Without credentials the authenticating server answers 401, which reaches the caller as a
        // WebException carrying the HTTP response.
        WebException refused = Assert.Throws<WebException>(() => signer.SignFile(new byte[] { 1 }, "a"));
        Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);

        signer.TimeStamping.UserName = "ana";
        signer.TimeStamping.Password = "secret";
        Assert.True(new PKCS7Verify(signer.SignFile(new byte[] { 1 }, "a")).Signatures.Single().Timestamping.IsTimeStamped);

        signer = Signer("http://127.0.0.1:" + Data.NoServerPort + "/tsa");
        // Nothing listens on this port, so the request must fail with a WebException. The short
        // timeout bounds the wait.
        signer.TimeStamping.ServerTimeout = 2000;
        Assert.Throws<WebException>(() => signer.SignFile(new byte[] { 1 }, "a"));
    }

    [Fact]
    public void CertificateSelectionListsKeysOfTheTestAuthorityOnly()
    {
        // This certificate has a key yet must be missing from the list below, which shows that
        // having a key alone is not enough.
        Assert.True(Data.Cert("other").HasPrivateKey);
        using (CertificateSelection selection = new CertificateSelection())
        {
            // Each entry is cut before " valid" to keep only the subject name, then sorted so the
            // order of the store does not matter.
            var listed = Ui.Field<ListBox>(selection, "listBoxCertificates").Items.Cast<string>().Select(s => s.Substring(0, s.IndexOf(" valid"))).OrderBy(s => s);
            Assert.Equal(new[] { "Dan Revocat", "Fara CRL", "Ion Popescu", "Maria Ionescu", "Vasile Expirat" }, listed);
            // Cancel must leave the field null.
            Ui.Run(() => selection.ShowDialog(), f => { Ui.Click(f, "buttonCancel"); return true; });
            Assert.Null(selection.selectedSigningCert);
        }
    }

    [Fact]
    public void SmartCardPinIsTriedBeforeSigning()
    {
        PKCS7Sign signer = Signer();
        // With a PIN set on a certificate whose key comes from a file, signing must still give a
        // valid signature.
        signer.SmartCardPIN = "1234";
        Assert.True(new PKCS7Verify(signer.SignFile(new byte[] { 7 }, "pin")).Signatures.Single().SignatureIsValid);
    }
}
