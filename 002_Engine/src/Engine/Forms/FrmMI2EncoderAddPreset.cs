/*
 * Presents the encoder presets found on disk as a two-level category tree with a preset list
 * beside it, and returns the user's choice or adds it to an encoder. The constructor runs
 * LoadPresets once to read and filter the preset files into _allCompressions. RefreshControls then
 * rebuilds the tree from that cache every time a checkbox changes. Selecting a subcategory node
 * fills lstCompressions from the list stored in that node's Tag. Apply copies the selection into
 * the public properties and closes the dialog with OK. The drawing flag keeps event handlers idle
 * until construction has finished.
 */
namespace Engine.Forms
{
    using System;
    using System.IO;
    using System.Collections;
    using System.Drawing;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    using Engine.Utility;
    using Engine.Settings;
    using Engine.Controls;
    using Engine.Encoding;
    using Engine.Utility.Language;

    using Elnenor.Forms;
    using Elnenor.Forms.Controls;

    using IngestCoreLib;
    using Ingest.Services;
    using Ingest.Services.UI;

    public class FrmMI2EncoderAddPreset : ObmenoForm
    {
        private MtsButton btnApply;
        private MtsButton btnCancel;
        private MtsTreeView tvCategories;
        private IIngestEncoder encoder;
        /// <summary>
        /// Maps each top-level category name to its TreeNode. Each node's Tag holds a Hashtable
        /// that maps subcategory names to subcategory nodes.
        /// </summary>
        private Hashtable htCategory;
        /// <summary>
        /// Set to true only at the end of the constructor. Checkbox and tree events raised while
        /// the controls are being filled are ignored until then.
        /// </summary>
        private bool drawing = false;
        private Engine.Settings.MI2DefaultPresets.PresetItem _selectedPresetFile;
        private MI2EncoderCompressionSettings _selectedCompression;
        /// <summary>
        /// Filled only by Apply in multi-select mode. Otherwise it stays null, so
        /// SelectedCompressions returns null.
        /// </summary>
        private List<MI2EncoderCompressionSettings> comps;
        /// <summary>
        /// Every preset file that loaded and passed the filters in LoadPresets. RefreshControls
        /// reads from this cache instead of reading the disk again.
        /// </summary>
        private List<MI2EncoderCompressionSettings> _allCompressions;
        private MtsLabel obmenoLabel2;
        private MtsLabel obmenoLabel1;
        private MtsButton btnDelete;
        private ObmenoListBox lstCompressions;
        private bool filterFormats;
        /// <summary>
        /// Formats a preset must match when filterFormats is set. A null list turns the format
        /// check off.
        /// </summary>
        private List<_MIFormat> allowedFormats;
        private bool isMultiSelect;
        private bool _includeStreamPresets;
        private IIngestManager _mng;
        private IObmenoLanguageProvider _lang;

        private ObmenoCheckBox obmenoCheckSettings;
        private ObmenoCheckBox obmenoIgnoreWMDP;

