/*
 * Dialog that shows one TSAInfo as attribute and value rows in a two-column list. The constructor
 * builds the controls, stores the info and fills the list. Each row is filled inside its own try,
 * so one failing field leaves the others intact. The certificate button opens the system
 * certificate dialog for the TSA certificate, and OK closes the form. A null info makes
 * ShowTSAInfo throw; the constructor catches this, shows a message and leaves the list empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace P7SViewer
{
    class TimeStamp: System.Windows.Forms.Form
    {
        /// <summary>
        /// Set once in the constructor and read by ShowTSAInfo and the certificate button. When it
        /// is null, the button handler's NullReferenceException is caught there and shown as a
        /// message.
        /// </summary>
        private TSAInfo tsi;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ListView listViewSignedFileProperties;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button buttonTimeStampCertificate;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBox1;

        public TimeStamp(TSAInfo timeStampInfo)
        {
            try
            {
                // This must run first, because the list view that ShowTSAInfo fills is created
                // here.
                InitializeComponent();

                tsi = timeStampInfo;

                ShowTSAInfo();
            }
            catch (Exception e) { MessageBox.Show("Eroare: " + e.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void ShowTSAInfo()
        {
            if (tsi == null) throw new Exception("Marca temporala nu este valida.");

            // Clearing first keeps a repeated call from duplicating rows.
            listViewSignedFileProperties.Items.Clear();
            // This instance is never added to the list, because each section replaces it with the
            // item returned by Items.Add.
            System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();

            // TSA Server name
            try
            {
                // The label row is added before its value is read, so a null Certificate leaves a
                // row with no value. The icon is also missing, because ImageIndex is set only
                // after the value.
                item = listViewSignedFileProperties.Items.Add(@"Server TSA");
                item.SubItems.Add(tsi.Certificate.GetNameInfo(X509NameType.SimpleName, false));
                // Index 24 is chart_organisation.png in the list built by InitializeComponent.
                item.ImageIndex = 24;
            }
            catch { }

            // Timestamp time
            try
            {
                // The offset in force at the stamp's date is added. For example, a 10:00 GenTime
                // in July shows 13:00 in Bucharest (+03:00), whatever the offset today.
                item = listViewSignedFileProperties.Items.Add(@"Data emiterii marcii");

                // translate UTC time to local time
                item.SubItems.Add(tsi.SignatureTime.ToLocalTime().ToString());

                item.ImageIndex = 25;
            }
            catch { }

            // Accuracy

            try
            {
                item = listViewSignedFileProperties.Items.Add(@"Acuratete");
                // Here the icon is set before the value is read, so it shows even if reading
                // Accuracy fails.
                item.ImageIndex = 33;

                // The parts are concatenated in order, and any part that is null or empty is
                // skipped. For example, Seconds "1", Milliseconds null and Microseconds "500" give
                // "1 sec. 500 micros. ", trailing space included.
                String s = String.Empty;

                if (!String.IsNullOrEmpty(tsi.Accuracy.Seconds)) 
                    s += tsi.Accuracy.Seconds + " sec. ";

                if (!String.IsNullOrEmpty(tsi.Accuracy.Milliseconds))
                    s += tsi.Accuracy.Milliseconds + " millis. ";

                if (!String.IsNullOrEmpty(tsi.Accuracy.Microseconds))
                    s += tsi.Accuracy.Microseconds + " micros. ";

                if (!String.IsNullOrEmpty(s)) item.SubItems.Add(s);
                else item.SubItems.Add("Informatie indisponibila");
            }
            catch { }

            // HASH Algorithms
            try
            {
                item = listViewSignedFileProperties.Items.Add(@"Algoritm semnare");
                // FriendlyName is empty for OIDs the system does not know, so the dotted value is
                // shown instead. A null HashAlgorithm leaves the row with neither value nor icon.
                if (!String.IsNullOrEmpty(tsi.HashAlgorithm.FriendlyName)) item.SubItems.Add(tsi.HashAlgorithm.FriendlyName);
                else item.SubItems.Add(tsi.HashAlgorithm.Value);

                item.ImageIndex = 23;
            }
            catch { }

            // Policy
            try 
            {
                item = listViewSignedFileProperties.Items.Add(@"Politica TSA");
                item.ImageIndex = 31;

                // An empty OID value shows the "not available" text, while a null Policy throws
                // and leaves the row without a value.
                if (!String.IsNullOrEmpty(tsi.Policy.Value))
                {
                    if (!String.IsNullOrEmpty(tsi.Policy.FriendlyName)) item.SubItems.Add(tsi.Policy.FriendlyName);
                    else item.SubItems.Add(tsi.Policy.Value);
                }

                else item.SubItems.Add("Politica TSA nu este disponibila");
            }
            catch { }

            // Serial number
            try 
            {
                item = listViewSignedFileProperties.Items.Add(@"Seria marcii");
                item.ImageIndex = 32;

                // The serial number is already a decimal string, which is shown as it is.
                if (!String.IsNullOrEmpty(tsi.SerialNumber)) item.SubItems.Add(tsi.SerialNumber);
                else item.SubItems.Add("Seria marcii nu este disponibila");
            }
            catch { }

            // Nonce value
            try
            {
                item = listViewSignedFileProperties.Items.Add(@"Nonce");
                item.ImageIndex = 30;

                if (!String.IsNullOrEmpty(tsi.Nonce)) item.SubItems.Add(tsi.Nonce);
                else item.SubItems.Add("Campul Nonce nu este disponibil");
            }
            catch { }

        }

        /// <summary>
        /// InitializeComponent also makes this button the form's CancelButton, so Esc closes the
        /// dialog too.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonTimeStampCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                // DisplayCertificate opens the Windows certificate dialog modally over this form.
                if (tsi.Certificate != null)
                    X509Certificate2UI.DisplayCertificate(tsi.Certificate);
                else
                    throw new Exception("Certificatul TSA nu est disponibil.");
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container holds the ImageList created with it in InitializeComponent, so
                // that list is disposed here.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeStamp));
            this.listViewSignedFileProperties = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.buttonTimeStampCertificate = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewSignedFileProperties
            // 
            this.listViewSignedFileProperties.AutoArrange = false;
            this.listViewSignedFileProperties.BackColor = System.Drawing.Color.White;
            this.listViewSignedFileProperties.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewSignedFileProperties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3});
            this.listViewSignedFileProperties.FullRowSelect = true;
            this.listViewSignedFileProperties.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewSignedFileProperties.Location = new System.Drawing.Point(6, 19);
            this.listViewSignedFileProperties.MultiSelect = false;
            this.listViewSignedFileProperties.Name = "listViewSignedFileProperties";
            this.listViewSignedFileProperties.ShowItemToolTips = true;
            this.listViewSignedFileProperties.Size = new System.Drawing.Size(352, 125);
            this.listViewSignedFileProperties.SmallImageList = this.imageList;
            this.listViewSignedFileProperties.TabIndex = 0;
            this.listViewSignedFileProperties.UseCompatibleStateImageBehavior = false;
            this.listViewSignedFileProperties.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Atribute";
            this.columnHeader2.Width = 126;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Valoare";
            this.columnHeader3.Width = 226;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Icon_32.ico");
            this.imageList.Images.SetKeyName(1, "Icon_33.ico");
            this.imageList.Images.SetKeyName(2, "CLOCK.BMP");
            this.imageList.Images.SetKeyName(3, "smtp.bmp");
            this.imageList.Images.SetKeyName(4, "soc.gif");
            this.imageList.Images.SetKeyName(5, "functia.ico");
            this.imageList.Images.SetKeyName(6, "ro.jpg");
            this.imageList.Images.SetKeyName(7, "certificate.gif");
            this.imageList.Images.SetKeyName(8, "algoritm.ico");
            this.imageList.Images.SetKeyName(9, "fisier.bmp");
            this.imageList.Images.SetKeyName(10, "ALERTS.BMP");
            this.imageList.Images.SetKeyName(11, "_information.bmp");
            this.imageList.Images.SetKeyName(12, "USER.BMP");
            this.imageList.Images.SetKeyName(13, "USERS.BMP");
            this.imageList.Images.SetKeyName(14, "Icon_40.ico");
            this.imageList.Images.SetKeyName(15, "transports.bmp");
            this.imageList.Images.SetKeyName(16, "Icon_96.ico");
            this.imageList.Images.SetKeyName(17, "valid.bmp");
            this.imageList.Images.SetKeyName(18, "warning.bmp");
            this.imageList.Images.SetKeyName(19, "error.bmp");
            this.imageList.Images.SetKeyName(20, "accept.png");
            this.imageList.Images.SetKeyName(21, "error.png");
            this.imageList.Images.SetKeyName(22, "exclamation.png");
            this.imageList.Images.SetKeyName(23, "key.png");
            this.imageList.Images.SetKeyName(24, @"chart_organisation.png");
            this.imageList.Images.SetKeyName(25, "clock.png");
            this.imageList.Images.SetKeyName(26, "pencil_add.png");
            this.imageList.Images.SetKeyName(27, "layout.png");
            this.imageList.Images.SetKeyName(28, "comment.png");
            this.imageList.Images.SetKeyName(29, "script_key.png");
            this.imageList.Images.SetKeyName(30, "textfield_key.png");
            this.imageList.Images.SetKeyName(31, "server_key.png");
            this.imageList.Images.SetKeyName(32, "database_edit.png");
            this.imageList.Images.SetKeyName(33, "time_go.png");
            // 
            // buttonTimeStampCertificate
            // 
            this.buttonTimeStampCertificate.Location = new System.Drawing.Point(11, 150);
            this.buttonTimeStampCertificate.Name = "buttonTimeStampCertificate";
            this.buttonTimeStampCertificate.Size = new System.Drawing.Size(159, 23);
            this.buttonTimeStampCertificate.TabIndex = 1;
            this.buttonTimeStampCertificate.Text = "Certificat marcare temporala";
            this.buttonTimeStampCertificate.UseVisualStyleBackColor = true;
            this.buttonTimeStampCertificate.Click += new System.EventHandler(this.buttonTimeStampCertificate_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.Location = new System.Drawing.Point(322, 193);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(50, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listViewSignedFileProperties);
            this.groupBox1.Controls.Add(this.buttonTimeStampCertificate);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(364, 179);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Marca temporala inclusa in semnatura";
            // 
            // TimeStamp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(379, 222);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeStamp";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Informatii marca temporala";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
