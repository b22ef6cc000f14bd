/*
 * Shows a dialog that edits an audio mixer routing as a grid, with one row per target channel and
 * one checkbox column per source channel. A ticked cell routes that source into that target. The
 * constructor sizes the grid from the settings' channel counts and then ticks cells from the
 * settings' channel list. OK rebuilds that list from the ticks and writes it back into the same
 * settings object, while Cancel closes without storing. Column 0 holds the target label, so source
 * channel n sits in column n and target channel n sits in row n-1.
 */
namespace Engine.Forms.Settings
{
    using Engine.Settings;
    using Engine.Utility.Language;
    using SyvoRix.Properties;
    using Elnenor.Forms;
    using Elnenor.Forms.Controls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FrmAudioChannelMixSettings : FrmMI2Base
    {
        /// <summary>
        /// Edited in place; when the caller passes null, a default with 4 sources and 2 targets is
        /// used instead.
        /// </summary>
        private MI2AudioMixerSettings settings;
        /// <summary>
        /// Source count after clamping to the grid's column count; it decides which columns stay
        /// visible and which cells StoreData reads back.
        /// </summary>
        private int srcChannelCount;
        private int tgtChannelCount;
        /// <summary>
        /// Composite format strings with one placeholder for the count. SetTranslateable may
        /// replace them, so they are set before it runs.
        /// </summary>
        private string srcFormat;
        private string tgtFormat;
        private IObmenoLanguageProvider lang;
        private IContainer components;
        private ObmenoDataGridView mtsDataGridView1;
        private MtsLabel lblSourceChannels;
        private MtsLabel lblTargetChannels;
        private MtsButton btnOK;
        private MtsButton btnCancel;
        private MtsLabel label1;
        private MtsPanel mtsPanel1;
        private ObmenoDataGridViewTextBoxColumn col_Target;

        public FrmAudioChannelMixSettings(MI2AudioMixerSettings settings, IObmenoLanguageProvider lang)
        {
            this.srcFormat = "Number of channels in the source: {0}";
            this.tgtFormat = "Number of channels in the target: {0}";
            this.settings = settings;
            this.lang = lang;
            if (this.settings == null)
            {
                this.settings = new MI2AudioMixerSettings();
                this.settings.SourceChannelCount = 4;
                this.settings.TargetChannelCount = 2;
            }
            // InitializeComponent comes first because the later steps use its controls.
            // SetTranslateable must precede SetData, which formats the labels with srcFormat and
            // tgtFormat. AddColumns must also precede SetData, which indexes the rows AddColumns
            // creates.
            this.InitializeComponent();
            this.SetTranslateable();
            this.AddColumns();
            this.SetData();
        }

        private void AddColumns()
        {
            // Adds 64 checkbox columns headed 1 to 64 after the frozen target column, so header
            // text matches the source number and the column index.
            for (int i = 1; i < 0x41; i++)
            {
                MtsDataGridViewCheckBoxColumn column = new MtsDataGridViewCheckBoxColumn();
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                column.HeaderText = i.ToString();
                column.Width = 0x19;
                this.mtsDataGridView1.Columns.Add(column);
            }
            this.srcChannelCount = this.settings.SourceChannelCount;
            this.tgtChannelCount = this.settings.TargetChannelCount;
            // Keeps later loops from indexing past the columns that exist.
            if (this.srcChannelCount > this.mtsDataGridView1.Columns.Count)
            {
                this.srcChannelCount = this.mtsDataGridView1.Columns.Count;
            }
            // Adds one row per target channel, with its 1-based number shown in the first cell.
            for (int j = 1; j <= this.tgtChannelCount; j++)
            {
                this.mtsDataGridView1.Rows.Add(new object[] { j.ToString() });
            }
            int count = this.mtsDataGridView1.Columns.Count;
            int rowCount = this.mtsDataGridView1.Rows.Count;
            // Hides source columns past the count; with 4 sources, columns 5 to 64 are hidden and
            // columns 1 to 4 stay visible.
            for (int k = this.srcChannelCount + 1; k < count; k++)
            {
                DataGridViewColumn column = this.mtsDataGridView1.Columns[k];
                column.ReadOnly = true;
                column.HeaderText = null;
                column.Visible = false;
            }
            for (int m = this.tgtChannelCount; m < rowCount; m++)
            {
                DataGridViewRow row = this.mtsDataGridView1.Rows[m];
                row.Cells[0].Value = null;
                for (int n = 0; n <= this.srcChannelCount; n++)
                {
                    row.Cells[n].ReadOnly = true;
                }
                row.Visible = false;
            }
            // Starts every visible cell unticked, so cells that SetData never ticks hold false
            // rather than an empty value.
            for (int target = 0; target < this.tgtChannelCount; target++)
            {
                DataGridViewRow targetRow = this.mtsDataGridView1.Rows[target];
                for (int source = 1; source <= this.srcChannelCount; source++)
                {
                    targetRow.Cells[source].Value = false;
                }
            }
        }

        /// <summary>
        /// Closes without calling StoreData, so the counts and channel list are not rebuilt from
        /// the grid.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Stores before setting DialogResult, so the settings are already updated when the
            // caller sees OK.
            this.StoreData();
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmAudioChannelMixSettings));
            this.mtsDataGridView1 = new ObmenoDataGridView();
            this.col_Target = new ObmenoDataGridViewTextBoxColumn();
            this.lblSourceChannels = new MtsLabel();
            this.lblTargetChannels = new MtsLabel();
            this.btnOK = new MtsButton();
            this.btnCancel = new MtsButton();
            this.label1 = new MtsLabel();
            this.mtsPanel1 = new MtsPanel();
            ((ISupportInitialize) this.mtsDataGridView1).BeginInit();
            this.mtsPanel1.SuspendLayout();
            base.SuspendLayout();
            this.mtsDataGridView1.AllowUserToAddRows = false;
            this.mtsDataGridView1.AllowUserToDeleteRows = false;
            this.mtsDataGridView1.AllowUserToResizeColumns = false;
            this.mtsDataGridView1.AllowUserToResizeRows = false;
            this.mtsDataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.mtsDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mtsDataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.col_Target });
            this.mtsDataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
            this.mtsDataGridView1.Location = new Point(6, 0x5c);
            this.mtsDataGridView1.MultiSelect = false;
            this.mtsDataGridView1.Name = "mtsDataGridView1";
            this.mtsDataGridView1.RowHeadersVisible = false;
            this.mtsDataGridView1.RowTemplate.Resizable = DataGridViewTriState.False;
            this.mtsDataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.mtsDataGridView1.Size = new Size(0x1fb, 270);
            this.mtsDataGridView1.TabIndex = 2;
            this.col_Target.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.col_Target.Frozen = true;
            this.col_Target.HeaderText = "Target";
            this.col_Target.Name = "col_Target";
            this.col_Target.ReadOnly = true;
            this.col_Target.Width = 0x4b;
            this.lblSourceChannels.AutoSize = true;
            this.lblSourceChannels.Location = new Point(3, 0x10);
            this.lblSourceChannels.Name = "lblSourceChannels";
            this.lblSourceChannels.Size = new Size(0xa8, 14);
            this.lblSourceChannels.TabIndex = 3;
            this.lblSourceChannels.Text = "Number of channels in the source:";
            this.lblTargetChannels.AutoSize = true;
            this.lblTargetChannels.Location = new Point(3, 40);
            this.lblTargetChannels.Name = "lblTargetChannels";
            this.lblTargetChannels.Size = new Size(0xa8, 14);
            this.lblTargetChannels.Text = "Number of channels in the target:";
            this.lblTargetChannels.TabIndex = 4;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Cursor = Cursors.Default;
            this.btnOK.Image = Resources.dialog_apply;
            this.btnOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOK.Location = new Point(0x151, 0x171);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x55, 0x19);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "OK";
            this.btnOK.TextAlign = ContentAlignment.MiddleRight;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Cursor = Cursors.Default;
            this.btnCancel.Image = Resources.dialog_cancel;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(0x1ac, 0x171);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x55, 0x19);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x2d, 14);
            this.label1.TabIndex = 15;
            this.label1.Text = "From:";
            this.mtsPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.mtsPanel1.BorderStyle = BorderStyle.FixedSingle;
            this.mtsPanel1.Controls.Add(this.label1);
            this.mtsPanel1.Location = new Point(0x52, 0x48);
            this.mtsPanel1.Name = "mtsPanel1";
            this.mtsPanel1.Size = new Size(0x1af, 0x15);
            this.mtsPanel1.TabIndex = 16;
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x207, 0x191);
            base.Controls.Add(this.mtsPanel1);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.lblTargetChannels);
            base.Controls.Add(this.lblSourceChannels);
            base.Controls.Add(this.mtsDataGridView1);
            this.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0xa2);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmAudioChannelMix";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Audio channel mix";
            ((ISupportInitialize) this.mtsDataGridView1).EndInit();
            this.mtsPanel1.ResumeLayout(false);
            this.mtsPanel1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void SetData()
        {
            // Creates an empty list when none exists, so the loop below and the Clear in StoreData
            // have a list to work on.
            if (this.settings.Channels == null)
            {
                this.settings.Channels = new List<MI2AudioMixerChannel>();
            }
            this.lblSourceChannels.Text = string.Format(this.srcFormat, this.srcChannelCount);
            this.lblTargetChannels.Text = (string.Format(this.tgtFormat, this.tgtChannelCount) + "                                                 ");
            for (int i = 0; i < this.settings.Channels.Count; i++)
            {
                MI2AudioMixerChannel channel = this.settings.Channels[i];
                // TargetChannel is 1-based, so target 2 maps to row 1. Each source number in the
                // list is used directly as the column index, because column 0 is the target label.
                DataGridViewRow row = this.mtsDataGridView1.Rows[channel.TargetChannel - 1];
                List<int> sourceChannelList = channel.GetSourceChannelList();
                for (int j = 0; j < sourceChannelList.Count; j++)
                {
                    row.Cells[sourceChannelList[j]].Value = true;
                }
            }
        }

        private void SetTranslateable()
        {
            if (this.lang != null)
            {
                this.Text = this.lang.GetStatement("FrmAudioChannelMixSettings", "Title");
                this.srcFormat = this.lang.GetStatement("FrmAudioChannelMixSettings", "From");
                this.tgtFormat = this.lang.GetStatement("FrmAudioChannelMixSettings", "To");
                this.label1.Text = this.lang.GetStatement("General", "From");
                this.col_Target.HeaderText = this.lang.GetStatement("General", "Target");
                this.btnOK.Text = this.lang.GetStatement("General", "OK");
                this.btnCancel.Text = this.lang.GetStatement("General", "Cancel");
            }
        }

        /// <summary>
        /// Rebuilds the channel list from scratch. For example, with 2 targets where row 0 has
        /// columns 1 and 3 ticked, target 1 gets sources 1 and 3. Convert.ToBoolean treats a null
        /// cell value as false.
        /// </summary>
        private void StoreData()
        {
            this.settings.SourceChannelCount = this.srcChannelCount;
            this.settings.TargetChannelCount = this.tgtChannelCount;
            this.settings.Channels.Clear();
            for (int i = 0; i < this.tgtChannelCount; i++)
            {
                MI2AudioMixerChannel item = new MI2AudioMixerChannel(i + 1, 0);
                for (int j = 1; j <= this.srcChannelCount; j++)
                {
                    if (Convert.ToBoolean(this.mtsDataGridView1.Rows[i].Cells[j].Value))
                    {
                        item.AddSourceChannel(j);
                    }
                }
                this.settings.Channels.Add(item);
            }
        }
    }
}
