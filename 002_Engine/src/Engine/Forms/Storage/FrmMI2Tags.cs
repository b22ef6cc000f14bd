/*
 * Shows a dialog for editing a recording's name template, built from tags. A list offers tags with
 * descriptions. Double-clicking a tag inserts it at the caret in the name box. Each edit of the
 * name is copied into the shared Tags object, and the Tags object's decoded text is shown in the
 * read-only preview box. Callers pass in a Tags instance, show the form and read the result back
 * through SourceName after OK.
 */
using Elnenor.Forms.Controls;
using System;
using System.Windows.Forms;
using Engine.Storage;
using Resources2;

namespace Engine.Forms.Storage
{
    /// <summary>
    /// Summary description for FrmMI2Tags.<br />
    /// Formular bearbeitet die Tags der Aufnahme.
    /// </summary>
    public class FrmMI2Tags : FrmMI2Base
    {
        private MtsGroupBox grpTags;
        private MtsGroupBox grpName;
        private MtsLabel lblHint;
        private MtsLabel lblName;
        private MtsLabel lblPreview;
        private ColumnHeader colTag;
        private ColumnHeader colDescription;
        private MtsButton btnOk;
        private MtsButton btnCancel;
        private ObmenoListView lvTags;
        private ObmenoTextBox txtPreview;
        private ObmenoTextBox txtName;
        #region Klasse/Destruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public FrmMI2Tags(Engine.Storage.Tags _tags)
        {
            // InitializeComponent must run before SetLanguage, because SetLanguage writes into
            // controls and list items that InitializeComponent creates.
            InitializeComponent();
            SetLanguage();

            // A null argument is replaced by a new Tags(null). This gives TxtName_TextChanged and
            // SourceName an object to write to.
            if (_tags != null)
            {
                tags = _tags;
            }
            else
            {
                tags = new Tags(null);
            }
        }

        /// <summary>
        /// Destroy stuff
        /// </summary>
        public void Suicide()
        {
            tags = null;
        }
        #endregion

        #region Variablen

        private string sourceName;
        /// <summary>
        /// Holds the name typed in txtName and supplies the text shown in the preview.
        /// </summary>
        private Engine.Storage.Tags tags;
        #endregion

        #region Window Code
        
