/*
 * Builds, in code, a fixed-size modal dialog that shows the product name and version read from the
 * running application. A single OK button closes it and is also triggered by the Enter key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFTrustSigner
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Label labelProduct = new Label();
            labelProduct.Text = Application.ProductName + " " + Application.ProductVersion;
            labelProduct.Location = new Point(12, 16);
            labelProduct.Size = new Size(260, 20);

            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.Location = new Point(197, 48);
            buttonOK.DialogResult = DialogResult.OK;

            Text = "Despre " + Application.ProductName;
            ClientSize = new Size(284, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // CenterParent places the dialog over its owner window when one is passed to
            // ShowDialog.
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = buttonOK;
            Controls.Add(labelProduct);
            Controls.Add(buttonOK);
        }
    }
}
