/*
 * Shows a dialog that lists an encoder's available video and/or audio sources and lets the user
 * pick one. The caller sets DisplayVideo, DisplayAudio and OnlyOutputDevices after construction
 * and before the form loads, because the Load handler reads them once to fill the list. Add fills
 * the list box and the sources field in the same order, so a list box index is also an index into
 * sources. On OK, output-device mode only records the choice in SelectedSource; otherwise the
 * chosen source is passed straight to the encoder's AddSource.
 */
using Engine;
using Engine.Controls;
using Engine.Encoding;
using Engine.Utility.Language;
using IngestCoreLib;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using SyvoRix.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using StringResources = Resources2;

namespace Engine.Forms
{
    /// <summary>
    /// A form for letting the user select a source.
    /// </summary>
    public class FrmMI2EncoderAddSource : ObmenoForm
    {
        private bool displayVideo;

        private bool displayAudio;

        private bool onlyOutputDevices;

        /// <summary>
        /// Kept index-aligned with lstSources.Items, since Add appends to both in one loop; video
        /// entries come before audio entries when both are shown.
        /// </summary>
        private List<_MISource> sources;

        private IIngestEncoder encoder;

        private MtsButton btnOk;

        private MtsButton btnCancel;

        private ListBox lstSources;

        /// <summary>
        /// Set only by OK in output-device mode, so it stays null after Cancel or after a source is
        /// added to the encoder directly.
        /// </summary>
        private _MISource? selectedSource;

        private IObmenoLanguageProvider language;

        private IIngestManager manager;

        /// <summary>
        /// Gets or sets whether to display video sources.
        /// </summary>
        public bool DisplayVideo
        {
            get
            {
                return displayVideo;
            }
            set
            {
                displayVideo = value;
            }
        }

        /// <summary>
        /// Gets or sets whether to display audio sources.
        /// </summary>
        public bool DisplayAudio
        {
            get
            {
                return displayAudio;
            }
            set
            {
                displayAudio = value;
            }
        }

        /// <summary>
        /// Gets or sets whether show only output sources.
        /// </summary>
        public bool OnlyOutputDevices
        {
            get
            {
                return onlyOutputDevices;
            }
            set
            {
                onlyOutputDevices = value;
            }
        }

        /// <summary>
        /// Gets the selected source.
        /// </summary>
        public _MISource? SelectedSource => selectedSource;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public FrmMI2EncoderAddSource(IIngestEncoder _MI2Encoder, IObmenoLanguageProvider lang, IIngestManager mng)
        {
            // The display flags are reset to false after the controls are built, so nothing is
            // listed unless the caller turns a flag on before Load.
            sources = new List<_MISource>();
            language = lang;
            manager = mng;
            InitializeComponent();
            ApplyLanguage();
            displayVideo = false;
            displayAudio = false;
            onlyOutputDevices = false;
            selectedSource = null;
            encoder = _MI2Encoder;
        }

        public void Suicide()
        {
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(FrmMI2EncoderAddSource));
            btnOk = new Elnenor.Forms.Controls.MtsButton();
            btnCancel = new Elnenor.Forms.Controls.MtsButton();
            lstSources = new Elnenor.Forms.Controls.ObmenoListBox();
            SuspendLayout();
            btnOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            btnOk.Cursor = System.Windows.Forms.Cursors.Default;
            btnOk.Image = SyvoRix.Properties.Resources.dialog_apply;
            btnOk.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            btnOk.Location = new System.Drawing.Point(175, 192);
            btnOk.Name = StringResources.CryptoHelper.DecryptPayloadText(10378);
            btnOk.Size = new System.Drawing.Size(85, 25);
            btnOk.TabIndex = 1;
            btnOk.Text = StringResources.CryptoHelper.DecryptPayloadText(10396);
            btnOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnOk.Click += new System.EventHandler(btnOk_Click);
            btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            btnCancel.Image = SyvoRix.Properties.Resources.dialog_cancel;
            btnCancel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            btnCancel.Location = new System.Drawing.Point(266, 192);
            btnCancel.Name = StringResources.CryptoHelper.DecryptPayloadText(8558);
            btnCancel.Size = new System.Drawing.Size(85, 25);
            btnCancel.TabIndex = 2;
            btnCancel.Text = StringResources.CryptoHelper.DecryptPayloadText(8584);
            btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            lstSources.Font = new System.Drawing.Font(StringResources.CryptoHelper.DecryptPayloadText(2194), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 162);
            lstSources.ItemHeight = 16;
            lstSources.Location = new System.Drawing.Point(7, 18);
            lstSources.Name = StringResources.CryptoHelper.DecryptPayloadText(52008);
            lstSources.Size = new System.Drawing.Size(344, 164);
            lstSources.TabIndex = 0;
            lstSources.DoubleClick += new System.EventHandler(btnOk_Click);
            AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            ClientSize = new System.Drawing.Size(358, 229);
            Controls.Add(lstSources);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Font = new System.Drawing.Font(StringResources.CryptoHelper.DecryptPayloadText(2194), 9f);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringResources.CryptoHelper.DecryptPayloadText(52036);
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = StringResources.CryptoHelper.DecryptPayloadText(52084);
            Load += new System.EventHandler(FrmMI2EncoderAddSource_Load);
            ResumeLayout(false);
        }

