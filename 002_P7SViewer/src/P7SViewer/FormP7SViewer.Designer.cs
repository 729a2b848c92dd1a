namespace P7SViewer
{
    partial class FormP7SViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormP7SViewer));
            this.buttonQuit = new System.Windows.Forms.Button();
            this.buttonSelectSource = new System.Windows.Forms.Button();
            this.inputBox = new System.Windows.Forms.Label();
            this.labelSource = new System.Windows.Forms.Label();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.comboBoxSigners = new System.Windows.Forms.ComboBox();
            this.groupBoxSigners = new System.Windows.Forms.GroupBox();
            this.buttonCheckCert = new System.Windows.Forms.Button();
            this.listViewSignedFileProperties = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.labelSigners = new System.Windows.Forms.Label();
            this.buttonTimeStampInformation = new System.Windows.Forms.Button();
            this.buttonShowCertificate = new System.Windows.Forms.Button();
            this.buttonOpenUnsignedFile = new System.Windows.Forms.Button();
            this.buttonSaveUnsignedFile = new System.Windows.Forms.Button();
            this.statusStrip.SuspendLayout();
            this.groupBoxSigners.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonQuit
            // 
            this.buttonQuit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonQuit.Location = new System.Drawing.Point(320, 330);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(100, 24);
            this.buttonQuit.TabIndex = 6;
            this.buttonQuit.Text = "Iesire";
            this.buttonQuit.UseVisualStyleBackColor = true;
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            // 
            // buttonSelectSource
            // 
            this.buttonSelectSource.Location = new System.Drawing.Point(19, 28);
            this.buttonSelectSource.Name = "buttonSelectSource";
            this.buttonSelectSource.Size = new System.Drawing.Size(30, 20);
            this.buttonSelectSource.TabIndex = 1;
            this.buttonSelectSource.Tag = "95dc919ae173487142f2";
            this.buttonSelectSource.Text = "...";
            this.buttonSelectSource.UseVisualStyleBackColor = true;
            this.buttonSelectSource.Click += new System.EventHandler(this.buttonSelectSource_Click);
            // 
            // inputBox
            // 
            this.inputBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputBox.Location = new System.Drawing.Point(55, 28);
            this.inputBox.Name = "inputBox";
            this.inputBox.Size = new System.Drawing.Size(349, 20);
            this.inputBox.TabIndex = 2;
            this.inputBox.Text = "<niciun document selectat>";
            this.inputBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSource
            // 
            this.labelSource.AutoSize = true;
            this.labelSource.Location = new System.Drawing.Point(16, 11);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(87, 13);
            this.labelSource.TabIndex = 0;
            this.labelSource.Text = "Document sursa:";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 362);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(438, 22);
            this.statusStrip.TabIndex = 6;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(107, 17);
            this.toolStripStatusLabel.Text = "Trust Signer Viewer";
            // 
            // comboBoxSigners
            // 
            this.comboBoxSigners.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSigners.Enabled = false;
            this.comboBoxSigners.FormattingEnabled = true;
            this.comboBoxSigners.Location = new System.Drawing.Point(116, 21);
            this.comboBoxSigners.Name = "comboBoxSigners";
            this.comboBoxSigners.Size = new System.Drawing.Size(292, 21);
            this.comboBoxSigners.TabIndex = 1;
            this.comboBoxSigners.SelectedIndexChanged += new System.EventHandler(this.comboBoxSigners_SelectedIndexChanged);
            // 
            // groupBoxSigners
            // 
            this.groupBoxSigners.Controls.Add(this.buttonCheckCert);
            this.groupBoxSigners.Controls.Add(this.listViewSignedFileProperties);
            this.groupBoxSigners.Controls.Add(this.labelSigners);
            this.groupBoxSigners.Controls.Add(this.comboBoxSigners);
            this.groupBoxSigners.Controls.Add(this.buttonTimeStampInformation);
            this.groupBoxSigners.Controls.Add(this.buttonShowCertificate);
            this.groupBoxSigners.Location = new System.Drawing.Point(12, 54);
            this.groupBoxSigners.Name = "groupBoxSigners";
            this.groupBoxSigners.Size = new System.Drawing.Size(414, 257);
            this.groupBoxSigners.TabIndex = 3;
            this.groupBoxSigners.TabStop = false;
            this.groupBoxSigners.Text = "Detalii despre documentul semnat";
            // 
            // buttonCheckCert
            // 
            this.buttonCheckCert.Enabled = false;
            this.buttonCheckCert.Location = new System.Drawing.Point(116, 216);
            this.buttonCheckCert.Name = "buttonCheckCert";
            this.buttonCheckCert.Size = new System.Drawing.Size(108, 23);
            this.buttonCheckCert.TabIndex = 5;
            this.buttonCheckCert.Text = "Verifica certificat";
            this.buttonCheckCert.UseVisualStyleBackColor = true;
            this.buttonCheckCert.Click += new System.EventHandler(this.buttonCheckCert_Click);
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
            this.listViewSignedFileProperties.Location = new System.Drawing.Point(6, 46);
            this.listViewSignedFileProperties.MultiSelect = false;
            this.listViewSignedFileProperties.Name = "listViewSignedFileProperties";
            this.listViewSignedFileProperties.ShowItemToolTips = true;
            this.listViewSignedFileProperties.Size = new System.Drawing.Size(402, 160);
            this.listViewSignedFileProperties.SmallImageList = this.imageList;
            this.listViewSignedFileProperties.TabIndex = 2;
            this.listViewSignedFileProperties.UseCompatibleStateImageBehavior = false;
            this.listViewSignedFileProperties.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "";
            this.columnHeader2.Width = 196;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "";
            this.columnHeader3.Width = 206;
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
            this.imageList.Images.SetKeyName(24, "chart_organisation.png");
            this.imageList.Images.SetKeyName(25, "clock.png");
            this.imageList.Images.SetKeyName(26, "pencil_add.png");
            this.imageList.Images.SetKeyName(27, "layout.png");
            this.imageList.Images.SetKeyName(28, "comment.png");
            this.imageList.Images.SetKeyName(29, "script_key.png");
            // 
            // labelSigners
            // 
            this.labelSigners.Location = new System.Drawing.Point(6, 24);
            this.labelSigners.Name = "labelSigners";
            this.labelSigners.Size = new System.Drawing.Size(104, 13);
            this.labelSigners.TabIndex = 0;
            this.labelSigners.Text = "Semnaturi:";
            // 
            // buttonTimeStampInformation
            // 
            this.buttonTimeStampInformation.Enabled = false;
            this.buttonTimeStampInformation.Location = new System.Drawing.Point(230, 216);
            this.buttonTimeStampInformation.Name = "buttonTimeStampInformation";
            this.buttonTimeStampInformation.Size = new System.Drawing.Size(178, 23);
            this.buttonTimeStampInformation.TabIndex = 4;
            this.buttonTimeStampInformation.Text = "Informatii marca temporala";
            this.buttonTimeStampInformation.UseVisualStyleBackColor = true;
            this.buttonTimeStampInformation.Click += new System.EventHandler(this.buttonTimeStampInformation_Click);
            // 
            // buttonShowCertificate
            // 
            this.buttonShowCertificate.Enabled = false;
            this.buttonShowCertificate.Location = new System.Drawing.Point(6, 216);
            this.buttonShowCertificate.Name = "buttonShowCertificate";
            this.buttonShowCertificate.Size = new System.Drawing.Size(104, 23);
            this.buttonShowCertificate.TabIndex = 3;
            this.buttonShowCertificate.Text = "Certificat digital";
            this.buttonShowCertificate.UseVisualStyleBackColor = true;
            this.buttonShowCertificate.Click += new System.EventHandler(this.buttonShowCertificate_Click);
            // 
            // buttonOpenUnsignedFile
            // 
            this.buttonOpenUnsignedFile.Enabled = false;
            this.buttonOpenUnsignedFile.Location = new System.Drawing.Point(12, 330);
            this.buttonOpenUnsignedFile.Name = "buttonOpenUnsignedFile";
            this.buttonOpenUnsignedFile.Size = new System.Drawing.Size(110, 24);
            this.buttonOpenUnsignedFile.TabIndex = 4;
            this.buttonOpenUnsignedFile.Text = "Deschide";
            this.buttonOpenUnsignedFile.UseVisualStyleBackColor = true;
            this.buttonOpenUnsignedFile.Click += new System.EventHandler(this.buttonOpenFile_Click);
            // 
            // buttonSaveUnsignedFile
            // 
            this.buttonSaveUnsignedFile.Enabled = false;
            this.buttonSaveUnsignedFile.Location = new System.Drawing.Point(128, 330);
            this.buttonSaveUnsignedFile.Name = "buttonSaveUnsignedFile";
            this.buttonSaveUnsignedFile.Size = new System.Drawing.Size(118, 24);
            this.buttonSaveUnsignedFile.TabIndex = 5;
            this.buttonSaveUnsignedFile.Text = "Salveaza";
            this.buttonSaveUnsignedFile.UseVisualStyleBackColor = true;
            this.buttonSaveUnsignedFile.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // FormP7SViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonQuit;
            this.ClientSize = new System.Drawing.Size(438, 384);
            this.Controls.Add(this.buttonSaveUnsignedFile);
            this.Controls.Add(this.buttonOpenUnsignedFile);
            this.Controls.Add(this.groupBoxSigners);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.labelSource);
            this.Controls.Add(this.buttonSelectSource);
            this.Controls.Add(this.inputBox);
            this.Controls.Add(this.buttonQuit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormP7SViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Trust Signer Viewer";
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.groupBoxSigners.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonQuit;
        private System.Windows.Forms.Button buttonSelectSource;
        private System.Windows.Forms.Label inputBox;
        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ComboBox comboBoxSigners;
        private System.Windows.Forms.GroupBox groupBoxSigners;
        private System.Windows.Forms.Label labelSigners;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button buttonOpenUnsignedFile;
        private System.Windows.Forms.Button buttonSaveUnsignedFile;
        private System.Windows.Forms.ListView listViewSignedFileProperties;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button buttonShowCertificate;
        private System.Windows.Forms.Button buttonTimeStampInformation;
        private System.Windows.Forms.Button buttonCheckCert;
    }
}
