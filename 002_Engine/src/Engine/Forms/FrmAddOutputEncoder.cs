/*
 * Dialog that builds one output encoder from the user's choices and registers it with the ingest
 * manager. The constructor fills a radio button for each output source and the two preset frame
 * rates. The Ok handler then runs a fixed chain: it finds a compression preset, creates the
 * encoder, sets the batch recorder, and adds the leader file as a source. It then prepares the
 * encoder, attaches the preset as a profile, binds the chosen source to that profile's compression
 * plugin, and finally hands the encoder to the manager. If any step fails, the half-built encoder
 * is discarded and the dialog stays open.
 */
using Engine.Encoding;
using Engine.Settings;
using Engine.Utility.Language;
using IngestCoreLib;
using Ingest.Services.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Engine.Forms
{
    /// <summary>
    /// Callers read CreatedEncoder after the dialog closes with DialogResult.OK; on cancel or any
    /// failure it is null.
    /// </summary>
    public class FrmAddOutputEncoder : FrmMI2Base
    {

        /// <summary>The created encoder.</summary>
        private IIngestEncoder _CreatedEncoder;

        /// <summary>The ingest manager.</summary>
        private IIngestManager _Manager;

        /// <summary>The language.</summary>
        private IObmenoLanguageProvider _Lang;

        /// <summary>The user interface service.</summary>
        private IUserInterfaceService _UserInterfaceService;

        private IContainer components;
        private Elnenor.Forms.Controls.MtsButton cmdInsert;
        private Elnenor.Forms.Controls.MtsButton cmdCancel;
        /// <summary>
        /// Its Checked state is copied into the batch recorder's OnlyForOutput flag when the
        /// encoder is built; optUncompressedMedia is never read directly.
        /// </summary>
        private Elnenor.Forms.Controls.MtsRadioButton optCompressedMedia;
        private Elnenor.Forms.Controls.MtsRadioButton optUncompressedMedia;
        private System.Windows.Forms.FlowLayoutPanel flwSources;
        private Elnenor.Forms.Controls.MtsLabel lblSource;
        private Elnenor.Forms.Controls.MtsLabel lblFramerateValue;
        private Elnenor.Forms.Controls.MtsComboBox cmbFramerate;
        private Elnenor.Forms.Controls.MtsGroupBox grdMediaSourceType;
        private Elnenor.Forms.Controls.MtsLabel lblFramerate;
        private Elnenor.Forms.Controls.MtsComboBox cmbPresetFramerate;
        private Elnenor.Forms.Controls.ObmenoCheckBox chkDropFrame;

        /// <summary>
        /// Gets the created encoder.
        /// </summary>
        /// <value>The created encoder.</value>
        public IIngestEncoder CreatedEncoder
        {
            // Null until OnInsertClick gets past every step, because each failure path resets it
            // to null.
            get { return _CreatedEncoder; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FrmAddOutputEncoder" /> class.
        /// </summary>
        /// <param name="lang">The language manager.</param>
        /// <param name="mng">The ingest manager.</param>
        /// <param name="uiServ">The user interface service.</param>
        public FrmAddOutputEncoder(IObmenoLanguageProvider lang, IIngestManager mng, IUserInterfaceService uiServ)
        {
            // The fields are stored before FillSources runs, since that method reads _Manager.
            this._Lang = lang;
            this._Manager = mng;
            this._UserInterfaceService = uiServ;

            // Must run before InitLanguage and the fill methods, because they write to controls
            // that are only created here.
            InitializeComponent();
            InitLanguage();
            this.FillSources();
            
            this.FillFramerates();

            // Selects the third of the three items the designer put into cmbFramerate.
            this.cmbFramerate.SelectedIndex = 2;
        }

        /// <summary>Initializes the language display.</summary>
        private void InitLanguage()
        {
            IObmenoLanguageProvider lang = this._Lang;
            this.cmdInsert.Text = lang.GetStatement("Global", "OkButton");
            this.cmdCancel.Text = lang.GetStatement("Global", "Cancel");
            this.grdMediaSourceType.Text = lang.GetStatement("Global", "MediaSource");
            this.lblFramerateValue.Text = lang.GetStatement("MTS2", "SourceType");
            this.Text = lang.GetStatement("ExportAddUserDefined", "Text");
            this.optCompressedMedia.Text = lang.GetStatement("ExportAddUserDefined", "CompressedMedia");
            this.optUncompressedMedia.Text = lang.GetStatement("ExportAddUserDefined", "UncompressedMedia");
            this.lblSource.Text = lang.GetStatement("ExportAddUserDefined", "Compression");
            this.lblFramerate.Text = lang.GetStatement("MI2", "Framerate");
            this.chkDropFrame.Text = lang.GetStatement("Global", "DropFrame");
        }


        /// <summary>Fills the framerates.</summary>
        private void FillFramerates()
        {
            // These two entries fix the meaning of index 1 used by
            // cmbPresetFramerate_SelectedIndexChanged, so their order matters.
            this.cmbPresetFramerate.Items.Add(new FramerateOption(25d, "PAL"));
            this.cmbPresetFramerate.Items.Add(new FramerateOption(30d, "NTSC"));
            // The SelectedIndexChanged handler is already wired by InitializeComponent, so this
            // selection fires it and disables the drop-frame box for the PAL preset.
            this.cmbPresetFramerate.SelectedIndex = 0;
        }

        /// <summary>Fills the source stations.</summary>
        private void FillSources()
        {
            // Each output source gets its own radio button, with the source struct kept in Tag so
            // OnInsertClick can read it back.
            List<_MISource> out_sources = this._Manager.GetOutputSources();
            for (int i = 0; i < out_sources.Count; i++)
            {
                _MISource source = out_sources[i];
                System.Windows.Forms.RadioButton radio = new System.Windows.Forms.RadioButton();
                radio.AutoSize = true;
                radio.Text = source.FriendlyName;
                radio.Tag = source;
                this.flwSources.Controls.Add(radio);
                // Only the first button is checked; radio buttons in one container exclude each
                // other. With no sources, none is checked and OnInsertClick later reports
                // AddSourceFailed.
                if (i == 0)
                {
                    radio.Checked = true;
                }
            }
        }

    

        /// <summary>Retrieves the '.mi2c' file without output.</summary>
        /// <returns>The found '.mi2c' file without output.</returns>
        private MI2EncoderCompressionSettings GetOutputLessPreset()
        {
            string presets = ModuleSettings.PresetsFolder;
            System.IO.DirectoryInfo dir_info = new System.IO.DirectoryInfo(presets);
            // Loads presets in the order GetFiles returns them and stops at the first one whose
            // Format passes IsOutputFormat; null means no file matched.
            foreach (System.IO.FileInfo presetFile in dir_info.GetFiles("*.mi2c"))
            {
                MI2EncoderCompressionSettings tryCompSet = MI2EncoderCompressionSettings.Load(presetFile.FullName);
                if (MI2EncoderCompressionSettings.IsOutputFormat(tryCompSet.Format))
                {
                    // The loaded settings are given the file's full path.
                    tryCompSet.Filename = presetFile.FullName;
                    return tryCompSet;
                }
            }
            return null;
        }

        /// <summary>
        /// Handles the Click event of the cmdInsert control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnInsertClick(Object sender, EventArgs e)
        {
            // Checked before any encoder is created, so this failure has nothing to discard.
            MI2EncoderCompressionSettings compSet = this.GetOutputLessPreset();
            if (compSet == null)
            {
                _UserInterfaceService.MessageBox.Show(_Lang.GetStatement("MI2", "OutputLessPresetNotFound"));
                return;
            }

            this._CreatedEncoder = this._Manager.CreateEncoder();
            this._CreatedEncoder.BatchRecorder.Settings.OnlyForOutput = this.optCompressedMedia.Checked;
			// Leader and trailer durations are forced to zero for this encoder.
			this._CreatedEncoder.BatchRecorder.Settings.TrailerRecordDuration = 0;
			this._CreatedEncoder.BatchRecorder.Settings.LeaderRecordDuration = 0;
            this._CreatedEncoder.BatchRecorder.Settings.Framerate = ((FramerateOption)cmbPresetFramerate.SelectedItem).Framerate;
            this._CreatedEncoder.BatchRecorder.Settings.IsDropFrame = this.chkDropFrame.Checked;
            // Only an exact 25 picks the PAL file. With the two presets, 25 gives "pal_25p.wav"
            // and 30 gives "ntsc_30d.wav".
            string filename = this._CreatedEncoder.BatchRecorder.Settings.Framerate == 25 ? "pal_25p.wav" : "ntsc_30d.wav";
            string leaderFilename = Path.Combine(ModuleSettings.AppDataFolder, filename);
            this._CreatedEncoder.BatchRecorder.Settings.LeaderVideoFile = leaderFilename;
            this._CreatedEncoder.BatchRecorder.Settings = this._CreatedEncoder.BatchRecorder.Settings;
            // On failure, Suicide disposes of the new encoder and the field is cleared, so
            // CreatedEncoder never exposes a half-built encoder; every later failure does the
            // same.
            if (!this._CreatedEncoder.AddFileSource(leaderFilename, true, true))
            {
                _UserInterfaceService.MessageBox.Show(_Lang.GetStatement("MI2", "AddSourceFailed"));
                this._CreatedEncoder.Suicide();
                this._CreatedEncoder = null;
                return;
            }
            // Prepare is called after the file source is added and before the profile is attached.
            this._CreatedEncoder.Prepare();
            if (!this._CreatedEncoder.AddProfile(compSet))
            {
                _UserInterfaceService.MessageBox.Show(_Lang.GetStatement("MI2", "AddProfileFailed"));
                this._CreatedEncoder.Suicide();
                this._CreatedEncoder = null;
                return;
            }
            // The source setup below works on the first profile in the list.
            IIngestProfile profile = this._CreatedEncoder.Profiles[0];

            _MISource? select_source = null;
            // Every control in flwSources is a RadioButton added by FillSources, so the cast
            // holds; the first checked one wins.
            for (int i = 0; i < this.flwSources.Controls.Count; i++)
            {
                System.Windows.Forms.RadioButton radio = (RadioButton)this.flwSources.Controls[i];
                if (radio.Checked)
                {
                    select_source = (_MISource)(radio.Tag);
                    break;
                }
            }
            if (!select_source.HasValue)
            {
                _UserInterfaceService.MessageBox.Show(_Lang.GetStatement("MI2", "AddSourceFailed"));
                this._CreatedEncoder.Suicide();
                this._CreatedEncoder = null;
                return;
            }
            IMISourceUser user =  (profile.EncoderPluginCompression as IMISourceUser);
            // The plugin is given the manager's source pool before the selected source ID is added
            // to it; a negative ID returned by AddSource counts as failure.
            user.SetCommonSourcePool(this._Manager.Sources, true);
            int sourceID = user.AddSource(select_source.Value.SourceID);
            if (sourceID < 0)
            {
                _UserInterfaceService.MessageBox.Show(_Lang.GetStatement("MI2", "AddSourceFailed"));
                this._CreatedEncoder.Suicide();
                this._CreatedEncoder = null;
                return;
            }
            // Replaces any existing source list, so the profile ends up with exactly one entry:
            // the chosen source with parameters read back from the plugin.
            profile.Compression.UsedSources = new List<MI2EncoderSourceSettings>();
            var encSrc = new MI2EncoderSourceSettings(select_source.Value);
            encSrc.ReadParameters(user, select_source.Value.SourceID);
            profile.Compression.UsedSources.Add(encSrc);
            if (select_source.HasValue)
            {
                _MIParameter param = default(_MIParameter);
                // The VideoRate parameter is overwritten with 400 and written back only when this
                // call returns 0; any other return leaves it untouched.
                if (user.GetSourceParameter2(select_source.Value.SourceID, "VideoRate", "Default videorate", ref param) == 0)
                {
                    param.Value = 400;
                    user.SetSourceParameter(select_source.Value.SourceID, ref param);
                }
            }

            // A null result from AddEncoder is treated as failure; any non-null return counts as
            // success.
            IIngestEncoder oldEncoder = this._Manager.AddEncoder(this._CreatedEncoder);
            if (oldEncoder == null)
            {
                _UserInterfaceService.MessageBox.Show(_Lang.GetStatement("MI2", "AddEncoderFailed"));
                this._CreatedEncoder.Suicide();
                this._CreatedEncoder = null;
                return;
            }

            // Setting OK here is what lets the caller know CreatedEncoder holds a registered
            // encoder.
            this.DialogResult = DialogResult.OK;
            this.Close();

        }



        /// <summary>
        /// Handles the Click event of the cmdCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnCancelClick(Object sender, EventArgs e)
        {
            // Nothing has been created on this path, so CreatedEncoder stays null.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbPresetFramerate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cmbPresetFramerate_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Drop frame is offered only for index 1, the 30 fps NTSC entry; switching back to PAL
            // also clears it, so IsDropFrame is false for 25 fps.
            this.chkDropFrame.Enabled = this.cmbPresetFramerate.SelectedIndex == 1;
            if (this.cmbPresetFramerate.SelectedIndex != 1)
            {
                this.chkDropFrame.Checked = false;
            }
        }

        /// <summary>
        /// Releases resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container only when called from Dispose() rather than from a finalizer,
            // then lets the base form release its own controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Initializes the dialog.</summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmAddOutputEncoder));
            this.cmdInsert = new Elnenor.Forms.Controls.MtsButton();
            this.cmdCancel = new Elnenor.Forms.Controls.MtsButton();
            this.optCompressedMedia = new Elnenor.Forms.Controls.MtsRadioButton();
            this.optUncompressedMedia = new Elnenor.Forms.Controls.MtsRadioButton();
            this.flwSources = new System.Windows.Forms.FlowLayoutPanel();
            this.lblSource = new Elnenor.Forms.Controls.MtsLabel();
            this.lblFramerateValue = new Elnenor.Forms.Controls.MtsLabel();
            this.cmbFramerate = new Elnenor.Forms.Controls.MtsComboBox();
            this.grdMediaSourceType = new Elnenor.Forms.Controls.MtsGroupBox();
            this.lblFramerate = new Elnenor.Forms.Controls.MtsLabel();
            this.cmbPresetFramerate = new Elnenor.Forms.Controls.MtsComboBox();
            this.chkDropFrame = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.grdMediaSourceType.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdInsert
            // 
            this.cmdInsert.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cmdInsert.Cursor = Cursors.Default;
            this.cmdInsert.Image = global::SyvoRix.Properties.Resources.dialog_apply;
            this.cmdInsert.ImageAlign = ContentAlignment.BottomLeft;
            this.cmdInsert.Location = new Point(184, 412);
            this.cmdInsert.Name = "cmdInsert";
            this.cmdInsert.Size = new Size(85, 25);
            this.cmdInsert.TabIndex = 3;
            this.cmdInsert.Text = "Ok";
            this.cmdInsert.TextAlign = ContentAlignment.MiddleRight;
            this.cmdInsert.Click += new System.EventHandler(this.OnInsertClick);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cmdCancel.Cursor = Cursors.Default;
            this.cmdCancel.Image = global::SyvoRix.Properties.Resources.dialog_cancel;
            this.cmdCancel.ImageAlign = ContentAlignment.BottomLeft;
            this.cmdCancel.Location = new Point(275, 412);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(85, 25);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.TextAlign = ContentAlignment.MiddleRight;
            this.cmdCancel.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // optCompressedMedia
            // 
            this.optCompressedMedia.AutoSize = true;
            this.optCompressedMedia.Checked = true;
            this.optCompressedMedia.Location = new Point(12, 12);
            this.optCompressedMedia.Name = "optCompressedMedia";
            this.optCompressedMedia.Size = new Size(110, 18);
            this.optCompressedMedia.TabIndex = 5;
            this.optCompressedMedia.TabStop = true;
            this.optCompressedMedia.Text = "Compressed media";
            this.optCompressedMedia.UseVisualStyleBackColor = true;
            // 
            // optUncompressedMedia
            // 
            this.optUncompressedMedia.AutoSize = true;
            this.optUncompressedMedia.Location = new Point(12, 39);
            this.optUncompressedMedia.Name = "optUncompressedMedia";
            this.optUncompressedMedia.Size = new Size(110, 18);
            this.optUncompressedMedia.TabIndex = 6;
            this.optUncompressedMedia.Text = "Raw/uplink media";
            this.optUncompressedMedia.UseVisualStyleBackColor = true;
            // 
            // flwSources
            // 
            this.flwSources.BorderStyle = BorderStyle.FixedSingle;
            this.flwSources.Location = new Point(10, 100);
            this.flwSources.Name = "flwSources";
            this.flwSources.Size = new Size(348, 137);
            this.flwSources.TabIndex = 7;
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Location = new Point(11, 79);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new Size(74, 14);
            this.lblSource.TabIndex = 8;
            this.lblSource.Text = "Source type:";
            // 
            // lblFramerateValue
            // 
            this.lblFramerateValue.AutoSize = true;
            this.lblFramerateValue.Location = new Point(6, 32);
            this.lblFramerateValue.Name = "lblFramerateValue";
            this.lblFramerateValue.Size = new Size(70, 14);
            this.lblFramerateValue.TabIndex = 11;
            this.lblFramerateValue.Text = "Framerate";
            // 
            // cmbFramerate
            // 
            this.cmbFramerate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFramerate.FormattingEnabled = true;
            this.cmbFramerate.Items.AddRange(new object[] {
            "hippi",
            "hoppi",
            "hyppi"});
            this.cmbFramerate.Location = new Point(137, 27);
            this.cmbFramerate.Name = "cmbFramerate";
            this.cmbFramerate.Size = new Size(161, 22);
            this.cmbFramerate.TabIndex = 12;
            // 
            // grdMediaSourceType
            // 
            this.grdMediaSourceType.Controls.Add(this.lblFramerateValue);
            this.grdMediaSourceType.Controls.Add(this.cmbFramerate);
            this.grdMediaSourceType.Location = new Point(9, 244);
            this.grdMediaSourceType.Name = "grdMediaSourceType";
            this.grdMediaSourceType.Size = new Size(351, 70);
            this.grdMediaSourceType.TabIndex = 13;
            this.grdMediaSourceType.TabStop = false;
            this.grdMediaSourceType.Text = "Output media settings";
            // 
            // lblFramerate
            // 
            this.lblFramerate.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lblFramerate.AutoSize = true;
            this.lblFramerate.Location = new Point(10, 327);
            this.lblFramerate.Name = "lblFramerate";
            this.lblFramerate.Size = new Size(62, 14);
            this.lblFramerate.TabIndex = 152;
            this.lblFramerate.Text = "Framerate";
            // 
            // cmbPresetFramerate
            // 
            this.cmbPresetFramerate.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.cmbPresetFramerate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPresetFramerate.FormattingEnabled = true;
            this.cmbPresetFramerate.Location = new Point(146, 324);
            this.cmbPresetFramerate.Name = "cmbPresetFramerate";
            this.cmbPresetFramerate.Size = new Size(81, 22);
            this.cmbPresetFramerate.TabIndex = 151;
            this.cmbPresetFramerate.SelectedIndexChanged += new EventHandler(this.cmbPresetFramerate_SelectedIndexChanged);
            // 
            // chkDropFrame
            // 
            this.chkDropFrame.AutoSize = true;
            this.chkDropFrame.Enabled = false;
            this.chkDropFrame.Location = new Point(146, 362);
            this.chkDropFrame.Name = "chkDropFrame";
            this.chkDropFrame.Size = new Size(106, 18);
            this.chkDropFrame.TabIndex = 156;
            this.chkDropFrame.Text = "Drop frame NTSC";
            this.chkDropFrame.UseVisualStyleBackColor = true;
            // 
            // FrmAddOutputEncoder
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(367, 446);
            this.Controls.Add(this.chkDropFrame);
            this.Controls.Add(this.lblFramerate);
            this.Controls.Add(this.cmbPresetFramerate);
            this.Controls.Add(this.grdMediaSourceType);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.flwSources);
            this.Controls.Add(this.optUncompressedMedia);
            this.Controls.Add(this.optCompressedMedia);
            this.Controls.Add(this.cmdInsert);
            this.Controls.Add(this.cmdCancel);
            this.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(162)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FrmAddOutputEncoder";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Manual transcoding pipe";
            this.grdMediaSourceType.ResumeLayout(false);
            this.grdMediaSourceType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// ToString returns Label, so the combo box shows "PAL" or "NTSC" while Framerate carries
        /// the numeric rate that OnInsertClick reads.
        /// </summary>
        private struct FramerateOption
        {
            public double Framerate;

            public string Label;

            public FramerateOption(double r, string n)
            {
                this.Framerate = r;
                this.Label = n;
            }

            public override string ToString()
            {
                return this.Label;
            }
        }
    }
}