        private void ApplyLanguage()
        {
            var obmenoLanguageProvider = language;
            // Window and button captions are replaced with the language provider's statements,
            // overriding the texts set in InitializeComponent.
            Text = obmenoLanguageProvider.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(52114), StringResources.CryptoHelper.DecryptPayloadText(52142));
            btnOk.Text = obmenoLanguageProvider.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(10396));
            btnCancel.Text = obmenoLanguageProvider.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(8584));
        }

        private void LoadVideoSources()
        {
            // An AudioSourceID above zero means the encoder already has an audio source, and image
            // sources are then left out of the list.
            bool inputAudio = encoder.AudioSourceID > 0;
            var videoSources = encoder.EncoderManager.GetVideoSources();
            List<_MISource> list = new List<_MISource>(videoSources.Length);
            for (int i = 0; i < videoSources.Length; i++)
            {
                _MISource item = videoSources[i];
                // Skips sources marked inherited, sources whose ReferenceCount has reached
                // MaxReference, and image sources when audio is already present.
                if (item.Inherited == 1 || item.MaxReference == item.ReferenceCount || (item.Type == _MISourceType.ST_ImageSrc && inputAudio))
                {
                    continue;
                }
                if (encoder.EncoderPlugin != null)
                {
                    _MIParameter _MIParameter1 = new _MIParameter
                    {
                        Name = StringResources.CryptoHelper.DecryptPayloadText(31738)
                    };
                    encoder.EncoderPlugin.GetProperty(ref _MIParameter1);
                }
                // In output-device mode a source is kept only if its friendly name contains one of
                // the manager's output device names, compared case-insensitively as a substring.
                if (onlyOutputDevices)
                {
                    for (int j = 0; j < manager.OutputDeviceNames.Count; j++)
                    {
                        if (item.FriendlyName.IndexOf(manager.OutputDeviceNames[j], StringComparison.InvariantCultureIgnoreCase) > -1)
                        {
                            item.FriendlyName = EncoderHelper.GetOutputSourceName(item.FriendlyName);
                            list.Add(item);
                            // Stops at the first matching device name so a source is renamed and
                            // added at most once.
                            break;
                        }
                    }
                }
                else
                {
                    list.Add(item);
                }
            }
            Add(list);
        }

        private void LoadAudioSources()
        {
            var audioSources = encoder.EncoderManager.GetAudioSources();
            List<_MISource> list = new List<_MISource>(audioSources.Length);
            _MIParameter _MIParameter1 = default(_MIParameter);
            if (encoder.EncoderPlugin != null)
            {
                _MIParameter1.Name = StringResources.CryptoHelper.DecryptPayloadText(31738);
                encoder.EncoderPlugin.GetProperty(ref _MIParameter1);
            }
            foreach (_MISource item in audioSources)
            {
                // Audio sources use the same inherited and reference-limit filter as video, with
                // no image or output-device rule.
                if (item.Inherited != 1 && item.MaxReference != item.ReferenceCount)
                {
                    list.Add(item);
                }
            }
            Add(list);
        }

        private void Add(List<_MISource> xsv)
        {
            // An empty list adds nothing to the list box or to sources.
            if (xsv.Count <= 0)
            {
                return;
            }
            // Friendly names are rewritten through an array and then copied back into the list, so
            // the localized names are what get sorted and displayed.
            _MISource[] sourceArray = xsv.ToArray();
            for (int i = 0; i < sourceArray.Length; i++)
            {
                sourceArray[i].FriendlyName = language.TryGetStatement(StringResources.CryptoHelper.DecryptPayloadText(52114), sourceArray[i].FriendlyName, true);
            }
            xsv.Clear();
            xsv.AddRange(sourceArray);
            // Sorting is by localized friendly name using string.Compare, e.g. "Camera" is placed
            // before "Microphone"; a single entry needs no sort.
            if (xsv.Count > 1)
            {
                xsv.Sort(delegate (_MISource t, _MISource s)
                {
                    return string.Compare(t.FriendlyName, s.FriendlyName);
                });
            }
            for (int j = 0; j < xsv.Count; j++)
            {
                lstSources.Items.Add(xsv[j].FriendlyName);
                sources.Add(xsv[j]);
            }
        }

        private void FrmMI2EncoderAddSource_Load(object sender, EventArgs e)
        {
            // Video is loaded before audio, so with both flags on, the sorted video block is
            // followed by the sorted audio block.
            if (displayVideo)
            {
                LoadVideoSources();
            }
            if (displayAudio)
            {
                LoadAudioSources();
            }
        }

        /// <summary>
        /// Also wired to the list box's DoubleClick, so double-clicking an entry acts like OK.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // With nothing selected the dialog just closes and nothing is chosen or added.
            if (lstSources.SelectedIndex != -1)
            {
                // The list box index maps directly into sources because Add keeps the two lists
                // aligned.
                _MISource _MISource1 = sources[lstSources.SelectedIndex];
                if (onlyOutputDevices)
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    selectedSource = _MISource1;
                }
                else
                {
                    // Network sources need a stream address from OpenStreamDialog; if the user
                    // cancels it, this returns and the source dialog stays open.
                    if (_MISource1.Type == _MISourceType.ST_Network)
                    {
                        OpenStreamDialog streamDialog = new OpenStreamDialog();
                        if (streamDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        {
                            return;
                        }
                        encoder.AddSource(_MISource1.SourceID, streamDialog.Address);
                        Close();
                        return;
                    }
                    // Any other source type is added to the encoder with a null address.
                    encoder.AddSource(_MISource1.SourceID, null);
                }
            }
            Close();
        }

        /// <summary>
        /// Sets Cancel explicitly so the caller can tell the dialog was dismissed without a choice.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
    }
}
