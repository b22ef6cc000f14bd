using Engine.Security;
using Engine.Utility.Language;
using Elnenor.Forms.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Engine.Forms
{
    /// <summary>
    /// Modal password prompt. Callers read DialogResult, and OK is set only after the security
    /// controller accepts the password.
    /// </summary>
    public class FrmAuthentication : FrmMI2Base
    {
        private string _operationName = null;
        private IObmenoLanguageProvider _languageProvider;
        private ISecurityController _securityController;

        /// <summary>
        /// The default password is put into the field before the dialog is shown, so the operator
        /// can confirm it with Enter or OK.
        /// </summary>
        public FrmAuthentication(string operationName, string defPass, IObmenoLanguageProvider lang, ISecurityController securityController)
        {
            _languageProvider = lang;
            _securityController = securityController;
            _operationName = operationName;
            InitializeComponent();
            ((Control)txtPassword).Text = defPass;
            // Runs after InitializeComponent so translated captions replace the designer's
            // defaults.
            ApplyLanguage();
        }

        /// <summary>
        /// True when the operator chose to unlock the whole session rather than only this
        /// operation.
        /// </summary>
        public bool UnlockThisSession
        {
            get
            {
                return ((RadioButton)rbUnlockSession).Checked;
            }
        }

        private void ApplyLanguage()
        {
            IObmenoLanguageProvider mtsLanguageProvider = _languageProvider;
            if (mtsLanguageProvider == null)
            {
                // Without a language provider, the designer's English captions stay.
                return;
            }

            this.Text = mtsLanguageProvider.GetStatement("securityPass", "Enter password");
            ((Control)lblPassword).Text = mtsLanguageProvider.GetStatement("pass", "Password:");
            ((Control)rbEnterPassword).Text = mtsLanguageProvider.GetStatement("securityPass", "Enter password");
            ((Control)rbUnlockSession).Text = mtsLanguageProvider.GetStatement("securityPass", "Unlocks this session");
            ((Control)btnOk).Text = mtsLanguageProvider.GetStatement("ok", "OK");
            ((Control)btnCancel).Text = mtsLanguageProvider.GetStatement("ok", "Cancel");
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // Closes without setting DialogResult, so the result keeps whatever value it had
                // before.
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void BtnOk_Click(object e, EventArgs m)
        {
            // A result of zero means accepted, and any other value is treated as a rejection.
            MISecurityResult result = _securityController.CheckOperationWithSessionUnlock(null, _operationName, ((Control)txtPassword).Text, ((RadioButton)rbUnlockSession).Checked);
            if (result != 0)
            {
                ((Control)txtPassword).BackColor = Color.Red;
                ((Control)txtPassword).Focus();
                // The dialog stays open after a failure and the red colour is never reset here, so
                // it remains through later attempts.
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
                // Enter runs the same check as the OK button.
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
            ((Control)grpPassword).SuspendLayout();
            SuspendLayout();
            ((Control)lblPassword).AutoSize = true;
            ((Control)lblPassword).Location = new Point(9, 21);
            ((Control)lblPassword).Name = "mtsLabel1";
            ((Control)lblPassword).Size = new Size(58, 14);
            ((Control)lblPassword).TabIndex = 0;
            ((Control)lblPassword).Text = "Password:";
            ((Control)txtPassword).Location = new Point(99, 17);
            ((TextBoxBase)txtPassword).MaxLength = 16;
            ((Control)txtPassword).Name = "txtPassword";
            ((TextBox)txtPassword).PasswordChar = '*';
            ((Control)txtPassword).Size = new Size(129, 22);
            ((Control)txtPassword).TabIndex = 0;
            ((Control)txtPassword).KeyDown += new KeyEventHandler(TxtPassword_KeyDown);
            ((Control)rbEnterPassword).AutoSize = true;
            ((RadioButton)rbEnterPassword).Checked = true;
            ((Control)rbEnterPassword).Location = new Point(12, 59);
            ((Control)rbEnterPassword).Name = "rbEnterPassword";
            ((Control)rbEnterPassword).Size = new Size(147, 18);
            ((Control)rbEnterPassword).TabIndex = 1;
            ((RadioButton)rbEnterPassword).TabStop = true;
            ((Control)rbEnterPassword).Text = "Enter password";
            ((ButtonBase)rbEnterPassword).UseVisualStyleBackColor = true;
            ((Control)rbUnlockSession).AutoSize = true;
            ((Control)rbUnlockSession).Location = new Point(12, 83);
            ((Control)rbUnlockSession).Name = "rbUnlockSession";
            ((Control)rbUnlockSession).Size = new Size(191, 18);
            ((Control)rbUnlockSession).TabIndex = 2;
            ((Control)rbUnlockSession).Text = "Unlocks this session";
            ((ButtonBase)rbUnlockSession).UseVisualStyleBackColor = true;
            ((Control)btnOk).Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ((Control)btnOk).Cursor = Cursors.Default;
            ((ButtonBase)btnOk).Image = (Image)SyvoRix.Properties.Resources.dialog_apply;
            ((ButtonBase)btnOk).ImageAlign = ContentAlignment.MiddleLeft;
            ((Control)btnOk).Location = new Point(106, 122);
            ((Control)btnOk).Name = "btnOk";
            ((Control)btnOk).Size = new Size(85, 25);
            ((Control)btnOk).TabIndex = 3;
            ((Control)btnOk).Text = "OK";
            ((ButtonBase)btnOk).TextAlign = ContentAlignment.MiddleRight;
            ((Control)btnOk).Click += new EventHandler(BtnOk_Click);
            ((Control)btnCancel).Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ((Control)btnCancel).Cursor = Cursors.Default;
            ((ButtonBase)btnCancel).Image = (Image)SyvoRix.Properties.Resources.dialog_cancel;
            ((ButtonBase)btnCancel).ImageAlign = ContentAlignment.MiddleLeft;
            ((Control)btnCancel).Location = new Point(194, 122);
            ((Control)btnCancel).Name = "btnCancel";
            ((Control)btnCancel).Size = new Size(85, 25);
            ((Control)btnCancel).TabIndex = 4;
            ((Control)btnCancel).Text = "Cancel";
            ((ButtonBase)btnCancel).TextAlign = ContentAlignment.MiddleRight;
            ((Control)btnCancel).Click += new EventHandler(BtnCancel_Click);
            ((Control)grpPassword).Controls.Add((Control)(object)lblSeparator);
            ((Control)grpPassword).Controls.Add((Control)(object)lblPassword);
            ((Control)grpPassword).Controls.Add((Control)(object)txtPassword);
            ((Control)grpPassword).Controls.Add((Control)(object)rbEnterPassword);
            ((Control)grpPassword).Controls.Add((Control)(object)rbUnlockSession);
            ((Control)grpPassword).Location = new Point(5, 1);
            ((Control)grpPassword).Name = "grpPassword";
            ((Control)grpPassword).Size = new Size(274, 112);
            ((Control)grpPassword).TabIndex = 0;
            ((GroupBox)grpPassword).TabStop = false;
            ((Control)lblSeparator).BackColor = Color.FromArgb(100, 100, 100);
            ((Control)lblSeparator).Location = new Point(12, 48);
            ((Control)lblSeparator).Name = "mtsLabel2";
            ((Control)lblSeparator).Size = new Size(250, 2);
            ((Control)lblSeparator).TabIndex = 16;
            AutoScaleDimensions = new SizeF(7f, 14f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(285, 154);
            ControlBox = false;
            ((Control)this).Controls.Add((Control)(object)grpPassword);
            ((Control)this).Controls.Add((Control)(object)btnOk);
            ((Control)this).Controls.Add((Control)(object)btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ((Form)this).Name = "FrmAuthentication";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ((Control)this).Text = "Enter password";
            ((Control)grpPassword).ResumeLayout(false);
            ((Control)grpPassword).PerformLayout();
            ((Control)this).ResumeLayout(false);
        }

        private MtsLabel lblPassword;
        private ObmenoTextBox txtPassword;
        private MtsRadioButton rbEnterPassword;
        private MtsRadioButton rbUnlockSession;
        private MtsButton btnOk;
        private MtsButton btnCancel;
        private MtsGroupBox grpPassword;
        private MtsLabel lblSeparator;
        private IContainer components = null;
    }
}
