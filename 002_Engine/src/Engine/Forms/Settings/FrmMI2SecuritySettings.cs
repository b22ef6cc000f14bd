/*
 * Builds a settings page for the security controller's settings: a switch that turns protection
 * on, a global password typed twice, and a checked list of operations to protect. The constructor
 * creates the controls, replaces their texts through the language provider, then copies the
 * controller's current settings into them. SaveSettings writes the controls back and passes the
 * controller's GetSettings result to the ingest manager, and both Save and ApplyChanges go through
 * it. Each list item's Tag is both the stored operation name and the key for its caption.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elnenor.Forms.Controls;
using Engine.Utility;
using Engine.Utility.Language;

namespace Engine.Forms.Settings
{
	public class FrmMI2SecuritySettings : FrmMI2SettingsBase, IFrmMI2SettingsBase, Ingest.Services.UI.IApplicationSettingsPage
	{

		private IObmenoLanguageProvider LanguageProvider;
		private Ingest.Services.UI.IUserInterfaceService UserInterface;
		private Engine.IIngestManager IngestManager;

		private Engine.Security.ISecurityController SecurityController;

		private System.ComponentModel.IContainer components = null;
		private MtsGroupBox grpSecurity;
		private MtsLabel lblPasswordConfirm;
		private MtsLabel lblPassword;
		private ObmenoTextBox txtPasswordConfirm;
		private ObmenoTextBox txtPassword;
		private ObmenoCheckBox chkSecurityActive;
		private MtsPanel pnlSecurity;
		private MtsLabel lblProtectedOperations;
		private MtsPanel pnlSessionUnlocked;
		private MtsLabel lblSessionUnlocked;
		private MtsButton btnLockSession;
		private ObmenoListView lvOperations;
		private ColumnHeader colOperation;

		private bool isSettingsChanged = false;
		public bool IsSettingsChanged
		{
			get { return this.isSettingsChanged; }
		}

		public event EventHandler BeforeSaveSettings;

		public FrmMI2SecuritySettings(
			IObmenoLanguageProvider lang,
			Engine.IIngestManager mng,
			Ingest.Services.UI.IUserInterfaceService uiServ,
			Engine.Security.ISecurityController sec
		)
		{
			this.LanguageProvider = lang;
			this.UserInterface = uiServ;
			this.IngestManager = mng;
			this.SecurityController = sec;
			// InitializeComponent must run first because LoadLanguage and LoadSettings touch the
			// controls. LoadSettings then runs while m_LoadingCompleted is false.
			this.InitializeComponent();
			this.LoadLanguage();
			this.m_LoadingCompleted = false;
			this.LoadSettings();
			this.m_LoadingCompleted = true;
		}

		private void LoadLanguage()
		{
			IObmenoLanguageProvider LanguageProvider = this.LanguageProvider;
			// With no provider, the controls keep the texts set in InitializeComponent.
			if (LanguageProvider == null) return;
			this.grpSecurity.Text = LanguageProvider.GetStatement(this.GetType().FullName, "{3C447FEF-AD3B-426A-A810-296118CEB4A7}");
			this.chkSecurityActive.Text = LanguageProvider.GetStatement(this.GetType().FullName, "{3D649426-B463-475A-8EE3-4C552924EA43}");
			this.lblPassword.Text = LanguageProvider.GetStatement(this.GetType().FullName, "{F41AC120-3816-45B4-8F46-1E8F5692B97C}");
			this.lblPasswordConfirm.Text = LanguageProvider.GetStatement(this.GetType().FullName, "{E256291C-F6A0-47F7-A11A-B2D144090042}");
			this.lblSessionUnlocked.Text = LanguageProvider.GetStatement(this.GetType().FullName, "{2059F72F-4EC0-4249-A7F9-B21F3274BB93}");
			this.lblProtectedOperations.Text = LanguageProvider.GetStatement(this.GetType().FullName, "{2945BC8C-6DB3-4248-B72A-F0D950A3FEF7}");
			this.colOperation.Text = LanguageProvider.GetStatement("Engine.Forms.Settings.FrmMI2SecuritySettings", "{9EDE427D-C7AA-4D21-890E-740B32143F62}");
			this.btnLockSession.Text = LanguageProvider.GetStatement(this.GetType().FullName, "{909A1C33-E448-4354-8430-997CAB57E211}");
			for (int i = 0; i < this.lvOperations.Items.Count; i++)
			{
				ListViewItem item = this.lvOperations.Items[i];
				// The caption is looked up by the item's Tag, so every item needs a Tag.
				item.SubItems[0].Text = LanguageProvider.GetStatement(this.GetType().FullName, item.Tag.ToString());
			}
		}

		public void LoadSettings()
		{
			Engine.Security.MISecuritySettings settings = this.SecurityController.Settings;
			// If SecurityActive is false, Checked stays false and CheckedChanged does not fire, so
			// pnlSecurity stays disabled as the designer left it.
			this.chkSecurityActive.Checked = settings.SecurityActive;
			this.pnlSessionUnlocked.Visible = settings.SessionUnlocked;
			// Both boxes get the same stored password, so the mismatch check in SaveSettings only
			// trips after the user edits one of them.
			this.txtPassword.Text = this.txtPasswordConfirm.Text = settings.GlobalPassword;
			for (int i = 0; i < this.lvOperations.Items.Count; i++)
			{
				ListViewItem item = this.lvOperations.Items[i];
				string opName = (string)item.Tag;
				// This overrides the designer defaults, where items 1 to 14 start checked and item
				// 15 does not.
				item.Checked = settings.IsProtected(opName);
			}
		}

		public void Save()
		{
			this.SaveSettings();
		}

		public bool ApplyChanges()
		{
			this.Save();
			// SaveSettings keeps nothing while the two passwords differ, and the window stays open.
			return !(this.chkSecurityActive.Checked && this.txtPassword.Text != this.txtPasswordConfirm.Text);
		}
		public void SaveSettings()
		{
			Engine.Security.MISecuritySettings settings = this.SecurityController.Settings;
			settings.BeginUpdate();
			// Passwords are compared only when security is on. With it off, txtPassword is stored
			// even if the confirmation differs.
			if (this.chkSecurityActive.Checked)
			{
				if (this.txtPassword.Text != this.txtPasswordConfirm.Text)
				{
					this.UserInterface.MessageBox.Show(this.LanguageProvider.GetStatement(this.GetType().FullName, "{BA51605B-F334-4252-8BBB-184A018AED4B}"), MessageBoxIcon.Stop);
					// EndUpdate is still called on this early return, so the update bracket is
					// closed on both paths.
					settings.EndUpdate();
					return;
				}
			}
			settings.SecurityActive = this.chkSecurityActive.Checked;
			settings.GlobalPassword = this.txtPassword.Text;
			// The list is rebuilt with exactly one entry per list item.
			settings.Operations.Clear();
			for (int i = 0; i < this.lvOperations.Items.Count; i++)
			{
				ListViewItem item = this.lvOperations.Items[i];
				string opName = (string)item.Tag;
				settings.Operations.Add(new Engine.Security.MI2SecureOperation(opName, item.Checked, false));
			}
			settings.EndUpdate();
			// This is reached only after a successful write.
			this.IngestManager.ApplicationSettings.SecuritySettings = this.SecurityController.GetSettings();
		}

		public void Release()
		{
		}

		public void CancelChanges()
		{
			// Release is empty, so cancelling reverts nothing on the controller.
			this.Release();
		}

		private void chkSecurityActive_CheckedChanged(object sender, EventArgs e)
		{
			this.pnlSecurity.Enabled = this.chkSecurityActive.Checked;
		}

		private void btnLockSession_Click(object sender, EventArgs e)
		{
			// This takes effect on the controller at once, without Save or ApplyChanges.
			this.SecurityController.Settings.SessionUnlocked = false;
			this.pnlSessionUnlocked.Visible = false;
		}

		private void FrmMI2SecuritySettings_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				// The constructor read SessionUnlocked only once, so it is re-read each time the
				// page is shown.
				this.pnlSessionUnlocked.Visible = this.SecurityController.Settings.SessionUnlocked;
			}
		}

		protected override void Dispose(Boolean disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The key strings set here as texts are replaced by LoadLanguage. The Tags Operation1 to
		/// Operation15 are the names that SaveSettings stores.
		/// </summary>
		private void InitializeComponent()
		{
			ListViewItem listViewItem1 = new ListViewItem("Operation 1");
			ListViewItem listViewItem2 = new ListViewItem("Operation 2");
			ListViewItem listViewItem3 = new ListViewItem("Operation 3");
			ListViewItem listViewItem4 = new ListViewItem("Operation 4");
			ListViewItem listViewItem5 = new ListViewItem("Operation 5");
			ListViewItem listViewItem6 = new ListViewItem("Operation 6");
			ListViewItem listViewItem7 = new ListViewItem("Operation 7");
			ListViewItem listViewItem8 = new ListViewItem("Operation 8");
			ListViewItem listViewItem9 = new ListViewItem("Operation 9");
			ListViewItem listViewItem10 = new ListViewItem("Operation 10");
			ListViewItem listViewItem11 = new ListViewItem("Operation 11");
			ListViewItem listViewItem12 = new ListViewItem("Operation 12");
			ListViewItem listViewItem13 = new ListViewItem("Operation13");
			ListViewItem listViewItem14 = new ListViewItem("Operation 14");
			ListViewItem listViewItem15 = new ListViewItem("Operation 15");
			this.grpSecurity = new MtsGroupBox();
			this.chkSecurityActive = new ObmenoCheckBox();
			this.pnlSecurity = new MtsPanel();
			this.lvOperations = new ObmenoListView();
			this.colOperation = new ColumnHeader();
			this.pnlSessionUnlocked = new MtsPanel();
			this.btnLockSession = new MtsButton();
			this.lblSessionUnlocked = new MtsLabel();
			this.lblProtectedOperations = new MtsLabel();
			this.txtPassword = new ObmenoTextBox();
			this.lblPasswordConfirm = new MtsLabel();
			this.txtPasswordConfirm = new ObmenoTextBox();
			this.lblPassword = new MtsLabel();
			this.grpSecurity.SuspendLayout();
			this.pnlSecurity.SuspendLayout();
			this.pnlSessionUnlocked.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpSecurity
			// 
			this.grpSecurity.Controls.Add(this.chkSecurityActive);
			this.grpSecurity.Controls.Add(this.pnlSecurity);
			this.grpSecurity.Dock = DockStyle.Fill;
			this.grpSecurity.Location = new System.Drawing.Point(0, 0);
			this.grpSecurity.Name = "grpSecurity";
			this.grpSecurity.Size = new System.Drawing.Size(504, 294);
			this.grpSecurity.TabIndex = 0;
			this.grpSecurity.TabStop = false;
			this.grpSecurity.Text = "{3C447FEF-AD3B-426A-A810-296118CEB4A7}";
			// 
			// chkSecurityActive
			// 
			this.chkSecurityActive.AutoSize = true;
			this.chkSecurityActive.Location = new System.Drawing.Point(13, 24);
			this.chkSecurityActive.Name = "chkSecurityActive";
			this.chkSecurityActive.Size = new System.Drawing.Size(108, 18);
			this.chkSecurityActive.TabIndex = 0;
			this.chkSecurityActive.Text = "Security active";
			this.chkSecurityActive.UseVisualStyleBackColor = true;
			this.chkSecurityActive.CheckedChanged += new EventHandler(this.chkSecurityActive_CheckedChanged);
			// 
			// pnlSecurity
			// 
			this.pnlSecurity.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pnlSecurity.Controls.Add(this.lvOperations);
			this.pnlSecurity.Controls.Add(this.pnlSessionUnlocked);
			this.pnlSecurity.Controls.Add(this.lblProtectedOperations);
			this.pnlSecurity.Controls.Add(this.txtPassword);
			this.pnlSecurity.Controls.Add(this.lblPasswordConfirm);
			this.pnlSecurity.Controls.Add(this.txtPasswordConfirm);
			this.pnlSecurity.Controls.Add(this.lblPassword);
			this.pnlSecurity.Enabled = false;
			this.pnlSecurity.Location = new System.Drawing.Point(5, 52);
			this.pnlSecurity.Name = "pnlSecurity";
			this.pnlSecurity.Size = new System.Drawing.Size(494, 236);
			this.pnlSecurity.TabIndex = 1;
			// 
			// lvOperations
			// 
			this.lvOperations.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.lvOperations.CheckBoxes = true;
			this.lvOperations.Columns.AddRange(new ColumnHeader[] { this.colOperation });
			this.lvOperations.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.lvOperations.FullRowSelect = true;
			this.lvOperations.HideSelection = false;
			listViewItem1.Checked = true;
			listViewItem1.StateImageIndex = 1;
			listViewItem1.Tag = "Operation1";
			listViewItem2.Checked = true;
			listViewItem2.StateImageIndex = 1;
			listViewItem2.Tag = "Operation2";
			listViewItem3.Checked = true;
			listViewItem3.StateImageIndex = 1;
			listViewItem3.Tag = "Operation3";
			listViewItem4.Checked = true;
			listViewItem4.StateImageIndex = 1;
			listViewItem4.Tag = "Operation4";
			listViewItem5.Checked = true;
			listViewItem5.StateImageIndex = 1;
			listViewItem5.Tag = "Operation5";
			listViewItem6.Checked = true;
			listViewItem6.StateImageIndex = 1;
			listViewItem6.Tag = "Operation6";
			listViewItem7.Checked = true;
			listViewItem7.StateImageIndex = 1;
			listViewItem7.Tag = "Operation7";
			listViewItem8.Checked = true;
			listViewItem8.StateImageIndex = 1;
			listViewItem8.Tag = "Operation8";
			listViewItem9.Checked = true;
			listViewItem9.StateImageIndex = 1;
			listViewItem9.Tag = "Operation9";
			listViewItem10.Checked = true;
			listViewItem10.StateImageIndex = 1;
			listViewItem10.Tag = "Operation10";
			listViewItem11.Checked = true;
			listViewItem11.StateImageIndex = 1;
			listViewItem11.Tag = "Operation11";
			listViewItem12.Checked = true;
			listViewItem12.StateImageIndex = 1;
			listViewItem12.Tag = "Operation12";
			listViewItem13.Checked = true;
			listViewItem13.StateImageIndex = 1;
			listViewItem13.Tag = "Operation13";
			listViewItem14.Checked = true;
			listViewItem14.StateImageIndex = 1;
			listViewItem14.Tag = "Operation14";
			listViewItem15.StateImageIndex = 0;
			listViewItem15.Tag = "Operation15";
			this.lvOperations.Items.AddRange(new ListViewItem[] {
				listViewItem1,
				listViewItem2,
				listViewItem3,
				listViewItem4,
				listViewItem5,
				listViewItem6,
				listViewItem7,
				listViewItem8,
				listViewItem9,
				listViewItem10,
				listViewItem11,
				listViewItem12,
				listViewItem13,
				listViewItem14,
				listViewItem15});
			this.lvOperations.Location = new System.Drawing.Point(9, 100);
			this.lvOperations.MultiSelect = false;
			this.lvOperations.Name = "lvOperations";
			this.lvOperations.Size = new System.Drawing.Size(324, 130);
			this.lvOperations.TabIndex = 3;
			this.lvOperations.UseCompatibleStateImageBehavior = false;
			this.lvOperations.View = View.Details;
			// 
			// colOperation
			// 
			this.colOperation.Text = "{9EDE427D-C7AA-4D21-890E-740B32143F62}";
			this.colOperation.Width = 281;
			// 
			// pnlSessionUnlocked
			// 
			this.pnlSessionUnlocked.BorderStyle = BorderStyle.FixedSingle;
			this.pnlSessionUnlocked.Controls.Add(this.btnLockSession);
			this.pnlSessionUnlocked.Controls.Add(this.lblSessionUnlocked);
			this.pnlSessionUnlocked.Location = new System.Drawing.Point(259, 5);
			this.pnlSessionUnlocked.Name = "pnlSessionUnlocked";
			this.pnlSessionUnlocked.Size = new System.Drawing.Size(229, 89);
			this.pnlSessionUnlocked.TabIndex = 2;
			this.pnlSessionUnlocked.Visible = false;
			// 
			// btnLockSession
			// 
			this.btnLockSession.Location = new System.Drawing.Point(103, 60);
			this.btnLockSession.Name = "btnLockSession";
			this.btnLockSession.Size = new System.Drawing.Size(120, 24);
			this.btnLockSession.TabIndex = 1;
			this.btnLockSession.Text = "{909A1C33-E448-4354-8430-997CAB57E211}";
			this.btnLockSession.UseVisualStyleBackColor = true;
			this.btnLockSession.Click += new EventHandler(this.btnLockSession_Click);
			// 
			// lblSessionUnlocked
			// 
			this.lblSessionUnlocked.ForeColor = System.Drawing.Color.DarkRed;
			this.lblSessionUnlocked.Location = new System.Drawing.Point(2, 3);
			this.lblSessionUnlocked.Name = "lblSessionUnlocked";
			this.lblSessionUnlocked.Size = new System.Drawing.Size(221, 60);
			this.lblSessionUnlocked.TabIndex = 0;
			this.lblSessionUnlocked.Text = "The security session is unlocked. Protected operations can be used without a password until the session is locked.";
			// 
			// lblProtectedOperations
			// 
			this.lblProtectedOperations.AutoSize = true;
			this.lblProtectedOperations.Location = new System.Drawing.Point(6, 80);
			this.lblProtectedOperations.Name = "lblProtectedOperations";
			this.lblProtectedOperations.Size = new System.Drawing.Size(126, 14);
			this.lblProtectedOperations.TabIndex = 4;
			this.lblProtectedOperations.Text = "Protected operations:";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(136, 7);
			this.txtPassword.MaxLength = 16;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(115, 22);
			this.txtPassword.TabIndex = 0;
			// 
			// lblPasswordConfirm
			// 
			this.lblPasswordConfirm.AutoSize = true;
			this.lblPasswordConfirm.Location = new System.Drawing.Point(6, 43);
			this.lblPasswordConfirm.Name = "lblPasswordConfirm";
			this.lblPasswordConfirm.Size = new System.Drawing.Size(100, 14);
			this.lblPasswordConfirm.TabIndex = 3;
			this.lblPasswordConfirm.Text = "Confirm password:";
			// 
			// txtPasswordConfirm
			// 
			this.txtPasswordConfirm.Location = new System.Drawing.Point(136, 35);
			this.txtPasswordConfirm.MaxLength = 16;
			this.txtPasswordConfirm.Name = "txtPasswordConfirm";
			this.txtPasswordConfirm.PasswordChar = '*';
			this.txtPasswordConfirm.Size = new System.Drawing.Size(115, 22);
			this.txtPasswordConfirm.TabIndex = 1;
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(6, 10);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(58, 14);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "Password:";
			// 
			// FrmMI2SecuritySettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Caption = "FrmMI2SecuritySettings";
			this.ClientSize = new System.Drawing.Size(504, 294);
			this.Controls.Add(this.grpSecurity);
			this.Name = "FrmMI2SecuritySettings";
			this.Text = "FrmMI2SecuritySettings";
			this.VisibleChanged += new EventHandler(this.FrmMI2SecuritySettings_VisibleChanged);
			this.grpSecurity.ResumeLayout(false);
			this.grpSecurity.PerformLayout();
			this.pnlSecurity.ResumeLayout(false);
			this.pnlSecurity.PerformLayout();
			this.pnlSessionUnlocked.ResumeLayout(false);
			this.ResumeLayout(false);
		}

	}

}
