/*
 * Tests the encrypted-file viewer form from outside. A helper builds enveloped CMS files for a
 * recipient certificate, and each test drives the form through the Ui helpers, reading its private
 * controls by field name and answering the dialogs it opens. The assertions cover what the form
 * lists about a file, which buttons it enables, the messages it shows, and the decrypted bytes
 * written when opening or saving.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using FileDecryptor;
using Xunit;

public class FileDecryptorTests
{
    /// <summary>
    /// Looked up by name through reflection, because Program carries no access modifier and so is
    /// internal to its assembly.
    /// </summary>
    static readonly Type program = typeof(FormP7MViewer).Assembly.GetType("FileDecryptor.Program");

    // A .p7e file of this run's folder: content encrypted for the recipient, with the unprotected
    // attributes that the viewer reads.
    static string Encrypted(string fileName, string content, string recipient, string documentName = "raport.txt")
    {
        // Only the public .crt is read, so encrypting needs no key. Whether the form can decrypt
        // later depends on the recipient's key being in the store.
        X509Certificate2 certificate = new X509Certificate2(Path.Combine(Data.Dir, recipient + ".crt"));
        EnvelopedCms envelopedCms = new EnvelopedCms(new ContentInfo(System.Text.Encoding.UTF8.GetBytes(content)));
        // A null documentName leaves this attribute out, which is the case
        // WithoutADocumentNameTheFileNameStandsIn relies on.
        if (documentName != null)
            envelopedCms.UnprotectedAttributes.Add(new CryptographicAttributeObject(new Oid("1.3.6.1.4.1.311.88.2.1"), new AsnEncodedDataCollection(new Pkcs9DocumentName(documentName))));
        // A fixed UTC time carried as an unprotected attribute. The first test expects it shown
        // converted to local time.
        envelopedCms.UnprotectedAttributes.Add(new CryptographicAttributeObject(new Oid("1.2.840.113549.1.9.5"), new AsnEncodedDataCollection(new Pkcs9SigningTime(new DateTime(2026, 5, 6, 7, 8, 9, DateTimeKind.Utc)))));
        // The recipient certificate's raw bytes are stored inside a document description
        // attribute.
        envelopedCms.UnprotectedAttributes.Add(new CryptographicAttributeObject(new Oid("1.3.6.1.4.1.311.88.2.2"), new AsnEncodedDataCollection(new Pkcs9DocumentDescription(certificate.RawData))));
        envelopedCms.Encrypt(new CmsRecipient(certificate));
        string path = Path.Combine(Data.Dir, fileName);
        File.WriteAllBytes(path, envelopedCms.Encode());
        return path;
    }

    static string[] Rows(Form form)
    {
        // Each row becomes name=value from its first two columns, so assertions can compare whole
        // rows as strings.
        return Ui.Field<ListView>(form, "listViewSignedFileProperties").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
    }

    [Fact]
    public void StartShowsTheRecipientAndDetailsOfTheGivenFile()
    {
        string path = Encrypted("pornire.p7e", "secret", "signer");
        string[] rows = null;
        string recipient = null;
        Ui.Start(program, new[] { path }, f =>
        {
            rows = Rows(f);
            recipient = Ui.Field<Label>(f, "textBoxRecipient").Text;
        });
        Assert.Equal("Ion Popescu", recipient);
        // Rows starting with Algoritm are filtered out, so the algorithm names are not part of the
        // comparison.
        Assert.Equal(new[] { "Emis de=JalleLin", "Emis pentru=Ion Popescu", "Data criptatii=" + TimeZoneInfo.ConvertTimeFromUtc(new DateTime(2026, 5, 6, 7, 8, 9), TimeZoneInfo.Local),
            "Nume document=raport.txt", "Poate fi decriptat=Poate fi decriptat" }, rows.Where(r => !r.StartsWith("Algoritm")));

        string title = null;
        // Started with no arguments, the form shows the placeholder text, and buttonQuit must hide
        // it.
        Ui.Start(program, new string[0], f =>
        {
            title = Ui.Field<Label>(f, "inputBox").Text + "|" + Ui.Field<Label>(f, "labelSource").Text;
            Ui.Click(f, "buttonQuit");
            Assert.False(f.Visible);
        });
        Assert.Equal("<niciun fisier selectat>|Fisier criptat:", title);
    }

    [Fact]
    public void ChoosingAFileOfAnUninstalledRecipientSaysItCannotBeDecrypted()
    {
        // Data installs no certificate named stranger, so no key can open this file. The form must
        // report that it cannot decrypt and disable open and save, while still letting the
        // certificate be shown.
        string path = Encrypted("strain.p7e", "secret", "stranger");
        using (FormP7MViewer form = new FormP7MViewer())
        {
            form.Show();
            // The callback answers the file dialog with the path. Every message box seen meanwhile
            // is collected for the asserts.
            var seen = Ui.Run(() => Ui.Click(form, "buttonSelectSource"), f => Ui.FileName(path)(f));
            Assert.Contains(seen, s => s.StartsWith("Fisierul selectat este un fisier criptat."));
            Assert.Contains("Poate fi decriptat=Nu poate fi decriptat", Rows(form));
            Assert.False(Ui.Field<Button>(form, "buttonOpenUnsignedFile").Enabled);
            Assert.False(Ui.Field<Button>(form, "buttonSaveUnsignedFile").Enabled);
            Assert.True(Ui.Field<Button>(form, "buttonShowCertificate").Enabled);
        }
    }

    [Fact]
    public void InvalidFileGivesItsMessage()
    {
        string path = Path.Combine(Data.Dir, "invalid.p7e");
        File.WriteAllText(path, "nu este criptat");
        FormP7MViewer form = null;
        // The form reports the bad file from inside its constructor, so the construction itself
        // runs under Ui.Run to catch the message.
        var seen = Ui.Run(() => form = new FormP7MViewer(path));
        Assert.Contains(seen, s => s.StartsWith("Fisierul selectat nu este valid."));
        form.Dispose();
    }

    [Fact]
    public void CertificateOpenAndSaveDecryptTheFile()
    {
        using (FormP7MViewer form = new FormP7MViewer(Encrypted("decriptare.p7e", "continut secret", "signer")))
        {
            var seen = Ui.Run(() => Ui.Click(form, "buttonShowCertificate"));
            Assert.Equal(new[] { "Certificat" }, seen);

            string temp = Path.Combine(Path.GetTempPath(), "raport.txt");
            // Deleted first, so the assert proves the click wrote the file. The temporary name
            // comes from the document name attribute.
            File.Delete(temp);
            Ui.Run(() => Ui.Click(form, "buttonOpenUnsignedFile"));
            Assert.Equal("continut secret", File.ReadAllText(temp));

            string chosen = Path.Combine(Data.Dir, "decriptat.txt");
            File.Delete(chosen);
            seen = Ui.Run(() => Ui.Click(form, "buttonSaveUnsignedFile"), Ui.FileName(chosen));
            Assert.Equal("continut secret", File.ReadAllText(chosen));
            Assert.Contains("Fisierul a fost salvat.", seen);
        }

        // An .exe document name with MZ content must be refused for opening, and no file may reach
        // the temporary folder.
        using (FormP7MViewer form = new FormP7MViewer(Encrypted("program.p7e", "MZ", "signer", "raport.exe")))
        {
            File.Delete(Path.Combine(Path.GetTempPath(), "raport.exe"));
            Assert.Contains("Documentul este un fisier executabil si nu este deschis. Folositi Salveaza pentru a-l pastra.", Ui.Run(() => Ui.Click(form, "buttonOpenUnsignedFile")));
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "raport.exe")));
        }
    }

    [Fact]
    public void WithoutADocumentNameTheFileNameStandsIn()
    {
        // Without a document name, dropping .p7e from the file name gives anexa.txt, which is used
        // both in the row and as the temporary file name.
        using (FormP7MViewer form = new FormP7MViewer(Encrypted("anexa.txt.p7e", "anexa", "signer", null)))
        {
            Assert.Contains("Nume document=anexa.txt", Rows(form));
            string temp = Path.Combine(Path.GetTempPath(), "anexa.txt");
            File.Delete(temp);
            Ui.Run(() => Ui.Click(form, "buttonOpenUnsignedFile"));
            Assert.Equal("anexa", File.ReadAllText(temp));
        }
        // Here dropping .p7e leaves a name with no extension, and the open button stays disabled.
        using (FormP7MViewer form = new FormP7MViewer(Encrypted("anexa.p7e", "anexa", "signer", null)))
            Assert.False(Ui.Field<Button>(form, "buttonOpenUnsignedFile").Enabled);
    }
}
