/*
 * Modal password prompt that asks the security controller to authorize one named operation. The
 * constructor stores the language provider and controller, builds the controls, prefills the
 * password and applies translated texts. Pressing OK, or Enter in the password box, passes the
 * operation name, the typed password and the session-unlock choice to
 * CheckOperationWithSessionUnlock. A nonzero result keeps the dialog open, and zero closes it with
 * OK. Cancel or Escape closes it.
 */
using Engine.Security;
using Engine.Utility.Language;
using Elnenor.Forms.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Engine.Forms
{
    public class FrmAuthentication : FrmMI2Base
    {
        private string _operationName = null;
        private IObmenoLanguageProvider _languageProvider;
        private ISecurityController _securityController;

        /// <summary>
        /// Fields are set first so ApplyLanguage can read the provider. InitializeComponent must
        /// run before the password text and ApplyLanguage, because both touch controls it creates.
        /// </summary>
        public FrmAuthentication(string operationName, string defPass, IObmenoLanguageProvider lang, ISecurityController securityController)
        {
            _languageProvider = lang;
            _securityController = securityController;
            _operationName = operationName;
            InitializeComponent();
            txtPassword.Text = defPass;
            ApplyLanguage();
        }

        /// <summary>
        /// Callers read this after the dialog closes to learn which radio option the user picked.
        /// </summary>
        public bool UnlockThisSession
        {
            get
            {
                return rbUnlockSession.Checked;
            }
        }

        private void ApplyLanguage()
        {
            IObmenoLanguageProvider mtsLanguageProvider = _languageProvider;
            // With no provider, the English defaults set in InitializeComponent stay on screen.
            if (mtsLanguageProvider == null)
            {
                return;
            }

            this.Text = mtsLanguageProvider.GetStatement("securityPass", "Enter password");
            lblPassword.Text = mtsLanguageProvider.GetStatement("pass", "Password:");
            rbEnterPassword.Text = mtsLanguageProvider.GetStatement("securityPass", "Enter password");
            rbUnlockSession.Text = mtsLanguageProvider.GetStatement("securityPass", "Unlocks this session");
            btnOk.Text = mtsLanguageProvider.GetStatement("ok", "OK");
            btnCancel.Text = mtsLanguageProvider.GetStatement("ok", "Cancel");
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form without assigning DialogResult here.
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void BtnOk_Click(object e, EventArgs m)
        {
            MISecurityResult result = _securityController.CheckOperationWithSessionUnlock(null, _operationName, txtPassword.Text, rbUnlockSession.Checked);
            // Only a zero result counts as success. Anything else turns the box red and refocuses
            // it so the user can retype, and the dialog stays open.
            if (result != 0)
            {
                txtPassword.BackColor = Color.Red;
                txtPassword.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnCancel_Click(object e, EventArgs m)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void TxtPassword_KeyDown(object e, KeyEventArgs m)
        {
            if (m.KeyCode == Keys.Return)
            {
                // Enter reuses the OK path, and BtnOk_Click ignores the null sender and args.
                BtnOk_Click(null, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmAuthentication));
            lblPassword = new MtsLabel();
            txtPassword = new ObmenoTextBox();
            rbEnterPassword = new MtsRadioButton();
            rbUnlockSession = new MtsRadioButton();
            btnOk = new MtsButton();
            btnCancel = new MtsButton();
            grpPassword = new MtsGroupBox();
            lblSeparator = new MtsLabel();
            grpPassword.SuspendLayout();
            SuspendLayout();
            lblPassword.AutoSize = true;
            lblPassword.Location = new Point(9, 21);
            lblPassword.Name = "mtsLabel1";
            lblPassword.Size = new Size(58, 14);
            lblPassword.TabIndex = 0;
            lblPassword.Text = "Password:";
            txtPassword.Location = new Point(99, 17);
            txtPassword.MaxLength = 16;
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(129, 22);
            txtPassword.TabIndex = 0;
            txtPassword.KeyDown += new KeyEventHandler(TxtPassword_KeyDown);
            rbEnterPassword.AutoSize = true;
            rbEnterPassword.Checked = true;
            rbEnterPassword.Location = new Point(12, 59);
            rbEnterPassword.Name = "rbEnterPassword";
            rbEnterPassword.Size = new Size(147, 18);
            rbEnterPassword.TabIndex = 1;
            rbEnterPassword.TabStop = true;
            rbEnterPassword.Text = "Enter password";
            rbEnterPassword.UseVisualStyleBackColor = true;
            rbUnlockSession.AutoSize = true;
            rbUnlockSession.Location = new Point(12, 83);
            rbUnlockSession.Name = "rbUnlockSession";
            rbUnlockSession.Size = new Size(191, 18);
            rbUnlockSession.TabIndex = 2;
            rbUnlockSession.Text = "Unlocks this session";
            rbUnlockSession.UseVisualStyleBackColor = true;
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Cursor = Cursors.Default;
            btnOk.Image = (Image)SyvoRix.Properties.Resources.dialog_apply;
            btnOk.ImageAlign = ContentAlignment.MiddleLeft;
            btnOk.Location = new Point(106, 122);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(85, 25);
            btnOk.TabIndex = 3;
            btnOk.Text = "OK";
            btnOk.TextAlign = ContentAlignment.MiddleRight;
            btnOk.Click += new EventHandler(BtnOk_Click);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Cursor = Cursors.Default;
            btnCancel.Image = (Image)SyvoRix.Properties.Resources.dialog_cancel;
            btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            btnCancel.Location = new Point(194, 122);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 25);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            btnCancel.TextAlign = ContentAlignment.MiddleRight;
            btnCancel.Click += new EventHandler(BtnCancel_Click);
            grpPassword.Controls.Add((Control)(object)lblSeparator);
            grpPassword.Controls.Add((Control)(object)lblPassword);
            grpPassword.Controls.Add((Control)(object)txtPassword);
            grpPassword.Controls.Add((Control)(object)rbEnterPassword);
            grpPassword.Controls.Add((Control)(object)rbUnlockSession);
            grpPassword.Location = new Point(5, 1);
            grpPassword.Name = "grpPassword";
            grpPassword.Size = new Size(274, 112);
            grpPassword.TabIndex = 0;
            grpPassword.TabStop = false;
            lblSeparator.BackColor = Color.FromArgb(100, 100, 100);
            lblSeparator.Location = new Point(12, 48);
            lblSeparator.Name = "mtsLabel2";
            lblSeparator.Size = new Size(250, 2);
            lblSeparator.TabIndex = 16;
            AutoScaleDimensions = new SizeF(7f, 14f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(285, 154);
            ControlBox = false;
            this.Controls.Add((Control)(object)grpPassword);
            this.Controls.Add((Control)(object)btnOk);
            this.Controls.Add((Control)(object)btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "FrmAuthentication";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            this.Text = "Enter password";
            grpPassword.ResumeLayout(false);
            grpPassword.PerformLayout();
            this.ResumeLayout(false);
        }

        private MtsLabel lblPassword;
        private ObmenoTextBox txtPassword;
        private MtsRadioButton rbEnterPassword;
        private MtsRadioButton rbUnlockSession;
        private MtsButton btnOk;
        private MtsButton btnCancel;
        private MtsGroupBox grpPassword;
        private MtsLabel lblSeparator;
        /// <summary>
        /// InitializeComponent never assigns this, so the check in Dispose skips it.
        /// </summary>
        private IContainer components = null;
    }
}