        public Engine.Settings.MI2DefaultPresets.PresetItem SelectedPresetFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _selectedPresetFile;
            }
        }

        public MI2EncoderCompressionSettings SelectedCompression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _selectedCompression;
            }
        }

        public List<MI2EncoderCompressionSettings> SelectedCompressions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return comps;
            }
        }

        private Ingest.Services.UI.IUserInterfaceService _userInterface;

        /// <summary>
        /// Convenience overload: no format filtering, single selection and no stream presets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmMI2EncoderAddPreset(IIngestManager mng, IIngestEncoder _encoder, IObmenoLanguageProvider lang, IUserInterfaceService uiServ) : this(mng, _encoder, false, null, false, lang, uiServ)
        {
        }

        /// <summary>
        /// Forwards with includeStreamPresets set to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmMI2EncoderAddPreset(IIngestManager mng, IIngestEncoder _encoder, bool filterFormats, List<_MIFormat> allowedFormats, bool multiSelect, IObmenoLanguageProvider lang, IUserInterfaceService uiServ) : this(mng, _encoder, filterFormats, allowedFormats, multiSelect, false, lang, uiServ)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmMI2EncoderAddPreset(IIngestManager mng, IIngestEncoder _encoder, bool filterFormats, List<_MIFormat> allowedFormats, bool multiSelect, bool includeStreamPresets, IObmenoLanguageProvider lang, IUserInterfaceService uiServ) : base()
        {
            _mng = mng;
            _lang = lang;
            _userInterface = uiServ;

            // Must run before LocalizeComponent, which sets the text of the controls created here.
            InitializeComponent();

            LocalizeComponent();

            encoder = _encoder;
            this.filterFormats = filterFormats;
            this.allowedFormats = allowedFormats;
            this.isMultiSelect = multiSelect;
            this._includeStreamPresets = includeStreamPresets;

            htCategory = new Hashtable(24);
            _selectedPresetFile = new Engine.Settings.MI2DefaultPresets.PresetItem();
            // The selection mode is set before any items exist. btnApply_Click reads SelectedItems
            // only when isMultiSelect is true.
            lstCompressions.SelectionMode = multiSelect ? SelectionMode.MultiExtended : SelectionMode.One;

            LoadPresets();
            RefreshControls();
            // Enabled last so that AfterSelect and CheckedChanged events fired during LoadPresets
            // and RefreshControls do nothing.
            drawing = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.btnApply = new Elnenor.Forms.Controls.MtsButton();
            this.btnCancel = new Elnenor.Forms.Controls.MtsButton();
            this.tvCategories = new Elnenor.Forms.Controls.MtsTreeView();
            this.lstCompressions = new Elnenor.Forms.Controls.ObmenoListBox();
            this.obmenoLabel1 = new Elnenor.Forms.Controls.MtsLabel();
            this.obmenoLabel2 = new Elnenor.Forms.Controls.MtsLabel();
            this.btnDelete = new Elnenor.Forms.Controls.MtsButton();
            this.obmenoCheckSettings = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.obmenoIgnoreWMDP = new Elnenor.Forms.Controls.ObmenoCheckBox();
            base.SuspendLayout();
            //
            // btnApply
            //
            this.btnApply.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnApply.Cursor = Cursors.Default;
            this.btnApply.Image = SyvoRix.Properties.Resources.dialog_apply;
            this.btnApply.ImageAlign = ContentAlignment.BottomLeft;
            this.btnApply.Location = new Point(408, 538);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(85, 25);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "&Apply";
            this.btnApply.TextAlign = ContentAlignment.MiddleRight;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            //
            // btnCancel
            //
            this.btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnCancel.Cursor = Cursors.Default;
            this.btnCancel.Image = SyvoRix.Properties.Resources.dialog_cancel;
            this.btnCancel.ImageAlign = ContentAlignment.BottomLeft;
            this.btnCancel.Location = new Point(499, 538);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // tvCategories
            //
            this.tvCategories.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.tvCategories.HideSelection = false;
            this.tvCategories.Location = new Point(8, 24);
            this.tvCategories.Name = "tvCategories";
            this.tvCategories.Size = new Size(238, 498);
            this.tvCategories.TabIndex = 0;
            this.tvCategories.AfterSelect += new TreeViewEventHandler(this.tvCategories_AfterSelect);
            //
            // lstCompressions
            //
            this.lstCompressions.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
            this.lstCompressions.IntegralHeight = false;
            this.lstCompressions.ItemHeight = 14;
            this.lstCompressions.Location = new Point(254, 24);
            this.lstCompressions.Name = "lstCompressions";
            this.lstCompressions.Size = new Size(328, 498);
            this.lstCompressions.TabIndex = 1;
            this.lstCompressions.DoubleClick += new EventHandler(this.btnApply_Click);
            //
            // obmenoLabel1
            //
            this.obmenoLabel1.AutoSize = true;
            this.obmenoLabel1.Location = new Point(8, 4);
            this.obmenoLabel1.Name = "obmenoLabel1";
            this.obmenoLabel1.Size = new Size(56, 14);
            this.obmenoLabel1.TabIndex = 3;
            this.obmenoLabel1.Text = "Categories";
            //
            // obmenoLabel2
            //
            this.obmenoLabel2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.obmenoLabel2.AutoSize = true;
            this.obmenoLabel2.Location = new Point(254, 4);
            this.obmenoLabel2.Name = "obmenoLabel2";
            this.obmenoLabel2.Size = new Size(47, 14);
            this.obmenoLabel2.TabIndex = 3;
            this.obmenoLabel2.Text = "Presets";
            //
            // btnDelete
            //
            this.btnDelete.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnDelete.Cursor = Cursors.Default;
            this.btnDelete.ImageAlign = ContentAlignment.BottomLeft;
            this.btnDelete.Location = new Point(284, 538);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(90, 25);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            //
            // obmenoCheckSettings
            //
            this.obmenoCheckSettings.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.obmenoCheckSettings.AutoSize = true;
            this.obmenoCheckSettings.Location = new Point(8, 527);
            this.obmenoCheckSettings.Name = "obmenoCheckSettings";
            this.obmenoCheckSettings.Size = new Size(171, 18);
            this.obmenoCheckSettings.TabIndex = 5;
            this.obmenoCheckSettings.Text = "Show only supported presets";
            this.obmenoCheckSettings.UseVisualStyleBackColor = true;
            this.obmenoCheckSettings.CheckedChanged += new EventHandler(this.obmenoCheckSettings_CheckedChanged);
            //
            // obmenoIgnoreWMDP
            //
            this.obmenoIgnoreWMDP.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.obmenoIgnoreWMDP.AutoSize = true;
            this.obmenoIgnoreWMDP.Location = new Point(8, 546);
            this.obmenoIgnoreWMDP.Name = "obmenoIgnoreWMDP";
            this.obmenoIgnoreWMDP.Size = new Size(264, 18);
            this.obmenoIgnoreWMDP.TabIndex = 6;
            this.obmenoIgnoreWMDP.Text = "Ignore AVC and AAC presets for WMDP formats";
            this.obmenoIgnoreWMDP.UseVisualStyleBackColor = true;
            this.obmenoIgnoreWMDP.CheckedChanged += new EventHandler(this.obmenoIgnoreWMDP_CheckedChanged);
            //
            // FrmMI2EncoderAddPreset
            //
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.ClientSize = new Size(592, 573);
            base.Controls.Add(this.obmenoIgnoreWMDP);
            base.Controls.Add(this.obmenoCheckSettings);
            base.Controls.Add(this.obmenoLabel1);
            base.Controls.Add(this.btnDelete);
            base.Controls.Add(this.btnApply);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.tvCategories);
            base.Controls.Add(this.lstCompressions);
            base.Controls.Add(this.obmenoLabel2);
            this.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 162);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmMI2EncoderAddPreset";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MI2 Encoder Add Preset";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LocalizeComponent()
        {
            IObmenoLanguageProvider lang = _lang;

            // Without a provider, the English design-time texts from InitializeComponent stay in
            // place.
            if (lang == null)
            {
                return;
            }

            this.btnCancel.Text = lang.GetStatement(Const.Buttons, "&Cancel");
            this.btnApply.Text = lang.GetStatement(Const.Buttons, "&Apply");
            this.btnDelete.Text = lang.GetStatement(Const.Buttons, "&Delete");
            this.Text = lang.GetStatement(Const.Forms, Const.MI2EncoderAddPreset.Name);
            this.obmenoLabel1.Text = lang.GetStatement(Const.Forms, "Categories");
            this.obmenoLabel2.Text = lang.GetStatement(Const.Forms, "Presets");
            this.obmenoCheckSettings.Text = lang.GetStatement(Const.Forms, Const.MI2EncoderAddPreset.OnlySupportedPreset);
            this.obmenoIgnoreWMDP.Text = lang.GetStatement(Const.Forms, Const.MI2EncoderAddPreset.IgnoreAvcAudioPreset);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadPresets()
        {
            // Only files ending in .meip directly inside the presets folder are read. Each one is
            // loaded in turn, and a file that throws while loading or filtering is skipped.
            string[] files = Directory.GetFiles(ModuleSettings.PresetsFolder, "*.meip");
            _allCompressions = new List<MI2EncoderCompressionSettings>(files.Length);

            for (int i = 0; i < files.Length; i++)
            {
                try
                {
                    string filename = files[i];
                    MI2EncoderCompressionSettings compSettings = MI2EncoderCompressionSettings.Load(filename);

                    _MIFormat format = (_MIFormat)compSettings.Format;

                    // Presets whose format the manager rejects are left out before any other
                    // filter is applied.
                    if (!_mng.AdvancedControl(compSettings.Format))
                    {
                        continue;
                    }

                    // Se o listBox estiver configurado para exibir apenas
                    // os presets compativeis com os formatos selecionados (filterFormats == true).
                    if (filterFormats && allowedFormats != null && !allowedFormats.Contains(format))
                    {
                        // Se habilitado, checa para ver se o preset eh o Stream
                        if (_includeStreamPresets)
                        {
                            // Checa no caso do preset eh uma das padrões para envio Stream
                            MIConfigurableSettings configSettings = null;

                            // Only presets in the listed formats are cast to
                            // MIConfigurableSettings. Any other format, or settings of another
                            // type, leaves configSettings null, and the preset is dropped below.
                            if (format == _MIFormat.Format_H264 ||
                                format == _MIFormat.Format_MPEG ||
                                format == _MIFormat.Format_MPEG4 ||
                                format == _MIFormat.Format_WindowsMedia ||
                                format == _MIFormat.Format_SmoothStream ||
                                format == _MIFormat.Format_XDCAM ||
                                format == _MIFormat.Format_XAVC ||
                                format == _MIFormat.Format_DV ||
                                format == _MIFormat.Format_DV100 ||
                                format == _MIFormat.Format_DV ||
                                format == _MIFormat.Format_DV ||
                                format == _MIFormat.Format_DV)
                            {
                                configSettings = compSettings.FormatSettings as MIConfigurableSettings;
                            }

                            if (configSettings == null)
                            {
                                continue;
                            }

							// Outside the formats listed here, a stream preset is kept only if the
							// named configurable value exists and its string form equals the
							// literal compared below. Presets in the listed formats skip this
							// check.
							if (format != _MIFormat.Format_DV && format != _MIFormat.Format_XAVC && format != _MIFormat.Format_DV100 && format != _MIFormat.Format_DV && format != _MIFormat.Format_DV && format != _MIFormat.Format_DV)
                            {
                                object valAAC = configSettings.GetValue("Bitrate à Taux Variable", "Quantificador");

								if (valAAC == null || valAAC.ToString() != "00")
								{
									continue;
								}
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    // The path is stored on the settings object so that Apply and Delete can refer
                    // back to the file.
                    compSettings.Filename = filename;
                    _allCompressions.Add(compSettings);
                }
                catch (Exception)
                {
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PopulateTreeView()
        {
            // Both the tree and the name lookup are cleared together, so htCategory never points
            // at nodes from an earlier refresh.
            tvCategories.Nodes.Clear();
            htCategory.Clear();

            // The fixed category order shown in the tree. Categories that first appear in preset
            // files are appended after these.
            string[] nodes = { "Custom", "Lossless", "High Bitrate", "High Quality 100%", "High Quality 50%", "Standard Quality 50%", "Low Quality 50%", "Low Quality 25%", "Proxy", HardCoded.Strings.IMXOP1AProxy, "Twitter HD", "Twitter SD", "XDCam50 HD 16:9 (Broadcast)", "XDCamHD 35 HD 4:3 (Broadcast)" };

            foreach (string node in nodes)
            {
                TreeNode tn = new TreeNode(node);
                Hashtable subCat = new Hashtable(10);
                tn.Tag = subCat;

                tvCategories.Nodes.Add(tn);
                // The key is the untranslated name, so RefreshControls can still find "Custom"
                // after the node's text has been localized below.
                htCategory.Add(node, tn);
            }

            if (_lang != null)
            {
                // Only the displayed text changes. The htCategory key stays "Custom".
                tvCategories.Nodes[0].Text = _lang.GetStatement(Const.Forms, Const.MI2EncoderAddPreset.Custom);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshControls()
        {
            // BeginUpdate suspends repainting while every node is rebuilt, and EndUpdate below
            // repaints once. Clearing the list first keeps presets from the old tree out of it.
            tvCategories.BeginUpdate();
            lstCompressions.Items.Clear();
            PopulateTreeView();

            // Cria os grupos/categorias e subcategorias.
            for (int i = 0; i < _allCompressions.Count; i++)
            {
                string[] categoryNames = new string[2];
                MI2EncoderCompressionSettings comp = _allCompressions[i];

                // Se marcado, exibe apenas os presets customizados
                if (obmenoCheckSettings.Checked && !comp.IsCustom)
                {
                    continue;
                }

                if (comp.IsCustom && obmenoIgnoreWMDP.Checked)
                {
                    // Custom presets are grouped under Custom > All only when this box is checked.
                    // Otherwise they are placed by their category name like any other preset.
                    categoryNames[0] = "Custom";
                    categoryNames[1] = "All";
                }
                else
                {
                    try
                    {
                        // The category name is split on dots. For example, "Proxy.Low" gives
                        // category "Proxy" and subcategory "Low", and "A.B.C" gives "A" and "B". A
                        // name without a dot throws on names[1], and that preset is skipped.
                        string[] names = comp.CategoryName.Split('.');
                        categoryNames[0] = names[0];
                        categoryNames[1] = names[1];
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }

                TreeNode category = null;
                Hashtable ht = null;

                // A category not in the fixed list gets a new top-level node and its own
                // subcategory table.
                if (!htCategory.Contains(categoryNames[0]))
                {
                    category = new TreeNode(categoryNames[0]);
                    ht = new Hashtable(10);
                    category.Tag = ht;
                    tvCategories.Nodes.Add(category);
                    htCategory.Add(categoryNames[0], category);
                }
                else
                {
                    category = (TreeNode)htCategory[categoryNames[0]];
                    ht = (Hashtable)category.Tag;
                }

                TreeNode subCategory = null;
                List<MI2EncoderCompressionSettings> settings = null;

                if (!ht.Contains(categoryNames[1]))
                {
                    subCategory = new TreeNode(categoryNames[1]);

                    // The displayed text is translated, but the table key stays "All", so later
                    // presets find the same node.
                    if (categoryNames[1] == "All" && _lang != null)
                    {
                        subCategory.Text = _lang.GetStatement(Const.Forms, "All");
                    }

                    settings = new List<MI2EncoderCompressionSettings>();
                    // The subcategory's Tag is the live list that tvCategories_AfterSelect shows
                    // and btnDelete_Click edits.
                    subCategory.Tag = settings;
                    category.Nodes.Add(subCategory);
                    ht.Add(categoryNames[1], subCategory);
                }
                else
                {
                    subCategory = (TreeNode)ht[categoryNames[1]];
                    settings = (List<MI2EncoderCompressionSettings>)subCategory.Tag;
                }
                settings.Add(comp);
            }

            // Larga nodes vazios.
            for (int i = 0; i < tvCategories.Nodes.Count; i++)
            {
                TreeNode tn = tvCategories.Nodes[i];

                // Fixed categories that received no presets are removed. Decrementing i after
                // RemoveAt makes sure the node that shifted into slot i is checked too.
                if (tn.Nodes.Count == 0)
                {
                    tvCategories.Nodes.RemoveAt(i);
                    i--;
                }
            }

            tvCategories.EndUpdate();
            tvCategories.ExpandAll();
            tvCategories.Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Engine.Settings.MI2DefaultPresets.PresetItem SelectPreset()
        {
            // A null encoder means no profile is added. The caller only receives the chosen preset
            // description, or null if the dialog is cancelled.
            FrmMI2EncoderAddPreset frm = new FrmMI2EncoderAddPreset(ServiceLocator.GetService<IIngestManager>(), null, ServiceLocator.GetService<IObmenoLanguageProvider>(), ServiceLocator.GetService<IUserInterfaceService>());
            Engine.Settings.MI2DefaultPresets.PresetItem pi = null;

            if (frm.ShowDialog() == DialogResult.OK)
            {
                pi = frm.SelectedPresetFile;
            }

            // The form is disposed after its result has been read, because a form shown with
            // ShowDialog is not disposed when it closes.
            frm.Dispose();
            return pi;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void obmenoCheckSettings_CheckedChanged(object sender, EventArgs e)
        {
            if (drawing)
            {
                RefreshControls();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void obmenoIgnoreWMDP_CheckedChanged(object sender, EventArgs e)
        {
            if (drawing)
            {
                RefreshControls();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Also wired to the list's DoubleClick event. With nothing selected, the dialog stays
            // open.
            if (lstCompressions.SelectedItem != null)
            {
                _selectedCompression = (MI2EncoderCompressionSettings)lstCompressions.SelectedItem;

                _selectedPresetFile.Filename = _selectedCompression.Filename;
                // Uses the full dotted category name. For example, category "Proxy.Low" and name
                // "P1" give "Proxy.Low: P1".
                _selectedPresetFile.DisplayName = _selectedCompression.CategoryName + ": " + _selectedCompression.Name;
                _selectedPresetFile.Format = _selectedCompression.Format;

                if (encoder != null)
                {
                    if (!isMultiSelect)
                    {
                        encoder.AddProfile(_selectedCompression);
                    }
                    else
                    {
                        // Profiles are added in selection order. Adding stops at the first profile
                        // the encoder refuses, and the ones after it are not attempted.
                        for (int i = 0; i < lstCompressions.SelectedItems.Count; i++)
                        {
                            MI2EncoderCompressionSettings comp = (MI2EncoderCompressionSettings)lstCompressions.SelectedItems[i];

                            if (!encoder.AddProfile(comp))
                            {
                                break;
                            }
                        }
                    }
                }

                if (isMultiSelect)
                {
                    // Collects every selected preset, whether or not the encoder accepted it.
                    comps = new List<MI2EncoderCompressionSettings>(lstCompressions.SelectedItems.Count);

                    for (int i = 0; i < lstCompressions.SelectedItems.Count; i++)
                    {
                        MI2EncoderCompressionSettings comp2 = (MI2EncoderCompressionSettings)lstCompressions.SelectedItems[i];
                        comps.Add(comp2);
                    }
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tvCategories_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!drawing)
            {
                return;
            }

            lstCompressions.Items.Clear();

            // Top-level category nodes carry a Hashtable rather than a preset list, so selecting
            // one leaves the list empty.
            if (e.Node.Parent == null)
            {
                return;
            }

            List<MI2EncoderCompressionSettings> s = (List<MI2EncoderCompressionSettings>)e.Node.Tag;
            lstCompressions.Tag = s;

            for (int i = 0; i < s.Count; i++)
            {
                lstCompressions.Items.Add(s[i]);
            }

            if (lstCompressions.SelectedItem == null && lstCompressions.Items.Count > 0)
            {
                // The first preset is preselected, so Apply works without clicking in the list
                // first.
                lstCompressions.SelectedIndex = 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The confirmation is shown before anything is checked, so it appears even when no
            // preset is selected.
            if (_userInterface.MessageBox.Show(_lang.GetStatement(Const.Messages, Const.ConfirmCustomPresetRemove), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            if (lstCompressions.SelectedItem != null)
            {
                // Only the first selected index is acted on. The list items were added from s in
                // the same order, so index i refers to the same preset in both.
                int i = lstCompressions.SelectedIndices[0];
                List<MI2EncoderCompressionSettings> s = (List<MI2EncoderCompressionSettings>)lstCompressions.Tag;
                // The file is removed from disk and from the subcategory's shared list, so
                // reselecting that node no longer shows the preset.
                File.Delete(s[i].Filename);
                s.RemoveAt(i);
                lstCompressions.Items.RemoveAt(i);
            }
        }
    }
}
