/*
 * Runs a modal dialog that builds or edits an ingest encoder's set of video and audio sources,
 * shows the selected source's parameters, a two-channel level meter and a preview area kept at the
 * video's aspect ratio. A caller picks NewEncoder or EditEncoder; each stores the encoder, lists
 * the sources the plugin already holds and shows the form. Adding and removing sources acts on the
 * live encoder, and the list only changes when the factory raises source-added or source-removed
 * events for this encoder. The form subscribes to those events when its handle is created, drops
 * them while closing and uses m_FormCreated to ignore late ones. Events that may come from other
 * threads are marshalled to the UI thread before they touch controls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

using Elnenor.Forms;
using Elnenor.Forms.Controls;
using IngestCoreLib;
using Ingest.Services.UI;

using Engine.Controls;
using Engine.Encoding;
using Engine.Utility;
using Engine.Utility.Language;
using MI2Controls;

namespace Engine.Forms
{
    public partial class FrmMI2EncoderSource : ObmenoForm
    {
        /// <summary>
        /// True only between handle creation and destruction; every event handler checks it so no
        /// control is touched once the window is gone.
        /// </summary>
        private bool m_FormCreated = false;
        /// <summary>
        /// Null until NewEncoder or EditEncoder assigns it; panelEx2_Resize tests for null because
        /// resizes can happen before that.
        /// </summary>
        private IIngestEncoder m_Encoder;
        /// <summary>
        /// Set by the constructor and again by NewEncoder/EditEncoder; it decides the window title,
        /// whether the last source may be removed and whether Cancel reports a source change.
        /// </summary>
        private FormMode m_FormMode;
        private MtsPanel PnlLeft;
        private MtsPanel PnlBrowser;
        private MtsButton BtnOK;
        private MtsButton BtnCancel;
        private MtsPanel m_pnlDown;
        private MtsPanel panelEx2;
        private MtsLabel ObmenoLabelSourceName;
        private MtsPanel PanelRightHost;
        private Splitter splitter1;
        private MtsButton BtnAddSource;
        private MtsButton BtnRemSource;
        private MtsButton m_pButtonCopyPaste;
        private TabPage TabParameters;
        private MtsTabControl TabControlRight;
        private MtsPanel PanelVisual;
        private ObmenoListBox m_lstSourceElements;

        private Vumeter VolumeMeter;
        private IContainer components;
        private CtrlSourceParametersPanel CtrlSourceParametersPanel;
        private ObmenoTextBox txtEncoderName;
        /// <summary>
        /// Holds the _MISource entries in the same order as m_lstSourceElements items, so a list
        /// index also indexes this array; both are always changed together.
        /// </summary>
        private ArrayList m_Sources = new ArrayList();
        private IIngestManager m_Manager;
        private IObmenoLanguageProvider m_Language;
        private IUserInterfaceService m_UIService;
        private IIngestEncoderFactory m_EncoderFactory;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public FrmMI2EncoderSource(bool forEdit, IObmenoLanguageProvider lang,
                                   IIngestManager mng, IUserInterfaceService uiServ, IIngestEncoderFactory encFactory)
        {
            m_Manager = mng;
            m_Language = lang;
            m_UIService = uiServ;
            m_EncoderFactory = encFactory;
            m_FormMode = forEdit ? FormMode.Edit : FormMode.Create;

            // Controls must exist before ApplyLanguage and the button enable below touch them.
            InitializeComponent();

            ApplyLanguage();
            // The first button is only usable when the manager's ControlMethod returns 1.
            m_pButtonCopyPaste.Enabled = m_Manager.ControlMethod.Invoke() == 1;

            this.Shown += new EventHandler(FrmMI2EncoderSource_Shown);
        }

        #region FRM EVENTS

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void FrmMI2EncoderSource_Shown(object sender, EventArgs e)
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Set before subscribing so events raised during subscription are not dropped by the
            // m_FormCreated checks.
            m_FormCreated = true;
            // These subscriptions pair with the removals in FrmMI2EncoderSource_FormClosing.
            m_EncoderFactory.Events.OnSourceAdded += new EventHandler<SourceEventArgs>(Events_OnSourceAdded);
            m_EncoderFactory.Events.OnSourceRemoved += new EventHandler<SourceEventArgs>(Events_OnSourceRemoved);
            m_EncoderFactory.Events.OnSourceParameterUpdate += new EventHandler<ParameterEventArgs>(Events_OnSourceParameterUpdate);
            m_EncoderFactory.Events.OnEncoderStatistics +=new EncoderStatistics(Events_OnEncoderStatistics);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Cleared first so queued events that run during teardown stop at their m_FormCreated
            // check.
            m_FormCreated = false;
            base.OnHandleDestroyed(e);
        }
        #endregion

        #region INITIALIZATION

        /// <summary>
        /// Builds a left column (source buttons, source list, preview and level meter), a right tab
        /// hosting the parameter panel and a bottom strip with name box, OK and Cancel. The meter
        /// spans -54 to 0 with colour changes at -12 and -6, and starts at -90, below its minimum.
        /// The button labelled Edit is wired to BtnNewSource_Click.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMI2EncoderSource));
            this.PnlLeft = new Elnenor.Forms.Controls.MtsPanel();
            this.panelEx2 = new Elnenor.Forms.Controls.MtsPanel();
            this.PanelVisual = new Elnenor.Forms.Controls.MtsPanel();
            this.VolumeMeter = new Vumeter();
            this.m_lstSourceElements = new Elnenor.Forms.Controls.ObmenoListBox();
            this.PnlBrowser = new Elnenor.Forms.Controls.MtsPanel();
            this.BtnRemSource = new Elnenor.Forms.Controls.MtsButton();
            this.BtnAddSource = new Elnenor.Forms.Controls.MtsButton();
            this.m_pButtonCopyPaste = new Elnenor.Forms.Controls.MtsButton();
            this.PanelRightHost = new Elnenor.Forms.Controls.MtsPanel();
            this.TabControlRight = new Elnenor.Forms.Controls.MtsTabControl();
            this.TabParameters = new System.Windows.Forms.TabPage();
            this.CtrlSourceParametersPanel = new Engine.Controls.CtrlSourceParametersPanel();
            this.BtnOK = new Elnenor.Forms.Controls.MtsButton();
            this.BtnCancel = new Elnenor.Forms.Controls.MtsButton();
            this.m_pnlDown = new Elnenor.Forms.Controls.MtsPanel();
            this.txtEncoderName = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.ObmenoLabelSourceName = new Elnenor.Forms.Controls.MtsLabel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.PnlLeft.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.PanelVisual.SuspendLayout();
            this.PnlBrowser.SuspendLayout();
            this.PanelRightHost.SuspendLayout();
            this.TabControlRight.SuspendLayout();
            this.TabParameters.SuspendLayout();
            this.m_pnlDown.SuspendLayout();
            this.SuspendLayout();
            // PnlLeft
            this.PnlLeft.Controls.Add(this.panelEx2);
            this.PnlLeft.Controls.Add(this.m_lstSourceElements);
            this.PnlLeft.Controls.Add(this.PnlBrowser);
            this.PnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.PnlLeft.Location = new System.Drawing.Point(0, 0);
            this.PnlLeft.Name = "PnlLeft";
            this.PnlLeft.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.PnlLeft.Size = new System.Drawing.Size(279, 494);
            this.PnlLeft.TabIndex = 9;
            // panelEx2
            this.panelEx2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelEx2.Controls.Add(this.VolumeMeter);
            this.panelEx2.Controls.Add(this.PanelVisual);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx2.Location = new System.Drawing.Point(0, 149);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(280, 340);
            this.panelEx2.TabIndex = 14;
            this.panelEx2.Resize += new System.EventHandler(this.panelEx2_Resize);
            // PanelVisual
            this.PanelVisual.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.PanelVisual.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.PanelVisual.Location = new System.Drawing.Point(7, 67);
            this.PanelVisual.Name = "PanelVisual";
            this.PanelVisual.Size = new System.Drawing.Size(262, 229);
            this.PanelVisual.TabIndex = 0;
            // VolumeMeter
            this.VolumeMeter.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.VolumeMeter.BackColor = System.Drawing.Color.Black;
            this.VolumeMeter.FirstChannelName = "L";
            this.VolumeMeter.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.VolumeMeter.ForeColor = System.Drawing.Color.White;
            this.VolumeMeter.HorizontalPadding = new System.Drawing.Point(13, 2);
            this.VolumeMeter.Location = new System.Drawing.Point(8, 300);
            this.VolumeMeter.Max = 0;
            this.VolumeMeter.Min = -54;
            this.VolumeMeter.Name = "VolumeMeter";
            this.VolumeMeter.OrangeThreshold = -12;
            this.VolumeMeter.PeakColor = System.Drawing.Color.White;
            this.VolumeMeter.RedThreshold = -6;
            this.VolumeMeter.SecondChannelName = "R";
            this.VolumeMeter.SingleBar = false;
            this.VolumeMeter.Size = new System.Drawing.Size(136, 32);
            this.VolumeMeter.TabIndex = 0;
            this.VolumeMeter.ValueBarHeight = 14;
            this.VolumeMeter.ValueDisplay = false;
            this.VolumeMeter.Values = new System.Drawing.Point(-90, -90);
            this.VolumeMeter.VericalPadding = new System.Drawing.Point(1, 2);
            this.VolumeMeter.Vertical = false;
            // listBox3
            this.m_lstSourceElements.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lstSourceElements.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lstSourceElements.HorizontalScrollbar = true;
            this.m_lstSourceElements.ItemHeight = 23;
            this.m_lstSourceElements.Location = new System.Drawing.Point(0, 30);
            this.m_lstSourceElements.Name = "listBox3";
            this.m_lstSourceElements.Size = new System.Drawing.Size(279, 119);
            this.m_lstSourceElements.TabIndex = 15;
            this.m_lstSourceElements.SelectedIndexChanged += new System.EventHandler(this.listBox3_SelectedIndexChanged);
            // PnlBrowser
            this.PnlBrowser.BackColor = System.Drawing.SystemColors.Control;
            this.PnlBrowser.Controls.Add(this.BtnRemSource);
            this.PnlBrowser.Controls.Add(this.BtnAddSource);
            this.PnlBrowser.Controls.Add(this.m_pButtonCopyPaste);
            this.PnlBrowser.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlBrowser.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.PnlBrowser.Location = new System.Drawing.Point(0, 0);
            this.PnlBrowser.Name = "PnlBrowser";
            this.PnlBrowser.Size = new System.Drawing.Size(279, 30);
            this.PnlBrowser.TabIndex = 12;
            // BtnRemSource
            this.BtnRemSource.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnRemSource.ForeColor = System.Drawing.SystemColors.WindowText;
            this.BtnRemSource.Image = ((System.Drawing.Image)(SyvoRix.Properties.Resources.remove));
            this.BtnRemSource.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnRemSource.Location = new System.Drawing.Point(184, 2);
            this.BtnRemSource.Name = "BtnRemSource";
            this.BtnRemSource.Size = new System.Drawing.Size(90, 25);
            this.BtnRemSource.TabIndex = 0;
            this.BtnRemSource.Text = "Remove";
            this.BtnRemSource.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnRemSource.Click += new System.EventHandler(this.BtnRemSource_Click);
            // BtnAddSource
            this.BtnAddSource.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnAddSource.ForeColor = System.Drawing.SystemColors.WindowText;
            this.BtnAddSource.Image = ((System.Drawing.Image)(SyvoRix.Properties.Resources.add));
            this.BtnAddSource.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAddSource.Location = new System.Drawing.Point(93, 2);
            this.BtnAddSource.Name = "BtnAddSource";
            this.BtnAddSource.Size = new System.Drawing.Size(90, 25);
            this.BtnAddSource.TabIndex = 0;
            this.BtnAddSource.Text = "New";
            this.BtnAddSource.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAddSource.Click += new System.EventHandler(this.BtnAddSource_Click);
            // m_pButtonCopyPaste
            this.m_pButtonCopyPaste.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pButtonCopyPaste.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_pButtonCopyPaste.Image = ((System.Drawing.Image)(SyvoRix.Properties.Resources.add));
            this.m_pButtonCopyPaste.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_pButtonCopyPaste.Location = new System.Drawing.Point(2, 2);
            this.m_pButtonCopyPaste.Name = "m_pButtonCopyPaste";
            this.m_pButtonCopyPaste.Size = new System.Drawing.Size(90, 25);
            this.m_pButtonCopyPaste.TabIndex = 0;
            this.m_pButtonCopyPaste.Text = "Edit";
            this.m_pButtonCopyPaste.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_pButtonCopyPaste.Click += new System.EventHandler(this.BtnNewSource_Click);
            // PanelRightHost
            this.PanelRightHost.BackColor = System.Drawing.SystemColors.ControlDark;
            this.PanelRightHost.Controls.Add(this.TabControlRight);
            this.PanelRightHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelRightHost.Location = new System.Drawing.Point(279, 0);
            this.PanelRightHost.Name = "PanelRightHost";
            this.PanelRightHost.Size = new System.Drawing.Size(463, 494);
            this.PanelRightHost.TabIndex = 10;
            // TabControlRight
            this.TabControlRight.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.TabControlRight.Controls.Add(this.TabParameters);
            this.TabControlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControlRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.TabControlRight.ItemSize = new System.Drawing.Size(58, 28);
            this.TabControlRight.Location = new System.Drawing.Point(0, 0);
            this.TabControlRight.Name = "TabControlRight";
            this.TabControlRight.SelectedIndex = 0;
            this.TabControlRight.Size = new System.Drawing.Size(463, 494);
            this.TabControlRight.TabIndex = 0;
            // TabParameters
            this.TabParameters.Controls.Add(this.CtrlSourceParametersPanel);
            this.TabParameters.Location = new System.Drawing.Point(4, 32);
            this.TabParameters.Name = "TabParameters";
            this.TabParameters.Size = new System.Drawing.Size(455, 458);
            this.TabParameters.TabIndex = 0;
            this.TabParameters.Text = "Parameters";
            this.TabParameters.UseVisualStyleBackColor = true;
            // CtrlSourceParametersPanel
            this.CtrlSourceParametersPanel.AutoScroll = true;
            this.CtrlSourceParametersPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CtrlSourceParametersPanel.EncoderPlugin = null;
            this.CtrlSourceParametersPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.CtrlSourceParametersPanel.Location = new System.Drawing.Point(0, 0);
            this.CtrlSourceParametersPanel.Name = "CtrlSourceParametersPanel";
            this.CtrlSourceParametersPanel.Padding = new System.Windows.Forms.Padding(3);
            this.CtrlSourceParametersPanel.Size = new System.Drawing.Size(455, 458);
            this.CtrlSourceParametersPanel.SourceUser = null;
            this.CtrlSourceParametersPanel.TabIndex = 0;
            this.CtrlSourceParametersPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.CtrlSourceParametersPanel1_Paint);
            // BtnOK
            this.BtnOK.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.BtnOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.BtnOK.Image = ((System.Drawing.Image)(SyvoRix.Properties.Resources.dialog_apply));
            this.BtnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnOK.Location = new System.Drawing.Point(562, 20);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(85, 24);
            this.BtnOK.TabIndex = 10;
            this.BtnOK.Text = "OK";
            this.BtnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // BtnCancel
            this.BtnCancel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.BtnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.BtnCancel.Image = ((System.Drawing.Image)(SyvoRix.Properties.Resources.dialog_cancel));
            this.BtnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnCancel.Location = new System.Drawing.Point(653, 20);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(85, 24);
            this.BtnCancel.TabIndex = 9;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // PanelDown
            this.m_pnlDown.Controls.Add(this.txtEncoderName);
            this.m_pnlDown.Controls.Add(this.ObmenoLabelSourceName);
            this.m_pnlDown.Controls.Add(this.BtnOK);
            this.m_pnlDown.Controls.Add(this.BtnCancel);
            this.m_pnlDown.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_pnlDown.Location = new System.Drawing.Point(0, 494);
            this.m_pnlDown.Name = "PanelDown";
            this.m_pnlDown.Size = new System.Drawing.Size(742, 54);
            this.m_pnlDown.TabIndex = 11;
            // txtEncoderName
            this.txtEncoderName.Location = new System.Drawing.Point(88, 22);
            this.txtEncoderName.Name = "txtEncoderName";
            this.txtEncoderName.Size = new System.Drawing.Size(195, 22);
            this.txtEncoderName.TabIndex = 12;
            // ObmenoLabelSourceName
            this.ObmenoLabelSourceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.ObmenoLabelSourceName.Location = new System.Drawing.Point(7, 20);
            this.ObmenoLabelSourceName.Name = "ObmenoLabelSourceName";
            this.ObmenoLabelSourceName.Size = new System.Drawing.Size(70, 24);
            this.ObmenoLabelSourceName.TabIndex = 11;
            this.ObmenoLabelSourceName.Text = "Name";
            this.ObmenoLabelSourceName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // splitter1
            this.splitter1.Location = new System.Drawing.Point(279, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1, 494);
            this.splitter1.TabIndex = 12;
            this.splitter1.TabStop = false;
            // FrmMI2EncoderSource
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(742, 548);
            this.ControlBox = false;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.PanelRightHost);
            this.Controls.Add(this.PnlLeft);
            this.Controls.Add(this.m_pnlDown);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.Name = "FrmMI2EncoderSource";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ingester Engine";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMI2EncoderSource_FormClosing);
            this.PnlLeft.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.PanelVisual.ResumeLayout(false);
            this.PnlBrowser.ResumeLayout(false);
            this.PanelRightHost.ResumeLayout(false);
            this.TabControlRight.ResumeLayout(false);
            this.TabParameters.ResumeLayout(false);
            this.m_pnlDown.ResumeLayout(false);
            this.m_pnlDown.PerformLayout();
            this.ResumeLayout(false);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ApplyLanguage()
        {
            IObmenoLanguageProvider lang = m_Language;
            // Without a provider the designer's English texts stay in place.
            if (lang == null) return;

            m_pButtonCopyPaste.Text = lang.GetStatement("Button.Generic", "Edit");
            BtnAddSource.Text = lang.GetStatement("Button.Generic", "New");
            BtnRemSource.Text = lang.GetStatement("Button.Generic", "Remove");
            BtnOK.Text = lang.GetStatement("Button.Generic", "OK");
            BtnCancel.Text = lang.GetStatement("Button.Generic", "Cancel");
            ObmenoLabelSourceName.Text = lang.GetStatement("Button.Generic", "Name");
            TabParameters.Text = lang.GetStatement("TabLabel", "Parameters");
            // The title reflects m_FormMode as the constructor set it; ApplyLanguage is not called
            // again when NewEncoder or EditEncoder changes the mode.
            Text = m_FormMode == FormMode.Create ? lang.GetStatement("TabLabel", "NewSource") : lang.GetStatement("TabLabel", "EditSource");
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void LoadEncoderConfiguration()
        {
            txtEncoderName.Text = m_Encoder.Name;
            // An encoder that is not plugged has no plugin, so only the name is loaded.
            if (m_Encoder.IsPlugged)
            {
                // Load the Video source parameters
                if (m_Encoder.EncoderPlugin.VideoSourceID != 0)
                {
                    // GetSource fills the struct by ref from just its SourceID.
                    _MISource curSource = new _MISource();
                    curSource.SourceID = m_Encoder.EncoderPlugin.VideoSourceID;
                    m_Manager.Sources.GetSource(ref curSource);
                    // Each add selects the new row, which raises SelectedIndexChanged and loads
                    // that source into the parameter panel, so the last source added ends up
                    // shown.
                    AddSourceInList(curSource);
                }
                // Load the audio source 2 parameters
                if ((m_Encoder.EncoderPlugin.AudioSourceID != 0) && (m_Encoder.EncoderPlugin.AudioSourceID != m_Encoder.EncoderPlugin.VideoSourceID))
                {
                    _MISource curSource = new _MISource();
                    curSource.SourceID = m_Encoder.EncoderPlugin.AudioSourceID;
                    m_Manager.Sources.GetSource(ref curSource);
                    AddSourceInList(curSource);
                }
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public IIngestEncoder NewEncoder()
        {
            m_FormMode = FormMode.Create;
            // The manager creates the encoder before the dialog opens, so sources added in the
            // dialog attach to it at once.
            m_Encoder = m_Manager.CreateEncoder();

            LoadEncoderConfiguration();

            if (ShowDialog() == DialogResult.OK)
            {
                // OK is only returned by BtnOK_Click; an encoder that still has no plugin is
                // destroyed here just as on cancel.
                if (!m_Encoder.IsPlugged)
                {
                    m_Encoder.Suicide();
                    // SetAudio is called after each destroy in this method.
                    m_Manager.SetAudio();
                    return null;
                }
                else
                {
                    // Register the new encoder into the plugin if DialogResult = OK
                    return m_Encoder;
                }
            }
            else
            {
                // Destroy the encoder plugin and cancel the registration 
                m_Encoder.Suicide();
                m_Manager.SetAudio();
                return null;
            }
        }

        /// <summary>
        /// Opens the dialog on an existing encoder; its sources are added and removed on the live
        /// encoder while the dialog is open. Returns true when the dialog is accepted.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool EditEncoder(IIngestEncoder enc)
        {
            m_FormMode = FormMode.Edit;
            m_Encoder = enc;

            LoadEncoderConfiguration();

            // Unlike NewEncoder, cancelling here keeps the encoder; source changes already made on
            // it are not undone.
            return ShowDialog() == DialogResult.OK;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void AttachCtlSource(IngestCoreLib._MISource curSource)
        {
            this.SuspendLayout();
            // The Tag keeps the source the panel shows alongside the plugin it was loaded with.
            CtrlSourceParametersPanel.Tag = curSource;
            CtrlSourceParametersPanel.LoadSourceParameters(m_Encoder.EncoderPlugin, curSource);
            CtrlSourceParametersPanel.ResumeLayout();
            this.ResumeLayout();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void AddSourceInList(IngestCoreLib._MISource curSource)
        {
            // Adding to m_Sources before the list item matters: setting SelectedIndex triggers
            // listBox3_SelectedIndexChanged, which reads m_Sources at that index.
            m_Sources.Add(curSource);
            m_lstSourceElements.Items.Add(curSource.FriendlyName);
            // Selecting the new row makes it the one shown in the parameter panel.
            m_lstSourceElements.SelectedIndex = m_lstSourceElements.Items.Count - 1;
        }
        /// Places the panel inside the host and centers it.
        /// The return rectangle is in the coordinate system of the host
        /// _hostSize is the host to place the panel on
        /// _padding is the space to let on each side of the panel
        /// _panelSize is the panel to place
        /// _type is either 0 (stretch), 1 (half size), 3 (double size) or 4 (fit)
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static Rectangle PlacePanelIn(Size _hostSize, int _padding, Size _panelSize, int _type)
        {
            // The usable host area is the host minus the padding on both sides.
            int H_Height = _hostSize.Height - 2 * _padding;
            int H_Width = _hostSize.Width - 2 * _padding;
            int P_Height = _panelSize.Height;
            int P_Width = _panelSize.Width;
            // The ratio is taken from the original size, so scaling in cases 1 and 3 and the
            // clamps below keep the panel's proportions; a zero height makes it infinite or NaN,
            // and panelEx2_Resize skips only a zero width.
            float P_Ratio = (float)P_Width / (float)P_Height;
            int P_Top = _padding;
            int P_Left = _padding;
            switch (_type)
            {
                case 0: // STRETCH
                    // Stretch ignores the panel's size and fills the padded host.
                    return new Rectangle(P_Left, P_Top, H_Width, H_Height);
                case 1:
                    P_Height /= 2;
                    P_Width /= 2;
                    break;
                case 3:
                    P_Height *= 2;
                    P_Width *= 2;
                    break;
                case 4: // FIT
                    // Fit makes the dimension that limits the panel overflow on purpose so exactly
                    // one clamp below applies: a panel wider in ratio than the host gets twice the
                    // host width, a taller one twice the host height. Example: host 280x340,
                    // padding 4, video 720x576 gives H 272x332 and ratio 1.25 > 0.82, so width 544
                    // is clamped to 272 and height to (int)(272/1.25) = 217.
                    if (P_Ratio > (float)H_Width / (float)H_Height)
                    {
                        P_Width = 2 * H_Width; // because it will be reduced from upper resize if it is out
                        P_Height = H_Height / 2;
                    }
                    else
                    {
                        P_Height = 2 * H_Height; // because it will be reduced from upper resize if it is out
                        P_Width = H_Width / 2;
                    }
                    break;
            }
            // Only one dimension is clamped; after fit the other one then stays inside the host
            // because of how the ratio compares. Other _type values such as 2 keep the native size
            // and are only shrunk here if too big.
            if (P_Height > H_Height)
            {
                P_Height = H_Height;
                P_Width = (int)(H_Height * P_Ratio);
            }
            else if (P_Width > H_Width)
            {
                P_Width = H_Width;
                P_Height = (int)(H_Width / P_Ratio);
            }
            // Centring uses the full host size, not the padded one; in the example above this
            // gives top (340-217)/2 = 61 and left (280-272)/2 = 4.
            P_Top = (_hostSize.Height - P_Height) / 2;
            P_Left = (_hostSize.Width - P_Width) / 2;
            return new Rectangle(P_Left, P_Top, P_Width, P_Height);
        }

        #endregion

        #region FORM EVENTS

        #region SOURCES MANAGEMENT
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void listBox3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedItem is null while the list is empty or a row is being removed, so nothing
            // is loaded then.
            if (m_lstSourceElements.SelectedItem != null)
            {
                // Load the right panel under the selected source 
                IngestCoreLib._MISource curSource = (IngestCoreLib._MISource)m_Sources[m_lstSourceElements.SelectedIndex];
                AttachCtlSource(curSource);                
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void BtnOK_Click(object sender, System.EventArgs e)
        {
            // The encoder must have at least one source before the dialog may close.
            if ((m_Encoder.VideoSourceID == 0) && (m_Encoder.AudioSourceID == 0))
            {
                m_UIService.MessageBox.Show(m_Language.GetStatement("MsgBox.Generic", "NoSourcesSelected"));
                return;
            }
            // A live video source also needs a device ID and a video input set on the plugin; a
            // missing or non-positive value keeps the dialog open with a message.
            if (m_Encoder.VideoSourceID != 0)
            {
                _MISource curSource = new _MISource();
                curSource.SourceID = m_Encoder.EncoderPlugin.VideoSourceID;
                m_Manager.Sources.GetSource(ref curSource);
                if (curSource.Type == _MISourceType.ST_LiveSrc)
                {
                    // Load the device identification / video input need to be set (hacked)
                    _MIParameter para = new _MIParameter();
                    m_Encoder.EncoderPlugin.GetSourceParameter2(m_Encoder.EncoderPlugin.VideoSourceID,
                                                                Engine.Plugins.EncoderParameters.PARAMETER_KEY_ENCODER, Engine.Plugins.EncoderParameters.ENC_KEY_DEVICEID, ref para);

                    if ((para.Value == null) || (Convert.ToDouble(para.Value) <= 0))
                    {
                        m_UIService.MessageBox.Show(m_Language.GetStatement("MsgBox.Generic", "NoDeviceIDFound"));
                        return;
                    }
                    para = new _MIParameter();
                    m_Encoder.EncoderPlugin.GetSourceParameter2(m_Encoder.EncoderPlugin.VideoSourceID,
                                                                Engine.Plugins.EncoderParameters.PARAMETER_KEY_ENCODER, Engine.Plugins.EncoderParameters.ENC_KEY_VIDEOIN, ref para);
                    // Load the device identification / video input need to be set (hacked)
                    if ((para.Value == null) || (Convert.ToDouble(para.Value) <= 0))
                    {
                        m_UIService.MessageBox.Show(m_Language.GetStatement("MsgBox.Generic", "NoVideoInputFound"));
                        return;
                    }
                }
            }

            // Video with no audio is allowed for a live source without asking; for other sources
            // the user is asked, and Yes opens the audio dialog and leaves this one open, while No
            // goes on to close.
            if ((m_Encoder.VideoSourceID != 0) && (m_Encoder.AudioSourceID == 0))
            {
                _MISource curSource = new _MISource();
                curSource.SourceID = m_Encoder.EncoderPlugin.VideoSourceID;
                m_Manager.Sources.GetSource(ref curSource);
                if (curSource.Type != _MISourceType.ST_LiveSrc)
                {
                    DialogResult res = m_UIService.MessageBox.Show(m_Language.GetStatement("MsgBox.Generic", "NoAudioSelected"),
                                                          MessageBoxButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        BtnAddSource_Click(null, null);
                        return;
                    }
                }
            }
            if (txtEncoderName.Text.Length == 0)
            {
                // An empty text box stores an empty name on the encoder.
                m_Encoder.Name = "";

            }
            else
                m_Encoder.Name = txtEncoderName.Text;

            // Monitor the source changed
            if ((m_Encoder.VideoSourceID != 0) || (m_Encoder.AudioSourceID != 0))
                m_Encoder.DoAudioSourceChanged();

            // Setting DialogResult before Close is what makes ShowDialog in NewEncoder/EditEncoder
            // return OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void BtnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            // In edit mode sources may have been changed on the live encoder, so listeners are
            // told even on cancel; in create mode NewEncoder destroys the encoder instead.
            if (m_FormMode == FormMode.Edit)
                m_Encoder.DoAudioSourceChanged();

            Close();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void TxtEncoderName_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
                BtnOK_Click(null, null);
        }

        #endregion
        #region AFFICHAGE
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void panelEx2_Resize(object sender, EventArgs e)
        {
            // Resize can fire during InitializeComponent, before any encoder is set, and a zero
            // width means no video size is known yet.
            if (m_Encoder == null) return;
            Size videoSize = m_Encoder.VideoDimension;
            if (videoSize.Width == 0) return;
            // Type 4 fits the preview inside panelEx2 with 4 pixels padding while keeping the
            // video's aspect ratio.
            Rectangle bounds = PlacePanelIn(panelEx2.Size, 4, videoSize, 4);
            PanelVisual.Bounds = bounds;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void CtrlSourceParametersPanel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Control ctrl = (Control)sender;
            // Draws an etched frame around the parameter panel's whole client area on each paint.
            ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(ctrl.ClientRectangle.X, ctrl.ClientRectangle.Y, ctrl.ClientRectangle.Width, ctrl.ClientRectangle.Height),
                                      Border3DStyle.Etched);
        }
        #endregion

        #region EVENTS OCCUR FROM SERVER
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void Events_OnSourceParameterUpdate(object sender, ParameterEventArgs e)
        {
            // Invoke blocks the calling thread until the UI thread has finished applying the
            // update.
            if (InvokeRequired)
            {
                Invoke(new EventHandler<ParameterEventArgs>(Events_OnSourceParameterUpdate), new object[] { sender, e });
                return;
            }
           
            if (!m_FormCreated) return;
            // Only updates for the source currently shown in the parameter panel are applied.
            if (e.Parameter.OwnerID != CtrlSourceParametersPanel.Source.SourceID) return;
           
            // Parameter rows are looked up by the parameter's key; a key not shown yet falls to
            // the else branch, which reloads all settings.
            Parameter panel = (Parameter)CtrlSourceParametersPanel.SourceParameters[e.Parameter.KeyID];
            if (panel != null)
            {
                // Updates are suppressed while controls are set from the event, and the finally
                // block clears the flag even if a Convert call throws.
                CtrlSourceParametersPanel.SetSuppressUpdates(true);
                try
                {
                // Both tags are replaced so later reads of the row or its control see the newest
                // parameter.
                panel.Tag = e.Parameter;
                panel.ParameterControl.Tag = e.Parameter;

                if (e.Parameter.GUIType == _MIParameterGUIType.MIParameterNumericUpDown)
                {
                    // The numeric control is only refreshed when both bounds are present.
                    if (e.Parameter.MinValue != null)
                        if (e.Parameter.MaxValue != null)
                        {
                            MtsNumericUpDown ctrl = panel.ParameterControl as MtsNumericUpDown;
                            if (ctrl != null)
                            {
                                // Bounds are set before the value so the new value is checked
                                // against the new range.
                                ctrl.Minimum = Convert.ToDecimal(e.Parameter.MinValue);
                                ctrl.Maximum = Convert.ToDecimal(e.Parameter.MaxValue);
                                panel.ConrolToolTip.SetToolTip(ctrl, String.Format("Input a Value between {0} and {1}", e.Parameter.MinValue, e.Parameter.MaxValue));
                                ctrl.Enabled = e.Parameter.ReadOnly == 1 ? false : true;
                                decimal ii = Convert.ToDecimal(e.Parameter.Value);
                                // The value is only assigned when it differs, so an unchanged
                                // value raises no ValueChanged.
                                if (ii != ctrl.Value)
                                    ctrl.Value = ii;
                            }
                        }

                }
                else if (e.Parameter.GUIType == _MIParameterGUIType.MIParameterTextBox)
                {
                    ObmenoTextBox ctrl = panel.ParameterControl as ObmenoTextBox;
                    if (ctrl != null)
                    {
                        ctrl.Text = e.Parameter.Value != null ? e.Parameter.Value.ToString() : null;
                        ctrl.ReadOnly = e.Parameter.ReadOnly == 1 ? true : false;
                    }
                }
                else if (e.Parameter.GUIType == _MIParameterGUIType.MIParameterComboBox)
                {
                    MtsComboBox ctrl = panel.ParameterControl as MtsComboBox;
                    if (ctrl != null)
                    {
                        try
                        {
                            ctrl.Items.Clear();
                            // ValueList is two-dimensional; its second dimension counts the
                            // entries and row 1 holds the texts shown in the combo.
                            for (int i = 0; i < e.Parameter.ValueList.GetLength(1); i++)
                                ctrl.Items.Add(e.Parameter.ValueList.GetValue(1, i));
                            ctrl.Text = e.Parameter.FriendlyValue.ToString();
                        }
                        catch { }
                        ctrl.Enabled = e.Parameter.ReadOnly == 1 ? false : true;
                    }
                }
                else if (e.Parameter.GUIType == _MIParameterGUIType.MIParameterCheckBox)
                {
                    ObmenoCheckBox ctrl = panel.ParameterControl as ObmenoCheckBox;
                    if (ctrl != null)
                    {
                        // ReadOnly equal to 1 disables or locks each kind of control; any other
                        // value enables it.
                        ctrl.Checked = Convert.ToBoolean(e.Parameter.Value);
                        ctrl.Enabled = e.Parameter.ReadOnly == 1 ? false : true;
                    }
                }
                else if (e.Parameter.GUIType == _MIParameterGUIType.MIParameterButton)
                {
                    MtsButton ctrl = panel.ParameterControl as MtsButton;
                    if (ctrl != null)
                        ctrl.Enabled = e.Parameter.ReadOnly == 1 ? false : true;
                }
                else if (e.Parameter.GUIType == _MIParameterGUIType.MIParameterMultiSelectCombo)
                {
                    MtsCheckedCombobox ctrl = panel.ParameterControl as MtsCheckedCombobox;
                    if (ctrl != null)
                    {
                        CtrlSourceParametersPanel.PopulateCheckedItems(e.Parameter, ctrl);
                        ctrl.Enabled = e.Parameter.ReadOnly == 1 ? false : true;
                    }
                }
                else if (e.Parameter.GUIType == _MIParameterGUIType.MIParameterNone)
                {
                    // Parameters with no GUI type are shown in a text box like MIParameterTextBox.
                    ObmenoTextBox ctrl = panel.ParameterControl as ObmenoTextBox;
                    if (ctrl != null)
                    {
                        ctrl.Text = e.Parameter.Value != null ? e.Parameter.Value.ToString() : null;
                        ctrl.ReadOnly = e.Parameter.ReadOnly == 1 ? true : false;
                    }
                }
                }
                finally
                {
                CtrlSourceParametersPanel.SetSuppressUpdates(false);
                }
            }

            else //(panel== null)

                CtrlSourceParametersPanel.LoadSettings();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void Events_OnSourceAdded(object sender, SourceEventArgs e)
        {
            // The form must still exist before it can be asked about InvokeRequired or marshal the
            // call.
            if (!m_FormCreated) return;
            if (InvokeRequired)
            {
                Invoke(new EventHandler<SourceEventArgs>(Events_OnSourceAdded), new object[] { sender, e });
                return;
            }
            // Only sources of this dialog's encoder are listed.
            if (e.EncoderID != m_Encoder.ID) return;
            // The event's source object is listed as given; this is how sources picked in the
            // add-source dialogs reach the list.
            AddSourceInList(e.Source);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void Events_OnSourceRemoved(object sender, SourceEventArgs e)
        {
            if (!m_FormCreated) return;
            if (InvokeRequired)
            {
                Invoke(new EventHandler<SourceEventArgs>(Events_OnSourceRemoved), new object[] { sender, e });
                return;
            }
            if (e.EncoderID != m_Encoder.ID) return;
            // Only the first entry with the removed ID is taken out of both collections.
            for (int i = 0; i < m_Sources.Count; i++)
            {
                if (((_MISource)m_Sources[i]).SourceID == e.Source.SourceID)
                {
                    // m_Sources and the list box items stay in step by index.
                    m_Sources.RemoveAt(i);
                    m_lstSourceElements.Items.RemoveAt(i);
                    break;
                }
            }
            // After a removal the first remaining source is selected and shown; an empty list
            // leaves the parameter panel as it was.
            if (m_lstSourceElements.Items.Count > 0)
                m_lstSourceElements.SelectedIndex = 0;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void Events_OnEncoderStatistics(IIngestEncoder _encoder, IIngestProfile _profil, ref _MICompressionStatistics _statistics)
        {
            if (!m_FormCreated) return;
            // Only encoder-wide statistics for this dialog's encoder drive the meter; those tied
            // to a profile are skipped.
            if ((_encoder.ID == m_Encoder.ID) && (_profil == null))
            {
                // BeginInvoke queues the update and returns at once, so the sender is not held
                // while the UI draws.
                if (InvokeRequired)
                    BeginInvoke(new GenericHandler(Encoder_Statistics), new object[] { _statistics });
                else
                    Encoder_Statistics(_statistics);
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void Encoder_Statistics(IngestCoreLib._MICompressionStatistics _statistics)
        {         
            // Checked again because a queued call may run after the window's handle is gone.
            if (!m_FormCreated) return;
            if (_statistics.PPM != null)
            {
                // PPM holds one level per channel in the meter's units.
                int[] arr = (int[])(object)_statistics.PPM;
                if (arr.Length > 0)
                {
                    int one = arr[0];
                    // With a single channel the right bar is held at the meter minimum; an empty
                    // array drops both bars to the minimum.
                    int two = (arr.Length > 1) ? arr[1] : VolumeMeter.Min;
                    VolumeMeter.Values = new Point(one, two);
                }
                else VolumeMeter.Values = new Point(VolumeMeter.Min, VolumeMeter.Min);
            }      
        }

        /// <summary>
        /// Signature used to marshal statistics to the UI thread through BeginInvoke.
        /// </summary>
        public delegate void GenericHandler(_MICompressionStatistics _statistics);

        #endregion

        /// <summary>
        /// Gets the encoder used by the dialog
        /// </summary>
        public IIngestEncoder Encoder
        { [MethodImplAttribute(MethodImplOptions.NoInlining)] get { return m_Encoder; } }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void FrmMI2EncoderSource_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // A new delegate with the same target and method removes the one added in
            // OnHandleCreated.
            m_EncoderFactory.Events.OnSourceAdded -= new EventHandler<SourceEventArgs>(Events_OnSourceAdded);
            m_EncoderFactory.Events.OnSourceRemoved -= new EventHandler<SourceEventArgs>(Events_OnSourceRemoved);
            m_EncoderFactory.Events.OnSourceParameterUpdate -= new EventHandler<ParameterEventArgs>(Events_OnSourceParameterUpdate);
            m_EncoderFactory.Events.OnEncoderStatistics -= new EncoderStatistics(Events_OnEncoderStatistics);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void BtnNewSource_Click(object sender, EventArgs e)
        {
            // A plugged encoder whose IngestFarmMachine_MaxCapturesCount is 0 gets a message
            // instead of the add dialog.
            if ((m_Encoder.IsPlugged) && ((Int32)m_Encoder["IngestFarmMachine_MaxCapturesCount"] == 0))
            {
                m_UIService.MessageBox.Show(m_Language.GetStatement("MsgBox.Generic", "NoSourceDevicesNone"),
                                     MessageBoxButtons.OK);
                return;
            }
            // The returned result is not used; a source added in that dialog reaches the list
            // through Events_OnSourceAdded.
            FrmMI2EncoderAddSource frmNew = new FrmMI2EncoderAddSource(m_Encoder, m_Language, m_Manager);
            frmNew.DisplayVideo = true;
            frmNew.ShowDialog();

        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void BtnAddSource_Click(object sender, EventArgs e)
        {
            // When the current video source is live the audio dialog is refused.
            if (m_Encoder.VideoSourceID != 0)
            {
                _MISource curSource = new _MISource();
                curSource.SourceID = m_Encoder.EncoderPlugin.VideoSourceID;
                m_Manager.Sources.GetSource(ref curSource);
                if (curSource.Type == _MISourceType.ST_LiveSrc)
                {
                    m_UIService.MessageBox.Show(m_Language.GetStatement("MsgBox.Generic", "AlreadyHasVideoInput"),
                                         MessageBoxButtons.OK);
                    return;
                }
            }
            if ((m_Encoder.IsPlugged) && ((Int32)m_Encoder["IngestFarmMachine_MaxCapturesCount"] == 0))
            {
                m_UIService.MessageBox.Show(m_Language.GetStatement("MsgBox.Generic", "NoSourceDevicesNone"),
                                     MessageBoxButtons.OK);
                return;
            }
            // Same flow as BtnNewSource_Click but the dialog is opened for audio instead of video.
            FrmMI2EncoderAddSource frmNew = new FrmMI2EncoderAddSource(m_Encoder, m_Language, m_Manager);
            frmNew.DisplayAudio = true;
            frmNew.ShowDialog();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void BtnRemSource_Click(object sender, EventArgs e)
        {
            if (m_lstSourceElements.SelectedItem != null)
            {
                if (m_FormMode == FormMode.Edit)
                {
                    // In edit mode the last remaining source cannot be removed; in create mode it
                    // can.
                    if (m_Sources.Count <= 1)
                    {
                        m_UIService.MessageBox.Show(m_Language.GetStatement("MsgBox.Generic", "CanDeleteLastInput"),
                                             m_Encoder.Name, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        return;
                    }
                }
                IngestCoreLib._MISource curSource = (IngestCoreLib._MISource)m_Sources[m_lstSourceElements.SelectedIndex];

                // Only the encoder is told here; the row leaves the list when
                // Events_OnSourceRemoved comes back for this encoder.
                m_Encoder.RemoveSource(curSource.SourceID);
            }
            else txtEncoderName.Text = "";
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void m_pButtonCopyPaste_Click(object sender, System.EventArgs e)
        {
            if (this.m_lstSourceElements.SelectedItem != null)
            {
                this.m_lstSourceElements.SelectedValue = this.txtEncoderName.Text;
            }
        }

        #endregion
    }
}
