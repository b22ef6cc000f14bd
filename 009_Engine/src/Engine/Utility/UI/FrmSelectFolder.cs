/*
 * Small dialog in which the user types or browses to a folder; the caller shows it and reads
 * SelectedPath after a DialogResult of OK. OK closes the form only for a non-empty path to an
 * existing directory; otherwise the form stays open without a message. When a provider is given,
 * the button and title texts come from its General and Utility packs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Engine.Utility.Language;
using Engine.Controls;

namespace Engine.Utility.UI
{
    public class FrmSelectFolder : Form
    {
        #region Properties
        string m_DefaultDir;
        IObmenoLanguageProvider m_Language;
        #endregion

        #region Constructors
        /// <summary>
        /// The title is cleared before the language texts are applied, and "Select Directory" is
        /// used if it still reads null afterwards.
        /// </summary>
        public FrmSelectFolder(string defDir, IObmenoLanguageProvider lang)
        {
            this.m_Language = lang;
            this.m_DefaultDir = defDir;
            InitializeComponent();
            m_txtPath.Text = m_DefaultDir;
            this.Text = null;
            loadLanguageTexts();
            if (this.Text == null)
                this.Text = "Select Directory";
        }

        private void loadLanguageTexts()
        {
            var lang = m_Language;
            if (lang == null) return;
            m_btnOK.Text = lang.GetStatement("General", "OK");
            m_btnCancel.Text = lang.GetStatement("General", "Cancel");
            this.Text = lang.GetStatement("Utility", "SelDir");

        }
        #endregion

        #region Public Members

        public string SelectedPath => this.m_txtPath.Text;
        #endregion

        #region Overriden Members
        /// <summary>
        /// Enter and Escape are handled at form level whatever control has focus, and reported as
        /// handled so they go no further. Enter runs the same check as the OK button.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                m_btnOK_Click(null, null);
                return true;
            }
            else if (keyData == Keys.Escape)
            {
                m_btnCancel_Click(null, null);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Event Handlers
        private void m_btnBrowse_Click(object sender, EventArgs e)
        {
            // The browser starts at the default folder, not at the typed path; a null result
            // leaves the text as it is.
            var fp = DialogHelper.SelectFolder(m_DefaultDir);
            if (fp != null)
            {
                this.m_txtPath.Text = fp;
            }
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // The trimmed path is written back, so SelectedPath returns it without surrounding
            // spaces.
            m_txtPath.Text = m_txtPath.Text.Trim();
            if (string.IsNullOrEmpty(m_txtPath.Text))
                return;
            if (!Directory.Exists(m_txtPath.Text))
                return;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region Designer
        private System.ComponentModel.IContainer components = null;
        private Button m_btnOK;
        private Button m_btnCancel;
        private TextBox m_txtPath;
        private Button m_btnBrowse;

        /// <summary>
        /// Disposes the designer's component container before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; with ControlBox off the form shows no title-bar buttons, so its own
        /// buttons and the Enter and Escape keys close it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSelectFolder));
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_txtPath = new System.Windows.Forms.TextBox();
            this.m_btnBrowse = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_btnOK.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.m_btnOK.Location = new System.Drawing.Point(205, 42);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(85, 25);
            this.m_btnOK.TabIndex = 2;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_btnCancel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.m_btnCancel.Location = new System.Drawing.Point(296, 42);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(85, 25);
            this.m_btnCancel.TabIndex = 3;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_txtPath
            // 
            this.m_txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.m_txtPath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.m_txtPath.Location = new System.Drawing.Point(7, 8);
            this.m_txtPath.Name = "m_txtPath";
            this.m_txtPath.Size = new System.Drawing.Size(333, 22);
            this.m_txtPath.TabIndex = 0;
            // 
            // m_btnBrowse
            // 
            this.m_btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnBrowse.Location = new System.Drawing.Point(344, 7);
            this.m_btnBrowse.Name = "m_btnBrowse";
            this.m_btnBrowse.Size = new System.Drawing.Size(36, 23);
            this.m_btnBrowse.TabIndex = 1;
            this.m_btnBrowse.Text = "...";
            this.m_btnBrowse.UseVisualStyleBackColor = true;
            this.m_btnBrowse.Click += new System.EventHandler(this.m_btnBrowse_Click);
            // 
            // FrmSelectFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(383, 69);
            this.ControlBox = false;
            this.Controls.Add(this.m_btnBrowse);
            this.Controls.Add(this.m_txtPath);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmSelectFolder";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmSelectFolder";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
