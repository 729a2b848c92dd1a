/*
 * Lets the user pick a CMS enveloped file, decodes it with EnvelopedCms, lists what its
 * unprotected attributes and recipient info reveal, and decrypts it on demand to open or save the
 * content. Loading runs ShowEncryptedFile, then IsEncryptedFile, then ShowRecipient, which calls
 * CanBeDecrypted to search the current user's personal store for a certificate with the
 * recipient's serial number and a private key. That certificate is kept in decryptionCert and the
 * loaded path in inputBox.Text, and DecryptFile reads both, so the open and save buttons only work
 * after a successful load. The open and save handlers take the content's file name from list row
 * 4, so ShowRecipient must keep its fixed row order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.Xml;

namespace FileDecryptor
{
	public class FormP7MViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonQuit;
		private System.Windows.Forms.Button buttonSelectSource;
		/// <summary>
		/// Holds the full path of the loaded file; DecryptFile, the document-name fallback and the
		/// save dialog's start folder all read it back from here.
		/// </summary>
		private System.Windows.Forms.Label inputBox;
		private System.Windows.Forms.Label labelSource;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
		private System.Windows.Forms.Label textBoxRecipient;
		private System.Windows.Forms.Button buttonShowCertificate;
		private System.Windows.Forms.GroupBox groupBoxSigners;
		private System.Windows.Forms.Label labelSigners;
		/// <summary>
		/// ShowRecipient fills six rows in fixed order: issuer, subject, signing date, algorithm,
		/// document name, decryption state; other methods address rows 0, 1 and 4 by index.
		/// </summary>
		private System.Windows.Forms.ListView listViewSignedFileProperties;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ImageList imageList;
		/// <summary>
		/// Certificate handed to DecryptFile; when the file cannot be decrypted it may instead hold
		/// the certificate read from the file's attributes, for display only.
		/// </summary>
		private X509Certificate2 decryptionCert;
		private System.Windows.Forms.Button buttonOpenUnsignedFile;
		private System.Windows.Forms.Button buttonSaveUnsignedFile;
		private System.ComponentModel.IContainer components;

		public FormP7MViewer()
		{
			InitializeComponent();
			SetLanguage();
		}

		/// <summary>
		/// Shows the form before loading so that any error box raised while reading the file
		/// appears over a visible window.
		/// </summary>
		public FormP7MViewer(string sourceFile)
		{
			InitializeComponent();
			SetLanguage();
			this.inputBox.Text = sourceFile;
			this.Show();
			ShowEncryptedFile(sourceFile);
		}

		/// <summary>
		/// Replaces the designer's texts with the StringEN texts; it must run after
		/// InitializeComponent, which creates the controls.
		/// </summary>
		void SetLanguage()
		{
			this.Text = StringEN.formP7MViewer;
			this.labelSource.Text = StringEN.labelSource;
			this.inputBox.Text = StringEN.labelNoFileSelected;
			this.groupBoxSigners.Text = StringEN.groupBoxSigners;
			this.labelSigners.Text = StringEN.labelSigners;
			this.buttonShowCertificate.Text = StringEN.buttonShowCertificate;
			this.buttonOpenUnsignedFile.Text = StringEN.buttonOpenUnsignedFile;
			this.buttonSaveUnsignedFile.Text = StringEN.buttonSaveUnsignedFile;
			this.buttonQuit.Text = StringEN.buttonQuit;
			this.toolStripStatusLabel.Text = StringEN.toolStripStatusLabel;
		}

		void ButtonsUnencryptedFileEnabled(bool enabled)
		{
			this.buttonOpenUnsignedFile.Enabled = enabled;
			this.buttonSaveUnsignedFile.Enabled = enabled;
		}

		/// <summary>
		/// Resets everything left from a previously loaded file before decoding, so a failed load
		/// cannot leave an old certificate or rows behind.
		/// </summary>
		private void ShowEncryptedFile(string fileName)
		{
			try
			{
				this.inputBox.Text = fileName;
				this.toolStripStatusLabel.Text = StringEN.toolStripSelectedFile + Path.GetFileName(fileName);
				// Lets the status text repaint before the file is read and decoded.
				System.Windows.Forms.Application.DoEvents();
				this.textBoxRecipient.Text = null;
				this.listViewSignedFileProperties.Items.Clear();
				this.decryptionCert = null;
				this.buttonShowCertificate.Enabled = false;
				IsEncryptedFile(this.inputBox.Text);
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Enables the open and save buttons first; the later steps switch them off again when no
		/// content name can be found or no decryption certificate is installed.
		/// </summary>
		private void ShowRecipient(EnvelopedCms recipient)
		{
			ButtonsUnencryptedFileEnabled(true);
			// get the certificate of recipient
			X509Certificate2 recipientCertificate = null;
			try
			{
				// Attribute values are recognised by a substring of their runtime type name; when
				// the description attribute's raw bytes cannot be parsed as a certificate the
				// empty catch leaves recipientCertificate null, so rows 0 and 1 show the unknown
				// text.
				foreach (CryptographicAttributeObject unprotectedAttribute in recipient.UnprotectedAttributes)
				{
					if (unprotectedAttribute.Values[0].GetType().ToString().Contains("Pkcs.Pkcs9DocumentDescription"))
					{
						Pkcs9DocumentDescription fileDescription = new Pkcs9DocumentDescription(unprotectedAttribute.Values[0].RawData);
						recipientCertificate = new X509Certificate2(fileDescription.RawData);
						break;
					}
				}
			}
			catch { }
			this.listViewSignedFileProperties.Items.Clear();
			ListViewItem item = new ListViewItem();
			try
			{
				// Replaces the placeholder item created above; each row is added with its own try
				// so one unreadable field only marks that row unknown.
				item = this.listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesIssuer);
				item.ImageIndex = 24;
				try
				{
					item.SubItems.Add(recipientCertificate.GetNameInfo(X509NameType.SimpleName, true));
				}
				catch
				{
					item.SubItems.Add(StringEN.InformationUnknown);
				}
				item = this.listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesSubjectName);
				item.ImageIndex = 17;
				try
				{
					item.SubItems.Add(recipientCertificate.GetNameInfo(X509NameType.SimpleName, false));
					this.textBoxRecipient.Text = recipientCertificate.GetNameInfo(X509NameType.SimpleName, false);
				}
				catch
				{
					item.SubItems.Add(StringEN.InformationUnknown);
				}
				item = this.listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesSigningDate);
				item.ImageIndex = 25;
				try
				{
					foreach (CryptographicAttributeObject unprotectedAttribute in recipient.UnprotectedAttributes)
					{
						if (unprotectedAttribute.Values[0].GetType().ToString().Contains("Pkcs.Pkcs9SigningTime"))
						{
							Pkcs9SigningTime signedFileSigningTime = new Pkcs9SigningTime(unprotectedAttribute.Values[0].RawData);
							DateTime utcSigningTime = signedFileSigningTime.SigningTime;
							// Converts the attribute's UTC time to local time using the offset in
							// force at that instant, e.g. 10:00 UTC with a +2 h offset is shown as
							// 12:00.
							TimeSpan timeToAdd = TimeZoneInfo.Local.GetUtcOffset(utcSigningTime);
							utcSigningTime += timeToAdd;
							item.SubItems.Add(utcSigningTime.ToString());
							break;
						}
					}
				}
				catch
				{
					item.SubItems.Add(StringEN.InformationUnknown);
				}
				item = this.listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesSigningAlgorithm);
				item.ImageIndex = 23;
				try
				{
					// Builds the text as key length, "-bit " and the upper-cased friendly name of
					// the content encryption algorithm's OID.
					item.SubItems.Add(recipient.ContentEncryptionAlgorithm.KeyLength.ToString() + "-bit " + recipient.ContentEncryptionAlgorithm.Oid.FriendlyName.ToUpper());
				}
				catch
				{
					item.SubItems.Add(StringEN.InformationUnknown);
				}
				item = this.listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesSignedDocumentName);
				item.ImageIndex = 29;
				try
				{
					// SubItems always holds the item's own text at index 0, so a count below 2
					// means no name was found and the throw sends control to the fallback. The
					// fallback uses the file name minus its last extension: "report.pdf.p7e" gives
					// "report.pdf", which is shown, while "data.p7e" gives "data", which has no
					// dot, so the row stays without a value and the open and save buttons are
					// disabled.
					foreach (CryptographicAttributeObject unprotectedAttribute in recipient.UnprotectedAttributes)
					{
						if (unprotectedAttribute.Values[0].GetType().ToString().Contains("Pkcs.Pkcs9DocumentName"))
						{
							Pkcs9DocumentName documentName = new Pkcs9DocumentName(unprotectedAttribute.Values[0].RawData);
							item.SubItems.Add(documentName.DocumentName);
							break;
						}
					}
					// No document name among the attributes: the file's own name stands in below.
					if (item.SubItems.Count < 2)
						throw new CryptographicException();
				}
				catch
				{
					if (!Path.GetFileNameWithoutExtension(this.inputBox.Text).Contains("."))
					{
						ButtonsUnencryptedFileEnabled(false);
					}
					if (Path.GetFileNameWithoutExtension(this.inputBox.Text).Contains("."))
					{
						try
						{
							item.SubItems.Add(Path.GetFileNameWithoutExtension(this.inputBox.Text));
						}
						catch
						{
							item.SubItems.Add(StringEN.InformationUnknown);
						}
					}
				}
				item = this.listViewSignedFileProperties.Items.Add(StringEN.listViewSignedFilePropertiesDecryption);
				try
				{
					// try to get the certificate used in encrypting file
					X509IssuerSerial encryptingCertificate = (X509IssuerSerial)recipient.RecipientInfos[0].RecipientIdentifier.Value;
					this.decryptionCert = CanBeDecrypted(encryptingCertificate.SerialNumber);
					if (decryptionCert != null)
					{
						item.SubItems.Add("Poate fi decriptat");
						item.ImageIndex = 20;
						if (textBoxRecipient.Text == null || textBoxRecipient.Text.Length == 0)
						{
							this.textBoxRecipient.Text = decryptionCert.GetNameInfo(X509NameType.SimpleName, false);
						}
						// Back-fills the issuer and subject rows from the found certificate when
						// the file's attributes did not supply them.
						if (this.listViewSignedFileProperties.Items[0].SubItems[1].Text == StringEN.InformationUnknown)
						{
							this.listViewSignedFileProperties.Items[0].SubItems[1].Text = decryptionCert.GetNameInfo(X509NameType.SimpleName, true);
						}
						if (this.listViewSignedFileProperties.Items[1].SubItems[1].Text == StringEN.InformationUnknown)
						{
							this.listViewSignedFileProperties.Items[1].SubItems[1].Text = decryptionCert.GetNameInfo(X509NameType.SimpleName, false);
						}
						this.buttonShowCertificate.Enabled = true;
					}
					else
					{
						item.SubItems.Add("Nu poate fi decriptat");
						item.ImageIndex = 22;
						if (textBoxRecipient.Text == null || textBoxRecipient.Text.Length == 0)
						{
							this.textBoxRecipient.Text = StringEN.InformationUnknown;
						}
						if (recipientCertificate != null)
						{
							// Keeps the embedded certificate only so the certificate button can
							// show it; the open and save buttons are disabled on this path.
							this.decryptionCert = recipientCertificate;
							this.buttonShowCertificate.Enabled = true;
						}
						MessageBox.Show("Fisierul selectat este un fisier criptat.\r\nAcest nu poate fi decriptat decat cu certificatul cu care el a fost criptat.\r\nCertificatul de decriptare nu este instala in sistem, in consecinta fisierul original nu poate fi decriptat.\r\nPentru a accesa la fisierul original, va recomandam sa contactati entitatea care l-a generat.", StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
						ButtonsUnencryptedFileEnabled(false);
					}
				}
				catch
				{
					item.SubItems.Add(StringEN.InformationUnknown);
					item.ImageIndex = 22;
					ButtonsUnencryptedFileEnabled(false);
				}
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Opens the current user's personal store read-only, filters its certificates and closes
		/// it, then scans the filtered collection for a serial-number match that has a private key.
		/// The first match is returned; no match or any exception gives null.
		/// </summary>
		X509Certificate2 CanBeDecrypted(string serialNumber)
		{
			try
			{
				X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
				store.Open(OpenFlags.ReadOnly);
				X509Certificate2Collection certificates = store.Certificates.Find(X509FindType.FindByIssuerName, "", false);
				store.Close();
				for (int i = 0; i < certificates.Count; i++)
				{
					if (certificates[i].SerialNumber == serialNumber && certificates[i].HasPrivateKey)
					{
						return certificates[i];
					}
				}
				return null;
			}
			catch
			{
				return null;
			}			
		}

		/// <summary>
		/// A decode failure disables the open and save buttons and stops here, so ShowRecipient
		/// only ever receives a decoded message.
		/// </summary>
		private void IsEncryptedFile(string inputFile)
		{
			// inputFile is the encrypted file
			EnvelopedCms envelopedCms = new EnvelopedCms();
			try
			{
				// Decode the message.
				envelopedCms.Decode(File.ReadAllBytes(inputFile));
			}
			catch (Exception exp)
			{
				this.ButtonsUnencryptedFileEnabled(false);
				MessageBox.Show(StringEN.encryptedFileInfoNotValid + "\n" + exp.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			this.ShowRecipient(envelopedCms);
		}

		/// <summary>
		/// Reads and decodes the file again on every call and decrypts the first recipient info,
		/// offering decryptionCert as an extra certificate. Any failure is rethrown with its
		/// message only, which the calling handler shows in an error box.
		/// </summary>
		private byte[] DecryptFile(string fileName)
		{// fileName is the encrypted file
			try
			{
				EnvelopedCms envelopedCms = new EnvelopedCms();
				// Decode the message.
				envelopedCms.Decode(System.IO.File.ReadAllBytes(fileName));
				envelopedCms.Decrypt(envelopedCms.RecipientInfos[0], new X509Certificate2Collection(this.decryptionCert));
				return envelopedCms.ContentInfo.Content;
			}
			catch (Exception excp)
			{
				throw new Exception(excp.Message);
			}
		}

		private void buttonSelectSource_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog openP7MFileDialog = new OpenFileDialog();
				openP7MFileDialog.RestoreDirectory = true;
				openP7MFileDialog.Multiselect = false;
				openP7MFileDialog.Filter = "P7E Fisiere criptate (*.p7e)|*.p7e";
				openP7MFileDialog.Title = StringEN.openP7SEncryptedFileTitle;
				DialogResult dlgResult = openP7MFileDialog.ShowDialog();
				if (dlgResult != DialogResult.OK)
				{
					return;
				}
				ShowEncryptedFile(openP7MFileDialog.FileName);
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Does nothing when the recipient label shows the unknown text; otherwise shows whichever
		/// certificate decryptionCert holds.
		/// </summary>
		private void buttonShowCertificate_Click(object sender, System.EventArgs e)
		{
			if (this.textBoxRecipient.Text == StringEN.InformationUnknown)
			{
				return;
			}
			try
			{
				X509Certificate2UI.DisplayCertificate(this.decryptionCert);
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void buttonOpenFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Path.GetFileName keeps only the last part of the sender-supplied name, so the
				// file is written directly in the temp folder.
				string fileName = Path.GetTempPath() + Path.GetFileName(listViewSignedFileProperties.Items[4].SubItems[1].Text);
				// The sender names the document: a program is not handed to the shell.
				if (StringEN.executableExtensions.Contains(" " + Path.GetExtension(fileName.TrimEnd('.', ' ')).ToLower() + " "))
					throw new Exception(StringEN.executableNotOpened);
				// Writes the decrypted bytes under that name, overwriting any file already there,
				// then hands it to the shell to open.
				File.WriteAllBytes(fileName, DecryptFile(this.inputBox.Text));
				System.Diagnostics.Process.Start(fileName);
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Proposes the content name from row 4 and builds the filter from its extension, e.g.
		/// "report.pdf" gives a "*.pdf" filter, or the all-files filter when there is no extension.
		/// Decryption runs only after the user confirms the dialog.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				SaveFileDialog saveUnsignedFileDialog = new SaveFileDialog();
				try
				{
					// The start folder is only a convenience, so a path that yields no directory
					// is ignored.
					saveUnsignedFileDialog.InitialDirectory = Path.GetDirectoryName(inputBox.Text);
				}
				catch { }
				saveUnsignedFileDialog.AddExtension = true;
				if (Path.GetExtension(this.listViewSignedFileProperties.Items[4].SubItems[1].Text).Length == 0)
				{
					saveUnsignedFileDialog.Filter = StringEN.saveP7SUnsignedFileFilterAll;
				}
				else
				{
					saveUnsignedFileDialog.Filter = StringEN.saveP7SUnsignedFileFilterFileType + "(*" + Path.GetExtension(this.listViewSignedFileProperties.Items[4].SubItems[1].Text) + ")|*" + Path.GetExtension(this.listViewSignedFileProperties.Items[4].SubItems[1].Text);
				}
				saveUnsignedFileDialog.Title = StringEN.saveP7SUnsignedFileTitle;
				saveUnsignedFileDialog.FileName = this.listViewSignedFileProperties.Items[4].SubItems[1].Text;
				DialogResult dlgResult = saveUnsignedFileDialog.ShowDialog();
				if (dlgResult != DialogResult.OK)
				{
					return;
				}
				File.WriteAllBytes(saveUnsignedFileDialog.FileName, DecryptFile(this.inputBox.Text));
				MessageBox.Show(StringEN.MessageBoxSaveP7SUnsignedFile, StringEN.MessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message, StringEN.MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void buttonQuit_Click(object sender, System.EventArgs e)
		{
			// Ends the whole application, not just this form.
			Application.Exit();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes designer components such as the image list only when called from Dispose,
			// not from the finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileDecryptor.FormP7MViewer));
			this.buttonQuit = new System.Windows.Forms.Button();
			this.buttonSelectSource = new System.Windows.Forms.Button();
			this.inputBox = new System.Windows.Forms.Label();
			this.labelSource = new System.Windows.Forms.Label();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.textBoxRecipient = new System.Windows.Forms.Label();
			this.buttonShowCertificate = new System.Windows.Forms.Button();
			this.groupBoxSigners = new System.Windows.Forms.GroupBox();
			this.listViewSignedFileProperties = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.labelSigners = new System.Windows.Forms.Label();
			this.buttonOpenUnsignedFile = new System.Windows.Forms.Button();
			this.buttonSaveUnsignedFile = new System.Windows.Forms.Button();
			this.statusStrip.SuspendLayout();
			this.groupBoxSigners.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonQuit
			// 
			this.buttonQuit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonQuit.Location = new System.Drawing.Point(320, 230);
			this.buttonQuit.Name = "buttonQuit";
			this.buttonQuit.Size = new System.Drawing.Size(75, 24);
			this.buttonQuit.TabIndex = 4;
			this.buttonQuit.Text = "Iesire";
			this.buttonQuit.UseVisualStyleBackColor = true;
			this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
			// 
			// buttonSelectSource
			// 
			this.buttonSelectSource.Location = new System.Drawing.Point(19, 31);
			this.buttonSelectSource.Name = "buttonSelectSource";
			this.buttonSelectSource.Size = new System.Drawing.Size(30, 20);
			this.buttonSelectSource.TabIndex = 0;
			this.buttonSelectSource.Text = "...";
			this.buttonSelectSource.UseVisualStyleBackColor = true;
			this.buttonSelectSource.Click += new System.EventHandler(this.buttonSelectSource_Click);
			// 
			// inputBox
			// 
			this.inputBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.inputBox.Location = new System.Drawing.Point(55, 31);
			this.inputBox.Name = "inputBox";
			this.inputBox.Size = new System.Drawing.Size(349, 20);
			this.inputBox.TabIndex = 9;
			this.inputBox.Text = "<niciun fisier selectat>";
			this.inputBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelSource
			// 
			this.labelSource.AutoSize = true;
			this.labelSource.Location = new System.Drawing.Point(16, 14);
			this.labelSource.Name = "labelSource";
			this.labelSource.Size = new System.Drawing.Size(115, 13);
			this.labelSource.TabIndex = 30;
			this.labelSource.Text = "Selectati fisierul criptat:";
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
			this.statusStrip.Location = new System.Drawing.Point(0, 266);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(410, 22);
			this.statusStrip.TabIndex = 6;
			this.statusStrip.Text = "statusStrip1";
			// 
			// toolStripStatusLabel
			// 
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Size = new System.Drawing.Size(80, 17);
			this.toolStripStatusLabel.Text = "File Decryptor";
			// 
			// textBoxRecipient
			// 
			this.textBoxRecipient.AutoSize = true;
			this.textBoxRecipient.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxRecipient.Location = new System.Drawing.Point(88, 24);
			this.textBoxRecipient.Name = "textBoxRecipient";
			this.textBoxRecipient.Size = new System.Drawing.Size(0, 13);
			this.textBoxRecipient.TabIndex = 0;
			// 
			// buttonShowCertificate
			// 
			this.buttonShowCertificate.Enabled = false;
			this.buttonShowCertificate.Location = new System.Drawing.Point(290, 19);
			this.buttonShowCertificate.Name = "buttonShowCertificate";
			this.buttonShowCertificate.Size = new System.Drawing.Size(93, 23);
			this.buttonShowCertificate.TabIndex = 1;
			this.buttonShowCertificate.Text = "Certificat";
			this.buttonShowCertificate.UseVisualStyleBackColor = true;
			this.buttonShowCertificate.Click += new System.EventHandler(this.buttonShowCertificate_Click);
			// 
			// groupBoxSigners
			// 
			this.groupBoxSigners.Controls.Add(this.listViewSignedFileProperties);
			this.groupBoxSigners.Controls.Add(this.labelSigners);
			this.groupBoxSigners.Controls.Add(this.textBoxRecipient);
			this.groupBoxSigners.Controls.Add(this.buttonShowCertificate);
			this.groupBoxSigners.Location = new System.Drawing.Point(12, 57);
			this.groupBoxSigners.Name = "groupBoxSigners";
			this.groupBoxSigners.Size = new System.Drawing.Size(392, 167);
			this.groupBoxSigners.TabIndex = 1;
			this.groupBoxSigners.TabStop = false;
			this.groupBoxSigners.Text = "Detalii";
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
			this.listViewSignedFileProperties.Location = new System.Drawing.Point(9, 48);
			this.listViewSignedFileProperties.MultiSelect = false;
			this.listViewSignedFileProperties.Name = "listViewSignedFileProperties";
			this.listViewSignedFileProperties.ShowItemToolTips = true;
			this.listViewSignedFileProperties.Size = new System.Drawing.Size(374, 108);
			this.listViewSignedFileProperties.SmallImageList = this.imageList;
			this.listViewSignedFileProperties.TabIndex = 2;
			this.listViewSignedFileProperties.UseCompatibleStateImageBehavior = false;
			this.listViewSignedFileProperties.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Atribute";
			this.columnHeader2.Width = 166;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Valoare";
			this.columnHeader3.Width = 200;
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
			this.labelSigners.AutoSize = true;
			this.labelSigners.Location = new System.Drawing.Point(12, 24);
			this.labelSigners.Name = "labelSigners";
			this.labelSigners.Size = new System.Drawing.Size(73, 13);
			this.labelSigners.TabIndex = 39;
			this.labelSigners.Text = "Criptat pentru:";
			// 
			// buttonOpenUnsignedFile
			// 
			this.buttonOpenUnsignedFile.Enabled = false;
			this.buttonOpenUnsignedFile.Location = new System.Drawing.Point(19, 230);
			this.buttonOpenUnsignedFile.Name = "buttonOpenUnsignedFile";
			this.buttonOpenUnsignedFile.Size = new System.Drawing.Size(78, 24);
			this.buttonOpenUnsignedFile.TabIndex = 2;
			this.buttonOpenUnsignedFile.Text = "Deschide";
			this.buttonOpenUnsignedFile.UseVisualStyleBackColor = true;
			this.buttonOpenUnsignedFile.Click += new System.EventHandler(this.buttonOpenFile_Click);
			// 
			// buttonSaveUnsignedFile
			// 
			this.buttonSaveUnsignedFile.Enabled = false;
			this.buttonSaveUnsignedFile.Location = new System.Drawing.Point(103, 230);
			this.buttonSaveUnsignedFile.Name = "buttonSaveUnsignedFile";
			this.buttonSaveUnsignedFile.Size = new System.Drawing.Size(71, 24);
			this.buttonSaveUnsignedFile.TabIndex = 3;
			this.buttonSaveUnsignedFile.Text = "Salveaza";
			this.buttonSaveUnsignedFile.UseVisualStyleBackColor = true;
			this.buttonSaveUnsignedFile.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// FormP7MViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonQuit;
			this.ClientSize = new System.Drawing.Size(410, 288);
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
			this.Name = "FormP7MViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "P7E Viewer";
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.groupBoxSigners.ResumeLayout(false);
			this.groupBoxSigners.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
