/*
 * Builds a modal picker over the current user's personal certificate store. The constructor fills
 * two parallel lists in the same order, the certificates and their display strings, so a list box
 * index is also an index into the certificate list. OnShown ends the dialog at once when nothing
 * matched. The OK handler copies the highlighted certificate into the public field that the caller
 * reads after ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using P7SSigner;

/// <summary>
/// Lists the current user's certificates that have a private key and were issued by the test
/// authority named in StringEN.noCertificatesFound. OK sets selectedSigningCert; cancel leaves it null.
/// </summary>
public class CertificateSelection : Form
{
    /// <summary>
    /// Compared with == against the issuer's simple name, which is an ordinal, case-sensitive
    /// match: an issuer name that differs only in letter case is left out.
    /// </summary>
    private const string _ISSUER_ = "JalleLin";

    public X509Certificate2 selectedSigningCert = null;

    private List<X509Certificate2> certificates = new List<X509Certificate2>();
    private ListBox listBoxCertificates = new ListBox();
    private Button buttonOK = new Button();
    private Button buttonCancel = new Button();

    public CertificateSelection()
    {
        X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadOnly);
        foreach (X509Certificate2 certificate in store.Certificates)
        {
            // Both tests must pass. A certificate without a private key could not produce a
            // signature, so it is never offered even when its issuer matches.
            if (certificate.HasPrivateKey && certificate.GetNameInfo(X509NameType.SimpleName, true) == _ISSUER_)
            {
                certificates.Add(certificate);
                listBoxCertificates.Items.Add(certificate.GetNameInfo(X509NameType.SimpleName, false) + StringEN.validUntil +
                    certificate.NotAfter.ToShortDateString() + StringEN.issuedBy + certificate.GetNameInfo(X509NameType.SimpleName, true));
            }
        }
        store.Close();

        listBoxCertificates.Location = new Point(8, 8);
        listBoxCertificates.Size = new Size(420, 120);
        // Preselecting the first entry lets OK work without a click. On an empty list the index
        // stays at -1.
        if (listBoxCertificates.Items.Count > 0)
            listBoxCertificates.SelectedIndex = 0;
        buttonOK.Text = "OK";
        buttonOK.Location = new Point(272, 136);
        buttonOK.DialogResult = DialogResult.OK;
        buttonOK.Click += new EventHandler(buttonOK_Click);
        buttonCancel.Text = "Renunta";
        buttonCancel.Location = new Point(353, 136);
        buttonCancel.DialogResult = DialogResult.Cancel;

        Text = "Certificat digital";
        ClientSize = new Size(436, 168);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterScreen;
        AcceptButton = buttonOK;
        CancelButton = buttonCancel;
        Controls.Add(listBoxCertificates);
        Controls.Add(buttonOK);
        Controls.Add(buttonCancel);
    }

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        // With nothing listed, the warning is shown and the dialog closes. ShowDialog then returns
        // with selectedSigningCert still null, just as after cancel.
        if (certificates.Count == 0)
        {
            MessageBox.Show(StringEN.noCertificatesFound, StringEN.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            Close();
        }
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
        // With no selection the index is -1 and the field keeps null, so OK on an empty list ends
        // the same way as cancel.
        if (listBoxCertificates.SelectedIndex >= 0)
            selectedSigningCert = certificates[listBoxCertificates.SelectedIndex];
    }
}
