/*
 * Exercises the PDFTrustSigner signing form end to end: it builds small PDFs with iTextSharp,
 * fills the form's private controls through Ui, starts a signing run, and checks both the messages
 * collected during the run and the signed files. Signed output is checked in two ways: by running
 * the external pdfsig tool and by reading the file back with PdfReader. Sign is the shared entry
 * point, and ChooseSigner answers the certificate dialog for every run. One form instance is often
 * reused across several signings, so option values set for one signing carry over into the next.
 */
extern alias pdf;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using pdf::PDFTrustSigner;
using Xunit;

public class PDFTrustSignerTests
{
    /// <summary>
    /// Looked up by name in the assembly that holds FormPDFSigner, so the settings test can start
    /// the whole program through Ui.Start rather than a bare form.
    /// </summary>
    static readonly Type program = typeof(FormPDFSigner).Assembly.GetType("PDFTrustSigner.Program");

    /// <summary>
    /// Writes a PDF with the given number of pages into Data.Dir, each page holding one paragraph,
    /// and returns its path. When encrypted is set, the user password is null and only an owner
    /// password is given, with printing allowed at 128-bit strength.
    /// </summary>
    static string Pdf(string name, int pages, bool encrypted = false)
    {
        string path = Path.Combine(Data.Dir, name);
        iTextSharp.text.Document document = new iTextSharp.text.Document();
        PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
        if (encrypted)
            writer.SetEncryption(null, System.Text.Encoding.ASCII.GetBytes("proprietar"), PdfWriter.ALLOW_PRINTING, PdfWriter.STRENGTH128BITS);
        document.Open();
        for (int page = 1; page <= pages; page++)
        {
            document.NewPage();
            document.Add(new iTextSharp.text.Paragraph("Pagina " + page));
        }
        // Closing the document finishes the PDF; the file is only complete after this call.
        document.Close();
        return path;
    }