        private void InitializeComponent()
        {
            ListViewItem listViewItem12 = new ListViewItem(CryptoHelper.DecryptPayloadText(58232));
            ListViewItem listViewItem13 = new ListViewItem(CryptoHelper.DecryptPayloadText(58254));
            ListViewItem listViewItem14 = new ListViewItem(CryptoHelper.DecryptPayloadText(58266));
            ListViewItem listViewItem15 = new ListViewItem(CryptoHelper.DecryptPayloadText(58276));
            ListViewItem listViewItem16 = new ListViewItem(CryptoHelper.DecryptPayloadText(58298));
            ListViewItem listViewItem17 = new ListViewItem(CryptoHelper.DecryptPayloadText(15164));
            ListViewItem listViewItem18 = new ListViewItem(CryptoHelper.DecryptPayloadText(58314));
            ListViewItem listViewItem19 = new ListViewItem(CryptoHelper.DecryptPayloadText(58330));
            ListViewItem listViewItem20 = new ListViewItem(CryptoHelper.DecryptPayloadText(58342));
            ListViewItem listViewItem21 = new ListViewItem(CryptoHelper.DecryptPayloadText(58358));
            ListViewItem listViewItem22 = new ListViewItem(CryptoHelper.DecryptPayloadText(58370));
            ListViewItem listViewItem23 = new ListViewItem(CryptoHelper.DecryptPayloadText(58388));
            ListViewItem listViewItem24 = new ListViewItem(CryptoHelper.DecryptPayloadText(58406));
            ListViewItem listViewItem25 = new ListViewItem(CryptoHelper.DecryptPayloadText(58422));
            ListViewItem listViewItem26 = new ListViewItem(CryptoHelper.DecryptPayloadText(58436));
            ListViewItem listViewItem27 = new ListViewItem(CryptoHelper.DecryptPayloadText(58454));
            ListViewItem listViewItem28 = new ListViewItem(CryptoHelper.DecryptPayloadText(58470));
            ListViewItem listViewItem29 = new ListViewItem(CryptoHelper.DecryptPayloadText(58486));
            ListViewItem listViewItem30 = new ListViewItem(CryptoHelper.DecryptPayloadText(58512));
            ListViewItem listViewItem31 = new ListViewItem(CryptoHelper.DecryptPayloadText(58528));
            ListViewItem listViewItem32 = new ListViewItem(CryptoHelper.DecryptPayloadText(58552));
            ListViewItem listViewItem33 = new ListViewItem(CryptoHelper.DecryptPayloadText(58572));
            ListViewItem listViewItem34 = new ListViewItem(CryptoHelper.DecryptPayloadText(58592));
            ListViewItem listViewItem35 = new ListViewItem(CryptoHelper.DecryptPayloadText(58604));
            ListViewItem listViewItem36 = new ListViewItem(CryptoHelper.DecryptPayloadText(58616));
            ListViewItem listViewItem37 = new ListViewItem(CryptoHelper.DecryptPayloadText(58638));
            ListViewItem listViewItem38 = new ListViewItem(CryptoHelper.DecryptPayloadText(58658));
            ListViewItem listViewItem39 = new ListViewItem(CryptoHelper.DecryptPayloadText(58676));
            ListViewItem listViewItem40 = new ListViewItem(CryptoHelper.DecryptPayloadText(58690));
            ListViewItem listViewItem41 = new ListViewItem(CryptoHelper.DecryptPayloadText(58702));
            ListViewItem listViewItem42 = new ListViewItem(CryptoHelper.DecryptPayloadText(58720));
            ListViewItem listViewItem43 = new ListViewItem(CryptoHelper.DecryptPayloadText(58726));
            ListViewItem listViewItem44 = new ListViewItem(CryptoHelper.DecryptPayloadText(58734));
            this.lvTags = new ObmenoListView();
            this.colTag = new ColumnHeader();
            this.colDescription = new ColumnHeader();
            this.grpTags = new MtsGroupBox();
            this.lblHint = new MtsLabel();
            this.grpName = new MtsGroupBox();
            this.lblName = new MtsLabel();
            this.txtPreview = new ObmenoTextBox();
            this.txtName = new ObmenoTextBox();
            this.lblPreview = new MtsLabel();
            this.btnOk = new MtsButton();
            this.btnCancel = new MtsButton();
            this.grpTags.SuspendLayout();
            this.grpName.SuspendLayout();
            base.SuspendLayout();
            this.lvTags.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.lvTags.Columns.AddRange(new ColumnHeader[]
            {
            this.colTag,
            this.colDescription});
            this.lvTags.FullRowSelect = true;
            this.lvTags.GridLines = true;
            this.lvTags.Items.AddRange(new ListViewItem[]
            {
            listViewItem42,
            listViewItem43,
            listViewItem44,
            listViewItem12,
            listViewItem13,
            listViewItem14,
            listViewItem15,
            listViewItem16,
            listViewItem17,
            listViewItem18,
            listViewItem19,
            listViewItem20,
            listViewItem21,
            listViewItem22,
            listViewItem23,
            listViewItem24,
            listViewItem25,
            listViewItem26,
            listViewItem27,
            listViewItem28,
            listViewItem29,
            listViewItem30,
            listViewItem31,
            listViewItem32,
            listViewItem33,
            listViewItem34,
            listViewItem35,
            listViewItem36,
            listViewItem37,
            listViewItem38,
            listViewItem39,
            listViewItem40,
            listViewItem41});
            this.lvTags.Location = new System.Drawing.Point(3, 43);
            this.lvTags.MultiSelect = false;
            this.lvTags.Name = CryptoHelper.DecryptPayloadText(58744);
            this.lvTags.Size = new System.Drawing.Size(525, 234);
            this.lvTags.Sorting = SortOrder.Ascending;
            this.lvTags.TabIndex = 0;
            this.lvTags.UseCompatibleStateImageBehavior = false;
            this.lvTags.View = View.Details;
            this.lvTags.DoubleClick += new EventHandler(this.LvTags_DoubleClick);
            this.colTag.Text = CryptoHelper.DecryptPayloadText(58766);
            this.colTag.Width = 119;
            this.colDescription.Text = CryptoHelper.DecryptPayloadText(58776);
            this.colDescription.Width = 377;
            this.grpTags.Controls.Add(this.lvTags);
            this.grpTags.Controls.Add(this.lblHint);
            this.grpTags.Dock = DockStyle.Top;
            this.grpTags.Location = new System.Drawing.Point(0, 94);
            this.grpTags.Name = CryptoHelper.DecryptPayloadText(58800);
            this.grpTags.Size = new System.Drawing.Size(531, 280);
            this.grpTags.TabIndex = 1;
            this.grpTags.TabStop = false;
            this.grpTags.Text = CryptoHelper.DecryptPayloadText(58828);
            this.lblHint.Dock = DockStyle.Top;
            this.lblHint.Location = new System.Drawing.Point(3, 18);
            this.lblHint.Name = CryptoHelper.DecryptPayloadText(58848);
            this.lblHint.Size = new System.Drawing.Size(525, 25);
            this.lblHint.TabIndex = 1;
            this.lblHint.Text = CryptoHelper.DecryptPayloadText(58898);
            this.grpName.Controls.Add(this.lblName);
            this.grpName.Controls.Add(this.txtPreview);
            this.grpName.Controls.Add(this.txtName);
            this.grpName.Controls.Add(this.lblPreview);
            this.grpName.Dock = DockStyle.Top;
            this.grpName.Location = new System.Drawing.Point(0, 0);
            this.grpName.Name = CryptoHelper.DecryptPayloadText(58974);
            this.grpName.Size = new System.Drawing.Size(531, 94);
            this.grpName.TabIndex = 0;
            this.grpName.TabStop = false;
            this.grpName.Text = CryptoHelper.DecryptPayloadText(59012);
            this.lblName.Location = new System.Drawing.Point(8, 29);
            this.lblName.Name = CryptoHelper.DecryptPayloadText(59044);
            this.lblName.Size = new System.Drawing.Size(106, 24);
            this.lblName.TabIndex = 2;
            this.lblName.Text = CryptoHelper.DecryptPayloadText(59078);
            this.txtPreview.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.txtPreview.Location = new System.Drawing.Point(120, 60);
            this.txtPreview.Name = CryptoHelper.DecryptPayloadText(59104);
            this.txtPreview.ReadOnly = true;
            this.txtPreview.Size = new System.Drawing.Size(403, 22);
            this.txtPreview.TabIndex = 1;
            this.txtName.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.txtName.Location = new System.Drawing.Point(120, 26);
            this.txtName.Name = CryptoHelper.DecryptPayloadText(59138);
            this.txtName.Size = new System.Drawing.Size(401, 22);
            this.txtName.TabIndex = 0;
            this.txtName.TextChanged += new EventHandler(this.TxtName_TextChanged);
            this.lblPreview.Location = new System.Drawing.Point(8, 63);
            this.lblPreview.Name = CryptoHelper.DecryptPayloadText(59172);
            this.lblPreview.Size = new System.Drawing.Size(106, 25);
            this.lblPreview.TabIndex = 2;
            this.lblPreview.Text = CryptoHelper.DecryptPayloadText(59206);
            this.btnOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnOk.Image = global::SyvoRix.Properties.Resources.dialog_apply;
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(352, 379);
            this.btnOk.Name = CryptoHelper.DecryptPayloadText(10378);
            this.btnOk.Size = new System.Drawing.Size(85, 25);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = CryptoHelper.DecryptPayloadText(10396);
            this.btnOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOk.Click += new EventHandler(this.BtnOk_Click);
            this.btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnCancel.Image = global::SyvoRix.Properties.Resources.dialog_cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(443, 379);
            this.btnCancel.Name = CryptoHelper.DecryptPayloadText(8558);
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = CryptoHelper.DecryptPayloadText(8584);
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.Click += new EventHandler(this.BtnCancel_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
            base.ClientSize = new System.Drawing.Size(531, 416);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.grpTags);
            base.Controls.Add(this.grpName);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = CryptoHelper.DecryptPayloadText(59232);
            base.ShowIcon = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = CryptoHelper.DecryptPayloadText(58828);
            this.grpTags.ResumeLayout(false);
            this.grpName.ResumeLayout(false);
            this.grpName.PerformLayout();
            base.ResumeLayout(false);
        }

