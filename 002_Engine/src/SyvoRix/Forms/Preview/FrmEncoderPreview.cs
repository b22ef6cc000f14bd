/*
 * Shows one ingest encoder as a tile with its preview picture, name, timecode, output buffer fill
 * and audio meters, and offers start, stop, pause and split through buttons and a right-click
 * menu. Assigning Encoder subscribes the tile to encoder and manager events, dropping any earlier
 * subscriptions, and then rebuilds the layout through UpdateScreens. UpdateScreens rebuilds the
 * meters, fits the picture to the chosen aspect, shows or hides the action buttons and refreshes
 * their state. Events raised off the UI thread are marshalled back with Invoke or BeginInvoke, and
 * each handler ignores encoders whose ID differs from the tile's own. Suicide has to run before
 * the tile is discarded, so that the factory-wide preview subscription made in the constructor is
 * removed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SyvoRix.Properties;
using Engine;
using Engine.Controls;
using Engine.Settings;
using Engine.Encoding;
using Engine.Utility.Language;
using System.Management;
using System.Collections.Generic;
using IngestCoreLib;
using System.ComponentModel;
using Engine.Storage;
using Elnenor.Forms.Controls;
using Ingest.Services.UI;
using IngestCommands;

namespace SyvoRix.Forms.Preview
{
    public partial class FrmEncoderPreview : FrmBase
    {
        /// <summary>
        /// Hosts the picture box and fills the middle of pnlBig; every resize runs UpdateScreens,
        /// which refits the picture inside it.
        /// </summary>
        private MtsPanel pnlScreen;
        /// <summary>
        /// FitAspect sets its location and size, and Screen_Paint draws the no-feedback text over
        /// it.
        /// </summary>
        public MtsPictureBox m_pbxScreen;
        private IContainer components;
        private MtsLabel lbTimecode;
        private MtsLabel lblOutputName;
        private MtsLabel lbNotificationType;
        private MtsLabel lblOutputBuffer;
        private Button btnStart;
        private Button btnStop;
        private Button btnPause;
        private Button btnNewStream;
        /// <summary>
        /// Tag holds a bool copy of the show-buttons decision made in UpdateScreens;
        /// UpdateControlsState reads Visible or Tag, so Tag must always hold a bool, which
        /// InitializeComponent sets up.
        /// </summary>
        private Panel pnlActions;
        private Panel pnlBottom;
        private Panel pnlBig;
        private Panel pnlVumeterVertical;
        private Panel pnlVumeterHorizontal;

        /// <summary>
        /// Outer frame colour while this tile is the current encoder; otherwise OnPaint uses black.
        /// </summary>
        private readonly Color previewBk = Color.WhiteSmoke;
        /// <summary>
        /// Shared by all tiles and created once in the static constructor; Screen_Paint uses the
        /// font and the centred format for the no-feedback text.
        /// </summary>
        private static Font fnt;
        private static StringFormat sFormat;

        /// <summary>
        /// Background while stopped or paused; also the normal background of the buffer and name
        /// labels.
        /// </summary>
        private Color clrSpecial = Color.FromArgb(56, 56, 56);
        /// <summary>
        /// Background of a fully running encoder in the Runned state.
        /// </summary>
        private Color clrError = Color.FromArgb(220, 0, 0);
        /// <summary>
        /// Background of a Runned encoder that is only partially running.
        /// </summary>
        private Color clrPrepare = Color.FromArgb(223, 20, 255);
        /// <summary>
        /// Background while the encoder is in the Running state.
        /// </summary>
        private Color clrWarning = Color.FromArgb(246, 171, 1);

        /// <summary>
        /// Border colours, each paired with one of the backgrounds above by
        /// RefreshCurrentBackgroundColor.
        /// </summary>
        private Color clrCurrentBack = Color.FromArgb(102, 102, 102);
        private Color redBorder = Color.FromArgb(229, 69, 69);
        private Color violetBorder = Color.FromArgb(238, 89, 255);
        private Color orangeBorder = Color.FromArgb(249, 223, 102);



        /// <summary>
        /// Both are recomputed from the encoder state; the border colour is drawn by OnPaint and
        /// the background is copied to BackColor only when it changes.
        /// </summary>
        private Color currentBackgroundColor;
        private Color currentBorderColor;
        /// <summary>
        /// Scaling mode and forced aspect ratio, the inputs FitAspect uses to size the picture.
        /// </summary>
        private VSize SizeStyleValue;
        private MtsAspectRatioType AspectValue;
        /// <summary>
        /// One meter per pair of audio channels, rebuilt in full by SetupVumeters; the statistics
        /// handler writes peak values into it by index.
        /// </summary>
        private List<Vumeter> vumeters;
        private bool mouseInCurrentEncoder;
        /// <summary>
        /// Localized texts filled by SetLanguage; the ones without an initializer stay null when no
        /// language provider is given.
        /// </summary>
        private string start;
        private string stop;
        private string pause;
        private string splitOut;
        private string clearOuts;
        private string editEncoder = string.Empty;
        private string removeEncoder = string.Empty;
        private string encTemplate = string.Empty;
        private string encParams = string.Empty;
        private string noFeedback = string.Empty;
        /// <summary>
        /// Set by ResetPreviewPanel and, together with an application setting, decides whether the
        /// action buttons are shown.
        /// </summary>
        private bool fullScreen;
        /// <summary>
        /// Set by OnCurrentEncoderChanged; it picks the frame colour in OnPaint.
        /// </summary>
        private bool IsCurrent;
        /// <summary>
        /// The encoder shown; while it is null most handlers return at once.
        /// </summary>
        private IIngestEncoder _encoder;
        private readonly IObmenoLanguageProvider lang;
        private readonly IIngestManager mng;
        private readonly IUserInterfaceService _userInterfaceService;
        private readonly IIngestEncoderFactory factory;
        /// <summary>
        /// Dropping warning, created the first time the encoder reports dropping and afterwards
        /// only shown or hidden.
        /// </summary>
        private Label message;

        /// <summary>
        /// The colours are set before InitializeComponent, and SetLanguage runs before the tooltips
        /// are assigned so that they get the loaded texts. Encoder-specific events are subscribed
        /// later, in the Encoder setter.
        /// </summary>
        public FrmEncoderPreview(FrmMain _frmMain, IObmenoLanguageProvider lang, IIngestManager mng, IIngestEncoderFactory encFactory, IUserInterfaceService uiServ)
            : base(_frmMain)
        {
            // Makes the whole form repaint on resize, so the frame drawn by OnPaint follows the
            // new size.
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            this.lang = lang;
            this.mng = mng;
            this.factory = encFactory;
            _userInterfaceService = uiServ;


            currentBackgroundColor = clrSpecial;
            currentBorderColor = clrCurrentBack;

            vumeters = new List<Vumeter>(1);

            InitializeComponent();

            SetLanguage();

            SizeStyleValue = VSize.Normal;
            AspectValue = MtsAspectRatioType.Aspect_Original;

            // These texts come from SetLanguage; without a language provider they are null.
            _userInterfaceService.ToolTipProvider.SetToolTip(btnStart, start);
            _userInterfaceService.ToolTipProvider.SetToolTip(btnStop, stop);
            _userInterfaceService.ToolTipProvider.SetToolTip(btnPause, pause);
            _userInterfaceService.ToolTipProvider.SetToolTip(btnNewStream, splitOut);

            m_pbxScreen.Paint += new PaintEventHandler(Screen_Paint);
            // Stays subscribed for the life of the tile and is removed only in Suicide.
            factory.Events.OnPreviewChanged += new EventHandler<EncoderEventArgs>(OnPreviewChanged);
        }

        public override void Suicide()
        {
            // C# removes a delegate by target and method, so this new instance removes the handler
            // added in the constructor.
            factory.Events.OnPreviewChanged -= new EventHandler<EncoderEventArgs>(OnPreviewChanged);
            // Going through the setter removes the encoder subscriptions, and with a null encoder
            // the layout pass clears the meters.
            Encoder = null;
            base.Suicide();
        }

        /// <summary>
        /// Only the designer container is disposed here; the static font and string format outlive
        /// every instance.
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
        /// Builds the tile's controls. Mouse down on the tile, the picture and most labels makes
        /// this encoder current, and mouse up opens the menu. The buttons start disabled and the
        /// action panel hidden until UpdateScreens decides otherwise.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmEncoderPreview));
            this.pnlScreen = new MtsPanel();
            this.m_pbxScreen = new MtsPictureBox();
            this.lbTimecode = new MtsLabel();
            this.lblOutputName = new MtsLabel();
            this.lbNotificationType = new MtsLabel();
            this.lblOutputBuffer = new MtsLabel();
            this.btnStart = new MtsButton();
            this.btnStop = new MtsButton();
            this.btnPause = new MtsButton();
            this.btnNewStream = new MtsButton();
            this.pnlActions = new MtsPanel();
            this.pnlBottom = new MtsPanel();
            this.pnlBig = new MtsPanel();
            this.pnlVumeterVertical = new MtsPanel();
            this.pnlVumeterHorizontal = new MtsPanel();
            this.pnlScreen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbxScreen)).BeginInit();
            this.pnlActions.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlBig.SuspendLayout();
            this.SuspendLayout();

            this.pnlScreen.BackColor = SystemColors.ControlDarkDark;
            this.pnlScreen.Controls.Add(this.m_pbxScreen);
            this.pnlScreen.Dock = DockStyle.Fill;
            this.pnlScreen.Location = new Point(70, 0);
            this.pnlScreen.Name = "pnlScreen";
            this.pnlScreen.Size = new Size(278, 142);
            this.pnlScreen.TabIndex = 0;
            this.pnlScreen.MouseDown += new MouseEventHandler(FocusOnPanel);
            this.pnlScreen.MouseUp += new MouseEventHandler(OpenMenu);
            this.pnlScreen.Resize += new EventHandler(ResizeScreen);
            // 
            // m_pbxScreen
            // 
            this.m_pbxScreen.BackColor = SystemColors.ControlDarkDark;
            this.m_pbxScreen.Cursor = Cursors.Hand;
            this.m_pbxScreen.Image = Resources.audio_only_encoder;
            this.m_pbxScreen.Location = new Point(80, 26);
            this.m_pbxScreen.Name = "m_pbxScreen";
            this.m_pbxScreen.Size = new Size(112, 80);
            this.m_pbxScreen.SizeMode = PictureBoxSizeMode.CenterImage;
            this.m_pbxScreen.TabIndex = 0;
            this.m_pbxScreen.TabStop = false;
            this.m_pbxScreen.MouseDown += new MouseEventHandler(FocusOnPanel);
            this.m_pbxScreen.MouseUp += new MouseEventHandler(OpenMenu);
            // 
            // lbTimecode
            // 
            this.lbTimecode.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lbTimecode.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.lbTimecode.ForeColor = Color.FromArgb(196, 196, 196);
            this.lbTimecode.Location = new Point(263, 8);
            this.lbTimecode.Name = "lbTimecode";
            this.lbTimecode.Size = new Size(155, 24);
            this.lbTimecode.TabIndex = 1;
            this.lbTimecode.Text = "TC";
            this.lbTimecode.TextAlign = ContentAlignment.MiddleRight;
            this.lbTimecode.MouseDown += new MouseEventHandler(FocusOnPanel);
            this.lbTimecode.MouseUp += new MouseEventHandler(OpenMenu);
            // 
            // lblOutputName
            // 
            this.lblOutputName.Anchor = (AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right;
            this.lblOutputName.ForeColor = Color.FromArgb(196, 196, 196);
            this.lblOutputName.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.lblOutputName.Location = new Point(5, 4);
            this.lblOutputName.Name = "lblOutputName";
            this.lblOutputName.Size = new Size(314, 16);
            this.lblOutputName.TabIndex = 1;
            this.lblOutputName.Text = "encoder name";
            this.lblOutputName.TextAlign = ContentAlignment.MiddleCenter;
            this.lblOutputName.MouseDown += new MouseEventHandler(FocusOnPanel);
            this.lblOutputName.MouseUp += new MouseEventHandler(OpenMenu);
            // 
            // lbNotificationType
            // 
            this.lbNotificationType.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.lbNotificationType.ForeColor = Color.FromArgb(196, 196, 196);
            this.lbNotificationType.BackColor = Color.Black;
            this.lbNotificationType.Font = new Font("Segoe UI", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.lbNotificationType.Location = new Point(10, 8);
            this.lbNotificationType.Name = "lbNotificationType";
            this.lbNotificationType.AutoSize = false;
            this.lbNotificationType.Size = new Size(155, 22);
            this.lbNotificationType.TabIndex = 2;
            this.lbNotificationType.TextAlign = ContentAlignment.MiddleLeft;
            this.lbNotificationType.Visible = false;
            // 
            // lblOutputBuffer
            // 
            this.lblOutputBuffer.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.lblOutputBuffer.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.lblOutputBuffer.ForeColor = Color.FromArgb(196, 196, 196);
            this.lblOutputBuffer.Location = new Point(321, 4);
            this.lblOutputBuffer.Name = "lblOutputBuffer";
            this.lblOutputBuffer.Size = new Size(103, 16);
            this.lblOutputBuffer.TabIndex = 2;
            this.lblOutputBuffer.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnStart
            // 
            this.btnStart.Dock = DockStyle.Right;
            this.btnStart.Enabled = false;
            this.btnStart.Image = Resources.record;
            this.btnStart.Location = new Point(5, 0);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(36, 33);
            this.btnStart.TabIndex = 3;
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Dock = DockStyle.Right;
            this.btnStop.Enabled = false;
            this.btnStop.Image = Resources.stop;
            this.btnStop.Location = new Point(41, 0);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(36, 33);
            this.btnStop.TabIndex = 4;
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnPause
            // 
            this.btnPause.Dock = DockStyle.Right;
            this.btnPause.Enabled = false;
            this.btnPause.Image = Resources.pause;
            this.btnPause.Location = new Point(77, 0);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new Size(36, 33);
            this.btnPause.TabIndex = 5;
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnNewStream
            // 
            this.btnNewStream.Dock = DockStyle.Right;
            this.btnNewStream.Enabled = false;
            this.btnNewStream.Image = Resources.split;
            this.btnNewStream.Location = new Point(113, 0);
            this.btnNewStream.Name = "btnNewStream";
            this.btnNewStream.Size = new Size(36, 33);
            this.btnNewStream.TabIndex = 6;
            this.btnNewStream.UseVisualStyleBackColor = true;
            this.btnNewStream.Click += new System.EventHandler(this.btnSplit_Click);
            // 
            // pnlActions
            // 
            this.pnlActions.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.pnlActions.Controls.Add(this.btnStart);
            this.pnlActions.Controls.Add(this.btnStop);
            this.pnlActions.Controls.Add(this.btnPause);
            this.pnlActions.Controls.Add(this.btnNewStream);
            this.pnlActions.Location = new Point(114, 1);
            this.pnlActions.Name = "pnlActions";
            this.pnlActions.Size = new Size(149, 33);
            this.pnlActions.TabIndex = 7;
            this.pnlActions.Tag = false;
            this.pnlActions.Visible = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right;
            this.pnlBottom.Controls.Add(this.pnlActions);
            this.pnlBottom.Controls.Add(this.lbTimecode);
            this.pnlBottom.Controls.Add(this.lbNotificationType);
            this.pnlBottom.Location = new Point(4, 164);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(420, 36);
            this.pnlBottom.TabIndex = 8;
            // 
            // pnlBig
            // 
            this.pnlBig.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left
            | AnchorStyles.Right;
            this.pnlBig.Controls.Add(this.pnlScreen);
            this.pnlBig.Controls.Add(this.pnlVumeterHorizontal);
            this.pnlBig.Controls.Add(this.pnlVumeterVertical);
            this.pnlBig.Location = new Point(5, 22);
            this.pnlBig.Name = "pnlBig";
            this.pnlBig.Size = new Size(419, 142);
            this.pnlBig.TabIndex = 9;
            // 
            // pnlVumeterVertical
            // 
            this.pnlVumeterVertical.Dock = DockStyle.Left;
            this.pnlVumeterVertical.Location = new Point(0, 0);
            this.pnlVumeterVertical.Name = "pnlVumeterVertical";
            this.pnlVumeterVertical.Size = new Size(50, 142);
            this.pnlVumeterVertical.TabIndex = 1;
            this.pnlVumeterVertical.Visible = false;
            // 
            // pnlVumeterHorizontal
            // 
            this.pnlVumeterHorizontal.Dock = DockStyle.Right;
            this.pnlVumeterHorizontal.Location = new Point(348, 0);
            this.pnlVumeterHorizontal.Name = "pnlVumeterHorizontal";
            this.pnlVumeterHorizontal.Size = new Size(50, 142);
            this.pnlVumeterHorizontal.TabIndex = 2;
            this.pnlVumeterHorizontal.Visible = false;
            // 
            // FrmEncoderPreview
            // 
            this.ClientSize = new Size(428, 202);
            this.ControlBox = false;
            this.Controls.Add(this.pnlBig);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.lblOutputBuffer);
            this.Controls.Add(this.lblOutputName);
            this.Name = "FrmEncoderPreview";
            this.ShowInTaskbar = false;
            this.Text = "";
            this.TopLevel = false;
            this.TransparencyKey = System.Drawing.Color.Transparent;
            this.MouseDown += new MouseEventHandler(FocusOnPanel);
            this.MouseUp += new MouseEventHandler(OpenMenu);
            this.Controls.SetChildIndex(this.lblOutputName, 0);
            this.Controls.SetChildIndex(this.lblOutputBuffer, 0);
            this.Controls.SetChildIndex(this.pnlBottom, 0);
            this.Controls.SetChildIndex(this.pnlBig, 0);
            this.pnlScreen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbxScreen)).EndInit();
            this.pnlActions.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlBig.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void SetLanguage()
        {
            // With no provider every text keeps its initial value and Vumeter.EnableText is left
            // unchanged.
            var mLang = lang;
            if (mLang == null)
            {
                return;
            }
            start = mLang.GetStatement("Main", "StartTip");
            stop = mLang.GetStatement("Main", "StopTip");
            pause = mLang.GetStatement("Main", "PauseTip");
            splitOut = mLang.GetStatement("Main", "SplitOutTip");
            clearOuts = mLang.GetStatement("Main", "ClearOutsTip");
            editEncoder = mLang.GetStatement("EncoderMenu", "EditTip");
            encTemplate = mLang.GetStatement("EncoderMenu", "EncTemplate");
            removeEncoder = mLang.GetStatement("Main", "RemoveTip");
            encParams = mLang.GetStatement("Main", "EncParams");
            noFeedback = mLang.GetStatement("PreviewToolTips", "NoFeedback");

            // A static field, so the last tile to load its language sets the menu text used by all
            // meters.
            Vumeter.EnableText = mLang.GetStatement("Main", "Enable");
        }

        /// <summary>
        /// Draws a one-pixel line in the state border colour near the top edge, then a three-pixel
        /// frame whose colour shows whether this tile is current.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (var pen = new Pen(currentBorderColor))
            {
                e.Graphics.DrawLine(pen, 2, 2, Width - 2, 2);
                // The same pen is reused for the frame by changing its colour and width.
                pen.Color = IsCurrent ? previewBk : Color.Black;
                pen.Width = 3;
                e.Graphics.DrawRectangle(pen, 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            }
        }

        /// <summary>
        /// Draws only when an encoder is set and its preview video is off. The text is centred over
        /// the whole picture box, using the shared font and format.
        /// </summary>
        private void Screen_Paint(object e, PaintEventArgs m)
        {
            if (_encoder != null && !_encoder.DrawPreviewVideo)
            {
                m.Graphics.DrawString(noFeedback, fnt, System.Drawing.Brushes.Red, new RectangleF(0, 0, m_pbxScreen.Width, m_pbxScreen.Height), sFormat);
            }
        }

        #region Properties

        public IIngestEncoder Encoder
        {
            get
            {
                return this._encoder;
            }
            set
            {
                // Handlers on the previous encoder are removed first, so switching encoders never
                // leaves double subscriptions. The events are shared by all encoders, which is why
                // each handler filters by ID.
                if (this._encoder != null)
                {
                    factory.Events.OnEncoderState -= new EncoderStateHandler(OnEncoderState);
                    factory.Events.OnEncoderStatistics -= new EncoderStatistics(OnEncoderStatistics);
                    factory.Events.OnSourceAdded -= new EventHandler<SourceEventArgs>(OnSourceAdded);
                    factory.Events.OnSourceRemoved -= new EventHandler<SourceEventArgs>(OnSourceRemoved);
                    factory.Events.OnSourceParameterUpdate -= new EventHandler<ParameterEventArgs>(OnSourceParameterUpdate);
                    mng.OnEncoderEdited -= new EventHandler<EncoderEventArgs>(OnEncoderEdited);
                    mng.OnCurrentEncoderChanged -= new EventHandler<EncoderEventArgs>(OnCurrentEncoderChanged);
                }
                mouseInCurrentEncoder = false;
                if (value != null)
                {
                    factory.Events.OnEncoderState += new EncoderStateHandler(OnEncoderState);
                    factory.Events.OnEncoderStatistics += new EncoderStatistics(OnEncoderStatistics);
                    factory.Events.OnSourceAdded += new EventHandler<SourceEventArgs>(OnSourceAdded);
                    factory.Events.OnSourceRemoved += new EventHandler<SourceEventArgs>(OnSourceRemoved);
                    factory.Events.OnSourceParameterUpdate += new EventHandler<ParameterEventArgs>(OnSourceParameterUpdate);
                    mng.OnEncoderEdited += new EventHandler<EncoderEventArgs>(OnEncoderEdited);
                    mng.OnCurrentEncoderChanged += new EventHandler<EncoderEventArgs>(OnCurrentEncoderChanged);
                }
                // Assigned after subscribing and before ResetPreviewPanel, which lays the tile out
                // for the new value.
                this._encoder = value;

                // The main form's TopMost flag is passed as the maximized state.
                ResetPreviewPanel(FrmMain.GetInstance().TopMost);
            }
        }

        private void OnPreviewChanged(object sender, EncoderEventArgs e)
        {
            // This compares references, unlike the ID checks used by the other handlers.
            if(e.Encoder == _encoder)
            {
                FindMessage();
            }
        }

        private void OnSourceParameterUpdate(object sender, ParameterEventArgs e)
        {
            // Parameter updates for every encoder arrive here; only this tile's encoder, matched
            // by ID, passes.
            if (_encoder == null || e.ID != _encoder.ID)
                return;

            // A new frame size or frame rate refits the picture. Invoke waits for the UI thread to
            // finish, and the return stops the call off the UI thread from going on.
            if (e.Parameter.Name == "SourceVideoDimension" || e.Parameter.Name == "SourceFrameRate")
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action<IIngestEncoder>(UpdateAspectRatio), (IIngestEncoder)sender);
                    return;
                }
                UpdateAspectRatio((IIngestEncoder)sender);
            }

            // This parameter rebuilds the meters, posted with BeginInvoke so the calling thread
            // does not wait.
            if (e.Parameter.Name == "PreviewNoFeedbackMessage")
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<IIngestEncoder>(SetupVumeters), _encoder);
                    return;
                }
                SetupVumeters(_encoder);
            }
        }

        private void OnEncoderState(IIngestEncoder sender, _MIEncoderState newState)
        {
            // Runs twice on a background call, once before posting and once on the UI thread, so
            // the ID filter applies both times.
            if (_encoder == null || sender.ID != _encoder.ID)
                return;

            if (this.InvokeRequired)
            {
                // Posts the same handler again; on the UI thread InvokeRequired is false, so the
                // second call reaches UpdateControlsState.
                this.BeginInvoke(new EncoderStateHandler(OnEncoderState), sender, newState);
                return;
            }
            UpdateControlsState(sender);
        }

        private void OnEncoderStatistics(IIngestEncoder sender, IIngestProfile profile, ref _MICompressionStatistics statistics)
        {
            // Hands the statistics to _OnEncoderStatistics on the UI thread, without waiting.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EncoderStatistics(_OnEncoderStatistics), sender, profile, statistics);
            }
        }

        private void _OnEncoderStatistics(IIngestEncoder sender, IIngestProfile profile, ref _MICompressionStatistics statistics)
        {
            // Only encoder-level statistics update the tile, and profile statistics are ignored;
            // the buffers of each profile are read straight from sender.Profiles below.
            if (_encoder == null || sender.ID != _encoder.ID || profile != null)
                return;

            // The background is refreshed here as well as on state events, so a change in
            // PartiallyRunning shows up without a state change.
            var changed = RefreshCurrentBackgroundColor(sender);
            if (changed)
            {
                BackColor = currentBackgroundColor;
            }

            // PPM holds two peak levels per meter. For five values and three meters, valueLen is
            // min(5, 6) = 5: meter 0 gets values 0 and 1, meter 1 gets 2 and 3, and meter 2 gets
            // value 4 with its second channel set to Min (-54).
            if (statistics.PPM != null)
            {
                var ppm = (int[])statistics.PPM;
                // If PPM is shorter than two values per meter, the meters past the end keep their
                // last values.
                var valueLen = Math.Min(ppm.Length, vumeters.Count * 2);
                for (int i = 0, j = 0; i < valueLen; i += 2, j++)
                {
                    if (valueLen - i >= 2)
                    {
                        vumeters[j].Values = new Point(ppm[i], ppm[i + 1]);
                    }
                    else
                    {
                        vumeters[j].Values = new Point(ppm[i], vumeters[j].Min);
                    }
                }
            }

            this.lbTimecode.Text = Tags.GetTimecodeString(statistics.Duration, sender.SourceFrameRate);

            // The label lists the encoder buffer and then each profile buffer. With 40, 30 and 50
            // the text is "40 30 50", and the sum 120 is above 100, so the label turns orange with
            // red text.
            uint outputFill = statistics.Buffer;
            string values = outputFill.ToString();
            for (int i = 0; i < sender.Profiles.Length; i++)
            {
                _MICompressionStatistics profStats = sender.Profiles[i].Statistics;
                values = values + " " + profStats.Buffer.ToString();
                outputFill = outputFill + profStats.Buffer;
            }
            this.lblOutputBuffer.Text = values;
            this.lblOutputBuffer.BackColor = (outputFill > 100) ? Color.Orange : clrSpecial;
            this.lblOutputBuffer.ForeColor = (outputFill > 100) ? Color.Red : Color.FromArgb(196, 196, 196);

            // The label is built only once and added at child index 2 in pnlBottom; the second
            // font assignment replaces the first.
            if (sender.IsDropping)
            {
                if (message == null)
                {
                    message = new Label();
                    message.Font = Font;
                    message.ForeColor = Color.Red;
                    message.BackColor = Color.Yellow;
                    message.AutoSize = true;
                    message.Location = new Point(10, 10);
                    message.Font = new Font("Segoe UI", 11.25F, FontStyle.Bold, GraphicsUnit.Point);

                    message.Text = lang.GetStatement("PreviewToolTips", "Feed");
                    pnlBottom.Controls.Add(message);
                    pnlBottom.Controls.SetChildIndex(message, 2);
                    message.Visible = true;
                }
                else if (!message.Visible)
                {
                    message.Visible = true;
                }
            }
            else if (message != null && message.Visible)
            {
                message.Visible = false;
            }

            // With timecode display on, the label shows the last sample time, but only when every
            // requested time-source bit is available. For requested bits 0110 and available bits
            // 0100, the AND gives 0100, which differs from the request, so the label reads N/A.
            if (sender.PreviewSettings.ShowTCOnPreview)
            {
                if (!this.lbNotificationType.Visible)
                {
                    this.lbNotificationType.Visible = true;
                }
                MtsEncoderPreviewSettings prevSettings = sender.PreviewSettings;
                int availableSources = (int)((IMIEncoderTimedOperations)sender.EncoderPlugin).AvailableTimeSources;
                if ((prevSettings.PreviewTCType & availableSources) == prevSettings.PreviewTCType)
                {
                    _MITime time = ((IMIEncoderTimedOperations)sender.EncoderPlugin).GetLastSampleTime((_MIEncoderTimeSourcesFlags)prevSettings.PreviewTCType);
                    this.lbNotificationType.Text = "TC: " + time.ToTCString();
                    // Both branches return here, so the code that hides the label below runs only
                    // when timecode display is off.
                    return;
                }
                this.lbNotificationType.Text = "TC: N/A";
                return;
            }
            if (this.lbNotificationType.Visible)
            {
                this.lbNotificationType.Visible = false;
            }
        }

        private void OnSourceAdded(object sender, SourceEventArgs e)
        {
            // Only senders that are encoders are handled; a matching ID rebuilds meters, aspect
            // and buttons.
            if (sender is IIngestEncoder)
            {
                IIngestEncoder enc = (IIngestEncoder)sender;
                if (enc.ID != _encoder.ID)
                {
                    return;
                }
                UpdateScreens(enc);
            }
        }

        private void OnSourceRemoved(object sender, SourceEventArgs e)
        {
            // With no encoder there is nothing to rebuild.
            if (_encoder == null)
            {
                return;
            }
            if (sender is IIngestEncoder)
            {
                IIngestEncoder enc = (IIngestEncoder)sender;
                if (enc.ID != _encoder.ID)
                {
                    return;
                }
                UpdateScreens(enc);
            }
        }

        /// <summary>
        /// Makes a meter spanning -54 to 0, which turns orange from -12 and red from -6. Each meter
        /// gets its own font, which ClearVumeters disposes along with it.
        /// </summary>
        private Vumeter GetVumeter()
        {
            Vumeter vumeter = new Vumeter();
            vumeter.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            vumeter.BackColor = System.Drawing.Color.Black;
            vumeter.Font = new System.Drawing.Font("Segoe UI", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            vumeter.ForeColor = System.Drawing.Color.White;
            vumeter.Max = 0;
            vumeter.Min = -54;
            vumeter.Name = "vumeter";
            vumeter.OrangeThreshold = -12;
            vumeter.RedThreshold = -6;
            vumeter.Size = new System.Drawing.Size(132, 32);
            vumeter.ValueBarHeight = 14;
            vumeter.ValueDisplay = false;
            vumeter.EnableChannelMenu = true;
            vumeter.ChannelMenuClick += Vumeter_ChannelClicked;
            vumeter.BeforeOpenChannelMenu += Vumeter_BeforeOpenChannelMenu;
            return vumeter;
        }

        /// <summary>The channel menu's enable item turns that channel of the meter on or off.</summary>
        private void Vumeter_ChannelClicked(Vumeter vmt, int chNo)
        {
            // Channel 1 toggles the first channel; any other number toggles the second.
            if (chNo == 1)
                vmt.FirstChEnabled = !vmt.FirstChEnabled;
            else
                vmt.SecondChEnabled = !vmt.SecondChEnabled;
        }

        /// <summary>The enabled flags are kept on the meter itself, so the menu reads them as they are.</summary>
        private void Vumeter_BeforeOpenChannelMenu(Vumeter vmt, int chNo)
        {
        }

        /// <summary>Lays the tile out again for the new encoder; maximized shows the action buttons as in full screen.</summary>
        internal void ResetPreviewPanel(bool maximized)
        {
            // Stored so that later layout passes, from resizes or edits, keep the same button
            // mode.
            fullScreen = maximized;
            UpdateScreens(_encoder);
        }

        /// <summary>Repaints the screen, which shows the no-feedback message while the preview video is off.</summary>
        private void FindMessage()
        {
            // Repainting runs Screen_Paint, which decides again whether the message is drawn.
            m_pbxScreen.Invalidate();
        }

        private void UpdateAspectRatio(IIngestEncoder enc)
        {
            // Refits only for the shown encoder, compared by reference.
            if (enc == _encoder)
                FitAspect();
        }

        /// <summary>
        /// Builds one meter per two channels, rounded up. Five channels give three meters: 1-2, 3-4
        /// and 5 with an empty second channel. The lock guards the list while it is replaced.
        /// </summary>
        private void SetupVumeters(IIngestEncoder enc)
        {
            lock (vumeters)
            {
                var cachedVuCount = vumeters.Count;

                // A null encoder counts as zero channels; ClearVumeters still runs before the
                // return, so setting no encoder empties the meters.
                var chCount = enc != null ? enc.GetAudioChannelCount() : 0;
                var vuCount = chCount / 2;
                if (chCount % 2 == 1)
                {
                    vuCount++;
                }

                ClearVumeters();
                if (enc == null)
                {
                    return;
                }

                for (var i = 0; i < vuCount; ++i)
                {
                    Vumeter vumeter = GetVumeter();
                    vumeter.Location = new Point(0, 0);
                    // With exactly two channels the single meter keeps its default channel numbers
                    // and names.
                    if (chCount != 2)
                    {
                        // For meter i the channels are 2i+1 and 2i+2. With three channels, meter 1
                        // gets channel 3, an empty second name and SecondChNo 0.
                        var curCh = i * 2 + 1;
                        vumeter.FirstChNo = curCh;
                        vumeter.FirstChannelName = curCh.ToString();
                        curCh++;
                        vumeter.SecondChannelName = curCh <= chCount ? curCh.ToString() : "";
                        vumeter.SecondChNo = curCh <= chCount ? curCh : 0;
                    }
                    vumeters.Add(vumeter);
                }

                // With no meters PlaceVumeters is skipped, so the side panels keep their previous
                // visibility.
                if (vumeters.Count > 0)
                {
                    PlaceVumeters();
                }
            }
        }

        /// <summary>
        /// Each meter is taken off its parent and disposed, and its font is read first and then
        /// disposed, because GetVumeter gave every meter a font of its own.
        /// </summary>
        private void ClearVumeters()
        {
            for (var i = 0; i < vumeters.Count; ++i)
            {
                var lbl = vumeters[i];
                lbl.Parent?.Controls.Remove(vumeters[i]);
                var vmFont = lbl.Font;
                lbl.Dispose();
                vmFont.Dispose();
            }
            vumeters.Clear();
        }

        private void PlaceVumeters()
        {
            // Left-and-right mode shows the left panel when there is at least one meter and the
            // right panel when there are two or more. Only Bottom and LeftAndRight place meters.
            MtsVumeterPlacement placement = mng.ApplicationSettings.General.VumeterPlacement;
            var vmVerticalMode = (placement == MtsVumeterPlacement.LeftAndRight);
            var cnt = vumeters.Count;
            pnlVumeterVertical.Visible = vmVerticalMode && cnt > 0;
            pnlVumeterHorizontal.Visible = vmVerticalMode && cnt > 1;

            if (placement == MtsVumeterPlacement.Bottom)
            {
                PlaceStackedHorizontally();
            }
            else if (placement == MtsVumeterPlacement.LeftAndRight)
            {
                PlaceStackedVertically();
            }
        }

        /// <summary>
        /// Lines the meters up left to right in pnlBottom, starting at x = 6 with a gap of 6. At a
        /// width of 132 they sit at 6, 144 and 282.
        /// </summary>
        private void PlaceStackedHorizontally()
        {
            pnlBottom.SuspendLayout();
            var width = 6;
            for (var i = 0; i < vumeters.Count; ++i)
            {
                var vm = vumeters[i];
                vm.Location = new System.Drawing.Point(width, 1);
                pnlBottom.Controls.Add(vm);
                width += vm.Width + 6;
            }
            pnlBottom.ResumeLayout();
        }

        /// <summary>
        /// Even-indexed meters go to the left panel and odd-indexed ones to the right, and both
        /// panels are then filled from the bottom up with equal heights.
        /// </summary>
        private void PlaceStackedVertically()
        {
            pnlVumeterVertical.SuspendLayout();
            pnlVumeterHorizontal.SuspendLayout();

            var totalLen = vumeters.Count;
            for (var i = 0; i < vumeters.Count; ++i)
            {
                var vm = vumeters[i];
                var left = (i % 2) == 0;
                vm.Vertical = true;
                if (left)
                {
                    pnlVumeterVertical.Controls.Add(vm);
                }
                else
                {
                    pnlVumeterHorizontal.Controls.Add(vm);
                }
            }

            // Rows are half the meter count, rounded up. With three meters in a 142-pixel panel
            // there are 2 rows, each (142 - 5) / 2 = 68 high.
            var frames = (int)Math.Ceiling(totalLen / 2.0);
            var height = (pnlVumeterVertical.ClientSize.Height - (frames - 1) * 5) / frames;

            var count = pnlVumeterVertical.Controls.Count;
            if (count > 0)
            {
                for (var i = 0; i < pnlVumeterVertical.Controls.Count; ++i)
                {
                    var vm = (Vumeter)pnlVumeterVertical.Controls[i];
                    // Stacks upward from the bottom with 5-pixel gaps. In the example the left
                    // meters sit at top 74 and top 1, and the one right meter at top 74.
                    var top = pnlVumeterVertical.ClientSize.Height - (i + 1) * height - i * 5;
                    vm.Location = new Point(0, top);
                    vm.Size = new Size(pnlVumeterVertical.ClientSize.Width, height);
                }
            }
            count = pnlVumeterHorizontal.Controls.Count;
            if (count > 0)
            {
                for (var i = 0; i < pnlVumeterHorizontal.Controls.Count; ++i)
                {
                    var vm = (Vumeter)pnlVumeterHorizontal.Controls[i];
                    var top = pnlVumeterHorizontal.ClientSize.Height - (i + 1) * height - i * 5;
                    vm.Location = new Point(0, top);
                    vm.Size = new Size(pnlVumeterHorizontal.ClientSize.Width, height);
                }
            }

            pnlVumeterVertical.ResumeLayout();
            pnlVumeterHorizontal.ResumeLayout();
        }

        /// <summary>
        /// Rebuilds meters, refits the picture, decides whether the action buttons show, refreshes
        /// their enabled state and repaints. UpdateControlsState returns at once for a null or
        /// foreign encoder.
        /// </summary>
        private void UpdateScreens(IIngestEncoder enc)
        {
            SetupVumeters(enc);
            UpdateAspectRatio(enc);

            // Buttons show only when the tile is maximized and the setting allows them in full
            // screen.
            if (fullScreen && mng.ApplicationSettings.General.ShowActionButtonsInFullScreenMode)
            {
                pnlActions.Visible = true;
                pnlActions.Tag = true;
                UpdateControlsState(enc);

                // Each button can be hidden on its own by settings, even while the panel is shown.
                btnStart.Visible = mng.ApplicationSettings.General.ShowStartBtn;
                btnStop.Visible = mng.ApplicationSettings.General.ShowStopBtn;
                btnPause.Visible = mng.ApplicationSettings.General.ShowPauseBtn;
                btnNewStream.Visible = mng.ApplicationSettings.General.ShowSplitBtn;
            }
            else
            {
                pnlActions.Visible = false;
                pnlActions.Tag = false;
            }

            UpdateControlsState(enc);

            FindMessage();
        }

        private void ResizeScreen(object sender, EventArgs e)
        {
            // Every resize of the screen panel redoes the full layout for the current encoder.
            UpdateScreens(_encoder);
        }

        public VSize SizeStyle
        {
            set
            {
                SizeStyleValue = value;
                // The setter refits at once; it has no getter.
                FitAspect();
            }
        }

        public MtsAspectRatioType ARType
        {
            set
            {
                AspectValue = value;
                FitAspect();
            }
        }

        /// <summary>
        /// Needs an encoder to read the frame size; without one the picture box keeps its current
        /// bounds. A padding of 4 is kept on each side.
        /// </summary>
        private void FitAspect()
        {
            if (_encoder == null)
            {
                return;
            }

            Size size = GetAspectSize(_encoder.VideoDimension);
            var panelRect = PlacePanelIn(pnlScreen.Size, 4, 4, 4, 4, size, SizeStyleValue);
            pnlScreen.SuspendLayout();
            m_pbxScreen.Location = new Point(panelRect.Left, panelRect.Top);
            m_pbxScreen.Size = new Size(panelRect.Width, panelRect.Height);
            pnlScreen.ResumeLayout();
        }

        /// <summary>
        /// Keeps the width and derives the height from the forced ratio. For 720x576, 16:9 gives
        /// 720/16*9 = 405 and 4:3 gives 540; Original keeps 576. A zero or negative size gives 1x1,
        /// so PlacePanelIn never divides by zero.
        /// </summary>
        private Size GetAspectSize(Size size)
        {
            if ((size.Width < 1) || (size.Height < 1))
            {
                return new Size(1, 1);
            }

            int width = size.Width;
            int height = size.Height;
            if (AspectValue == MtsAspectRatioType.Aspect_1_1)
            {
                height = width;
            }
            else if (AspectValue == MtsAspectRatioType.Aspect_4_3)
            {
                height = (int)((width / 4d) * 3d);
            }
            else if (AspectValue == MtsAspectRatioType.Aspect_16_9)
            {
                height = (int)((width / 16d) * 9d);
            }
            return new Size(width, height);
        }
        #endregion

        /// <summary>
        /// Buttons follow the state: Start when paused or stopped, Stop and Pause when Runned or
        /// Running, Split only when Runned. They are touched only while the action panel is shown
        /// or flagged.
        /// </summary>
        private void UpdateControlsState(IIngestEncoder encoder)
        {
            if (encoder == null)
            {
                return;
            }

            if (_encoder == null || encoder.ID != _encoder.ID)
            {
                return;
            }

            var changed = RefreshCurrentBackgroundColor(encoder);
            if (changed)
            {
                this.BackColor = currentBackgroundColor;
            }

            // The cast relies on Tag always holding a bool.
            var showingButtons = pnlActions.Visible || ((bool)pnlActions.Tag);
            if (showingButtons)
            {
                btnStart.Enabled = (encoder.EncoderState == _MIEncoderState.ES_Paused || encoder.EncoderState == _MIEncoderState.ES_Stopped);
                btnStop.Enabled = (encoder.EncoderState == _MIEncoderState.ES_Runned || encoder.EncoderState == _MIEncoderState.ES_Running);
                btnPause.Enabled = (encoder.EncoderState == _MIEncoderState.ES_Runned || encoder.EncoderState == _MIEncoderState.ES_Running);
                btnNewStream.Enabled = (encoder.EncoderState == _MIEncoderState.ES_Runned);
            }
            // Repaints so that OnPaint draws the border in the new state colour.
            Invalidate();
        }

        /// <summary>
        /// States not listed leave both colours as they are. The result tells whether BackColor
        /// differs from the chosen background, so callers assign it only on change.
        /// </summary>
        private bool RefreshCurrentBackgroundColor(IIngestEncoder encoder)
        {
            var encState = encoder.EncoderState;
            if (encState == _MIEncoderState.ES_Runned)
            {
                var fullyRunning = !encoder.PartiallyRunning;
                currentBackgroundColor = fullyRunning ? clrError : clrPrepare;
                currentBorderColor = fullyRunning ? redBorder : violetBorder;
            }
            else if (encState == _MIEncoderState.ES_Running)
            {
                currentBackgroundColor = clrWarning;
                currentBorderColor = orangeBorder;
            }
            else if (encState == _MIEncoderState.ES_Stopped || encState == _MIEncoderState.ES_Paused)
            {
                currentBackgroundColor = clrSpecial;
                currentBorderColor = clrCurrentBack;
            }
            return this.BackColor != currentBackgroundColor;
        }

        private void OnEncoderEdited(object sender, EncoderEventArgs e)
        {
            // Edits of other encoders are ignored; a match updates the name and redoes the layout.
            if (e.Encoder.ID != _encoder.ID)
                return;

            this.lblOutputName.Text = e.Encoder.Name;
            UpdateScreens(_encoder);
        }

        /// <summary>
        /// Returns where the picture goes inside the host. Fill takes the padded area, Half and
        /// Double scale the size, Fit keeps the aspect while filling the padded area, and any other
        /// mode keeps the size. Every mode except Fill is then centred in the full host.
        /// </summary>
        public static Rectangle PlacePanelIn(Size _hostSize, int _paddingTop, int _paddingBottom, int _paddingLeft, int _paddingRight, Size _panelSize, VSize _vSize)
        {
            // When the panel size is zero the host size is returned as-is, offset by the padding.
            if (_panelSize.Width == 0 && _panelSize.Height == 0)
            {
                return new Rectangle(_paddingLeft, _paddingTop, _hostSize.Width, _hostSize.Height);
            }
            var hostCalcHeight = _hostSize.Height - _paddingTop - _paddingBottom;
            var hostCalcWidth = _hostSize.Width - _paddingLeft - _paddingRight;
            var panelHeight = _panelSize.Height;
            var panelWidth = _panelSize.Width;
            float aspect = ((float)panelWidth) / ((float)panelHeight);
            int top = _paddingTop, left = _paddingLeft;

            switch (_vSize)
            {
                case VSize.Fill:
                    return new Rectangle(left, top, hostCalcWidth, hostCalcHeight);
                case VSize.Half:
                    panelHeight /= 2;
                    panelWidth /= 2;
                    break;
                case VSize.Double:
                    panelHeight *= 2;
                    panelWidth *= 2;
                    break;
                case VSize.Fit:
                    // Fit example: a 278x142 host less padding 4 gives 270x134, a ratio of about
                    // 2.01. A 720x405 picture has a ratio of 1.78, which is lower, so the height
                    // becomes 134 and the width 134 * 1.78 = 238.
                    if (aspect > ((float)hostCalcWidth / (float)hostCalcHeight))
                    {
                        panelWidth = hostCalcWidth;
                        panelHeight = (System.Convert.ToInt32(panelWidth / aspect));
                    }
                    else
                    {
                        panelHeight = hostCalcHeight;
                        panelWidth = (System.Convert.ToInt32(panelHeight * aspect));
                    }
                    break;
            }
            // Centring uses the whole host, not the padded area. In the example that gives top
            // (142 - 134) / 2 = 4 and left (278 - 238) / 2 = 20. A picture larger than the host
            // gets negative offsets.
            top = (_hostSize.Height - panelHeight) / 2;
            left = (_hostSize.Width - panelWidth) / 2;

            return new Rectangle(left, top, panelWidth, panelHeight);
        }

        private void OnCurrentEncoderChanged(object sender, EncoderEventArgs e)
        {
            // Every tile receives this event; only the tile whose ID matches becomes current, and
            // the others clear the flag.
            IsCurrent = _encoder != null && e.Encoder != null && e.Encoder.ID == _encoder.ID;

            this.lblOutputName.BackColor = clrSpecial;
            this.lblOutputBuffer.BackColor = clrSpecial;

            Invalidate();
        }

        private void FocusOnPanel(object sender, MouseEventArgs e)
        {
            // Any mouse press on the tile makes its encoder the manager's current encoder.
            if (_encoder != null)
            {
                mng.CurrentEncoder = _encoder;
            }
        }

        private void OpenMenu(object sender, MouseEventArgs e)
        {
            // The menu is built fresh on each right-button release, so it always reflects the
            // current state.
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip menuStrip = Menu;
                menuStrip.Show(MousePosition);
            }
        }

        /// <summary>
        /// Builds the menu from the encoder's state at the moment of opening: run controls, edit,
        /// template and remove items that are enabled only when paused or stopped, settings and
        /// preview toggles, then one submenu per profile.
        /// </summary>
        private ContextMenuStrip Menu
        {
            get
            {
                IIngestEncoder encoder = _encoder;
                _MIEncoderState eState = encoder.EncoderState;
                ContextMenuStrip contextMenuStrip = new ContextMenuStrip
                {
                    RenderMode = ToolStripRenderMode.System
                };
                ToolStripMenuItem startButton = new ToolStripMenuItem(start);
                startButton.Click += new System.EventHandler(this.StartEncoderStream);
                contextMenuStrip.Items.Add(startButton);
                startButton.Enabled = (eState == _MIEncoderState.ES_Paused || eState == _MIEncoderState.ES_Stopped);
                ToolStripMenuItem stopMenu = new ToolStripMenuItem(stop);
                stopMenu.Click += new System.EventHandler(this.QuitEncoderStream);
                contextMenuStrip.Items.Add(stopMenu);
                stopMenu.Enabled = (encoder.EncoderState == _MIEncoderState.ES_Runned || encoder.EncoderState == _MIEncoderState.ES_Running);
                // In the Running state the pause entry is replaced by an always-enabled entry with
                // the clear-outs text, which runs the encoder.
                if (eState != _MIEncoderState.ES_Running)
                {
                    ToolStripMenuItem pauseButton = new ToolStripMenuItem(pause);
                    pauseButton.Click += new System.EventHandler(this.PauseEncoderStream);
                    contextMenuStrip.Items.Add(pauseButton);
                    pauseButton.Enabled = (encoder.EncoderState == _MIEncoderState.ES_Runned);
                }
                else
                {
                    ToolStripMenuItem resumeMenu = new ToolStripMenuItem(clearOuts);
                    resumeMenu.Click += new System.EventHandler(this.StartEncoderStream);
                    contextMenuStrip.Items.Add(resumeMenu);
                    resumeMenu.Enabled = true;
                }
                ToolStripMenuItem newStream = new ToolStripMenuItem(splitOut);
                newStream.Click += new System.EventHandler(this.SplitEncoderStream);
                contextMenuStrip.Items.Add(newStream);
                newStream.Enabled = (encoder.EncoderState == _MIEncoderState.ES_Runned);
                contextMenuStrip.Items.Add(new ToolStripSeparator());
                ToolStripMenuItem editEncButton = new ToolStripMenuItem(editEncoder);
                editEncButton.Click += new System.EventHandler(this.EditEncoderClick);
                contextMenuStrip.Items.Add(editEncButton);
                editEncButton.Enabled = (encoder.EncoderState == _MIEncoderState.ES_Paused || encoder.EncoderState == _MIEncoderState.ES_Stopped);
                ToolStripMenuItem showTemplatesMenu = new ToolStripMenuItem(encTemplate);
                showTemplatesMenu.Click += new System.EventHandler(this.EncTemplate);
                contextMenuStrip.Items.Add(showTemplatesMenu);
                showTemplatesMenu.Enabled = (encoder.EncoderState == _MIEncoderState.ES_Paused || encoder.EncoderState == _MIEncoderState.ES_Stopped);
                contextMenuStrip.Items.Add(new ToolStripSeparator());
                ToolStripMenuItem closeEncButton = new ToolStripMenuItem(removeEncoder);
                closeEncButton.Click += new System.EventHandler(this.RemoveEncoderClick);
                contextMenuStrip.Items.Add(closeEncButton);
                closeEncButton.Enabled = (encoder.EncoderState == _MIEncoderState.ES_Paused || encoder.EncoderState == _MIEncoderState.ES_Stopped);
                ToolStripMenuItem encParamsMenu = new ToolStripMenuItem(encParams);
                encParamsMenu.Click += new System.EventHandler(this.EncoderSettings);
                contextMenuStrip.Items.Add(encParamsMenu);
                ToolStripMenuItem audioPreviewMenu = new ToolStripMenuItem(lang.GetStatement("PreviewToolTips", "AudioPreview"));
                audioPreviewMenu.Click += new System.EventHandler(this.AudioPreviewClick);
                contextMenuStrip.Items.Add(audioPreviewMenu);
                // Shows only the opposite of the current preview setting, so the entry always
                // toggles it.
                if (encoder.DrawPreviewVideo)
                {
                    ToolStripMenuItem drawTCmenu = new ToolStripMenuItem(lang.GetStatement("PreviewToolTips", "PreviewOff"));
                    drawTCmenu.Click += new System.EventHandler(this.DrawPreviewOff);
                    contextMenuStrip.Items.Add(drawTCmenu);
                }
                else
                {
                    ToolStripMenuItem previewOnMenu = new ToolStripMenuItem(lang.GetStatement("PreviewToolTips", "PreviewOn"));
                    previewOnMenu.Click += new System.EventHandler(this.DrawPreviewOn);
                    contextMenuStrip.Items.Add(previewOnMenu);
                }
                // Profile submenus come after a separator and appear only when the encoder has
                // profiles.
                IIngestProfile[] profiles = encoder.Profiles;
                if (profiles.Length != 0)
                {
                    contextMenuStrip.Items.Add(new ToolStripSeparator());
                    for (int i = 0; i < profiles.Length; i++)
                    {
                        IIngestProfile currentProfile = profiles[i];
                        ToolStripMenuItem profileMenu = GetIndividualItem(currentProfile);
                        contextMenuStrip.Items.Add(profileMenu);
                    }
                }
                return contextMenuStrip;
            }
        }

        /// <summary>
        /// The submenu is named after the profile's compression. Each of its four entries carries
        /// the profile in Tag, which the profile handlers cast back, and none of them is disabled.
        /// </summary>
        private ToolStripMenuItem GetIndividualItem(IIngestProfile targetProfile)
        {
            _MIEncoderState pState = targetProfile.EncoderPluginCompression.CompressionState;
            ToolStripMenuItem profileItem = new ToolStripMenuItem(targetProfile.Compression.Name);
            ToolStripMenuItem startButton = new ToolStripMenuItem(start);
            startButton.Tag = targetProfile;
            startButton.Click += new System.EventHandler(StartProfileCompression);
            profileItem.DropDownItems.Add(startButton);
            ToolStripMenuItem stopButton = new ToolStripMenuItem(stop);
            stopButton.Tag = targetProfile;
            stopButton.Click += new System.EventHandler(StopProfileCompression);
            profileItem.DropDownItems.Add(stopButton);
            ToolStripMenuItem pauseButton = new ToolStripMenuItem(pause);
            pauseButton.Tag = targetProfile;
            pauseButton.Click += new System.EventHandler(PauseProfileCompression);
            profileItem.DropDownItems.Add(pauseButton);
            ToolStripMenuItem splitButton = new ToolStripMenuItem(splitOut);
            splitButton.Tag = targetProfile;
            splitButton.Click += new System.EventHandler(this.SplitProfileCompression);
            profileItem.DropDownItems.Add(splitButton);
            return profileItem;
        }

        private void DrawPreviewOn(object sender, EventArgs e)
        {
            if (_encoder != null)
            {
                _encoder.DrawPreviewVideo = true;
            }
        }

        private void DrawPreviewOff(object sender, EventArgs e)
        {
            if (_encoder != null)
            {
                // Repaints at once so the no-feedback text shows without waiting for another
                // event.
                _encoder.DrawPreviewVideo = false;
                m_pbxScreen.Invalidate();
            }
        }

        private void AudioPreviewClick(object sender, EventArgs e)
        {
            // Menu commands go through CommandRouter's parameterless commands, while the tile's
            // buttons pass _encoder explicitly.
            CommandRouter.ShowAudioPreview();
        }

        private void EncoderSettings(object sender, EventArgs e)
        {
            CommandRouter.ShowEncoderSettings();
        }

        private void EncTemplate(object sender, EventArgs e)
        {
            CommandRouter.ShowProfilesEditor2();
        }

        private void EditEncoderClick(object sender, EventArgs e)
        {
            CommandRouter.EditEncoder();
        }

        private void RemoveEncoderClick(object sender, EventArgs e)
        {
            CommandRouter.RemoveEncoder();
        }

        private void SplitEncoderStream(object sender, EventArgs e)
        {
            CommandRouter.SplitCurrentEncoder();
        }

        private void PauseEncoderStream(object sender, EventArgs e)
        {
            CommandRouter.RunOrPauseCurrentEncoder();
        }

        private void StartEncoderStream(object sender, EventArgs e)
        {
            CommandRouter.RunCurrentEncoder();
        }

        private void QuitEncoderStream(object sender, EventArgs e)
        {
            CommandRouter.StopCurrentEncoder();
        }

        private void StartProfileCompression(object sender, EventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
            IIngestProfile profile = (IIngestProfile)toolStripMenuItem.Tag;

            var state = profile.Encoder.EncoderState;
            // Before the encoder is running, engines marked for reinitialization in the settings
            // are prepared again. The three engine names checked are different, so Prepare runs at
            // most once.
            if (state != _MIEncoderState.ES_Runned && state != _MIEncoderState.ES_Running)
            {
                if (mng.ApplicationSettings.EncodeCardSettings.ReinitDecklinkOnRun)
                {
                    // The indexer value is turned into text before it is compared to the engine
                    // names.
                    string eHardware = profile.Encoder["g_encoder_engine"].ToString();
                    if (eHardware == "DecklinkCaptureEngine" || eHardware == "DecklinkCapture4KEngine")
                    {
                        profile.Encoder.Prepare();
                    }
                }
                if (mng.ApplicationSettings.EncodeCardSettings.ReinitOspreyOnRun)
                {
                    string eHardware = profile.Encoder["g_encoder_engine"].ToString();
                    if (eHardware == "OliveEngine")
                    {
                        profile.Encoder.Prepare();
                    }
                }
                if (mng.ApplicationSettings.EncodeCardSettings.ReinitDRCOnRun)
                {
                    string eHardware = profile.Encoder["g_encoder_engine"].ToString();
                    if (eHardware == "SonyDRCEngine")
                    {
                        profile.Encoder.Prepare();
                    }
                }
            }
            // An already running profile is split instead of started again. This cannot loop with
            // SplitProfileCompression, which calls back here only for a stopped profile.
            if (profile.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Runned)
            {
                SplitProfileCompression(sender, e);
            }
            else
            {
                profile.Run();
            }
        }

        private void StopProfileCompression(object sender, EventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
            IIngestProfile profile = (IIngestProfile)toolStripMenuItem.Tag;
            profile.Stop(true);
        }

        private void PauseProfileCompression(object sender, EventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
            IIngestProfile profile = (IIngestProfile)toolStripMenuItem.Tag;
            // Pausing applies only to a Runned profile; in any other state the click does nothing.
            if (profile.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Runned)
            {
                profile.Pause();
            }
        }

        private void SplitProfileCompression(object sender, EventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
            IIngestProfile profile = (IIngestProfile)toolStripMenuItem.Tag;
            // A stopped profile is started rather than split, which also brings in the
            // reinitialization steps above.
            if (profile.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Stopped)
            {
                StartProfileCompression(sender, e);
            }
            else
            {
                profile.Split(false);
            }
        }

        private void OnStart(object sender, EventArgs e)
        {
            // Moves keyboard focus off the clicked button to the name label before the command
            // runs.
            lblOutputName.Focus();
            CommandRouter.RunEncoder(_encoder);
        }

        private void OnPause(object sender, EventArgs e)
        {
            lblOutputName.Focus();
            CommandRouter.RunOrPauseEncoder(_encoder);
        }

        private void OnStop(object sender, EventArgs e)
        {
            lblOutputName.Focus();
            CommandRouter.StopEncoder(_encoder);
        }

        private void OnSplit(object sender, EventArgs e)
        {
            lblOutputName.Focus();
            CommandRouter.SplitEncoder(_encoder);
        }

        /// <summary>
        /// The button handlers forward to the matching OnStart, OnStop, OnPause and OnSplit
        /// methods.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            this.OnStart(sender, e);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            this.OnStop(sender, e);
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            this.OnPause(sender, e);
        }

        private void btnSplit_Click(object sender, EventArgs e)
        {
            this.OnSplit(sender, e);
        }

        /// <summary>
        /// Runs once before the first tile is created and builds the font and format shared by
        /// Screen_Paint.
        /// </summary>
        static FrmEncoderPreview()
        {
            fnt = new Font("Segoe UI", 12, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            sFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        }
    }
}