    static string Pdfsig(string path)
    {
        // The path is quoted so that a directory with spaces reaches pdfsig as one argument.
        ProcessStartInfo info = new ProcessStartInfo("pdfsig", "\"" + path + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process p = Process.Start(info))
        {
            // Standard output is read to the end before WaitForExit, because waiting first can
            // block when the child fills the redirected pipe.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// Handles only the certificate selection dialog and returns false for any other form, so Sign
    /// can pass that form on to the caller's answer.
    /// </summary>
    static bool ChooseSigner(Form f)
    {
        if (f.GetType().Name != "CertificateSelection")
            return false;
        ListBox list = Ui.Field<ListBox>(f, "listBoxCertificates");
        // FindIndex gives -1 when no entry matches the expected subject prefix, and -1 leaves the
        // list with no selection.
        list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(s => s.StartsWith("Ion Popescu"));
        Ui.Click(f, "buttonOK");
        return true;
    }

    /// <summary>
    /// Returns the list that Ui.Run yields for the click on buttonSign. Because of the || in the
    /// handler, the certificate dialog is always answered first, and answer only sees forms that
    /// ChooseSigner declined.
    /// </summary>
    static System.Collections.Generic.List<string> Sign(FormPDFSigner form, string input, string output, Func<Form, bool> answer = null)
    {
        Ui.Field<TextBox>(form, "inputBox").Text = input;
        Ui.Field<TextBox>(form, "outputBox").Text = output;
        return Ui.Run(() => Ui.Click(form, "buttonSign"), f => ChooseSigner(f) || (answer != null && answer(f)));
    }

    static FormPDFSigner NewForm()
    {
        FormPDFSigner form = new FormPDFSigner();
        form.Show();
        return form;
    }

    [Fact]
    public void SettingsAreMadeAtStartWrittenOnCloseAndReadBack()
    {
        // Data.Dir must already exist, because every helper here writes its files into it.
        Assert.True(Directory.Exists(Data.Dir));
        string settings = Path.Combine(Application.UserAppDataPath, "settings.xml");
        // The settings file is removed so the first assertion proves that startup itself creates
        // it.
        File.Delete(settings);
        Ui.Start(program, null, f =>
        {
            Assert.True(File.Exists(settings));
            Ui.Field<ComboBox>(f, "reasonText").Text = "Aprob acest document";
            Ui.Field<TextBox>(f, "textBoxPassword").Text = "parola secreta";
            Ui.Field<ComboBox>(f, "comboBoxBasicSignaturePosition").SelectedIndex = 4;
        });
        // The password typed in the first run must not appear as plain text in the saved file, yet
        // the second run must still show it.
        Assert.DoesNotContain("parola secreta", File.ReadAllText(settings));
        Ui.Start(program, null, f =>
        {
            Assert.Equal("Aprob acest document", Ui.Field<ComboBox>(f, "reasonText").Text);
            Assert.Equal("parola secreta", Ui.Field<TextBox>(f, "textBoxPassword").Text);
            Assert.Equal(4, Ui.Field<ComboBox>(f, "comboBoxBasicSignaturePosition").SelectedIndex);
            Ui.Field<ComboBox>(f, "reasonText").Text = "Iesire";
            // Closing through buttonQuit must also save: the changed reason is expected in the
            // file afterwards.
            Ui.Click(f, "buttonQuit");
        });
        Assert.Contains("<SigningReason>Iesire</SigningReason>", File.ReadAllText(settings));
    }

    [Fact]
    public void SignsOnePdfInvisiblyAndVisiblyInEachWay()
    {
        string image = Path.Combine(Data.Dir, "semnatura.png");
        using (Bitmap bitmap = new Bitmap(40, 20))
            bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
        string input = Pdf("trei.pdf", 3);
        // n numbers the outputs semnat1 to semnat14 in call order. Examples: 1 is the invisible
        // signing, 2 to 7 are positions 0 to 5, 8 and 9 are the two page choices, 10 is the
        // advanced box, 11 to 13 are the image modes and 14 is the certified one.
        int n = 0;
        Action<FormPDFSigner, Action<FormPDFSigner>> sign = (form, options) =>
        {
            options(form);
            string output = Path.Combine(Data.Dir, "semnat" + (++n) + ".pdf");
            // Any file left over from an earlier test run is deleted, so the destination-exists
            // warning cannot stop this signing.
            File.Delete(output);
            var seen = Sign(form, input, output);
            Assert.Contains("Documentul a fost semnat cu succes!", seen);
            Assert.Contains("Signature is Valid.", Pdfsig(output));
        };
        using (FormPDFSigner form = NewForm())
        {
            Ui.Field<CheckBox>(form, "checkBoxShowSignature").Checked = false;
            Ui.Field<ComboBox>(form, "comboBoxHash").SelectedIndex = 0;
            sign(form, f => { });
            // Dashes are removed so the check matches whether pdfsig prints the hash name with or
            // without them. Hash index 0 must give SHA1.
            Assert.Contains("SHA1", Pdfsig(Path.Combine(Data.Dir, "semnat1.pdf")).Replace("-", ""));

            Ui.Field<CheckBox>(form, "checkBoxShowSignature").Checked = true;
            Ui.Field<ComboBox>(form, "comboBoxHash").SelectedIndex = 1;
            for (int position = 0; position < 6; position++)
                sign(form, f => Ui.Field<ComboBox>(f, "comboBoxBasicSignaturePosition").SelectedIndex = position);
            Assert.Contains("SHA256", Pdfsig(Path.Combine(Data.Dir, "semnat2.pdf")).Replace("-", ""));

            // Position index 5 from the loop above stays selected for these two signings, because
            // the form is reused.
            foreach (int page in new[] { 1, 2 })
                sign(form, f => Ui.Field<ComboBox>(f, "comboBoxBasicSignaturePage").SelectedIndex = page);
            PdfReader last = new PdfReader(Path.Combine(Data.Dir, "semnat8.pdf"));
            // Page index 1 must put the signature field on page 3, the last page of the three-page
            // input. The first entry of GetFieldPositions is the page number.
            Assert.Equal(3, (int)last.AcroFields.GetFieldPositions(last.AcroFields.GetSignatureNames()[0])[0]);
            PdfReader all = new PdfReader(Path.Combine(Data.Dir, "semnat9.pdf"));
            // With page index 2, pages 2 and 3 must each carry an XObject resource.
            Assert.All(new[] { 2, 3 }, p => Assert.NotNull(all.GetPageN(p).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject)));

            // The page choice is reset to its first entry so that the advanced box is placed by
            // coordinates alone.
            Ui.Field<ComboBox>(form, "comboBoxBasicSignaturePage").SelectedIndex = 0;
            Ui.Field<RadioButton>(form, "radioButtonAdvancedSignature").Checked = true;
            sign(form, f =>
            {
                Ui.Field<TextBox>(f, "textBoxAdvancedXCoord").Text = "100";
                Ui.Field<TextBox>(f, "textBoxAdvancedYCoord").Text = "200";
                Ui.Field<TextBox>(f, "textBoxAdvancedWidth").Text = "150";
                Ui.Field<TextBox>(f, "textBoxAdvancedHeight").Text = "60";
            });
            PdfReader advanced = new PdfReader(Path.Combine(Data.Dir, "semnat10.pdf"));
            float[] at = advanced.AcroFields.GetFieldPositions(advanced.AcroFields.GetSignatureNames()[0]);
            // GetFieldPositions gives page, llx, lly, urx and ury. X 100 and width 150 give urx
            // 250, and Y 200 and height 60 give ury 260, on page 1.
            Assert.Equal(new float[] { 1, 100, 200, 250, 260 }, at);

            // The image box and the image path stay set for every later signing in this test,
            // including the certified one.
            Ui.Field<CheckBox>(form, "checkBoxIncludeImage").Checked = true;
            Ui.Field<TextBox>(form, "textBoxImageFile").Text = image;
            foreach (string mode in new[] { "radioButtonImageAndText", "radioButtonImageAsBackgorund", "radioButtonImageNoText" })
                sign(form, f => Ui.Field<RadioButton>(f, mode).Checked = true);

            Ui.Field<ComboBox>(form, "reasonText").Text = "Aprob acest document";
            Ui.Field<TextBox>(form, "locationText").Text = "Bucuresti";
            sign(form, f => Ui.Field<CheckBox>(f, "checkBoxCertify").Checked = true);
            PdfReader certified = new PdfReader(Path.Combine(Data.Dir, "semnat14.pdf"));
            Assert.Equal("Bucuresti", certified.AcroFields.GetSignatureDictionary(certified.AcroFields.GetSignatureNames()[0]).GetAsString(PdfName.Location).ToUnicodeString());
            // A DocMDP entry under the catalog's Perms dictionary marks the file as certified, not
            // only signed.
            Assert.NotNull(certified.Catalog.GetAsDict(PdfName.Perms).Get(PdfName.Docmdp));
            Assert.True(Ui.Field<Button>(form, "buttonOpenSignedDocument").Enabled);
            Ui.Click(form, "buttonOpenSignedDocument");
        }
    }

    [Fact]
    public void SignsEveryPdfOfAFolder()
    {
        string source = Path.Combine(Data.Dir, "sursa"), destination = Path.Combine(Data.Dir, "destinatie");
        Directory.CreateDirectory(source);
        // The destination folder is recreated empty, so files from earlier runs cannot clash with
        // the batch output.
        if (Directory.Exists(destination))
            Directory.Delete(destination, true);
        Directory.CreateDirectory(destination);
        // Pdf writes into Data.Dir, so each file is copied into the source folder, overwriting any
        // earlier copy.
        File.Copy(Pdf("unu.pdf", 1), Path.Combine(source, "unu.pdf"), true);
        File.Copy(Pdf("doi.pdf", 2), Path.Combine(source, "doi.pdf"), true);
        using (FormPDFSigner form = NewForm())
        {
            Ui.Field<RadioButton>(form, "radioButtonFolderWithDocuments").Checked = true;
            var seen = Sign(form, source, destination);
            Assert.Contains("Operația de semnare a fost finalizată.", seen);
        }
        Assert.All(new[] { "unu.pdf", "doi.pdf" }, f => Assert.Contains("Signature is Valid.", Pdfsig(Path.Combine(destination, f))));
    }

    [Fact]
    public void TimestampsThroughTheFixedServersAndAsksWhenTheyFail()
    {
        string input = Pdf("marcat.pdf", 1);
        try
        {
            using (FormPDFSigner form = NewForm())
            {
                Ui.Field<CheckBox>(form, "checkBoxTimestampDocument").Checked = true;
                // DefaultWebProxy is process-wide, so every web request made while signing goes to
                // the local port Data.TsaPort; the finally block below sets it back to null.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Data.TsaPort);
                string output = Path.Combine(Data.Dir, "marcat-demo.pdf");
                File.Delete(output);
                Assert.Contains("Documentul a fost semnat cu succes!", Sign(form, input, output));
                Assert.Contains("Signature is Valid.", Pdfsig(output));
                PdfReader reader = new PdfReader(output);
                byte[] contents = reader.AcroFields.GetSignatureDictionary(reader.AcroFields.GetSignatureNames()[0]).GetAsString(PdfName.Contents).GetOriginalBytes();
                // The signature Contents bytes are parsed with PKCS7Verify. Single throws unless
                // there is exactly one signature, and that signature must carry a timestamp.
                Assert.True(new PKCS7Verify(contents).Signatures.Single().Timestamping.IsTimeStamped);

                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Data.AuthTsaPort);
                Ui.Field<ComboBox>(form, "comboBoxTimestampingServer").SelectedIndex = 1;
                Ui.Field<CheckBox>(form, "checkBoxTSAAuth").Checked = true;
                Ui.Field<TextBox>(form, "textBoxUsername").Text = "ana";
                Ui.Field<TextBox>(form, "textBoxPassword").Text = "secret";
                output = Path.Combine(Data.Dir, "marcat-oficial.pdf");
                File.Delete(output);
                Assert.Contains("Documentul a fost semnat cu succes!", Sign(form, input, output));

                // No server answers on Data.NoServerPort, so the timestamp request fails and the
                // form is expected to ask whether to go on.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Data.NoServerPort);
                foreach (string answer in new[] { "No", "Yes" })
                {
                    // The timestamp box is checked again at the start of each round, so both
                    // rounds request a timestamp.
                    Ui.Field<CheckBox>(form, "checkBoxTimestampDocument").Checked = true;
                    output = Path.Combine(Data.Dir, "marcat-" + answer + ".pdf");
                    File.Delete(output);
                    var seen = Sign(form, input, output, f =>
                    {
                        // The mnemonic ampersand is removed so the button text can be compared
                        // with the plain answer word.
                        Button button = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == answer);
                        if (button == null)
                            return false;
                        button.PerformClick();
                        return true;
                    });
                    // The null check is needed because entries in the collected list can be null.
                    Assert.Contains(seen, s => s != null && s.Contains("Marcă temporală invalidă"));
                    // The answer decides the outcome: "Yes" must still produce the file and the
                    // success status, while "No" must leave no file and show the abandon status.
                    Assert.Equal(answer == "Yes", File.Exists(output));
                    Assert.Equal(answer == "Yes" ? "Documentul a fost semnat cu succes!" : "Operație abandonată.", Ui.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel").Text);
                }
            }
        }
        finally { WebRequest.DefaultWebProxy = null; }
    }

