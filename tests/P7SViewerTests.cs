/*
 * Tests the signed-file viewer form and the verification classes behind it. Signed files come from
 * Data.Signed or PKCS7Sign. The form is either constructed directly or started through its entry
 * point, then driven with the Ui helpers, and its detail list is read one row at a time through
 * Row. The checks cover signer details, altered content, expired certificates, invalid input, the
 * time-stamp dialog, revocation checks against the served list, opening and saving the content,
 * and PKCS7Verify and CertificateValidation used on their own.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using P7SViewer;
using Xunit;

public class P7SViewerTests
{
    static readonly Type program = typeof(FormP7SViewer).Assembly.GetType("P7SViewer.Program");

    static string Row(Form form, string name)
    {
        // The same field name serves the main form and the time-stamp dialog, so Row works on
        // both.
        ListView list = Ui.Field<ListView>(form, "listViewSignedFileProperties");
        // Returns the value column of the first row whose name column matches, or null when there
        // is no such row.
        return list.Items.Cast<ListViewItem>().Where(i => i.Text == name).Select(i => i.SubItems[1].Text).FirstOrDefault();
    }

    [Fact]
    public void StartOpensMainWindowWithItsResources()
    {
        bool opened = false;
        Ui.Start(program, new string[0], f =>
        {
            FormP7SViewer form = Assert.IsType<FormP7SViewer>(f);
            // The image list must hold all 30 images and the icon must load, which shows the
            // embedded resources were found.
            Assert.Equal(30, Ui.Field<ImageList>(form, "imageList").Images.Count);
            Assert.NotNull(form.Icon);
            opened = true;
            Ui.Click(form, "buttonQuit");
            Assert.False(form.Visible);
        });
        Assert.True(opened);
    }

    [Fact]
    public void StartWithSignedFileOpensItAndOtherExtensionsOpenNothing()
    {
        string signed = Data.Signed("start.txt.p7s", "continut", null, "signer");
        string seen = null;
        Ui.Start(program, new[] { signed }, f => seen = Row(f, "Nume semnatar"));
        Assert.Equal("Ion Popescu", seen);

        // A copy with a .sig extension must not open any window, so the callback never runs.
        File.Copy(signed, Path.Combine(Data.Dir, "start.txt.sig"), true);
        bool opened = false;
        Ui.Start(program, new[] { Path.Combine(Data.Dir, "start.txt.sig") }, f => opened = true);
        Assert.False(opened);
    }

    [Fact]
    public void OpeningFileListsSignersAndChoosingOneShowsItsRows()
    {
        // Two signers on one file. The combo lists both, and the rows show the first signer until
        // another is chosen.
        string signed = Data.Signed("doi.p7s", "continut", "contract.pdf", "signer", "second");
        using (FormP7SViewer form = new FormP7SViewer(signed))
        {
            ComboBox signers = Ui.Field<ComboBox>(form, "comboBoxSigners");
            Assert.Equal(new[] { "Ion Popescu", "Maria Ionescu" }, signers.Items.Cast<string>());
            Assert.Equal("JalleLin", Row(form, "Emis de"));
            Assert.Equal("Firma Test SRL", Row(form, "Nume companie"));
            Assert.Equal("contract.pdf", Row(form, "Nume document"));
            // The UTC signing time set by Data.Signed is shown converted to local time.
            Assert.Equal(TimeZoneInfo.ConvertTimeFromUtc(new DateTime(2026, 3, 4, 5, 6, 7), TimeZoneInfo.Local).ToString(), Row(form, "Momentul semnarii"));
            Assert.Equal("Semnatura este nemodificata", Row(form, "Integritate semnatura electronica"));

            // Changing the selection must refresh the rows for the newly chosen signer.
            signers.SelectedIndex = 1;
            Assert.Equal("Maria Ionescu", Row(form, "Nume semnatar"));
            Assert.Equal("maria@example.ro", Row(form, "Email"));
        }
    }

    [Fact]
    public void AlteredSignatureAndExpiredCertificateAreShown()
    {
        string signed = Data.Signed("alterat.txt.p7s", "continut original", null, "expired");
        byte[] bytes = File.ReadAllBytes(signed);
        // The content is attached, so its text appears as ASCII in the file. Changing one letter
        // breaks the signature while the CMS structure still parses.
        int at = System.Text.Encoding.ASCII.GetString(bytes).IndexOf("original");
        bytes[at] = (byte)'O';
        File.WriteAllBytes(signed, bytes);
        using (FormP7SViewer form = new FormP7SViewer(signed))
        {
            Assert.Equal("Semnatura electronica este invalida", Row(form, "Integritate semnatura electronica"));
            Assert.Equal("Certificatul este expirat", Row(form, "Status certificat digital"));
        }
    }

    [Fact]
    public void InvalidFileGivesErrorAndWindowStaysUsable()
    {
        string invalid = Path.Combine(Data.Dir, "invalid.p7s");
        File.WriteAllText(invalid, "nu este semnat");
        FormP7SViewer form = null;
        // The error is shown from inside the constructor. Afterwards the form must stay usable:
        // selecting a file stays on and opening stays off.
        var seen = Ui.Run(() => form = new FormP7SViewer(invalid));
        Assert.Contains(seen, s => s.StartsWith("Eroare la verificarea semnaturii"));
        Assert.False(Ui.Field<Button>(form, "buttonOpenUnsignedFile").Enabled);
        Assert.True(Ui.Field<Button>(form, "buttonSelectSource").Enabled);
        form.Dispose();
    }

    [Fact]
    public void TimeStampDialogShowsTheTokenAndItsCertificate()
    {
        PKCS7Sign signer = new PKCS7Sign();
        signer.DigitalSignatureCertificate = Data.Cert("signer");
        signer.TimeStamping.ServerURL = "http://127.0.0.1:" + Data.TsaPort + "/tsa";
        // A requested policy must come back in the token and be shown in the dialog.
        signer.TimeStamping.PolicyOID = new System.Security.Cryptography.Oid("1.2.3.4.5");
        string path = Path.Combine(Data.Dir, "marcat.txt.p7s");
        File.WriteAllBytes(path, signer.SignFile(System.Text.Encoding.UTF8.GetBytes("marcat"), "marcat.txt"));

        using (FormP7SViewer form = new FormP7SViewer(path))
        {
            Assert.Equal("TSA Test", Row(form, "Server marcare temporala"));
            string policy = null, nonce = null;
            var seen = Ui.Run(() => Ui.Click(form, "buttonTimeStampInformation"), f =>
            {
                policy = Row(f, "Politica TSA");
                nonce = Row(f, "Nonce");
                // Nested: the certificate button of the time-stamp dialog must open the
                // certificate window.
                var inner = Ui.Run(() => Ui.Click(f, "buttonTimeStampCertificate"));
                Assert.Equal(new[] { "Certificat" }, inner);
                return false;
            });
            Assert.Equal(new[] { "Informatii marca temporala" }, seen);
            Assert.Equal("1.2.3.4.5", policy);
            // The nonce is on by default, so a decimal number must be shown.
            Assert.Matches("^[0-9]+$", nonce);

            string invalid = Path.Combine(Data.Dir, "invalid.p7s");
            File.WriteAllText(invalid, "nu este semnat");
            // After an invalid file is loaded, the time-stamp button must turn off.
            Ui.Run(() => Ui.Click(form, "buttonSelectSource"), Ui.FileName(invalid));
            Assert.False(Ui.Field<Button>(form, "buttonTimeStampInformation").Enabled);
        }

        // A stamp of the other half of the year than today: shown with the offset of its own date.
        DateTime stamp = new DateTime(2026, TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now) ? 1 : 7, 1, 10, 0, 0, DateTimeKind.Utc);
        // A TSAInfo holding only a signing time is enough for the dialog to show that time.
        using (TimeStamp dialog = new TimeStamp(new TSAInfo { SignatureTime = stamp }))
            Assert.Equal(TimeZoneInfo.ConvertTimeFromUtc(stamp, TimeZoneInfo.Local).ToString(), Row(dialog, "Data emiterii marcii"));
    }

    [Fact]
    public void CertificateButtonShowsTheCertificateDialog()
    {
        using (FormP7SViewer form = new FormP7SViewer(Data.Signed("cert.p7s", "continut", null, "signer")))
        {
            string subject = null;
            Ui.Run(() => Ui.Click(form, "buttonShowCertificate"), f =>
            {
                // The certificate window's list shows the subject in its first row.
                subject = f.Controls.OfType<ListView>().Single().Items[0].SubItems[1].Text;
                return false;
            });
            Assert.Equal(Data.Cert("signer").Subject, subject);
        }
    }

    [Fact]
    public void CheckCertificateReadsTheCrlAtItsDistributionPoint()
    {
        // Three signers, each with the text its revocation message must start with: not revoked,
        // revoked, and a CRL that cannot be found.
        foreach (var expected in new[] { Tuple.Create("signer", "Certificatul nu este revocat."), Tuple.Create("revoked", "Certificatul este revocat."), Tuple.Create("nocrl", "Certificatul nu poate fi verificat: CRL-ul nu poate fi gasit.") })
        {
            using (FormP7SViewer form = new FormP7SViewer(Data.Signed("crl.p7s", "continut", null, expected.Item1)))
            {
                var seen = Ui.Run(() => Ui.Click(form, "buttonCheckCert"));
                // Each check must show exactly one message.
                Assert.StartsWith(expected.Item2, Assert.Single(seen));
            }
        }

        // A list whose next update has passed, from before the revocation, no longer answers.
        string served = Path.Combine(Data.Dir, "ca.crl");
        // The served CRL is replaced with the older one, and the finally block puts the current
        // one back so later tests see it.
        File.Copy(served, served + ".current", true);
        File.Copy(Path.Combine(Data.Dir, "old.crl"), served, true);
        try
        {
            // With the stale list, the revoked certificate must get the CRL expiry error instead
            // of a revocation answer.
            using (FormP7SViewer form = new FormP7SViewer(Data.Signed("crl.p7s", "continut", null, "revoked")))
                Assert.Equal("Certificatul nu poate fi verificat: Eroare la procesarea fisierului CRL: CRL-ul a expirat.", Assert.Single(Ui.Run(() => Ui.Click(form, "buttonCheckCert"))));
        }
        finally { File.Copy(served + ".current", served, true); }
    }

    [Fact]
    public void OpenWritesTheDocumentToTempAndSaveWritesWhereChosen()
    {
        using (FormP7SViewer form = new FormP7SViewer(Data.Signed("deschide.p7s", "continut deschis", "deschis.txt", "signer")))
        {
            string temp = Path.Combine(Path.GetTempPath(), "deschis.txt");
            File.Delete(temp);
            // The temporary file takes its name from the document name attribute.
            Ui.Run(() => Ui.Click(form, "buttonOpenUnsignedFile"));
            Assert.Equal("continut deschis", File.ReadAllText(temp));

            string chosen = Path.Combine(Data.Dir, "salvat.txt");
            File.Delete(chosen);
            var seen = Ui.Run(() => Ui.Click(form, "buttonSaveUnsignedFile"), Ui.FileName(chosen));
            Assert.Equal("continut deschis", File.ReadAllText(chosen));
            Assert.Contains("Documentul a fost salvat cu succes.", seen);
        }
        // An .exe document name with MZ content is refused with an error, and nothing is written
        // to the temporary folder.
        using (FormP7SViewer form = new FormP7SViewer(Data.Signed("program.p7s", "MZ", "program.exe", "signer")))
        {
            File.Delete(Path.Combine(Path.GetTempPath(), "program.exe"));
            Assert.Single(Ui.Run(() => Ui.Click(form, "buttonOpenUnsignedFile")), "Eroare la deschiderea documentului original: Documentul este un fisier executabil si nu este deschis. Folositi Salveaza pentru a-l pastra.");
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "program.exe")));
        }
    }

    [Fact]
    public void VerifyReadsPathAndBytesAlikeAndGivesTheUnsignedDocument()
    {
        string signed = Data.Signed("lib.pdf.p7s", "document", null, "signer", "second");
        PKCS7Verify fromPath = new PKCS7Verify(signed);
        PKCS7Verify fromBytes = new PKCS7Verify(File.ReadAllBytes(signed));
        Assert.Equal("lib.pdf", fromPath.DocumentName);
        // Only the path constructor knows a document name, the file name without its .p7s ending;
        // the byte constructor leaves it null.
        Assert.Null(fromBytes.DocumentName);
        Assert.Equal(fromPath.Signatures.Select(s => s.SignatureCertificate), fromBytes.Signatures.Select(s => s.SignatureCertificate));
        Assert.Equal("document", System.Text.Encoding.UTF8.GetString(fromPath.GetUnsignedDocument(signed)));
        // Bytes that are not a signature make GetUnsignedDocument throw, while the constructor
        // given such bytes sets Signatures to null instead.
        Assert.Throws<Exception>(() => fromPath.GetUnsignedDocument(new byte[] { 1, 2, 3 }));
        Assert.Null(new PKCS7Verify(new byte[] { 1, 2, 3 }).Signatures);
    }

    [Fact]
    public void CertificateValidationGivesAStatusInEachMode()
    {
        CertificateValidation validation = new CertificateValidation();
        Assert.Equal(DigitalCertificateStatus.TimeValid, validation.VerifyDigitalCertificate(Data.Cert("signer"), VerificationType.LocalTime));
        Assert.Equal(DigitalCertificateStatus.NotTimeValid, validation.VerifyDigitalCertificate(Data.Cert("expired"), VerificationType.LocalTime));
        // For OCSP and CRL only the prefix of the status name is checked, not which status within
        // that group comes back.
        Assert.StartsWith("OCSP", validation.VerifyDigitalCertificate(Data.Cert("signer"), VerificationType.OCSP).ToString());
        Assert.StartsWith("CRL", validation.VerifyDigitalCertificate(Data.Cert("signer"), VerificationType.CRL).ToString());
    }
}
