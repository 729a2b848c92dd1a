// Stand-in for the Windows certificate dialog (System.Security's X509Certificate2UI), which Mono
// does not implement. It is part of the host, not of this project: a plain dialog that shows the
// certificate's subject, issuer, serial number, validity dates and thumbprint.
using System;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

public static class X509Certificate2UI
{
    public static void DisplayCertificate(X509Certificate2 certificate)
    {
        if (certificate == null)
            throw new ArgumentNullException("certificate");

        using (Form form = new Form())
        {
            ListView list = new ListView();
            list.View = View.Details;
            list.FullRowSelect = true;
            list.Dock = DockStyle.Fill;
            list.Columns.Add("Camp", 120);
            list.Columns.Add("Valoare", 360);
            list.Items.Add("Subiect").SubItems.Add(certificate.Subject);
            list.Items.Add("Emitent").SubItems.Add(certificate.Issuer);
            list.Items.Add("Numar serial").SubItems.Add(certificate.SerialNumber);
            list.Items.Add("Valid de la").SubItems.Add(certificate.NotBefore.ToString());
            list.Items.Add("Valid pana la").SubItems.Add(certificate.NotAfter.ToString());
            list.Items.Add("Amprenta").SubItems.Add(certificate.Thumbprint);

            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;

            form.Text = "Certificat";
            form.ClientSize = new Size(500, 200);
            form.StartPosition = FormStartPosition.CenterParent;
            form.Controls.Add(list);
            form.Controls.Add(ok);
            form.AcceptButton = ok;
            form.ShowDialog();
        }
    }
}