    [Fact]
    public void DroppedPdfFillsThePaths()
    {
        using (FormPDFSigner form = NewForm())
        {
            string path = Pdf("tras.pdf", 1);
            // The same args object is passed to both handlers, so the Effect that DragEnter sets
            // can be asserted after the drop.
            DragEventArgs args = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            // Both drag handlers are private, so they are invoked by reflection with the form as
            // sender.
            typeof(FormPDFSigner).GetMethod("FormPDFSigner_DragEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, args });
            typeof(FormPDFSigner).GetMethod("FormPDFSigner_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, args });
            Assert.Equal(DragDropEffects.Copy, args.Effect);
            Assert.Equal(path, Ui.Field<TextBox>(form, "inputBox").Text);
            // The suggested output keeps the folder and adds "(semnat)" before the extension, so
            // "tras.pdf" becomes "tras(semnat).pdf".
            Assert.Equal(Path.Combine(Data.Dir, "tras(semnat).pdf"), Ui.Field<TextBox>(form, "outputBox").Text);
        }
    }

    [Fact]
    public void AboutBoxShowsNameAndVersion()
    {
        using (FormPDFSigner form = NewForm())
        {
            string text = null;
            Ui.Run(() => typeof(FormPDFSigner).GetMethod("buttonAbout_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty }),
                f => { text = f.Controls.OfType<Label>().Single().Text; return false; });
            Assert.Equal("PDFTrustSigner 1.0.0", text);
        }
    }

    [Fact]
    public void EachWarningAndErrorHasItsMessage()
    {
        string input = Pdf("avertismente.pdf", 1);
        string existing = Pdf("exista.pdf", 1);
        using (FormPDFSigner form = NewForm())
        {
            // The checks run from the first failure the form meets: a missing input, then input
            // equal to output, then an existing output file made by Pdf.
            Assert.Contains("Selectați documentul ce doriți să îl semnați electronic.", Sign(form, Path.Combine(Data.Dir, "lipsa.pdf"), existing));
            Assert.Contains("Documentul sursă este același cu documentul destinație.", Sign(form, input, input));
            Assert.Contains("Documetul destinație există deja.", Sign(form, input, existing));

            string output = Path.Combine(Data.Dir, "avertismente-semnat.pdf");
            File.Delete(output);
            Ui.Field<CheckBox>(form, "checkBoxShowSignature").Checked = true;
            Ui.Field<CheckBox>(form, "checkBoxIncludeImage").Checked = true;
            Ui.Field<TextBox>(form, "textBoxImageFile").Text = Path.Combine(Data.Dir, "lipsa.png");
            Assert.Contains("Pentru a adăuga o imagine în semnătură, selectați fișierul corespunzător acesteia!", Sign(form, input, output));
            // The image box is cleared again so that the coordinate text is the only invalid input
            // in the next case.
            Ui.Field<CheckBox>(form, "checkBoxIncludeImage").Checked = false;

            Ui.Field<RadioButton>(form, "radioButtonAdvancedSignature").Checked = true;
            Ui.Field<TextBox>(form, "textBoxAdvancedXCoord").Text = "x";
            Assert.Contains(Sign(form, input, output), s => s.EndsWith("Introduceți ca parametru un număr pozitiv"));
            // A rejected coordinate must stop the run before any output file is written.
            Assert.False(File.Exists(output));
            Ui.Field<RadioButton>(form, "radioButtonBasicSignature").Checked = true;

            // The encrypted input has only an owner password, and the form is expected to ask for
            // the decryption password before signing.
            Assert.Contains(Sign(form, Pdf("criptat.pdf", 1, true), output), s => s.EndsWith("Documentul PDF este criptat. Pentru aplicarea semnaturii introduceti parola de decriptare!"));
        }
    }
}
