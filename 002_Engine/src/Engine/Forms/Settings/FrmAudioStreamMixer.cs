/*
 * A modal dialog that edits audio stream mixer settings, routing source channels to target
 * channels for each output stream. The constructor copies the channel and stream counts, builds a
 * grid with one row per target channel and one checkbox column per source channel, and fills a
 * list with the streams. Selecting a stream saves the grid into the previously selected stream and
 * then loads the new one, so the grid always shows the selected stream. OK writes the counts and
 * all streams back into the settings object that was passed in; Cancel leaves it unchanged except
 * for stream numbering.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Engine.Settings;
using Engine.Utility.Language;
using SyvoRix.Properties;
using Elnenor.Forms.Controls;


namespace Engine.Forms.Settings
{
    public class FrmAudioStreamMixer : FrmMI2Base
    {
        #region Private Fields

        /// <summary>
        /// The settings being edited. Created with 4 source channels, 2 target channels and 1
        /// stream when the caller passes null.
        /// </summary>
        private MI2AudioStreamMixerSettings _mixerSettings;
        /// <summary>
        /// The stream whose routing the grid shows right now. Its grid edits are copied into it
        /// only when the selection changes or OK is pressed.
        /// </summary>
        private MI2AudioStream _selectedStream;
        private int _sourceCount = 0;
        private int _targetCount = 0;
        private int _streamCount = 1;
        /// <summary>
        /// Set during construction so that ValueChanged and cell clicks caused by filling controls
        /// in code are ignored.
        /// </summary>
        private bool _updateLocked;
        /// <summary>
        /// Re-entry guard for the cell click handler while it clears the other cells of a row.
        /// </summary>
        private bool _cellEditLocked;
        private IObmenoLanguageProvider _Language;

        #endregion

        #region Texts

        /// <summary>
        /// Format strings with one {0} placeholder. ApplyLanguage replaces them with localized
        /// text.
        /// </summary>
        private string lang_targetStreamCountTextFormat = "Target stream count: {0}";
        private string lang_targetChannelCountTextFormat = "Target channel count: {0}";

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private MtsButton btnOK;
        private MtsButton btnCancel;
        private MtsPanel pnlHeader;
        private MtsLabel lblColumnTitle;
        private ObmenoDataGridView dgvChannels;
        private ObmenoDataGridViewTextBoxColumn colStream;
        private ObmenoListBox lstStreams;
        private MtsLabel lblStreams;
        private MtsLabel lblTargetChannelCount;
        private MtsLabel lblSourceChannelCount;
        private MtsLabel lblStreamCount;
        private MtsNumericUpDown nudStreamCount;

        #endregion

        #region Methods

        #region CONSTRUCTOR

        public FrmAudioStreamMixer(MI2AudioStreamMixerSettings settings, IObmenoLanguageProvider lang)
        {
            this._Language = lang;

            this._mixerSettings = settings;
            // A null argument leaves the caller with nothing to read the result from, so the
            // defaults only shape what the dialog shows.
            if (this._mixerSettings == null)
            {
                this._mixerSettings = new MI2AudioStreamMixerSettings();
                this._mixerSettings.SourceChannelCount = 4;
                this._mixerSettings.TargetChannelCount = 2;
                this._mixerSettings.TargetStreamCount = 1;
            }

            this.InitializeComponent();
            ApplyLanguage();

            _sourceCount = this._mixerSettings.SourceChannelCount;
            _targetCount = this._mixerSettings.TargetChannelCount;
            _streamCount = this._mixerSettings.TargetStreamCount;
            // Setting the stream count box inside UpdateChannelState would otherwise add or remove
            // list items through nudStreamCount_ValueChanged.
            _updateLocked = true;

            CreateColumns();
            UpdateChannelState();
            _updateLocked = false;
        }

        #endregion

        /// <summary>
        /// Without a language provider, the designer placeholders and the English format strings
        /// stay in place.
        /// </summary>
        private void ApplyLanguage()
        {
            if (this._Language == null)
            {
                return;
            }

            this.Text = this._Language.GetStatement("FrmMI2AudioStreamMixer", "Title");
            this.lang_targetStreamCountTextFormat = this._Language.GetStatement("FrmMI2AudioStreamMixer", "TargetStreamCountText");
            this.lang_targetChannelCountTextFormat = this._Language.GetStatement("FrmMI2AudioStreamMixer", "TargetChannelCountText");

            this.lblStreamCount.Text = this._Language.GetStatement("FrmMI2AudioStreamMixer", "layout_streamCount.Text");
            this.lblStreams.Text = this._Language.GetStatement("FrmMI2AudioStreamMixer", "layout_streams.Text");
            this.lblColumnTitle.Text = this._Language.GetStatement("Lang", "ColumnTitle");
            this.colStream.HeaderText = this._Language.GetStatement("Lang", "StreamColumnTitle");

            this.btnOK.Text = this._Language.GetStatement("Lang", "DialogOK");
            this.btnCancel.Text = this._Language.GetStatement("Lang", "DialogCancel");
        }

        /// <summary>
        /// Column 0 is the frozen target number column, so column index x maps to source channel x.
        /// For example, with 4 sources, columns 1 to 4 stay visible and columns 5 to 64 are hidden
        /// and read only.
        /// </summary>
        private void CreateColumns()
        {
            for (int i = 1; i < 65; i++)
            {
                MtsDataGridViewCheckBoxColumn check = new MtsDataGridViewCheckBoxColumn();
                check.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                check.HeaderText = i.ToString();
                check.Width = 25;
                this.dgvChannels.Columns.Add(check);


            }

            // One row per target channel. Row index i holds target channel i+1.
            for (int i = 1; i <= this._targetCount; i++)
            {
                this.dgvChannels.Rows.Add(new object[] { i.ToString() });
            }

            int cols = this.dgvChannels.Columns.Count;
            int rows = this.dgvChannels.Rows.Count;

            for (int i = this._sourceCount + 1; i < cols; i++)
            {
                DataGridViewColumn check = this.dgvChannels.Columns[i];
                check.ReadOnly = true;
                check.HeaderText = null;
                check.Visible = false;
            }

            for (int i = this._targetCount; i < rows; i++)
            {
                DataGridViewRow check = this.dgvChannels.Rows[i];
                check.Cells[0].Value = null;
                for (int x = 0; x <= this._sourceCount; x++)
                {
                    check.Cells[x].ReadOnly = true;
                }
                check.Visible = false;
            }

            ClearChannels();
        }

        /// <summary>
        /// Unchecks the visible source cells of every target row. Column 0 keeps its label.
        /// </summary>
        private void ClearChannels()
        {
            for (int i = 0; i < this._targetCount; i++)
            {
                DataGridViewRow check = this.dgvChannels.Rows[i];

                for (int x = 1; x <= this._sourceCount; x++)
                {
                    check.Cells[x].Value = false;
                }
            }
        }

        /// <summary>
        /// Assigning nudStreamCount.Value outside its 1 to 16 range throws. The list is built from
        /// Streams, so it can differ from TargetStreamCount.
        /// </summary>
        private void UpdateChannelState()
        {
            this.lblSourceChannelCount.Text = string.Format(this.lang_targetStreamCountTextFormat, this._sourceCount);
            this.lblTargetChannelCount.Text = string.Format(this.lang_targetChannelCountTextFormat, this._targetCount);
            this.nudStreamCount.Value = this._mixerSettings.TargetStreamCount;

            // Renumbers the streams 1, 2, 3 in list order, writing into the caller's objects.
            for (int i = 0; i < this._mixerSettings.Streams.Count; i++)
            {
                this._mixerSettings.Streams[i].StreamNo = i + 1;
                this.lstStreams.Items.Add(this._mixerSettings.Streams[i]);
            }

            // Selecting the first item raises SelectedIndexChanged, which loads that stream into
            // the grid. Nothing is saved at that point because _selectedStream is still null.
            if (this.lstStreams.Items.Count > 0)
            {
                this.lstStreams.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Redraws the grid from a stream. Channel i maps to row i, and a SourceChannel of 0 means
        /// the row stays unchecked. For example, if Channels[1].SourceChannel is 3, row 1 gets
        /// column 3 checked.
        /// </summary>
        private void ApplyStreamSettings(MI2AudioStream stream)
        {
            ClearChannels();

            if (stream != null)
            {
                for (int i = 0; i < stream.Channels.Count; i++)
                {
                    MI2AudioStreamChannel channel = stream.Channels[i];
                    if (channel.SourceChannel > 0)
                    {
                        this.dgvChannels.Rows[i].Cells[channel.SourceChannel].Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// The inverse of ApplyStreamSettings. It rebuilds Channels with exactly one entry per
        /// target row and takes the first checked column as the source, or leaves the channel at
        /// its default when no column is checked.
        /// </summary>
        private void LoadChannelSettings(MI2AudioStream stream)
        {
            if (stream == null)
            {
                return;
            }

            stream.Channels.Clear();

            for (int i = 0; i < this._targetCount; i++)
            {
                MI2AudioStreamChannel channel = new MI2AudioStreamChannel();

                for (int x = 1; x <= this._sourceCount; x++)
                {
                    if (Convert.ToBoolean(this.dgvChannels.Rows[i].Cells[x].Value) == true)
                    {
                        channel.SourceChannel = x;
                        break;
                    }
                }
                stream.Channels.Add(channel);
            }
        }

        /// <summary>
        /// Runs only from OK. It must save the selected stream's grid before rebuilding Streams, or
        /// edits made since the last selection change are lost.
        /// </summary>
        private void LoadSettings()
        {
            this._mixerSettings.SourceChannelCount = this._sourceCount;
            this._mixerSettings.TargetChannelCount = this._targetCount;
            this._mixerSettings.TargetStreamCount = this._streamCount;

            //Save active channel settings
            LoadChannelSettings(this._selectedStream);

            // The list holds the same stream objects, so the list order becomes the stored order.
            this._mixerSettings.Streams.Clear();
            for (int i = 0; i < this.lstStreams.Items.Count; i++)
            {
                MI2AudioStream stream = this.lstStreams.Items[i] as MI2AudioStream;
                // Streams that never received grid edits, such as newly added ones, are padded
                // with default channels so that each stream has at least TargetChannelCount
                // channels.
                if (stream.Channels.Count < this._mixerSettings.TargetChannelCount)
                {
                    while (stream.Channels.Count < this._mixerSettings.TargetChannelCount)
                    {
                        stream.Channels.Add(new MI2AudioStreamChannel());
                    }
                }

                this._mixerSettings.Streams.Add(stream);
            }

        }
        #endregion

        #region Events
        /// <summary>
        /// The order matters. The grid still shows the old stream here, so it is saved before
        /// _selectedStream is replaced and the new stream is drawn.
        /// </summary>
        private void lstStreams_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Save active channel settings
            LoadChannelSettings(this._selectedStream);
            this._selectedStream = this.lstStreams.SelectedItem != null ? this.lstStreams.SelectedItem as MI2AudioStream : null;
            ApplyStreamSettings(this._selectedStream);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            LoadSettings();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Keeps the list length equal to the box value. For example, going from 3 to 5 appends
        /// streams numbered 4 and 5, and going back to 3 removes them from the end.
        /// </summary>
        private void nudStreamCount_ValueChanged(object sender, EventArgs e)
        {
            if (this._updateLocked == true)
            {
                return; //skip because we are setting values
            }

            int stream = (int)this.nudStreamCount.Value;
            if (stream < this._streamCount)
            {
                while (stream != this.lstStreams.Items.Count)
                {
                    this.lstStreams.Items.RemoveAt(this.lstStreams.Items.Count - 1);
                }
            }
            else if (stream > this._streamCount)
            {
                while (this.lstStreams.Items.Count < stream)
                {
                    MI2AudioStream item = new MI2AudioStream();
                    item.StreamNo = this.lstStreams.Items.Count + 1;
                    this.lstStreams.Items.Add(item);
                }
            }
            this._streamCount = stream;
        }


        /// <summary>
        /// Makes each row behave like a radio group, so a target channel takes at most one source
        /// channel. The clicked cell is left to the grid's own checkbox toggle.
        /// </summary>
        private void dgvChannels_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this._cellEditLocked == true || this._updateLocked == true || e.ColumnIndex == 0)
            {
                return;
            }

            if (e.RowIndex < 0 || e.ColumnIndex < 1)
            {
                return;
            }

            this._cellEditLocked = true;
            // Setting Value here could raise further grid events, and _cellEditLocked makes any
            // such nested call return at once.
            for (int i = 1; i < this.dgvChannels.Columns.Count; i++)
            {
                if (i != e.ColumnIndex)
                {
                    this.dgvChannels.Rows[e.RowIndex].Cells[i].Value = false;
                }

            }
            this._cellEditLocked = false;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The stream count box allows 1 to 16 streams. Its initial Value is set before the
        /// ValueChanged handler is attached, so it does not fire that handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new MtsButton();
            this.btnCancel = new MtsButton();
            this.pnlHeader = new MtsPanel();
            this.lblColumnTitle = new MtsLabel();
            this.dgvChannels = new ObmenoDataGridView();
            this.colStream = new ObmenoDataGridViewTextBoxColumn();
            this.lstStreams = new ObmenoListBox();
            this.lblStreams = new MtsLabel();
            this.lblTargetChannelCount = new MtsLabel();
            this.lblSourceChannelCount = new MtsLabel();
            this.lblStreamCount = new MtsLabel();
            this.nudStreamCount = new MtsNumericUpDown();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChannels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStreamCount)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Cursor = Cursors.Default;
            this.btnOK.Image = Resources.dialog_apply;
            this.btnOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOK.Location = new Point(467, 395);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 25);
            this.btnOK.TabIndex = 16;
            this.btnOK.Text = "DialogOK";
            this.btnOK.TextAlign = ContentAlignment.MiddleRight;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Cursor = Cursors.Default;
            this.btnCancel.Image = Resources.dialog_cancel;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(558, 395);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 25);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "DialogCancel";
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlHeader.BorderStyle = BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.lblColumnTitle);
            this.pnlHeader.Location = new Point(209, 99);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(432, 21);
            this.pnlHeader.TabIndex = 18;
            // 
            // lblColumnTitle
            // 
            this.lblColumnTitle.AutoSize = true;
            this.lblColumnTitle.Location = new Point(6, 3);
            this.lblColumnTitle.Name = "lblColumnTitle";
            this.lblColumnTitle.Size = new Size(45, 14);
            this.lblColumnTitle.TabIndex = 15;
            this.lblColumnTitle.Text = "ColumnTitle";
            // 
            // dgvChannels
            // 
            this.dgvChannels.AllowUserToAddRows = false;
            this.dgvChannels.AllowUserToDeleteRows = false;
            this.dgvChannels.AllowUserToResizeColumns = false;
            this.dgvChannels.AllowUserToResizeRows = false;
            this.dgvChannels.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvChannels.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvChannels.Columns.AddRange(new DataGridViewColumn[] { this.colStream });
            this.dgvChannels.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgvChannels.Location = new Point(133, 119);
            this.dgvChannels.MultiSelect = false;
            this.dgvChannels.Name = "dgvChannels";
            this.dgvChannels.RowHeadersVisible = false;
            this.dgvChannels.RowTemplate.Resizable = DataGridViewTriState.False;
            this.dgvChannels.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvChannels.Size = new Size(508, 270);
            this.dgvChannels.TabIndex = 17;
            this.dgvChannels.CellContentClick += new DataGridViewCellEventHandler(this.dgvChannels_CellContentClick);
            // 
            // colStream
            // 
            this.colStream.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colStream.Frozen = true;
            this.colStream.HeaderText = "StreamColumnTitle";
            this.colStream.Name = "colStream";
            this.colStream.ReadOnly = true;
            this.colStream.Width = 75;
            // 
            // lstStreams
            // 
            this.lstStreams.FormattingEnabled = true;
            this.lstStreams.ItemHeight = 14;
            this.lstStreams.Location = new Point(7, 119);
            this.lstStreams.Name = "lstStreams";
            this.lstStreams.Size = new Size(120, 270);
            this.lstStreams.TabIndex = 19;
            this.lstStreams.SelectedIndexChanged += new EventHandler(this.lstStreams_SelectedIndexChanged);
            // 
            // lblStreams
            // 
            this.lblStreams.AutoSize = true;
            this.lblStreams.Location = new Point(7, 98);
            this.lblStreams.Name = "lblStreams";
            this.lblStreams.Size = new Size(92, 14);
            this.lblStreams.TabIndex = 20;
            this.lblStreams.Text = "";
            // 
            // lblTargetChannelCount
            // 
            this.lblTargetChannelCount.Location = new Point(3, 33);
            this.lblTargetChannelCount.Name = "lblTargetChannelCount";
            this.lblTargetChannelCount.Size = new Size(314, 16);
            this.lblTargetChannelCount.TabIndex = 22;
            this.lblTargetChannelCount.Text = "";
            // 
            // lblSourceChannelCount
            // 
            this.lblSourceChannelCount.Location = new Point(3, 9);
            this.lblSourceChannelCount.Name = "lblSourceChannelCount";
            this.lblSourceChannelCount.Size = new Size(314, 16);
            this.lblSourceChannelCount.TabIndex = 21;
            this.lblSourceChannelCount.Text = "";
            // 
            // lblStreamCount
            // 
            this.lblStreamCount.AutoSize = true;
            this.lblStreamCount.Location = new Point(3, 59);
            this.lblStreamCount.Name = "lblStreamCount";
            this.lblStreamCount.Size = new Size(124, 14);
            this.lblStreamCount.TabIndex = 23;
            this.lblStreamCount.Text = "";
            // 
            // nudStreamCount
            // 
            this.nudStreamCount.Location = new Point(186, 55);
            this.nudStreamCount.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.nudStreamCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudStreamCount.Name = "nudStreamCount";
            this.nudStreamCount.Size = new Size(64, 22);
            this.nudStreamCount.TabIndex = 24;
            this.nudStreamCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudStreamCount.ValueChanged += new EventHandler(this.nudStreamCount_ValueChanged);
            // 
            // FrmAudioStreamMixer
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(649, 427);
            this.Controls.Add(this.nudStreamCount);
            this.Controls.Add(this.lblStreamCount);
            this.Controls.Add(this.lblTargetChannelCount);
            this.Controls.Add(this.lblSourceChannelCount);
            this.Controls.Add(this.lblStreams);
            this.Controls.Add(this.lstStreams);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.dgvChannels);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAudioStreamMixer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChannels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStreamCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