        private void SetLanguage()
        {
            Engine.Utility.Language.IObmenoLanguageProvider languageProvider = Ingest.Services.ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();
            // Without a language provider, the designer texts stay in place and no description
            // sub-items are added.
            if (languageProvider == null)
            {
                return;
            }
            this.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(59256), CryptoHelper.DecryptPayloadText(59274));
            this.grpName.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(59256), CryptoHelper.DecryptPayloadText(59292));
            this.lblName.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(59256), CryptoHelper.DecryptPayloadText(59312));
            this.lblPreview.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(59256), CryptoHelper.DecryptPayloadText(59330));
            this.grpTags.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(59256), CryptoHelper.DecryptPayloadText(59274));
            this.lblHint.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(59256), CryptoHelper.DecryptPayloadText(59348));
            this.colTag.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(59256), CryptoHelper.DecryptPayloadText(58766));
            this.colDescription.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(29696));
            this.btnOk.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(10396));
            this.btnCancel.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(8584));
            // Each tag row gets a description as its second sub-item, looked up with the row's own
            // text as the key.
            for (int i = 0; i < this.lvTags.Items.Count; i++)
            {
                this.lvTags.Items[i].SubItems.Add(languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(59256), this.lvTags.Items[i].SubItems[0].Text));
            }
        }

        #endregion

        #region Ereignisprozedur

        private void BtnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void LvTags_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no selected row inserts nothing.
            if (this.lvTags.SelectedItems.Count == 0)
            {
                return;
            }
            // The selected tag's text is wrapped in a fixed prefix and suffix before it is
            // inserted.
            string text = CryptoHelper.DecryptPayloadText(59370) + this.lvTags.SelectedItems[0].Text + CryptoHelper.DecryptPayloadText(59376);
            // The caret is saved first, because assigning Text resets the selection. For example,
            // with the caret at 4 and inserted text of 6 characters, the caret ends at 10, just
            // after the tag.
            int selectionStart = this.txtName.SelectionStart;
            this.txtName.Text = this.txtName.Text.Insert(this.txtName.SelectionStart, text);
            this.txtName.SelectionStart = selectionStart + text.Length;
        }

        private void TxtName_TextChanged(object sender, EventArgs e)
        {
            // The name is pushed into tags before GetDecodedText, so the preview reflects the
            // current text.
            this.tags.Name = this.txtName.Text;
            this.txtPreview.Text = this.tags.GetDecodedText();
        }

        #endregion

        #region Schnittstelle

        /// <summary>
        /// The getter reads the text box, so it also returns edits made after the setter ran.
        /// </summary>
        public string SourceName
        {
            get
            {
                return this.txtName.Text;
            }
            set
            {
                // Assigning the text raises TextChanged when the value differs, which refreshes
                // the preview. tags.Name is still set below, for the case where the value equals
                // the current text and no event fires.
                this.txtName.Text = value;
                this.sourceName = value;
                this.tags.Name = value;
            }
        }
        #endregion
    }
}
