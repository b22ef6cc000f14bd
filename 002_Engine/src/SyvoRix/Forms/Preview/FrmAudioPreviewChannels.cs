/*
 * A modal dialog lists an encoder's audio channels as checkboxes, all ticked at first, and closes
 * with OK only while at least one stays ticked. The constructor stores the encoder, builds the
 * controls, applies localized texts and fills the list. FillChannels needs both the encoder and
 * the list control, so it has to run after InitializeComponent. Cancel always closes with
 * DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using Engine.Encoding;
using Elnenor.Forms;
using SyvoRix.Properties;
using Engine.Utility.Language;
using Ingest.Services;
using SecureTitleIDs = Resources2.CryptoHelper;

namespace SyvoRix.Forms.Preview
{
    public partial class FrmAudioPreviewChannels : ObmenoForm
    {
        /// <summary>
        /// Supplies the channel count; it is set once by the constructor and only read by
        /// FillChannels.
        /// </summary>
        private IIngestEncoder m_enc = null;

        private System.ComponentModel.IContainer components;
        private Elnenor.Forms.Controls.MtsButton m_ok;
        private Elnenor.Forms.Controls.MtsButton m_cancel;
        private Elnenor.Forms.Controls.MtsCheckedListBox m_channels;

        public FrmAudioPreviewChannels(IIngestEncoder enc)
            : base()
        {
            m_enc = enc;
            InitializeComponent();
            SetLanguage();
            FillChannels();
        }

        private void SetLanguage()
        {
            IObmenoLanguageProvider langProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();

            // With no provider registered, the texts set in InitializeComponent stay in place.
            if (langProvider != null)
            {
                this.m_ok.Text = langProvider.GetStatement(SecureTitleIDs.DecryptPayloadText(602), SecureTitleIDs.DecryptPayloadText(10396));
                this.m_cancel.Text = langProvider.GetStatement(SecureTitleIDs.DecryptPayloadText(602), SecureTitleIDs.DecryptPayloadText(8584));
                this.Text = langProvider.GetStatement(SecureTitleIDs.DecryptPayloadText(16138), SecureTitleIDs.DecryptPayloadText(30708));
            }
        }

        /// <summary>Lists the encoder's audio channels, all ticked.</summary>
        private void FillChannels()
        {
            // Items are labelled from 1, not 0, so a count of 2 gives "1" and "2". The count is
            // read again on each pass, and a count of 0 leaves the list empty.
            for (int i = 1; i <= m_enc.GetAudioChannelCount(); i++)
                m_channels.Items.Add(i.ToString(), true);
        }

        /// <summary>At least one channel must stay ticked.</summary>
        private bool IsValidDialog()
        {
            // CheckedItems holds only the ticked entries, so this is false once every box is
            // cleared.
            return m_channels.CheckedItems.Count > 0;
        }

        private void ok_Click(object sender, System.EventArgs e)
        {
            if (false == IsValidDialog())
            {
                // The dialog stays open with no message, and DialogResult keeps its prior value.
                return;
            }

            // DialogResult is set before Close so the caller of ShowDialog reads OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing)
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAudioPreviewChannels));
            this.m_ok = new Elnenor.Forms.Controls.MtsButton();
            this.m_cancel = new Elnenor.Forms.Controls.MtsButton();
            this.m_channels = new Elnenor.Forms.Controls.MtsCheckedListBox();
            this.SuspendLayout();
            // 
            // m_ok
            // 
            this.m_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ok.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_ok.Image = ((System.Drawing.Image)(global::SyvoRix.Properties.Resources.dialog_apply));
            this.m_ok.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_ok.Location = new System.Drawing.Point(49, 198);
            this.m_ok.Name = SecureTitleIDs.DecryptPayloadText(10378);
            this.m_ok.Size = new System.Drawing.Size(85, 25);
            this.m_ok.TabIndex = 16;
            this.m_ok.Text = SecureTitleIDs.DecryptPayloadText(10396);
            this.m_ok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // m_cancel
            // 
            this.m_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_cancel.Image = ((System.Drawing.Image)(global::SyvoRix.Properties.Resources.dialog_cancel));
            this.m_cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_cancel.Location = new System.Drawing.Point(140, 198);
            this.m_cancel.Name = SecureTitleIDs.DecryptPayloadText(8558);
            this.m_cancel.Size = new System.Drawing.Size(85, 25);
            this.m_cancel.TabIndex = 15;
            this.m_cancel.Text = SecureTitleIDs.DecryptPayloadText(8584);
            this.m_cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // m_channels
            // 
            this.m_channels.CheckOnClick = true;
            this.m_channels.FormattingEnabled = true;
            this.m_channels.Location = new System.Drawing.Point(8, 9);
            this.m_channels.Name = SecureTitleIDs.DecryptPayloadText(30744);
            this.m_channels.Size = new System.Drawing.Size(215, 174);
            this.m_channels.TabIndex = 18;
            // 
            // FrmAudioPreviewChannels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(230, 230);
            this.Controls.Add(this.m_channels);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Font = new System.Drawing.Font(SecureTitleIDs.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = SecureTitleIDs.DecryptPayloadText(30772);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = SecureTitleIDs.DecryptPayloadText(30822);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
