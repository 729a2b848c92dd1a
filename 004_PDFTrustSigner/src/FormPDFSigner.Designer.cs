using System.Windows.Forms;
namespace PDFTrustSigner
{
    partial class FormPDFSigner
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPDFSigner));
            this.inputBox = new System.Windows.Forms.TextBox();
            this.buttonSelectSource = new System.Windows.Forms.Button();
            this.outputBox = new System.Windows.Forms.TextBox();
            this.buttonSelectDestination = new System.Windows.Forms.Button();
            this.labelSigningReason = new System.Windows.Forms.Label();
            this.buttonQuit = new System.Windows.Forms.Button();
            this.checkBoxShowSignature = new System.Windows.Forms.CheckBox();
            this.comboBoxBasicSignaturePage = new System.Windows.Forms.ComboBox();
            this.comboBoxBasicSignaturePosition = new System.Windows.Forms.ComboBox();
            this.labelDestination = new System.Windows.Forms.Label();
            this.labelSource = new System.Windows.Forms.Label();
            this.radioButtonSingleDocument = new System.Windows.Forms.RadioButton();
            this.radioButtonFolderWithDocuments = new System.Windows.Forms.RadioButton();
            this.locationText = new System.Windows.Forms.TextBox();
            this.labelSigningLocation = new System.Windows.Forms.Label();
            this.groupBoxOptions = new System.Windows.Forms.GroupBox();
            this.labelTimestampingServer = new System.Windows.Forms.Label();
            this.comboBoxTimestampingServer = new System.Windows.Forms.ComboBox();
            this.checkBoxTSAAuth = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelUsername = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.checkBoxTimestampDocument = new System.Windows.Forms.CheckBox();
            this.reasonText = new System.Windows.Forms.ComboBox();
            this.checkBoxCertify = new System.Windows.Forms.CheckBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarSign = new System.Windows.Forms.ToolStripProgressBar();
            this.groupBoxPath = new System.Windows.Forms.GroupBox();
            this.comboBoxHash = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelDigitallySign = new System.Windows.Forms.Label();
            this.buttonOpenSignedDocument = new System.Windows.Forms.Button();
            this.buttonSign = new System.Windows.Forms.Button();
            this.buttonAbout = new System.Windows.Forms.Button();
            this.groupBoxSignaturePosition = new System.Windows.Forms.GroupBox();
            this.textBoxAdvancedHeight = new System.Windows.Forms.TextBox();
            this.textBoxAdvancedWidth = new System.Windows.Forms.TextBox();
            this.textBoxAdvancedYCoord = new System.Windows.Forms.TextBox();
            this.labelAdvancedHeight = new System.Windows.Forms.Label();
            this.textBoxAdvancedXCoord = new System.Windows.Forms.TextBox();
            this.labelAdvancedWidth = new System.Windows.Forms.Label();
            this.labelAdvancedTopRight = new System.Windows.Forms.Label();
            this.labelAdvancedTopLeft = new System.Windows.Forms.Label();
            this.radioButtonAdvancedSignature = new System.Windows.Forms.RadioButton();
            this.radioButtonBasicSignature = new System.Windows.Forms.RadioButton();
            this.labelBasicPage = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxIncludeImage = new System.Windows.Forms.CheckBox();
            this.groupBoxSignatureImage = new System.Windows.Forms.GroupBox();
            this.radioButtonImageNoText = new System.Windows.Forms.RadioButton();
            this.radioButtonImageAndText = new System.Windows.Forms.RadioButton();
            this.radioButtonImageAsBackgorund = new System.Windows.Forms.RadioButton();
            this.textBoxImageFile = new System.Windows.Forms.TextBox();
            this.buttonSelectImage = new System.Windows.Forms.Button();
            groupBoxOptions.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.groupBoxPath.SuspendLayout();
            this.groupBoxSignaturePosition.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxSignatureImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // inputBox
            // 
            this.inputBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputBox.Location = new System.Drawing.Point(44, 74);
            this.inputBox.Name = "inputBox";
            this.inputBox.Size = new System.Drawing.Size(367, 20);
            this.inputBox.TabIndex = 3;
            // 
            // buttonSelectSource
            // 
            this.buttonSelectSource.Location = new System.Drawing.Point(6, 74);
            this.buttonSelectSource.Name = "buttonSelectSource";
            this.buttonSelectSource.Size = new System.Drawing.Size(32, 20);
            this.buttonSelectSource.TabIndex = 2;
            this.buttonSelectSource.Text = "...";
            this.buttonSelectSource.UseVisualStyleBackColor = true;
            this.buttonSelectSource.Click += new System.EventHandler(this.buttonSource_Click);
            // 
            // outputBox
            // 
            this.outputBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outputBox.Location = new System.Drawing.Point(44, 125);
            this.outputBox.Name = "outputBox";
            this.outputBox.Size = new System.Drawing.Size(367, 20);
            this.outputBox.TabIndex = 5;
            // 
            // buttonSelectDestination
            // 
            this.buttonSelectDestination.Location = new System.Drawing.Point(6, 125);
            this.buttonSelectDestination.Name = "buttonSelectDestination";
            this.buttonSelectDestination.Size = new System.Drawing.Size(32, 20);
            this.buttonSelectDestination.TabIndex = 4;
            this.buttonSelectDestination.Text = "...";
            this.buttonSelectDestination.UseVisualStyleBackColor = true;
            this.buttonSelectDestination.Click += new System.EventHandler(this.buttonDestination_Click);
            // 
            // labelSigningReason
            // 
            this.labelSigningReason.AutoSize = true;
            this.labelSigningReason.Location = new System.Drawing.Point(6, 22);
            this.labelSigningReason.Name = "labelSigningReason";
            this.labelSigningReason.Size = new System.Drawing.Size(85, 13);
            this.labelSigningReason.TabIndex = 29;
            this.labelSigningReason.Text = "Motivul semnării:";
            // 
            // buttonQuit
            // 
            this.buttonQuit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonQuit.Location = new System.Drawing.Point(777, 345);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(75, 23);
            this.buttonQuit.TabIndex = 7;
            this.buttonQuit.Text = "Ieșire";
            this.buttonQuit.UseVisualStyleBackColor = true;
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            // 
            // checkBoxShowSignature
            // 
            this.checkBoxShowSignature.AutoSize = true;
            this.checkBoxShowSignature.Checked = true;
            this.checkBoxShowSignature.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowSignature.Location = new System.Drawing.Point(9, 116);
            this.checkBoxShowSignature.Name = "checkBoxShowSignature";
            this.checkBoxShowSignature.Size = new System.Drawing.Size(179, 17);
            this.checkBoxShowSignature.TabIndex = 0;
            this.checkBoxShowSignature.Text = "Afișează semnatura in document";
            this.checkBoxShowSignature.UseVisualStyleBackColor = true;
            this.checkBoxShowSignature.CheckedChanged += new System.EventHandler(this.checkBoxVisible_CheckedChanged);
            // 
            // comboBoxBasicSignaturePage
            // 
            this.comboBoxBasicSignaturePage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBasicSignaturePage.FormattingEnabled = true;
            this.comboBoxBasicSignaturePage.Location = new System.Drawing.Point(63, 21);
            this.comboBoxBasicSignaturePage.Name = "comboBoxBasicSignaturePage";
            this.comboBoxBasicSignaturePage.Size = new System.Drawing.Size(94, 21);
            this.comboBoxBasicSignaturePage.TabIndex = 0;
            // 
            // comboBoxBasicSignaturePosition
            // 
            this.comboBoxBasicSignaturePosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBasicSignaturePosition.FormattingEnabled = true;
            this.comboBoxBasicSignaturePosition.Location = new System.Drawing.Point(63, 53);
            this.comboBoxBasicSignaturePosition.Name = "comboBoxBasicSignaturePosition";
            this.comboBoxBasicSignaturePosition.Size = new System.Drawing.Size(94, 21);
            this.comboBoxBasicSignaturePosition.TabIndex = 3;
            // 
            // labelDestination
            // 
            this.labelDestination.AutoSize = true;
            this.labelDestination.Location = new System.Drawing.Point(6, 106);
            this.labelDestination.Name = "labelDestination";
            this.labelDestination.Size = new System.Drawing.Size(99, 13);
            this.labelDestination.TabIndex = 29;
            this.labelDestination.Text = "Selectați destinația:";
            // 
            // labelSource
            // 
            this.labelSource.AutoSize = true;
            this.labelSource.Location = new System.Drawing.Point(6, 55);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(79, 13);
            this.labelSource.TabIndex = 29;
            this.labelSource.Text = "Selectați sursa:";
            // 
            // radioButtonSingleDocument
            // 
            this.radioButtonSingleDocument.AutoSize = true;
            this.radioButtonSingleDocument.Checked = true;
            this.radioButtonSingleDocument.Location = new System.Drawing.Point(127, 27);
            this.radioButtonSingleDocument.Name = "radioButtonSingleDocument";
            this.radioButtonSingleDocument.Size = new System.Drawing.Size(120, 17);
            this.radioButtonSingleDocument.TabIndex = 0;
            this.radioButtonSingleDocument.TabStop = true;
            this.radioButtonSingleDocument.Text = "Un singur document";
            this.radioButtonSingleDocument.UseVisualStyleBackColor = true;
            this.radioButtonSingleDocument.CheckedChanged += new System.EventHandler(this.radioButtonFile_CheckedChanged);
            // 
            // radioButtonFolderWithDocuments
            // 
            this.radioButtonFolderWithDocuments.AutoSize = true;
            this.radioButtonFolderWithDocuments.Location = new System.Drawing.Point(264, 27);
            this.radioButtonFolderWithDocuments.Name = "radioButtonFolderWithDocuments";
            this.radioButtonFolderWithDocuments.Size = new System.Drawing.Size(148, 17);
            this.radioButtonFolderWithDocuments.TabIndex = 1;
            this.radioButtonFolderWithDocuments.Text = "Un director cu documente";
            this.radioButtonFolderWithDocuments.UseVisualStyleBackColor = true;
            this.radioButtonFolderWithDocuments.CheckedChanged += new System.EventHandler(this.radioButtonFile_CheckedChanged);
            // 
            // locationText
            // 
            this.locationText.Location = new System.Drawing.Point(9, 83);
            this.locationText.Name = "locationText";
            this.locationText.Size = new System.Drawing.Size(223, 20);
            this.locationText.TabIndex = 1;
            // 
            // labelSigningLocation
            // 
            this.labelSigningLocation.AutoSize = true;
            this.labelSigningLocation.Location = new System.Drawing.Point(6, 67);
            this.labelSigningLocation.Name = "labelSigningLocation";
            this.labelSigningLocation.Size = new System.Drawing.Size(45, 13);
            this.labelSigningLocation.TabIndex = 29;
            this.labelSigningLocation.Text = "Locație:";
            // 
            // groupBoxOptions
            // 
            this.groupBoxOptions.Controls.Add(this.labelTimestampingServer);
            this.groupBoxOptions.Controls.Add(this.comboBoxTimestampingServer);
            this.groupBoxOptions.Controls.Add(this.checkBoxTSAAuth);
            this.groupBoxOptions.Controls.Add(this.textBoxPassword);
            this.groupBoxOptions.Controls.Add(this.labelPassword);
            this.groupBoxOptions.Controls.Add(this.labelUsername);
            this.groupBoxOptions.Controls.Add(this.textBoxUsername);
            this.groupBoxOptions.Controls.Add(this.checkBoxTimestampDocument);
            this.groupBoxOptions.Location = new System.Drawing.Point(12, 206);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.Size = new System.Drawing.Size(423, 123);
            this.groupBoxOptions.TabIndex = 4;
            this.groupBoxOptions.TabStop = false;
            this.groupBoxOptions.Text = "Opțiuni marcare temporală";
            // 
            // labelTimestampingServer
            // 
            this.labelTimestampingServer.AutoSize = true;
            this.labelTimestampingServer.Location = new System.Drawing.Point(162, 23);
            this.labelTimestampingServer.Name = "labelTimestampingServer";
            this.labelTimestampingServer.Size = new System.Drawing.Size(41, 13);
            this.labelTimestampingServer.TabIndex = 1;
            this.labelTimestampingServer.Text = "Server:";
            // 
            // comboBoxTimestampingServer
            // 
            this.comboBoxTimestampingServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTimestampingServer.Enabled = false;
            this.comboBoxTimestampingServer.FormattingEnabled = true;
            this.comboBoxTimestampingServer.Items.AddRange(new object[] {
            "Server Demonstrativ",
            "Server Oficial (necesita autentificare)"});
            this.comboBoxTimestampingServer.Location = new System.Drawing.Point(208, 19);
            this.comboBoxTimestampingServer.Name = "comboBoxTimestampingServer";
            this.comboBoxTimestampingServer.Size = new System.Drawing.Size(203, 21);
            this.comboBoxTimestampingServer.TabIndex = 2;
            // 
            // checkBoxTSAAuth
            // 
            this.checkBoxTSAAuth.AutoSize = true;
            this.checkBoxTSAAuth.Enabled = false;
            this.checkBoxTSAAuth.Location = new System.Drawing.Point(9, 65);
            this.checkBoxTSAAuth.Name = "checkBoxTSAAuth";
            this.checkBoxTSAAuth.Size = new System.Drawing.Size(274, 17);
            this.checkBoxTSAAuth.TabIndex = 3;
            this.checkBoxTSAAuth.Text = "Serverul de marcare temporală necesită autentificare";
            this.checkBoxTSAAuth.UseVisualStyleBackColor = true;
            this.checkBoxTSAAuth.CheckedChanged += new System.EventHandler(this.checkBoxTSAAuth_CheckedChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Enabled = false;
            this.textBoxPassword.Location = new System.Drawing.Point(284, 88);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(127, 20);
            this.textBoxPassword.TabIndex = 7;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Enabled = false;
            this.labelPassword.Location = new System.Drawing.Point(240, 91);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(40, 13);
            this.labelPassword.TabIndex = 6;
            this.labelPassword.Text = "Parolă:";
            // 
            // labelUsername
            // 
            this.labelUsername.AutoSize = true;
            this.labelUsername.Enabled = false;
            this.labelUsername.Location = new System.Drawing.Point(6, 92);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(58, 13);
            this.labelUsername.TabIndex = 4;
            this.labelUsername.Text = "Username:";
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.Enabled = false;
            this.textBoxUsername.Location = new System.Drawing.Point(66, 89);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(133, 20);
            this.textBoxUsername.TabIndex = 5;
            // 
            // checkBoxTimestampDocument
            // 
            this.checkBoxTimestampDocument.AutoSize = true;
            this.checkBoxTimestampDocument.Location = new System.Drawing.Point(9, 23);
            this.checkBoxTimestampDocument.Name = "checkBoxTimestampDocument";
            this.checkBoxTimestampDocument.Size = new System.Drawing.Size(144, 17);
            this.checkBoxTimestampDocument.TabIndex = 0;
            this.checkBoxTimestampDocument.Text = "Adaugă marcă temporală";
            this.checkBoxTimestampDocument.UseVisualStyleBackColor = true;
            this.checkBoxTimestampDocument.CheckedChanged += new System.EventHandler(this.checkBoxTSA_CheckedChanged);
            // 
            // reasonText
            // 
            this.reasonText.FormattingEnabled = true;
            this.reasonText.Location = new System.Drawing.Point(9, 39);
            this.reasonText.Name = "reasonText";
            this.reasonText.Size = new System.Drawing.Size(223, 21);
            this.reasonText.TabIndex = 0;
            // 
            // checkBoxCertify
            // 
            this.checkBoxCertify.AutoSize = true;
            this.checkBoxCertify.Location = new System.Drawing.Point(9, 159);
            this.checkBoxCertify.Name = "checkBoxCertify";
            this.checkBoxCertify.Size = new System.Drawing.Size(159, 17);
            this.checkBoxCertify.TabIndex = 1;
            this.checkBoxCertify.Text = "Certifică documentul semnat";
            this.checkBoxCertify.UseVisualStyleBackColor = true;
            this.checkBoxCertify.CheckedChanged += new System.EventHandler(this.checkBoxTSA_CheckedChanged);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBarSign});
            this.statusStrip.Location = new System.Drawing.Point(0, 387);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(869, 22);
            this.statusStrip.TabIndex = 9;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(93, 17);
            this.toolStripStatusLabel.Text = "PDF Trust Signer";
            // 
            // toolStripProgressBarSign
            // 
            this.toolStripProgressBarSign.Minimum = 1;
            this.toolStripProgressBarSign.Name = "toolStripProgressBarSign";
            this.toolStripProgressBarSign.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBarSign.Value = 1;
            this.toolStripProgressBarSign.Visible = false;
            // 
            // groupBoxPath
            // 
            this.groupBoxPath.Controls.Add(this.comboBoxHash);
            this.groupBoxPath.Controls.Add(this.label1);
            this.groupBoxPath.Controls.Add(this.labelDigitallySign);
            this.groupBoxPath.Controls.Add(this.buttonSelectDestination);
            this.groupBoxPath.Controls.Add(this.labelDestination);
            this.groupBoxPath.Controls.Add(this.outputBox);
            this.groupBoxPath.Controls.Add(this.radioButtonFolderWithDocuments);
            this.groupBoxPath.Controls.Add(this.labelSource);
            this.groupBoxPath.Controls.Add(this.radioButtonSingleDocument);
            this.groupBoxPath.Controls.Add(this.buttonSelectSource);
            this.groupBoxPath.Controls.Add(this.inputBox);
            this.groupBoxPath.Location = new System.Drawing.Point(12, 9);
            this.groupBoxPath.Name = "groupBoxPath";
            this.groupBoxPath.Size = new System.Drawing.Size(423, 191);
            this.groupBoxPath.TabIndex = 0;
            this.groupBoxPath.TabStop = false;
            this.groupBoxPath.Text = "Selecția documentelor";
            // 
            // comboBoxHash
            // 
            this.comboBoxHash.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHash.FormattingEnabled = true;
            this.comboBoxHash.Items.AddRange(new object[] {
            "SHA1",
            "SHA256"});
            this.comboBoxHash.Location = new System.Drawing.Point(111, 159);
            this.comboBoxHash.Name = "comboBoxHash";
            this.comboBoxHash.Size = new System.Drawing.Size(81, 21);
            this.comboBoxHash.TabIndex = 37;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 162);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 13);
            this.label1.TabIndex = 36;
            this.label1.Text = "Algoritm semnatura:";
            // 
            // labelDigitallySign
            // 
            this.labelDigitallySign.AutoSize = true;
            this.labelDigitallySign.Location = new System.Drawing.Point(6, 29);
            this.labelDigitallySign.Name = "labelDigitallySign";
            this.labelDigitallySign.Size = new System.Drawing.Size(109, 13);
            this.labelDigitallySign.TabIndex = 35;
            this.labelDigitallySign.Text = "Semnează electronic:";
            // 
            // buttonOpenSignedDocument
            // 
            this.buttonOpenSignedDocument.Enabled = false;
            this.buttonOpenSignedDocument.Location = new System.Drawing.Point(177, 345);
            this.buttonOpenSignedDocument.Name = "buttonOpenSignedDocument";
            this.buttonOpenSignedDocument.Size = new System.Drawing.Size(153, 23);
            this.buttonOpenSignedDocument.TabIndex = 6;
            this.buttonOpenSignedDocument.Text = "Deschide document semnat";
            this.buttonOpenSignedDocument.UseVisualStyleBackColor = true;
            this.buttonOpenSignedDocument.Click += new System.EventHandler(this.buttonOpenSigned_Click);
            // 
            // buttonSign
            // 
            this.buttonSign.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSign.Location = new System.Drawing.Point(18, 345);
            this.buttonSign.Name = "buttonSign";
            this.buttonSign.Size = new System.Drawing.Size(147, 23);
            this.buttonSign.TabIndex = 5;
            this.buttonSign.Text = "Semnează electronic";
            this.buttonSign.UseVisualStyleBackColor = true;
            this.buttonSign.Click += new System.EventHandler(this.buttonSign_Click);
            // 
            // buttonAbout
            // 
            this.buttonAbout.Location = new System.Drawing.Point(706, 345);
            this.buttonAbout.Name = "buttonAbout";
            this.buttonAbout.Size = new System.Drawing.Size(25, 23);
            this.buttonAbout.TabIndex = 8;
            this.buttonAbout.Text = "?";
            this.buttonAbout.UseVisualStyleBackColor = true;
            this.buttonAbout.Visible = false;
            this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
            // 
            // groupBoxSignaturePosition
            // 
            this.groupBoxSignaturePosition.Controls.Add(this.textBoxAdvancedHeight);
            this.groupBoxSignaturePosition.Controls.Add(this.textBoxAdvancedWidth);
            this.groupBoxSignaturePosition.Controls.Add(this.textBoxAdvancedYCoord);
            this.groupBoxSignaturePosition.Controls.Add(this.labelAdvancedHeight);
            this.groupBoxSignaturePosition.Controls.Add(this.textBoxAdvancedXCoord);
            this.groupBoxSignaturePosition.Controls.Add(this.labelAdvancedWidth);
            this.groupBoxSignaturePosition.Controls.Add(this.labelAdvancedTopRight);
            this.groupBoxSignaturePosition.Controls.Add(this.labelAdvancedTopLeft);
            this.groupBoxSignaturePosition.Controls.Add(this.radioButtonAdvancedSignature);
            this.groupBoxSignaturePosition.Controls.Add(this.comboBoxBasicSignaturePage);
            this.groupBoxSignaturePosition.Controls.Add(this.radioButtonBasicSignature);
            this.groupBoxSignaturePosition.Controls.Add(this.comboBoxBasicSignaturePosition);
            this.groupBoxSignaturePosition.Controls.Add(this.labelBasicPage);
            this.groupBoxSignaturePosition.Location = new System.Drawing.Point(691, 12);
            this.groupBoxSignaturePosition.Name = "groupBoxSignaturePosition";
            this.groupBoxSignaturePosition.Size = new System.Drawing.Size(173, 188);
            this.groupBoxSignaturePosition.TabIndex = 3;
            this.groupBoxSignaturePosition.TabStop = false;
            this.groupBoxSignaturePosition.Text = "Poziția semnăturii în document";
            // 
            // textBoxAdvancedHeight
            // 
            this.textBoxAdvancedHeight.Enabled = false;
            this.textBoxAdvancedHeight.Location = new System.Drawing.Point(129, 155);
            this.textBoxAdvancedHeight.MaxLength = 4;
            this.textBoxAdvancedHeight.Name = "textBoxAdvancedHeight";
            this.textBoxAdvancedHeight.Size = new System.Drawing.Size(32, 20);
            this.textBoxAdvancedHeight.TabIndex = 7;
            // 
            // textBoxAdvancedWidth
            // 
            this.textBoxAdvancedWidth.Enabled = false;
            this.textBoxAdvancedWidth.Location = new System.Drawing.Point(129, 127);
            this.textBoxAdvancedWidth.MaxLength = 4;
            this.textBoxAdvancedWidth.Name = "textBoxAdvancedWidth";
            this.textBoxAdvancedWidth.Size = new System.Drawing.Size(32, 20);
            this.textBoxAdvancedWidth.TabIndex = 6;
            // 
            // textBoxAdvancedYCoord
            // 
            this.textBoxAdvancedYCoord.Enabled = false;
            this.textBoxAdvancedYCoord.Location = new System.Drawing.Point(33, 155);
            this.textBoxAdvancedYCoord.MaxLength = 4;
            this.textBoxAdvancedYCoord.Name = "textBoxAdvancedYCoord";
            this.textBoxAdvancedYCoord.Size = new System.Drawing.Size(32, 20);
            this.textBoxAdvancedYCoord.TabIndex = 5;
            // 
            // labelAdvancedHeight
            // 
            this.labelAdvancedHeight.AutoSize = true;
            this.labelAdvancedHeight.Enabled = false;
            this.labelAdvancedHeight.Location = new System.Drawing.Point(78, 158);
            this.labelAdvancedHeight.Name = "labelAdvancedHeight";
            this.labelAdvancedHeight.Size = new System.Drawing.Size(46, 13);
            this.labelAdvancedHeight.TabIndex = 11;
            this.labelAdvancedHeight.Text = "Inălțime:";
            // 
            // textBoxAdvancedXCoord
            // 
            this.textBoxAdvancedXCoord.Enabled = false;
            this.textBoxAdvancedXCoord.Location = new System.Drawing.Point(33, 127);
            this.textBoxAdvancedXCoord.MaxLength = 4;
            this.textBoxAdvancedXCoord.Name = "textBoxAdvancedXCoord";
            this.textBoxAdvancedXCoord.Size = new System.Drawing.Size(32, 20);
            this.textBoxAdvancedXCoord.TabIndex = 4;
            // 
            // labelAdvancedWidth
            // 
            this.labelAdvancedWidth.AutoSize = true;
            this.labelAdvancedWidth.Enabled = false;
            this.labelAdvancedWidth.Location = new System.Drawing.Point(83, 130);
            this.labelAdvancedWidth.Name = "labelAdvancedWidth";
            this.labelAdvancedWidth.Size = new System.Drawing.Size(41, 13);
            this.labelAdvancedWidth.TabIndex = 9;
            this.labelAdvancedWidth.Text = "Lățime:";
            // 
            // labelAdvancedTopRight
            // 
            this.labelAdvancedTopRight.AutoSize = true;
            this.labelAdvancedTopRight.Enabled = false;
            this.labelAdvancedTopRight.Location = new System.Drawing.Point(13, 158);
            this.labelAdvancedTopRight.Name = "labelAdvancedTopRight";
            this.labelAdvancedTopRight.Size = new System.Drawing.Size(17, 13);
            this.labelAdvancedTopRight.TabIndex = 7;
            this.labelAdvancedTopRight.Text = "Y:";
            // 
            // labelAdvancedTopLeft
            // 
            this.labelAdvancedTopLeft.AutoSize = true;
            this.labelAdvancedTopLeft.Enabled = false;
            this.labelAdvancedTopLeft.Location = new System.Drawing.Point(12, 130);
            this.labelAdvancedTopLeft.Name = "labelAdvancedTopLeft";
            this.labelAdvancedTopLeft.Size = new System.Drawing.Size(17, 13);
            this.labelAdvancedTopLeft.TabIndex = 5;
            this.labelAdvancedTopLeft.Text = "X:";
            // 
            // radioButtonAdvancedSignature
            // 
            this.radioButtonAdvancedSignature.AutoSize = true;
            this.radioButtonAdvancedSignature.Location = new System.Drawing.Point(6, 99);
            this.radioButtonAdvancedSignature.Name = "radioButtonAdvancedSignature";
            this.radioButtonAdvancedSignature.Size = new System.Drawing.Size(64, 17);
            this.radioButtonAdvancedSignature.TabIndex = 2;
            this.radioButtonAdvancedSignature.TabStop = true;
            this.radioButtonAdvancedSignature.Text = "Avansat";
            this.radioButtonAdvancedSignature.UseVisualStyleBackColor = true;
            this.radioButtonAdvancedSignature.CheckedChanged += new System.EventHandler(this.radioButtonAdvancedSignature_CheckedChanged);
            // 
            // radioButtonBasicSignature
            // 
            this.radioButtonBasicSignature.AutoSize = true;
            this.radioButtonBasicSignature.Checked = true;
            this.radioButtonBasicSignature.Location = new System.Drawing.Point(6, 54);
            this.radioButtonBasicSignature.Name = "radioButtonBasicSignature";
            this.radioButtonBasicSignature.Size = new System.Drawing.Size(56, 17);
            this.radioButtonBasicSignature.TabIndex = 1;
            this.radioButtonBasicSignature.TabStop = true;
            this.radioButtonBasicSignature.Text = "Simplu";
            this.radioButtonBasicSignature.UseVisualStyleBackColor = true;
            this.radioButtonBasicSignature.CheckedChanged += new System.EventHandler(this.radioButtonBasicSignature_CheckedChanged);
            // 
            // labelBasicPage
            // 
            this.labelBasicPage.AutoSize = true;
            this.labelBasicPage.Location = new System.Drawing.Point(17, 25);
            this.labelBasicPage.Name = "labelBasicPage";
            this.labelBasicPage.Size = new System.Drawing.Size(43, 13);
            this.labelBasicPage.TabIndex = 0;
            this.labelBasicPage.Text = "Pagina:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxCertify);
            this.groupBox1.Controls.Add(this.checkBoxIncludeImage);
            this.groupBox1.Controls.Add(this.checkBoxShowSignature);
            this.groupBox1.Controls.Add(this.labelSigningReason);
            this.groupBox1.Controls.Add(this.reasonText);
            this.groupBox1.Controls.Add(this.labelSigningLocation);
            this.groupBox1.Controls.Add(this.locationText);
            this.groupBox1.Location = new System.Drawing.Point(441, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(244, 188);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opțiuni semnatură electronică";
            // 
            // checkBoxIncludeImage
            // 
            this.checkBoxIncludeImage.AutoSize = true;
            this.checkBoxIncludeImage.Location = new System.Drawing.Point(9, 137);
            this.checkBoxIncludeImage.Name = "checkBoxIncludeImage";
            this.checkBoxIncludeImage.Size = new System.Drawing.Size(174, 17);
            this.checkBoxIncludeImage.TabIndex = 0;
            this.checkBoxIncludeImage.Text = "Include o imagine în semnatură";
            this.checkBoxIncludeImage.UseVisualStyleBackColor = true;
            this.checkBoxIncludeImage.CheckedChanged += new System.EventHandler(this.checkBoxIncludeImage_CheckedChanged);
            // 
            // groupBoxSignatureImage
            // 
            this.groupBoxSignatureImage.Controls.Add(this.radioButtonImageNoText);
            this.groupBoxSignatureImage.Controls.Add(this.radioButtonImageAndText);
            this.groupBoxSignatureImage.Controls.Add(this.radioButtonImageAsBackgorund);
            this.groupBoxSignatureImage.Controls.Add(this.textBoxImageFile);
            this.groupBoxSignatureImage.Controls.Add(this.buttonSelectImage);
            this.groupBoxSignatureImage.Enabled = false;
            this.groupBoxSignatureImage.Location = new System.Drawing.Point(441, 206);
            this.groupBoxSignatureImage.Name = "groupBoxSignatureImage";
            this.groupBoxSignatureImage.Size = new System.Drawing.Size(423, 123);
            this.groupBoxSignatureImage.TabIndex = 10;
            this.groupBoxSignatureImage.TabStop = false;
            this.groupBoxSignatureImage.Text = "Include imaginea în semnătură";
            // 
            // radioButtonImageNoText
            // 
            this.radioButtonImageNoText.AutoSize = true;
            this.radioButtonImageNoText.Location = new System.Drawing.Point(298, 73);
            this.radioButtonImageNoText.Name = "radioButtonImageNoText";
            this.radioButtonImageNoText.Size = new System.Drawing.Size(103, 17);
            this.radioButtonImageNoText.TabIndex = 4;
            this.radioButtonImageNoText.Text = "Imagine fără text";
            this.radioButtonImageNoText.UseVisualStyleBackColor = true;
            // 
            // radioButtonImageAndText
            // 
            this.radioButtonImageAndText.AutoSize = true;
            this.radioButtonImageAndText.Checked = true;
            this.radioButtonImageAndText.Location = new System.Drawing.Point(9, 73);
            this.radioButtonImageAndText.Name = "radioButtonImageAndText";
            this.radioButtonImageAndText.Size = new System.Drawing.Size(92, 17);
            this.radioButtonImageAndText.TabIndex = 4;
            this.radioButtonImageAndText.TabStop = true;
            this.radioButtonImageAndText.Text = "Imagine și text";
            this.radioButtonImageAndText.UseVisualStyleBackColor = true;
            // 
            // radioButtonImageAsBackgorund
            // 
            this.radioButtonImageAsBackgorund.AutoSize = true;
            this.radioButtonImageAsBackgorund.Location = new System.Drawing.Point(136, 73);
            this.radioButtonImageAsBackgorund.Name = "radioButtonImageAsBackgorund";
            this.radioButtonImageAsBackgorund.Size = new System.Drawing.Size(109, 17);
            this.radioButtonImageAsBackgorund.TabIndex = 4;
            this.radioButtonImageAsBackgorund.Text = "Imagine ca fundal";
            this.radioButtonImageAsBackgorund.UseVisualStyleBackColor = true;
            // 
            // textBoxImageFile
            // 
            this.textBoxImageFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxImageFile.Location = new System.Drawing.Point(44, 32);
            this.textBoxImageFile.Name = "textBoxImageFile";
            this.textBoxImageFile.Size = new System.Drawing.Size(367, 20);
            this.textBoxImageFile.TabIndex = 3;
            // 
            // buttonSelectImage
            // 
            this.buttonSelectImage.Location = new System.Drawing.Point(6, 32);
            this.buttonSelectImage.Name = "buttonSelectImage";
            this.buttonSelectImage.Size = new System.Drawing.Size(32, 20);
            this.buttonSelectImage.TabIndex = 2;
            this.buttonSelectImage.Text = "...";
            this.buttonSelectImage.UseVisualStyleBackColor = true;
            this.buttonSelectImage.Click += new System.EventHandler(this.buttonSelectImage_Click);
            // 
            // FormPDFSigner
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonQuit;
            this.ClientSize = new System.Drawing.Size(869, 409);
            this.Controls.Add(this.groupBoxSignatureImage);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxSignaturePosition);
            this.Controls.Add(this.buttonAbout);
            this.Controls.Add(this.buttonOpenSignedDocument);
            this.Controls.Add(this.groupBoxPath);
            this.Controls.Add(this.groupBoxOptions);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.buttonSign);
            this.Controls.Add(this.buttonQuit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormPDFSigner";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF Trust Signer";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormPDFSigner_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormPDFSigner_DragEnter);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPDFSigner_FormClosing);
            groupBoxOptions.ResumeLayout(false);
            groupBoxOptions.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.groupBoxPath.ResumeLayout(false);
            this.groupBoxPath.PerformLayout();
            this.groupBoxSignaturePosition.ResumeLayout(false);
            this.groupBoxSignaturePosition.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxSignatureImage.ResumeLayout(false);
            this.groupBoxSignatureImage.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox inputBox;
        private Button buttonSelectSource;
        private TextBox outputBox;
        private Button buttonSelectDestination;
        private Label labelSigningReason;
        private Button buttonQuit;
        private CheckBox checkBoxShowSignature;
        private ComboBox comboBoxBasicSignaturePage;
        private ComboBox comboBoxBasicSignaturePosition;
        private Label labelDestination;
        private Label labelSource;
        private RadioButton radioButtonSingleDocument;
        private RadioButton radioButtonFolderWithDocuments;
        private Label labelSigningLocation;
        private TextBox locationText;
        private GroupBox groupBoxOptions;
        private StatusStrip statusStrip;
        private GroupBox groupBoxPath;
        private Label labelDigitallySign;
        private Button buttonOpenSignedDocument;
        private Button buttonSign;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripProgressBar toolStripProgressBarSign;
        private ComboBox comboBoxTimestampingServer;
        private CheckBox checkBoxTimestampDocument;
        private Button buttonAbout;
        private ComboBox reasonText;
        private Label labelTimestampingServer;
        private CheckBox checkBoxCertify;
        private GroupBox groupBoxSignaturePosition;
        private TextBox textBoxAdvancedHeight;
        private TextBox textBoxAdvancedWidth;
        private TextBox textBoxAdvancedYCoord;
        private Label labelAdvancedHeight;
        private TextBox textBoxAdvancedXCoord;
        private Label labelAdvancedWidth;
        private Label labelAdvancedTopRight;
        private Label labelAdvancedTopLeft;
        private RadioButton radioButtonAdvancedSignature;
        private RadioButton radioButtonBasicSignature;
        private Label labelBasicPage;
        private GroupBox groupBox1;
        private CheckBox checkBoxTSAAuth;
        private TextBox textBoxPassword;
        private Label labelPassword;
        private Label labelUsername;
        private TextBox textBoxUsername;
        private GroupBox groupBoxSignatureImage;
        private RadioButton radioButtonImageAndText;
        private TextBox textBoxImageFile;
        private Button buttonSelectImage;
        private RadioButton radioButtonImageNoText;
        private CheckBox checkBoxIncludeImage;
        private RadioButton radioButtonImageAsBackgorund;
        private ComboBox comboBoxHash;
        private Label label1;
    }
}
