/*
 * Shows a settings page for email alerts. The constructor copies the caller's MIEmailSettings into
 * a working copy and fills the controls from the original. After loading ends, any change to a
 * bound control marks the page as changed. SaveSettings pulls control values into the working
 * copy, and Save copies that copy back into the caller's object and passes it to the email
 * alerter. The test button sends a message built from the working copy filled straight from the
 * controls, so a test uses unsaved edits without touching the caller's object.
 */
namespace Engine.Forms.Settings
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Resources2;
	using Engine.Settings;
	using Engine.Utility.Language;
	using Ingest.Services.UI;
	using Ingest.Services.Alerters;
	using Elnenor.Forms.Controls;


	/// <summary>
	/// Frm email settings.
	/// </summary>
  public class FrmMailSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase, IApplicationSettingsPage , IDisposable
	{
		//-------------------------------------------------------------------------
		#region Fields
		private MIEmailSettings settings = null;

		/// <summary>
		/// Working copy that collects control values. Only Save writes it back to settings.
		/// </summary>
		private MIEmailSettings tmpSettings = null;

		/// <summary>
		/// May be null. Every text lookup then falls back to other text or is skipped.
		/// </summary>
		private IObmenoLanguageProvider langProv = null;

		/// <summary>
		/// Set once the user edits after loading. No method here resets it.
		/// </summary>
		private bool isChanged = false;

		private IUserInterfaceService UI;
		private IEmailAlerter emailAlerter;

		private IContainer components;
		private MtsLabel label1;
		private MtsLabel label2;
		private MtsLabel label3;
		private MtsLabel label4;
		private MtsLabel label5;
		private MtsLabel label8;
		private ObmenoTextBox textMailBoxAddress;
		private ObmenoTextBox textUserName;
		private ObmenoTextBox textTo;
		private ObmenoTextBox textPassword;
		private ObmenoCheckBox checkSSL;
		private MtsNumericUpDown numericPort;
		private MtsGroupBox mtsGroupBox1;
		private ObmenoCheckBox checkEnableMail;
		private MtsPanel panel3;
		private ObmenoCheckBox checkVidSigLost;
		private MtsLabel label9;
		private ObmenoCheckBox checkAudSigLost;
		private MtsButton btnTest;
		private MtsLabel label7;
		private ObmenoTextBox textfrom;
		private Label label6;
		private ObmenoCheckBox chkSendWhenTransferFails;
		private ObmenoCheckBox chkSendWhenDropStarts;

		#endregion //Fields

    /// <summary>
    /// Reports whether any bound control changed after the constructor finished loading.
    /// </summary>
    public bool IsSettingsChanged => isChanged;

    #region EventHandlers
    public event EventHandler BeforeSaveSettings;
    #endregion //EventHandlers

		//=========================================================================
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="Engine.Forms.Settings.FrmMailSettings"/> class.
		/// </summary>
		/// <param name='sett'>
		/// Mail Sett.
		/// </param>
		/// <param name='lang'>
		/// Lang.
		/// </param>
		public FrmMailSettings(MIEmailSettings sett, IObmenoLanguageProvider lang, IUserInterfaceService uiServ, IEmailAlerter emailAlerter)
		{
      this.langProv = lang;
			UI = uiServ;
			this.emailAlerter = emailAlerter;

			InitializeComponent();

			// These handlers are attached before LoadSettings, so loading fires them. The loading
			// flag is false during that call, which keeps those events from marking the page
			// changed.
			checkEnableMail.CheckedChanged += HandleSettingChanged;
			textMailBoxAddress.TextChanged += HandleSettingChanged;
			numericPort.ValueChanged += HandleSettingChanged;
			checkSSL.CheckedChanged += HandleSettingChanged;
			textUserName.TextChanged += HandleSettingChanged;
			textPassword.TextChanged += HandleSettingChanged;
			textTo.TextChanged += HandleSettingChanged;
			textfrom.TextChanged += HandleSettingChanged;
			checkVidSigLost.CheckedChanged += HandleSettingChanged;
			checkAudSigLost.CheckedChanged += HandleSettingChanged;
			chkSendWhenTransferFails.CheckedChanged += HandleSettingChanged;
			chkSendWhenDropStarts.CheckedChanged += HandleSettingChanged;

			// Runs before settings is assigned and reads only langProv.
			SetStatements();

			settings = sett;
			tmpSettings = new MIEmailSettings();
			// The working copy starts as a full copy, so fields with no control keep their stored
			// values when Save copies them back.
			settings.CopyTo(tmpSettings);

			m_LoadingCompleted = false;

			// Reads from settings, not tmpSettings. If settings.Enabled is true, checking the box
			// fires CheckedChanged and enables the panel, which the designer starts disabled. If
			// it is false, no change event fires and the panel stays disabled.
			LoadSettings();

			m_LoadingCompleted = true;
		}
		#endregion //Constructor

		//=========================================================================
		#region HandlerMethods
		private void SetStatements()
		{
			// Without a language provider the designer texts stay in place.
			if (langProv == null) { return; }

			mtsGroupBox1.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(98348));

			checkEnableMail.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(98364));

			label1.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(98378));
			label2.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(98394));
			label3.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(98410));
			label4.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(98426));
			label5.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(56048));
			label8.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(56934));
			label7.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(56922));
			checkVidSigLost.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(98438));
			checkAudSigLost.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(98474));
			chkSendWhenTransferFails.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(98510));
			btnTest.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(98584));
			// Uses a different first key from every other lookup in this method.
			label6.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98604), CryptoHelper.DecryptPayloadText(98634));
			chkSendWhenDropStarts.Text = langProv.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(98548));
    }
		#endregion //HandlerMethods

		//-------------------------------------------------------------------------
		#region IApplicationSettingsPage
		/// <summary>
		/// Save this instance.
		/// </summary>
		public void Save()
		{
			// The order matters. Control values go into the working copy first, then into the
			// caller's object, then to the alerter, so the alerter receives the values just
			// entered.
			SaveSettings();
			tmpSettings.CopyTo(settings);
			emailAlerter.UpdateSettings(settings);
		}

		/// <summary>
		/// Applies the changes.
		/// </summary>
		public Boolean ApplyChanges()
		{
			// Always returns true. Exceptions from Save propagate to the caller instead of
			// producing false.
			this.Save();
			return true;
		}

		/// <summary>
		/// Release this instance.
		/// </summary>
		public void Release()
		{
		}

		/// <summary>
		/// Saves the settings.
		/// </summary>
		public void SaveSettings()
		{
			tmpSettings.Enabled = checkEnableMail.Checked;
			tmpSettings.MailServer = textMailBoxAddress.Text;
			// The port control's maximum of 1,000,000 fits in an int, so the cast cannot overflow.
			tmpSettings.PortNo = (int)numericPort.Value;
			tmpSettings.UseSSL = checkSSL.Checked;
			tmpSettings.UserName = textUserName.Text;
			tmpSettings.Password = textPassword.Text;
			// Only the two addresses are trimmed. Server, user name and password are stored
			// exactly as typed.
			tmpSettings.ToAddress = textTo.Text.Trim();
			tmpSettings.FromAddress = textfrom.Text.Trim();
			tmpSettings.SendWhenVidSigLost = checkVidSigLost.Checked;
			tmpSettings.SendWhenAudSigLost = checkAudSigLost.Checked;
			tmpSettings.SendWhenTransferFails = chkSendWhenTransferFails.Checked;
      tmpSettings.SendWhenDropStarts = chkSendWhenDropStarts.Checked;
    }

		/// <summary>
		/// Loads the settings.
		/// </summary>
		public void LoadSettings()
		{
			checkEnableMail.Checked = settings.Enabled;
			textMailBoxAddress.Text = settings.MailServer;
			// NumericUpDown throws ArgumentOutOfRangeException when the value lies outside
			// Minimum..Maximum. A stored port below 0 or above 1,000,000 therefore fails here, and
			// the constructor fails with it.
			numericPort.Value = settings.PortNo;
			checkSSL.Checked = settings.UseSSL;
			textUserName.Text = settings.UserName;
			textPassword.Text = settings.Password;
			textTo.Text = settings.ToAddress;
			textfrom.Text = settings.FromAddress;
			checkVidSigLost.Checked = settings.SendWhenVidSigLost;
			checkAudSigLost.Checked = settings.SendWhenAudSigLost;
			chkSendWhenTransferFails.Checked = settings.SendWhenTransferFails;
		  chkSendWhenDropStarts.Checked = settings.SendWhenDropStarts;
    }

		/// <summary>
		/// Cancels the changes.
		/// </summary>
		public void CancelChanges()
		{
			// Release has no body, so cancelling leaves the controls and the working copy as they
			// are.
			Release();
		}


		#endregion //IApplicationSettingsPage

		//=========================================================================
		#region Methods
		/// <summary>
		/// Handles the checkbox enable mail check changed.
		/// </summary>
		/// <param name='sender'>
		/// Sender.
		/// </param>
		/// <param name='e'>
		/// E.
		/// </param>
		void HandleCheckboxEnableMailCheckChanged(object sender, EventArgs e)
		{
			// Enabling or disabling the panel does the same to every input inside it, including
			// the test button.
			panel3.Enabled = checkEnableMail.Checked;
		}

		private void HandleSettingChanged(object sender, EventArgs e)
		{
			// Ignores change events raised while the constructor loads values.
			if (m_LoadingCompleted) { isChanged = true; }
		}

		/// <summary>
		/// Handles the button test click.
		/// </summary>
		/// <param name='sender'>
		/// Sender.
		/// </param>
		/// <param name='e'>
		/// E.
		/// </param>
		void HandleButtonTestClick(object sender, EventArgs e)
		{
			// Overwrites the working copy with the current control values. The caller's settings
			// object stays unchanged until Save runs.
			SaveSettings();

			try {
				// The same text is passed as both of the first two arguments. Without a provider,
				// the button caption is used instead.
				string data = langProv?.GetStatement(CryptoHelper.DecryptPayloadText(98326), CryptoHelper.DecryptPayloadText(98664)) ?? btnTest.Text;
				// Any exception from sending is caught below and shown in a message box instead of
				// escaping the click handler.
				emailAlerter.SendMessage(data, data, (string)null, (string[])null, tmpSettings);
				UI.MessageBox.Show(langProv?.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(98686)) ?? btnTest.Text);
			}
			catch (Exception ee) {
				// The localised text is a format string that takes the exception message. With no
				// provider, the raw message is shown.
				UI.MessageBox.Show(langProv != null ? string.Format(langProv.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(16502)), ee.Message) : ee.Message, MessageBoxIcon.Error);
			}

		}
		#endregion //Methods

		#region Dispose
		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before the
		/// <see cref="Engine.Forms.Settings.FrmMailSettings"/> is reclaimed by garbage collection.
		/// </summary>
		/// <param name='disposing'>
		/// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only
		/// unmanaged resources when called from the runtime finalizer.
		/// </param>
		protected override void Dispose(Boolean disposing)
		{
			// The null-conditional avoids a throw when no component container exists.
			if (disposing) { components?.Dispose(); }
			base.Dispose(disposing);
		}
		#endregion //Dispose

		//=========================================================================
		#region Designer
		private void InitializeComponent()
		{
			this.label1 = new MtsLabel();
			this.label2 = new MtsLabel();
			this.label3 = new MtsLabel();
			this.label4 = new MtsLabel();
			this.label5 = new MtsLabel();
			this.label8 = new MtsLabel();
			this.textMailBoxAddress = new ObmenoTextBox();
			this.textUserName = new ObmenoTextBox();
			this.textTo = new ObmenoTextBox();
			this.textPassword = new ObmenoTextBox();
			this.checkSSL = new ObmenoCheckBox();
			this.numericPort = new MtsNumericUpDown();
			this.mtsGroupBox1 = new MtsGroupBox();
			this.label6 = new Label();
			this.checkEnableMail = new ObmenoCheckBox();
			this.panel3 = new MtsPanel();
			this.chkSendWhenTransferFails = new ObmenoCheckBox();
			this.label7 = new MtsLabel();
			this.textfrom = new ObmenoTextBox();
			this.btnTest = new MtsButton();
			this.checkAudSigLost = new ObmenoCheckBox();
			this.label9 = new MtsLabel();
			this.checkVidSigLost = new ObmenoCheckBox();
			this.chkSendWhenDropStarts = new ObmenoCheckBox();
			((ISupportInitialize)(this.numericPort)).BeginInit();
			this.mtsGroupBox1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(3, 11);
			this.label1.Name = CryptoHelper.DecryptPayloadText(98712);
			this.label1.Size = new Size(42, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = CryptoHelper.DecryptPayloadText(98378);
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point(3, 41);
			this.label2.Name = CryptoHelper.DecryptPayloadText(98738);
			this.label2.Size = new Size(49, 14);
			this.label2.TabIndex = 1;
			this.label2.Text = CryptoHelper.DecryptPayloadText(98764);
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new Point(3, 72);
			this.label3.Name = CryptoHelper.DecryptPayloadText(98782);
			this.label3.Size = new Size(51, 14);
			this.label3.TabIndex = 2;
			this.label3.Text = CryptoHelper.DecryptPayloadText(98808);
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Location = new Point(3, 103);
			this.label4.Name = CryptoHelper.DecryptPayloadText(98826);
			this.label4.Size = new Size(31, 14);
			this.label4.TabIndex = 3;
			this.label4.Text = CryptoHelper.DecryptPayloadText(98426);
			//
			// label5
			//
			this.label5.AutoSize = true;
			this.label5.Location = new Point(3, 131);
			this.label5.Name = CryptoHelper.DecryptPayloadText(67388);
			this.label5.Size = new Size(58, 14);
			this.label5.TabIndex = 4;
			this.label5.Text = CryptoHelper.DecryptPayloadText(40812);
			//
			// label8
			//
			this.label8.AutoSize = true;
			this.label8.Location = new Point(3, 191);
			this.label8.Name = CryptoHelper.DecryptPayloadText(57086);
			this.label8.Size = new Size(22, 14);
			this.label8.TabIndex = 5;
			this.label8.Text = CryptoHelper.DecryptPayloadText(56934);
			//
			// textMailBoxAddress
			//
			this.textMailBoxAddress.Location = new Point(90, 11);
			this.textMailBoxAddress.Name = CryptoHelper.DecryptPayloadText(98848);
			this.textMailBoxAddress.Size = new Size(173, 22);
			this.textMailBoxAddress.TabIndex = 1;
			//
			// textUserName
			//
			this.textUserName.Location = new Point(90, 100);
			this.textUserName.Name = CryptoHelper.DecryptPayloadText(98874);
			this.textUserName.Size = new Size(173, 22);
			this.textUserName.TabIndex = 4;
			//
			// textTo
			//
			this.textTo.Location = new Point(90, 183);
			this.textTo.Name = CryptoHelper.DecryptPayloadText(98896);
			this.textTo.Size = new Size(173, 22);
			this.textTo.TabIndex = 6;
			//
			// textPassword
			//
			this.textPassword.Location = new Point(90, 127);
			this.textPassword.Name = CryptoHelper.DecryptPayloadText(56136);
			this.textPassword.PasswordChar = '*';
			this.textPassword.Size = new Size(173, 22);
			this.textPassword.TabIndex = 5;
			//
			// checkSSL
			//
			this.checkSSL.AutoSize = true;
			this.checkSSL.Location = new Point(90, 72);
			this.checkSSL.Name = CryptoHelper.DecryptPayloadText(98914);
			this.checkSSL.Size = new Size(15, 14);
			this.checkSSL.TabIndex = 3;
			this.checkSSL.UseVisualStyleBackColor = true;
			//
			// numericPort
			//
			this.numericPort.Location = new Point(90, 40);
			this.numericPort.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
			this.numericPort.Name = CryptoHelper.DecryptPayloadText(98934);
			this.numericPort.Size = new Size(98, 22);
			this.numericPort.TabIndex = 2;
			//
			// mtsGroupBox1
			//
			this.mtsGroupBox1.Controls.Add(this.label6);
			this.mtsGroupBox1.Controls.Add(this.checkEnableMail);
			this.mtsGroupBox1.Controls.Add(this.panel3);
			this.mtsGroupBox1.Dock = DockStyle.Fill;
			this.mtsGroupBox1.Location = new Point(0, 0);
			this.mtsGroupBox1.Name = CryptoHelper.DecryptPayloadText(65292);
			this.mtsGroupBox1.Size = new Size(540, 508);
			this.mtsGroupBox1.TabIndex = 12;
			this.mtsGroupBox1.TabStop = false;
			this.mtsGroupBox1.Text = CryptoHelper.DecryptPayloadText(98960);
			//
			// label6
			//
			this.label6.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(162)));
			this.label6.Location = new Point(9, 443);
			this.label6.Name = CryptoHelper.DecryptPayloadText(98994);
			this.label6.Size = new Size(519, 53);
			this.label6.TabIndex = 13;
			this.label6.Text = CryptoHelper.DecryptPayloadText(99036);
			//
			// checkEnableMail
			//
			this.checkEnableMail.AutoSize = true;
			this.checkEnableMail.Location = new Point(9, 28);
			this.checkEnableMail.Name = CryptoHelper.DecryptPayloadText(99202);
			this.checkEnableMail.Size = new Size(97, 18);
			this.checkEnableMail.TabIndex = 0;
			this.checkEnableMail.Text = CryptoHelper.DecryptPayloadText(99240);
			this.checkEnableMail.UseVisualStyleBackColor = true;
			this.checkEnableMail.CheckedChanged += new EventHandler(this.HandleCheckboxEnableMailCheckChanged);
			//
			// panel3
			//
			this.panel3.Controls.Add(this.chkSendWhenDropStarts);
			this.panel3.Controls.Add(this.chkSendWhenTransferFails);
			this.panel3.Controls.Add(this.label7);
			this.panel3.Controls.Add(this.textfrom);
			this.panel3.Controls.Add(this.btnTest);
			this.panel3.Controls.Add(this.checkAudSigLost);
			this.panel3.Controls.Add(this.label9);
			this.panel3.Controls.Add(this.checkVidSigLost);
			this.panel3.Controls.Add(this.label1);
			this.panel3.Controls.Add(this.textMailBoxAddress);
			this.panel3.Controls.Add(this.numericPort);
			this.panel3.Controls.Add(this.label8);
			this.panel3.Controls.Add(this.label2);
			this.panel3.Controls.Add(this.textUserName);
			this.panel3.Controls.Add(this.checkSSL);
			this.panel3.Controls.Add(this.label5);
			this.panel3.Controls.Add(this.label3);
			this.panel3.Controls.Add(this.textTo);
			this.panel3.Controls.Add(this.textPassword);
			this.panel3.Controls.Add(this.label4);
			this.panel3.Enabled = false;
			this.panel3.Location = new Point(6, 53);
			this.panel3.Name = CryptoHelper.DecryptPayloadText(44980);
			this.panel3.Size = new Size(328, 381);
			this.panel3.TabIndex = 12;
			//
			// chkSendWhenTransferFails
			//
			this.chkSendWhenTransferFails.AutoSize = true;
			this.chkSendWhenTransferFails.Location = new Point(10, 330);
			this.chkSendWhenTransferFails.Name = CryptoHelper.DecryptPayloadText(99270);
			this.chkSendWhenTransferFails.Size = new Size(216, 18);
			this.chkSendWhenTransferFails.TabIndex = 17;
			this.chkSendWhenTransferFails.Text = CryptoHelper.DecryptPayloadText(99316);
			this.chkSendWhenTransferFails.UseVisualStyleBackColor = true;
			//
			// label7
			//
			this.label7.AutoSize = true;
			this.label7.Location = new Point(3, 161);
			this.label7.Name = CryptoHelper.DecryptPayloadText(57064);
			this.label7.Size = new Size(34, 14);
			this.label7.TabIndex = 16;
			this.label7.Text = CryptoHelper.DecryptPayloadText(56922);
			//
			// textfrom
			//
			this.textfrom.Location = new Point(90, 155);
			this.textfrom.Name = CryptoHelper.DecryptPayloadText(99394);
			this.textfrom.Size = new Size(173, 22);
			this.textfrom.TabIndex = 15;
			//
			// btnTest
			//
			this.btnTest.Location = new Point(90, 217);
			this.btnTest.Name = CryptoHelper.DecryptPayloadText(99416);
			this.btnTest.Size = new Size(173, 23);
			this.btnTest.TabIndex = 14;
			this.btnTest.Text = CryptoHelper.DecryptPayloadText(99438);
			this.btnTest.UseVisualStyleBackColor = true;
			this.btnTest.Click += new EventHandler(this.HandleButtonTestClick);
			//
			// checkAudSigLost
			//
			this.checkAudSigLost.AutoSize = true;
			this.checkAudSigLost.Location = new Point(10, 306);
			this.checkAudSigLost.Name = CryptoHelper.DecryptPayloadText(99474);
			this.checkAudSigLost.Size = new Size(228, 18);
			this.checkAudSigLost.TabIndex = 8;
			this.checkAudSigLost.Text = CryptoHelper.DecryptPayloadText(99516);
			this.checkAudSigLost.UseVisualStyleBackColor = true;
			//
			// label9
			//
			this.label9.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.label9.BackColor = Color.FromArgb(100, 100, 100);
			this.label9.Location = new Point(8, 251);
			this.label9.Name = CryptoHelper.DecryptPayloadText(7976);
			this.label9.Size = new Size(309, 2);
			this.label9.TabIndex = 13;
			//
			// checkVidSigLost
			//
			this.checkVidSigLost.AutoSize = true;
			this.checkVidSigLost.Location = new Point(10, 282);
			this.checkVidSigLost.Name = CryptoHelper.DecryptPayloadText(99596);
			this.checkVidSigLost.Size = new Size(228, 18);
			this.checkVidSigLost.TabIndex = 7;
			this.checkVidSigLost.Text = CryptoHelper.DecryptPayloadText(99638);
			this.checkVidSigLost.UseVisualStyleBackColor = true;
			//
			// chkSendWhenDropStarts
			//
			this.chkSendWhenDropStarts.AutoSize = true;
			this.chkSendWhenDropStarts.Location = new Point(10, 354);
			this.chkSendWhenDropStarts.Name = CryptoHelper.DecryptPayloadText(99718);
			this.chkSendWhenDropStarts.Size = new Size(216, 18);
			this.chkSendWhenDropStarts.TabIndex = 18;
			this.chkSendWhenDropStarts.Text = CryptoHelper.DecryptPayloadText(99316);
			this.chkSendWhenDropStarts.UseVisualStyleBackColor = true;
			//
			// FrmMailSettings
			//
			this.AutoScaleDimensions = new SizeF(7F, 14F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Caption = CryptoHelper.DecryptPayloadText(99760);
			this.ClientSize = new Size(540, 508);
			this.Controls.Add(this.mtsGroupBox1);
			this.Name = CryptoHelper.DecryptPayloadText(99760);
			this.Text = CryptoHelper.DecryptPayloadText(99760);
			((ISupportInitialize)(this.numericPort)).EndInit();
			this.mtsGroupBox1.ResumeLayout(false);
			this.mtsGroupBox1.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion //Designer
	}
}
