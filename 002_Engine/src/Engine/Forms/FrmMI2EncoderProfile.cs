/*
 * Presents a dialog for editing a list of encoding profiles in one of two modes. In the first, it
 * edits a live encoder, and each list entry is an IIngestProfile kept in _profiles. In the second,
 * it edits application-wide defaults: entries are MI2EncoderProfileSettings kept in the working
 * list _liveGlobals and copied into the caller's list only on OK. The list box index is the shared
 * key, so entry i in the list box pairs with element i of the list the mode uses, and each add and
 * remove touches both together. Selecting an entry saves what the embedded frames hold, then loads
 * them with that entry.
 */
using Engine.Encoding;
using Engine.Forms;
using Engine.Forms.Settings;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using IngestCoreLib;
using SyvoRix.Properties;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using Resources2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Engine.Forms
{
    /// <summary>
    /// Form for managing and editing encoder profiles. Allows users to modify compression, filter, and output settings
    /// for file or stream encoding profiles.
    /// </summary>
    public class FrmMI2EncoderProfile : ObmenoForm
    {
        // Settings Frames, mean to contain save/load methods. Are not forms to embedded into this form are embedded into tabs
        private FrmMI2SettingsOutput _outputFrame;
        /// <summary>
        /// The compression frame is created only by the encoder constructor; the global-mode paths
        /// (the MI2EncoderProfileSettings overloads and the guarded parts of _bnOK_Click) leave it
        /// untouched.
        /// </summary>
        private FrmMI2EncoderCompressionSettings _compositionFrame;
        private FrmFilterSettings _filterFrame;

        // Encoder
        private IIngestEncoder _encoder; // The encoder we are modifying, will be null if this is simply a global editor
        /// <summary>
        /// Encoder mode only: profiles in list-box order, so _profiles[i] is the profile shown at
        /// list index i.
        /// </summary>
        private List<IIngestProfile> _profiles; // A list of encoder profiles
        /// <summary>
        /// Global mode only: the caller's list, left unchanged until _bnOK_Click clears and refills
        /// it in place from _liveGlobals.
        /// </summary>
        private List<MI2EncoderProfileSettings> _GlobalProfiles; // Referncing a list of the global profiles
        /// <summary>
        /// Global mode working copy, appended to by AddGlobalItem and trimmed by RemoveItem in step
        /// with the list box.
        /// </summary>
        private List<MI2EncoderProfileSettings> _liveGlobals; // A updated refrence list of the global profiles
        /// <summary>
        /// True only while the remove button handler runs; RemoveItem then releases the frames
        /// without saving the entry being deleted.
        /// </summary>
        private bool deleting;

        #region Control Definitions

        private MtsPanel _panelSide;
        private MtsPanel _plPanelAddRemove;
        private MtsPanel _panelMain;
        private MtsPanel _panelButtomButtons;

        private MtsButton _bnRemove;
        private MtsButton _bnAdd;
        private MtsButton _bnOK;

        private TabControl tabControl1;
        private TabPage _pageCompression;
        private TabPage _pageOutput;
        private TabPage _pageFilters;
        /// <summary>
        /// Shows one compression name per entry; its SelectedIndex indexes _profiles or
        /// _liveGlobals depending on the mode.
        /// </summary>
        private ObmenoListBox _presetListBox;
        #endregion

        #region Encoding UserSettings

        /// <summary>
        /// Passed to the child frames and dialogs; also supplies the source pool and the
        /// application output defaults copied into new global entries.
        /// </summary>
        IIngestManager ingestObj;

        #endregion

        #region Resource Services

        private IObmenoLanguageProvider _currentLanguage;
        private IIngestEncoderFactory _eFactory;
        private IUserInterfaceService _uiService;

        #endregion

        #region Resource Services

        /// <summary>
        /// Set by ChangeSettings while frames are refilled, so UpdateUseSafeCopy ignores events
        /// raised by that loading.
        /// </summary>
        private bool _refreshingList = false;

        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FrmMI2EncoderProfile(IIngestManager mng, IObmenoLanguageProvider lang, IIngestEncoderFactory encFactory, IUserInterfaceService uiServ)
            {
            #region constructor
            #region Resource Services

            // Shared setup for both public constructors: store the services, build and translate
            // the controls, then embed the output and filter frames, which start disabled until an
            // entry is selected.
            ingestObj = mng;
            _currentLanguage = lang;
            _eFactory = encFactory;
            _uiService = uiServ;

            #endregion

            // InitializeComponent must run first, because FormTranslator writes into the controls
            // it creates.
            InitializeComponent();
            FormTranslator();

            _outputFrame = new FrmMI2SettingsOutput(_currentLanguage, ingestObj);
            _outputFrame.TopLevel = false;
            _outputFrame.Dock = DockStyle.Fill;
            _outputFrame.Visible = true;
            _outputFrame.Enabled = false;
            // Lets this form veto a safe-copy change through UpdateUseSafeCopy by cancelling the
            // event.
            _outputFrame.UseSafeCopyEnabled += new CancelEventHandler(UpdateUseSafeCopy);
            _pageOutput.Controls.Add(_outputFrame);

            // Created without a profile; UpdateFilterTab supplies one when an entry is selected.
            _filterFrame = new FrmFilterSettings(null, _currentLanguage, _uiService);
            _filterFrame.TopLevel = false;
            _filterFrame.Dock = DockStyle.Fill;
            _filterFrame.Visible = true;
            _filterFrame.Enabled = false;
            _pageFilters.Controls.Add(_filterFrame);
            #endregion
            }
        /// <summary>
        /// This is the constructor for opening a editor for a single encoder profile. 
        /// Note that some changes are allowed when sources are unlocked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FrmMI2EncoderProfile(IIngestEncoder _encoder, IIngestManager mng, IObmenoLanguageProvider lang, IIngestEncoderFactory encFactory,IUserInterfaceService uiServ)
            : this(mng,lang,encFactory, uiServ)
            {
            #region constructor
            // Standard tab setup
            _compositionFrame = new FrmMI2EncoderCompressionSettings(_currentLanguage, ingestObj, uiServ);
            _compositionFrame.TopLevel = false;
            _compositionFrame.Dock = DockStyle.Fill;
            _compositionFrame.Visible = true;
            // Before the compression frame saves, this form copies certain output settings into
            // the plugin's properties; see _compositionFrame_BeforeSaveSettings.
            _compositionFrame.BeforeSaveSettings += new EventHandler(_compositionFrame_BeforeSaveSettings);
            _pageCompression.Controls.Add(_compositionFrame);
            // Encoder Setup
            this._encoder = _encoder;
            // _profiles must exist before LoadSettings runs and before the factory events can
            // fire, because both append to it.
            _profiles = new List<IIngestProfile>();
            // If a profile is added, add it to the list
            _eFactory.Events.OnProfileAdded += new ProfileHandler(OnProfileAdded);
            // If a profile is removed, remove it from the list
            _eFactory.Events.OnProfileRemoved += new ProfileHandler(OnProfileRemoved);
            // Loads the profiles into the list
            LoadSettings();
            // Check if source is locked
            if (this._encoder != null)
                {
                // Reads a mode value from the encoder by key; when it equals a fixed value the add
                // and remove buttons are disabled, so the profile set cannot change here while the
                // tabs stay editable.
                string enterMode = (string)this._encoder[CryptoHelper.DecryptPayloadText(31738)];
                if (enterMode == CryptoHelper.DecryptPayloadText(52158))
                    {
                    _bnAdd.Enabled = false;
                    _bnRemove.Enabled = false;
                    }
                }
            #endregion
        }

        /// <summary>
        /// This is the constructor for opening a editor for a Global encoder profile in which there is no 
        /// encoder to refrence. Used in the Application Settings Editor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FrmMI2EncoderProfile(List<MI2EncoderProfileSettings> profs, IIngestManager mng, IObmenoLanguageProvider lang, IIngestEncoderFactory encFactory, IUserInterfaceService uiServ)
            : this(mng,lang,encFactory, uiServ)
            {
            #region constructor
            // Kept as a reference so OK can rewrite the caller's own list object.
            _GlobalProfiles = profs;
            // Must be created before LoadSettings, which fills it through AddGlobalItem.
            _liveGlobals = new List<MI2EncoderProfileSettings>();

            // Global entries have no compression editing, so that tab is dropped and only output
            // and filters remain.
            tabControl1.TabPages.Remove(_pageCompression);
            LoadSettings();
            #endregion
            }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
            {
            #region destructor
            // Drops the references to the encoder and the caller's list; the factory event
            // handlers are detached separately in FrmMI2EncoderProfile_FormClosing.
            _encoder = null;
            _GlobalProfiles = null;
            base.Dispose(disposing);
            #endregion
            }

        /// <summary>
        /// Builds the layout: a bottom panel with OK, a left panel with add and remove buttons
        /// above the preset list, and a filling panel holding the three tab pages. Layout is
        /// suspended on every container during setup and resumed at the end, so positions are
        /// computed once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
            {
            #region InitializeComponent
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMI2EncoderProfile));
            _panelSide = new MtsPanel();
            _bnOK = new MtsButton();
            _panelMain = new MtsPanel();
            _presetListBox = new ObmenoListBox();
            _plPanelAddRemove = new MtsPanel();
            _bnRemove = new MtsButton();
            _bnAdd = new MtsButton();
            _panelButtomButtons = new MtsPanel();
            tabControl1 = new MtsTabControl();
            _pageCompression = new TabPage();
            _pageOutput = new TabPage();
            _pageFilters = new TabPage();
            _panelSide.SuspendLayout();
            _panelMain.SuspendLayout();
            _plPanelAddRemove.SuspendLayout();
            _panelButtomButtons.SuspendLayout();
            tabControl1.SuspendLayout();
            base.SuspendLayout();
            _panelSide.Controls.Add(_bnOK);
            _panelSide.Dock = DockStyle.Bottom;
            _panelSide.Location = new System.Drawing.Point(0, 512);
            _panelSide.Name = CryptoHelper.DecryptPayloadText(52218);
            _panelSide.Size = new System.Drawing.Size(938, 38);
            _panelSide.TabIndex = 0;
            _bnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _bnOK.Cursor = Cursors.Default;
            _bnOK.Image = Resources.dialog_apply;
            _bnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _bnOK.Location = new System.Drawing.Point(849, 6);
            _bnOK.Name = CryptoHelper.DecryptPayloadText(10378);
            _bnOK.Size = new System.Drawing.Size(85, 25);
            _bnOK.TabIndex = 12;
            _bnOK.Text = CryptoHelper.DecryptPayloadText(52244);
            _bnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _bnOK.Click += new System.EventHandler(_bnOK_Click);
            _panelMain.Controls.Add(_presetListBox);
            _panelMain.Controls.Add(_plPanelAddRemove);
            _panelMain.Dock = DockStyle.Left;
            _panelMain.Location = new System.Drawing.Point(0, 0);
            _panelMain.Name = CryptoHelper.DecryptPayloadText(7876);
            _panelMain.Size = new System.Drawing.Size(217, 512);
            _panelMain.TabIndex = 1;
            _presetListBox.Dock = DockStyle.Fill;
            _presetListBox.Font = new System.Drawing.Font(CryptoHelper.DecryptPayloadText(38462), 14.25f);
            _presetListBox.IntegralHeight = false;
            _presetListBox.ItemHeight = 24;
            _presetListBox.Location = new System.Drawing.Point(0, 30);
            _presetListBox.Name = CryptoHelper.DecryptPayloadText(52260);
            _presetListBox.Size = new System.Drawing.Size(217, 482);
            _presetListBox.TabIndex = 14;
            _presetListBox.SelectedIndexChanged += new System.EventHandler(_presetListBox_SelectedIndexChanged);
            _plPanelAddRemove.Controls.Add(_bnRemove);
            _plPanelAddRemove.Controls.Add(_bnAdd);
            _plPanelAddRemove.Dock = DockStyle.Top;
            _plPanelAddRemove.Font = new System.Drawing.Font(CryptoHelper.DecryptPayloadText(2194), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
            _plPanelAddRemove.Location = new System.Drawing.Point(0, 0);
            _plPanelAddRemove.Name = CryptoHelper.DecryptPayloadText(52288);
            _plPanelAddRemove.Size = new System.Drawing.Size(217, 30);
            _plPanelAddRemove.TabIndex = 13;
            _bnRemove.Cursor = Cursors.Hand;
            _bnRemove.ForeColor = System.Drawing.SystemColors.WindowText;
            _bnRemove.Image = Resources.@remove;
            _bnRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _bnRemove.Location = new System.Drawing.Point(107, 2);
            _bnRemove.Name = CryptoHelper.DecryptPayloadText(52340);
            _bnRemove.Size = new System.Drawing.Size(100, 25);
            _bnRemove.TabIndex = 0;
            _bnRemove.Text = CryptoHelper.DecryptPayloadText(692);
            _bnRemove.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _bnRemove.Click += new System.EventHandler(_bnRemovePreset_Click);
            _bnAdd.Cursor = Cursors.Hand;
            _bnAdd.ForeColor = System.Drawing.SystemColors.WindowText;
            _bnAdd.Image = Resources.@add;
            _bnAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _bnAdd.Location = new System.Drawing.Point(2, 2);
            _bnAdd.Name = CryptoHelper.DecryptPayloadText(52388);
            _bnAdd.Size = new System.Drawing.Size(100, 25);
            _bnAdd.TabIndex = 0;
            _bnAdd.Text = CryptoHelper.DecryptPayloadText(52430);
            _bnAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _bnAdd.Click += new System.EventHandler(_bnAddPreset_Click);
            _panelButtomButtons.Controls.Add(tabControl1);
            _panelButtomButtons.Dock = DockStyle.Fill;
            _panelButtomButtons.Location = new System.Drawing.Point(217, 0);
            _panelButtomButtons.Name = CryptoHelper.DecryptPayloadText(52446);
            _panelButtomButtons.Size = new System.Drawing.Size(721, 542);
            _panelButtomButtons.TabIndex = 2;
            tabControl1.Appearance = TabAppearance.FlatButtons;
            tabControl1.Controls.Add(_pageCompression);
            tabControl1.Controls.Add(_pageOutput);
            tabControl1.Controls.Add(_pageFilters);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Font = new System.Drawing.Font(CryptoHelper.DecryptPayloadText(2194), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
            tabControl1.ItemSize = new System.Drawing.Size(65, 28);
            tabControl1.Location = new System.Drawing.Point(0, 0);
            tabControl1.Name = CryptoHelper.DecryptPayloadText(52470);
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(721, 512);
            tabControl1.TabIndex = 10;
            _pageCompression.Location = new System.Drawing.Point(4, 32);
            _pageCompression.Name = CryptoHelper.DecryptPayloadText(52498);
            _pageCompression.Size = new System.Drawing.Size(713, 476);
            _pageCompression.TabIndex = 0;
            _pageCompression.Text = CryptoHelper.DecryptPayloadText(52554);
            _pageCompression.UseVisualStyleBackColor = true;
            _pageOutput.Location = new System.Drawing.Point(4, 32);
            _pageOutput.Name = CryptoHelper.DecryptPayloadText(52580);
            _pageOutput.Size = new System.Drawing.Size(519, 476);
            _pageOutput.TabIndex = 1;
            _pageOutput.Text = CryptoHelper.DecryptPayloadText(19608);
            _pageOutput.UseVisualStyleBackColor = true;
            _pageFilters.Location = new System.Drawing.Point(4, 32);
            _pageFilters.Name = CryptoHelper.DecryptPayloadText(52626);
            _pageFilters.Size = new System.Drawing.Size(519, 476);
            _pageFilters.TabIndex = 2;
            _pageFilters.Text = CryptoHelper.DecryptPayloadText(52672);
            _pageFilters.UseVisualStyleBackColor = true;
            AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            base.ClientSize = new System.Drawing.Size(938, 680);
            base.ControlBox = false;
            base.Controls.Add(_panelButtomButtons);
            base.Controls.Add(_panelMain);
            base.Controls.Add(_panelSide);
            Font = new System.Drawing.Font(CryptoHelper.DecryptPayloadText(2194), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            base.Name = CryptoHelper.DecryptPayloadText(52690);
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            Text = CryptoHelper.DecryptPayloadText(5644);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(FrmMI2EncoderProfile_FormClosing);
            _panelSide.ResumeLayout(false);
            _panelMain.ResumeLayout(false);
            _plPanelAddRemove.ResumeLayout(false);
            _panelButtomButtons.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            base.ResumeLayout(false);

            #endregion
            }
        /// <summary>
        /// Replaces the designer captions with provider statements looked up by a section key and
        /// an item key; with no provider, the captions from InitializeComponent stay.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FormTranslator()
            {
            #region FormTranslator
            IObmenoLanguageProvider lang = _currentLanguage;
            if (lang == null)
                {
                return;
                }
            Text = lang.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(5644));
            _bnAdd.Text = lang.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(682));
            _bnRemove.Text = lang.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(692));
            _bnOK.Text = lang.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(10396));
            _pageCompression.Text = lang.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(52554));
            _pageFilters.Text = lang.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(52672));
            _pageOutput.Text = lang.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(19608));
            #endregion
            }

        // The entry point that should be used in any instance where a profile in Elnenor Ingest is to be modified
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ShowEditor()
            {
            #region ShowEditor
            // Blocks until the dialog closes. Only OK writes changes back into the encoder; any
            // other result returns false with nothing written. It reads _encoder.Profiles, so it
            // goes with the encoder-mode constructor.
            if (ShowDialog() == DialogResult.OK)
                {
                foreach (IIngestProfile child in _encoder.Profiles)
                    {
                    // For profiles using neither stream copy nor QT, the compression's FileInfo is
                    // handed to the plugin as its preset file.
                    if (child.Compression.StreamCopy == null && child.Compression.QT == null)
                        {
                        FileInfo temp = null;
                        try
                            {
                            temp = child.Compression.FileInfo;
                            child.EncoderPluginCompression.SetPresetFile(temp.FullName);
                            }
                        catch (Exception ex)
                            {
                            // A failure for one profile is reported and the loop carries on, so
                            // one bad preset does not stop the rest.
                            ServiceLocator.GetService<MI2Database.IReportRepository>().Error(CryptoHelper.DecryptPayloadText(52734), CryptoHelper.DecryptPayloadText(52766) + ex.Message);
                            }
                        finally
                            {
                            // The file is deleted whether or not loading succeeded; temp stays
                            // null if reading FileInfo threw, and then nothing is deleted.
                            if (temp != null)
                                {
                                temp.Delete();
                                }
                            }
                        }

                    // Filters and tags are refreshed for every profile, including those skipped by
                    // the preset step.
                    child.UpdateFilters();
                    child.UpdateTags();
                    }
                return true;
                }
            return false;
            #endregion
            }

        #region Loading methods - Initialize the below panes with data

        /// <summary>
        /// Loads both Compression and Output tabs with their respected information
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool LoadSettings()
            {
            #region LoadSettings
            // Fills the list from the source the mode uses; passing false means no item is
            // selected while it is being added.
            if (_encoder != null)
                {
                for (int i = 0; i < _encoder.Profiles.Length; i++)
                    {
                    AddCompressionItem(_encoder.Profiles[i], false);
                    }
                }
            else
                {
                for (int i = 0; i < _GlobalProfiles.Count; i++)
                    {
                    AddGlobalItem(_GlobalProfiles[i], false);
                    }
                }

            if (_presetListBox.Items.Count > 0)
                {
                // Selecting the first item raises SelectedIndexChanged, which loads the frames;
                // with an empty list the frames stay disabled.
                _presetListBox.SelectedIndex = 0;
                }

            return true;
            #endregion
            }

        /// <summary>
        /// Updates the "Items" list with a new IIngestProfile Item
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddCompressionItem(IIngestProfile e, bool setIndex)
            {
            #region AddCompressionItem
            // The name and the profile are appended together, keeping list index i aligned with
            // _profiles[i].
            _presetListBox.Items.Add(e.Compression.Name);
            _profiles.Add(e);
            if (setIndex)
                {
                // Selecting the new last item reloads the frames for it through
                // SelectedIndexChanged.
                _presetListBox.SelectedIndex = _presetListBox.Items.Count - 1;
                }
            #endregion
            }

        /// <summary>
        /// Updates the "Items" list with a new MI2EncoderProfileSettings Item
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddGlobalItem(MI2EncoderProfileSettings e, bool setIndex)
            {
            #region AddGlobalItem
            _presetListBox.Items.Add(e.Compression.Name);
            // Same alignment rule as AddCompressionItem, applied to _liveGlobals.
            _liveGlobals.Add(e);
            if (setIndex)
                {
                _presetListBox.SelectedIndex = _presetListBox.Items.Count - 1;
                }
            #endregion
            }
        #endregion

        #region Removal methods - Remove the selected item from the Item list.

        /// <summary>
        /// Removes the given profile from the "Items" list when it is the selected one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RemoveItem(IIngestProfile e)
            {
            #region RemoveItem
            // Acts only when e is the selected entry; any other profile leaves the list as it is.
            // Example: with three entries and the second selected, removing it releases the frames
            // and drops index 1 from both lists, and the final check selects an entry if none is
            // selected.
            if (_presetListBox.SelectedItem != null)
                {
                IIngestProfile ti = _profiles[_presetListBox.SelectedIndex];

                if (e == ti)
                    {
                    if (!deleting)
                        {
                        // Outside a remove click, the frames' edits are saved before release;
                        // during one they are dropped, because the entry is going away.
                        _compositionFrame.Save();
                        _outputFrame.Save();
                        _filterFrame.Save();
                        }

                    _compositionFrame.Release();
                    _outputFrame.Release();
                    _outputFrame.Enabled = false;
                    _filterFrame.Release();
                    _filterFrame.Enabled = false;

                    // Both removals use SelectedIndex, so _profiles is trimmed first, while the
                    // list box still reports the old index.
                    _profiles.RemoveAt(_presetListBox.SelectedIndex);
                    _presetListBox.Items.RemoveAt(_presetListBox.SelectedIndex);
                    }
                }

            // Keeps something selected whenever entries remain, which also reloads the frames for
            // index 0.
            if (_presetListBox.SelectedItem == null && _presetListBox.Items.Count > 0)
                {
                _presetListBox.SelectedIndex = 0;
                }
            #endregion
            }

        /// <summary>
        /// Removes the given global profile from the "Items" list when it is the selected one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RemoveItem(MI2EncoderProfileSettings e)
            {
            #region RemoveItem
            if (_presetListBox.SelectedItem != null)
                {
                // Global counterpart: the same steps without a compression frame to save or
                // release.
                MI2EncoderProfileSettings ti = _liveGlobals[_presetListBox.SelectedIndex];

                if (ti == e)
                    {
                    if (!deleting)
                        {
                        _outputFrame.Save();
                        _filterFrame.Save();
                        }

                    _outputFrame.Release();
                    _outputFrame.Enabled = false;
                    _filterFrame.Release();
                    _filterFrame.Enabled = false;

                    _liveGlobals.RemoveAt(_presetListBox.SelectedIndex);
                    _presetListBox.Items.RemoveAt(_presetListBox.SelectedIndex);
                    }
                }

            if (_presetListBox.SelectedItem == null && _presetListBox.Items.Count > 0)
                {
                _presetListBox.SelectedIndex = 0;
                }
            #endregion
            }

        #endregion

        #region Control Change Events - Changes the values of tabs as per the selection of the "Items" list.

        /// <summary>
        /// Changes the Compression, Output and Filters tabs to reflect the user's selection
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ChangeSettings(IIngestProfile e)
            {
            #region ChangeSettings
            // The flag brackets the reload, so safe-copy events raised while the output frame is
            // refilled are ignored.
            _refreshingList = true;
            UpdateCompressionTab(e);
            UpdateOutputTab(e);
            UpdateFilterTab(e);
            _refreshingList = false;
            return true;
            #endregion
            }

        /// <summary>
        /// Changes the Output and Filters tabs to reflect the user's selection for global settings
        /// such as MI2EncoderProfileSettings
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ChangeSettings(MI2EncoderProfileSettings e)
            {
            #region ChangeSettings
            // No compression step and no _refreshingList guard are needed, since UpdateUseSafeCopy
            // returns early in global mode.
            UpdateOutputTab(e);
            UpdateFilterTab(e);
            return true;
            #endregion
            }
        /// <summary>
        /// Handles the specific stuff needs to start up each tab of a IIngestProfile object.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool UpdateCompressionTab(IIngestProfile e)
            {
            #region UpdateCompressionTab
            // An entry without compression settings leaves the frame on its current profile and
            // reports false.
            if (e.Compression == null)
                {
                return false;
                }

            // Save runs before the new profile is assigned, so the frame saves what it holds for
            // the previously shown entry.
            _compositionFrame.Save();
            _compositionFrame.Profile = e;

            return true;
            #endregion
            }

        /// <summary>
        /// Handles the specific stuff needs to start up each tab of a IIngestProfile object.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool UpdateOutputTab(IIngestProfile e)
            {
            #region UpdateOutputTab
            // The output frame is enabled only when IsOutputFormat is false for the format; with
            // no compression, the enabled state stays as it was.
            if (e.Compression != null)
                {
                _outputFrame.Enabled =
                    !MI2EncoderCompressionSettings.IsOutputFormat(e.Compression.Format);
                }
            _outputFrame.Save();
            _outputFrame.Output = e.Output.Settings;
            // Enables the extra media settings section when the compression's category name starts
            // with a fixed prefix.
            _outputFrame.EnableAvidMediaSettings = e.Compression.CategoryName.StartsWith(CryptoHelper.DecryptPayloadText(52850));
            return true;
            #endregion
            }

        /// <summary>
        /// Handles the specific stuff needs to start up each tab of a MI2EncoderProfileSettings object.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool UpdateOutputTab(MI2EncoderProfileSettings e)
            {
            #region UpdateOutputTab
            if (e.Compression != null)
                {
                _outputFrame.Enabled =
                    !MI2EncoderCompressionSettings.IsOutputFormat(e.Compression.Format);
                }
            _outputFrame.Save();
            // A global entry hands over its settings object itself, not a wrapper's Settings.
            _outputFrame.Output = e.Output;
            return true;
            #endregion
            }

        /// <summary>
        /// Handles the specific stuff needs to start up each tab of a IIngestProfile object.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool UpdateFilterTab(IIngestProfile e)
            {
            #region UpdateFilterTab
            // Filters are editable for every entry; only RemoveItem disables the frame again.
            _filterFrame.Enabled = true;
            _filterFrame.Profile = e;
            return true;
            #endregion
            }

        /// <summary>
        /// Handles the specific stuff needs to start up each tab of a MI2EncoderProfileSettings object.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool UpdateFilterTab(MI2EncoderProfileSettings e)
            {
            #region UpdateFilterTab
            _filterFrame.Enabled = true;
            // Unlike the IIngestProfile overload, this one saves the frame before reassigning
            // FilterSett.
            _filterFrame.Save();
            _filterFrame.FilterSett = e.Filters;
            return true;
            #endregion
            }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _compositionFrame_BeforeSaveSettings(object sender, EventArgs e)
        {
            // Runs only for the listed format values; for any other format, the plugin properties
            // are left untouched.
            _MIFormat format = (_MIFormat)_compositionFrame.Profile.Compression.Format;
            if (format != _MIFormat.Format_AVID_DNxHD &&
                format != _MIFormat.Format_AVID_H264 &&
                format != _MIFormat.Format_AVID_IMX &&
                format != _MIFormat.Format_AVID_DV &&
                format != _MIFormat.Format_AVID_JFIF &&
                format != _MIFormat.Format_AVID_XAVC &&
                format != _MIFormat.Format_AVID_AVCIntra &&
                format != _MIFormat.Format_AVID_XDCAM_EX &&
                format != _MIFormat.Format_AVID_XDCAM_HD &&
                format != _MIFormat.Format_AVID_DNxHR)
            {
                return;
            }
            // Saving first makes Output reflect what is currently entered in the output tab.
            _outputFrame.Save();
            Engine.Settings.MtsAvidMediaSettings avidMediaSettings = _outputFrame.Output.AvidMediaSettings;

            // Walks the plugin's property tree: the first top-level group, then sub-groups matched
            // by name, then properties matched by name. Items that are not groups or properties
            // are skipped.
            IMIConfigurable encoderCompressionConfigurable = (IMIConfigurable)(object)_compositionFrame.Profile.EncoderPluginCompression;
            object[] properties = encoderCompressionConfigurable.Properties as object[];
            IMIPropertyGroup propertyGroup = (IMIPropertyGroup)properties[0];

            foreach (object obj in (propertyGroup.Properties as object[]))
            {
                IMIPropertyGroup subGroup = obj as IMIPropertyGroup;
                if (subGroup != null && subGroup.Name == CryptoHelper.DecryptPayloadText(52864))
                {
                    foreach (object subObj in (subGroup.Properties as object[]))
                    {
                        IMIProperty property = subObj as IMIProperty;
                        if (property != null)
                        {
                            if (property.Name == CryptoHelper.DecryptPayloadText(52904))
                            {
                                // Each of these properties is set to an empty string when
                                // integration is off, so disabled settings do not remain in the
                                // plugin.
                                property.Value = avidMediaSettings.EnableInterplayIntegration ? avidMediaSettings.WebServiceHost : "";
                            }
                            else if (property.Name == CryptoHelper.DecryptPayloadText(52950))
                            {
                                property.Value = avidMediaSettings.EnableInterplayIntegration ? avidMediaSettings.WebServiceUserName : "";
                            }
                            else if (property.Name == CryptoHelper.DecryptPayloadText(52992))
                            {
                                property.Value = avidMediaSettings.EnableInterplayIntegration ? avidMediaSettings.WebServicePassword : "";
                            }
                            else if (property.Name == CryptoHelper.DecryptPayloadText(53032))
                            {
                                if (avidMediaSettings.EnableInterplayIntegration)
                                {
                                    // Builds a path from a fixed prefix plus the workgroup name,
                                    // then a separator added only if the text does not already end
                                    // with it, then the check-in folder. Finally one substring is
                                    // replaced throughout. For workgroup W and folder F, the text
                                    // before replacement is prefix, W, separator, F.
                                    string text = CryptoHelper.DecryptPayloadText(53062) + avidMediaSettings.WorkgroupName;
                                    if (!text.EndsWith(CryptoHelper.DecryptPayloadText(40898)))
                                    {
                                        text += CryptoHelper.DecryptPayloadText(40898);
                                    }
                                    text += avidMediaSettings.CheckinFolderPath;
                                    text = text.Replace(CryptoHelper.DecryptPayloadText(6572), CryptoHelper.DecryptPayloadText(40898));
                                    property.Value = text;
                                }
                                else
                                {
                                    property.Value = "";
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Control Events - What to do when users change items in the Item list

        /// <summary>
        /// Handles what to do when the "Add a New Preset" button is pressed
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _bnAddPreset_Click(object sender, EventArgs e)
            {
            #region _bnAddPreset_Click
            // Caps the list at 12 entries; at 12 or more a message is shown and no dialog opens.
            if (_presetListBox.Items.Count >= 12)
                {
                _uiService.MessageBox.Show(_currentLanguage.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(53090)), MessageBoxButtons.OK);
                return;
                }
            // In encoder mode this handler adds nothing to the list itself; profiles enter the
            // list only through OnProfileAdded.
            FrmMI2EncoderAddPreset fmiap = new FrmMI2EncoderAddPreset(ingestObj, _encoder, false, null, true, _currentLanguage, _uiService);
            if (fmiap.ShowDialog() == DialogResult.OK)
                {
                // For an output format, the encoder's last profile is used and needs an output
                // device source. If the user cancels or AddSource returns a negative number, that
                // profile is removed again.
                if (MI2EncoderCompressionSettings.IsOutputFormat(fmiap.SelectedPresetFile.Format))
                {
                        if (_encoder == null)
                        {
                            return;
                        }
                        IIngestProfile item = _encoder.Profiles[_encoder.Profiles.Length - 1];

                        IMISourceUser mi = item.EncoderPluginCompression as IMISourceUser;

                        if (mi != null)
                        {
                            FrmMI2EncoderAddSource fmias = new FrmMI2EncoderAddSource(_encoder, _currentLanguage, ingestObj);
                            fmias.DisplayVideo = true;
                            fmias.OnlyOutputDevices = true;

                            if (fmias.ShowDialog() == DialogResult.OK)
                            {
                                _MISource source = fmias.SelectedSource.Value;

                                // The plugin gets the manager's source pool before the chosen
                                // source is added by its ID.
                                mi.SetCommonSourcePool(ingestObj.Sources, true);
                                int num = mi.AddSource(source.SourceID);

                                if (num < 0)
                                {
                                    _encoder.RemoveProfile(item);
                                    fmias.Dispose();
                                    return;
                                }

                                // Replaces the compression's source list with just the chosen
                                // source, whose parameters are read back from the plugin.
                                item.Compression.UsedSources = new List<MI2EncoderSourceSettings>();
                                MI2EncoderSourceSettings newSource = new MI2EncoderSourceSettings(source);
                                newSource.ReadParameters(mi, source.SourceID);
                                item.Compression.UsedSources.Add(newSource);

                                // Reloads the frames for the current selection so they show the
                                // new source.
                                _presetListBox_SelectedIndexChanged(this, EventArgs.Empty);
                            }
                            else
                            {
                                _encoder.RemoveProfile(item);
                                fmias.Dispose();
                                return;
                            }
                            fmias.Dispose();
                        }
                }
                if (_encoder == null) // We are in application settings mode 
                    {
                    // Global mode: each chosen compression becomes an entry with empty filters and
                    // a copy of the application output settings, with output tags checked against
                    // that compression. Only the last entry is selected, so the frames load once.
                    for (int i = 0; i < fmiap.SelectedCompressions.Count; i++)
                        {
                        MI2EncoderProfileSettings t = new MI2EncoderProfileSettings();
                        t.Compression = fmiap.SelectedCompressions[i];
                        t.Filters = new FilterSettings();
                        t.Output = new MI2OutputSettings();
                        ingestObj.ApplicationSettings.Output.CopyTo(t.Output);
                        MI2OutputSettings.CheckOutputTags(t.Output, t.Compression);
                        AddGlobalItem(t, i == fmiap.SelectedCompressions.Count - 1);
                        }
                    }
                }
            #endregion
            }

        /// <summary>
        /// Handles what to do when the "Remove Preset" button is pressed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _bnRemovePreset_Click(object sender, EventArgs e)
            {
            #region _bnRemovePreset_Click
            // deleting stays true across the whole call, so whenever RemoveItem runs within it,
            // the entry is not saved before release.
            deleting = true;
            if (_presetListBox.SelectedItem != null)
                {
                if (_encoder != null)
                    {
                    // Encoder mode removes the profile from the encoder only; the list entry is
                    // removed by RemoveItem, which OnProfileRemoved calls for this encoder.
                    _encoder.RemoveProfile(_profiles[_presetListBox.SelectedIndex]);
                    }
                else
                    {
                    RemoveItem(_liveGlobals[_presetListBox.SelectedIndex]);
                    }
                }
            deleting = false;
            #endregion
            }

        /// <summary>
        /// Handles what to do when a user selects a item on "Items" list
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _presetListBox_SelectedIndexChanged(object sender, EventArgs e)
            {
            #region _presetListBox_SelectedIndexChanged
            // Also called directly after a source is added; SelectedIndex picks the matching
            // element from the mode's list.
            if (_presetListBox.SelectedItem != null && _presetListBox.Items.Count > 0)
                {
                if (_encoder != null)
                    {
                    ChangeSettings(_profiles[_presetListBox.SelectedIndex]);
                    }
                else
                    {
                    ChangeSettings(_liveGlobals[_presetListBox.SelectedIndex]);
                    }
                }
            #endregion
            }

        /// <summary>
        /// When "OK" is pressed, this updates the list of Global Profiles and saves the settings
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _bnOK_Click(object sender, EventArgs e)
            {
            #region _bnOK_Click
            // All frames in use are saved. In global mode, the caller's list is then cleared and
            // refilled from _liveGlobals, so the caller's own list object holds the result.
            DialogResult = DialogResult.OK;
            if (_encoder != null)
                {
                _compositionFrame.Save();
                }
            _outputFrame.Save();
            _filterFrame.Save();
            if (_encoder == null)
                {
                _GlobalProfiles.Clear();
                _GlobalProfiles.AddRange(_liveGlobals);
                }
            if (_encoder != null)
                {
                // Released only after its Save above, so the compression edits are written first.
                _compositionFrame.Release();
                }

            this.Close();
            #endregion
            }
        #endregion

        #region Event Handling
        /// <summary>
        /// Unregister events before closing
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FrmMI2EncoderProfile_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
            {
            #region FrmMI2EncoderProfile_FormClosing
            // Only encoder mode subscribed. Removing with new delegate instances works because
            // delegates compare equal by target and method.
            if (_encoder != null)
                {
                _eFactory.Events.OnProfileAdded -= new ProfileHandler(OnProfileAdded);
                _eFactory.Events.OnProfileRemoved -= new ProfileHandler(OnProfileRemoved);
                }
            #endregion
            }

        /// <summary>
        /// If a new profile is added to this encoder, add it to the items list
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnProfileAdded(IIngestEncoder enc, IIngestProfile prof)
            {
            #region OnProfileAdded
            // Events for other encoders are ignored; a new profile of this encoder is appended and
            // selected.
            if (enc != _encoder)
                {
                return;
                }
            AddCompressionItem(prof, true);
            #endregion
            }

        /// <summary>
        /// If a profile is removed from this encoder, remove it from the items list
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnProfileRemoved(IIngestEncoder enc, IIngestProfile prof)
            {
            #region OnProfileRemoved
            // Ignores other encoders; RemoveItem then acts only if the profile is the selected
            // entry.
            if (enc != _encoder)
                {
                return;
                }
            RemoveItem(prof);
            #endregion
            }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateUseSafeCopy(object sender, CancelEventArgs e)
            {
            #region
            // Ignored while ChangeSettings refills the frames, and in global mode, where there are
            // no live profiles.
            if (_refreshingList || _encoder == null)
                {
                return;
                }

            // Nothing to check when the list is empty.
            if (_presetListBox.SelectedItem == null && _presetListBox.Items.Count == 0)
                {
                return;
                }
            IIngestProfile profile = _profiles[_presetListBox.SelectedIndex];
            // Sets the flag and reads it back; if the plugin did not keep true, the change in the
            // output frame is cancelled.
            profile.EncoderPluginCompression.UseSafeCopy = true;
            if (!profile.EncoderPluginCompression.UseSafeCopy)
                {
                e.Cancel = true;
                }
            #endregion
            }
        #endregion
    }
}
