/*
 * Puts a transport panel for an external device on one user control: a bank of buttons, a jog
 * control, a timecode entry box and an LCD status display. Clicks, the jog and the Enter key go to
 * the attached IDeviceControl as mode changes, shuttle values, In/Out marks or a timecode seek.
 * The device's events flow back into the LCD, and handlers that can fire off the UI thread marshal
 * themselves there first. The DeviceControl property holds the only shared state: assigning it
 * moves every subscription from the old device to the new one and refreshes the LCD at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engine.Controls.TimeCodeInput;
using Engine.ExternalDevice;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Services;
using Elnenor.Forms.Controls;
using StringResources = Resources2;

namespace SyvoRix.Forms.BatchCapture
{
    public class DeviceControlPanel : MtsUserControl
    {
        /// <summary>
        /// The order matters. The child controls must exist before ApplyLanguage relabels mnCancel.
        /// AttachHandlers must run after InitializeComponent, because it replaces the designer's
        /// string Tags with DeviceMode values that OnModeButtonClick casts.
        /// </summary>
        public DeviceControlPanel()
        {
            base.SetStyle(ControlStyles.ResizeRedraw, true);
            InitializeComponent();
            ApplyLanguage();
            AttachHandlers();
            this.DoubleBuffered = true;
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal LCDPanel LcdPanel
        {
            get
            {
                return this.LCD;
            }
        }

        /// <summary>
        /// Framerate and DropFrame are write-only and are passed straight to the timecode input, so
        /// typed timecodes follow the device's frame format.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal double Framerate
        {
            set
            {
                this.IN.Framerate = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool DropFrame
        {
            set
            {
                this.IN.IsDropFrame = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal IDeviceControl DeviceControl
        {
            get
            {
                return this.mDevice;
            }
            
            // Assigning the same device again still works: all eight handlers are removed first,
            // so they are added back only once and no handler is duplicated.
            set
            {
                if (this.mDevice != null)
                {
                    this.mDevice.OnModeChange -= this.OnDeviceModeChanged;
                    this.mDevice.OnTimeCodeChange -= this.OnDeviceTimecodeChanged;
                    this.mDevice.OnInChanged -= this.OnDeviceInChanged;
                    this.mDevice.OnOutChanged -= this.OnDeviceOutChanged;
                    this.mDevice.Opened -= this.OnDeviceOpened;
                    this.mDevice.Closed -= this.OnDeviceClosed;
                    this.mDevice.DeviceChanged -= this.OnDeviceChanged;
                    this.mDevice.NotRespondingChanged -= this.OnDeviceNotRespondingChanged;
                }

                this.mDevice = value;
                if (this.mDevice != null)
                {
                    this.mDevice.OnModeChange += this.OnDeviceModeChanged;
                    this.mDevice.OnTimeCodeChange += this.OnDeviceTimecodeChanged;
                    this.mDevice.OnInChanged += this.OnDeviceInChanged;
                    this.mDevice.OnOutChanged += this.OnDeviceOutChanged;
                    this.mDevice.Opened += this.OnDeviceOpened;
                    this.mDevice.Closed += this.OnDeviceClosed;
                    this.mDevice.DeviceChanged += this.OnDeviceChanged;
                    this.mDevice.NotRespondingChanged += this.OnDeviceNotRespondingChanged;
                    // The handlers are called directly with null event args to copy the new
                    // device's current mode, time, In and Out onto the LCD without waiting for its
                    // next event.
                    this.OnDeviceModeChanged(this.mDevice, null);
                    this.OnDeviceTimecodeChanged(this.mDevice, null);
                    this.OnDeviceInChanged(this.mDevice, null);
                    this.OnDeviceOutChanged(this.mDevice, null);
                    this.UpdateDeviceInfo();
                    return;
                }

                // Reached only when the value is null; the LCD is cleared instead of keeping the
                // last device's readings.
                this.LCD.Reset();
            }
        }

        private void ApplyLanguage()
        {
            IObmenoLanguageProvider service = ServiceLocator.GetService<IObmenoLanguageProvider>();
            // Without a language provider, mnCancel keeps the text the designer gave it.
            if (service == null)
            {
                return;
            }

            this.mnCancel.Text = service.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(23866), StringResources.CryptoHelper.DecryptPayloadText(38264));
        }

        /// <summary>
        /// Each button wired to OnModeButtonClick carries the DeviceMode it requests in its Tag, so
        /// one handler serves all nine. mnCancel, mnPlay, mnPause and the jog have handlers of
        /// their own, and their Tags stay the designer strings.
        /// </summary>
        private void AttachHandlers()
        {
            this.mnPrev.Tag = DeviceMode.StepRew;
            this.mnPrev.Click += this.OnModeButtonClick;
            this.mnStop.Tag = DeviceMode.Stop;
            this.mnStop.Click += this.OnModeButtonClick;
            this.mnSetOut.Tag = DeviceMode.Pause;
            this.mnSetOut.Click += this.OnModeButtonClick;
            this.mnRew.Tag = DeviceMode.Rew;
            this.mnRew.Click += this.OnModeButtonClick;
            this.mnFw.Tag = DeviceMode.FF;
            this.mnFw.Click += this.OnModeButtonClick;
            this.mnActivate.Tag = DeviceMode.Record;
            this.mnActivate.Click += this.OnModeButtonClick;
            this.mnScan.Tag = DeviceMode.StandBy;
            this.mnScan.Click += this.OnModeButtonClick;
            this.mnSetIn.Tag = DeviceMode.Play;
            this.mnSetIn.Click += this.OnModeButtonClick;
            this.mnNetwork.Tag = DeviceMode.Eject;
            this.mnNetwork.Click += this.OnModeButtonClick;
            this.mnCancel.Click += this.OnGotoTimecodeClick;
            this.jog1.OnChange += this.OnJogChange;
            this.mnPlay.Click += this.OnSetInClick;
            this.mnPause.Click += this.OnSetOutClick;
            this.IN.KeyDown += this.OnTimecodeKeyDown;
        }
        
        /// <summary>
        /// Pressing Enter in the timecode box does the same as clicking mnCancel: it seeks to the
        /// typed value.
        /// </summary>
        private void OnTimecodeKeyDown(object s, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.OnGotoTimecodeClick(this.mnCancel, null);
            }
        }

        /// <summary>
        /// With no device attached, the name and port both show the same resource placeholder text.
        /// </summary>
        private void UpdateDeviceInfo()
        {
            this.LCD.DeviceName = ((this.mDevice == null) ? StringResources.CryptoHelper.DecryptPayloadText(214) : this.mDevice.DeviceName);
            this.LCD.PortName = ((this.mDevice == null) ? StringResources.CryptoHelper.DecryptPayloadText(214) : this.mDevice.PortName);
        }

        private void OnDeviceOutChanged(object sender, EventArgs e)
        {
            // Device events may arrive on another thread. BeginInvoke re-queues the same handler
            // on the UI thread and returns at once, so the LCD is only touched from the thread
            // that owns it.
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler(this.OnDeviceOutChanged), new object[] { sender, e });
                return;
            }

            if (this.DeviceControl != null)
            {
                this.LCD.Out = this.DeviceControl.Out;
            }

        }

        private void OnDeviceInChanged(object sender, EventArgs e)
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler(this.OnDeviceInChanged), new object[] { sender, e });
                return;
            }

            if (this.DeviceControl != null)
            {
                this.LCD.In = this.DeviceControl.In;
            }

        }

        private void OnDeviceTimecodeChanged(object sender, EventArgs e)
        {
            // This null check comes before the thread check, so with no device nothing is queued
            // to the UI thread.
            if (this.DeviceControl == null)
            {
                return;
            }

            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler(this.OnDeviceTimecodeChanged), new object[]
                {
                    sender,
                    e
                });
                return;
            }

            this.LCD.Timecode = this.mDevice.Time;
        }

        private void OnDeviceModeChanged(object sender, EventArgs e)
        {
            if (this.DeviceControl == null)
            {
                return;
            }

            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler(this.OnDeviceModeChanged), new object[]
                {
                    sender,
                    e
                });
                return;
            }

            this.LCD.Devicemode = this.mDevice.Mode;
        }

        private void OnDeviceClosed(object sender, EventArgs e)
        {
            this.UpdateDeviceInfo();
        }

        private void OnDeviceOpened(object sender, EventArgs e)
        {
            this.UpdateDeviceInfo();
        }

        private void OnDeviceChanged(object sender, EventArgs e)
        {
            this.UpdateDeviceInfo();
        }

        private void OnDeviceNotRespondingChanged(object sender, EventArgs e)
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler(this.OnDeviceNotRespondingChanged), new object[] { sender, e });
                return;
            }

            // If the device has been detached, the LCD is told it is responding.
            this.LCD.DeviceNotResponding = (this.mDevice != null && this.mDevice.NotResponding);
        }

        private void OnSetInClick(object sender, EventArgs e)
        {
            if (this.DeviceControl == null)
            {
                return;
            }

            this.DeviceControl.SetCurrentIn();
        }

        private void OnSetOutClick(object sender, EventArgs e)
        {
            if (this.DeviceControl == null)
            {
                return;
            }

            this.DeviceControl.SetCurrentOut();
        }

        /// <summary>
        /// Only the horizontal value is forwarded as the shuttle speed; y is ignored.
        /// </summary>
        private void OnJogChange(double x, double y)
        {
            if (this.DeviceControl == null)
            {
                return;
            }

            this.DeviceControl.Shuttle(x);
        }

        private void OnGotoTimecodeClick(object sender, EventArgs e)
        {
            if (this.DeviceControl == null)
            {
                return;
            }

            // The typed value is sent together with DeviceMode.Pause as the requested mode for the
            // seek.
            this.DeviceControl.SetTimecode(this.IN.Value, DeviceMode.Pause);
        }

        private void OnModeButtonClick(object sender, EventArgs e)
        {
            if (this.DeviceControl == null)
            {
                return;
            }

            // The sender must be a Button whose Tag holds a DeviceMode; only the buttons wired in
            // AttachHandlers meet that.
            this.DeviceControl.SetMode((DeviceMode)((Button)sender).Tag);
        }

        /// <summary>
        /// Sets only the text in the timecode input; the device is not moved until the user
        /// confirms with mnCancel or Enter.
        /// </summary>
        public void SetTimecode(TimeCode _timecode)
        {
            this.IN.Value = _timecode;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 747x68 panel: the LCD sits between the left button column and the transport
        /// buttons, and the timecode box sits at the right. Tags given here to the mode buttons are
        /// replaced by AttachHandlers once this method returns.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(DeviceControlPanel));
            this.mnPrev = new MtsButton();
            this.mnRew = new MtsButton();
            this.mnFw = new MtsButton();
            this.mnPlay = new MtsButton();
            this.mnPause = new MtsButton();
            this.mnActivate = new MtsButton();
            this.mnStop = new MtsButton();
            this.mnScan = new MtsButton();
            this.mnNetwork = new MtsButton();
            this.mnSetIn = new MtsButton();
            this.mnSetOut = new MtsButton();
            this.jog1 = new Jog();
            this.mnCancel = new MtsButton();
            this.IN = new TimecodeInput();
            this.LCD = new LCDPanel();
            base.SuspendLayout();
            this.mnPrev.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
            this.mnPrev.Cursor = Cursors.Default;
            this.mnPrev.FlatStyle = FlatStyle.Popup;
            this.mnPrev.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(25170), 15.75f, FontStyle.Bold, GraphicsUnit.Point, 2);
            this.mnPrev.Location = new Point(270, 6);
            this.mnPrev.Name = StringResources.CryptoHelper.DecryptPayloadText(38272);
            this.mnPrev.Size = new Size(100, 29);
            this.mnPrev.TabIndex = 4;
            this.mnPrev.Tag = StringResources.CryptoHelper.DecryptPayloadText(38294);
            this.mnPrev.Text = StringResources.CryptoHelper.DecryptPayloadText(27172);
            this.mnPrev.UseCompatibleTextRendering = true;
            this.mnPrev.UseVisualStyleBackColor = false;
            this.mnRew.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
            this.mnRew.Cursor = Cursors.Default;
            this.mnRew.FlatStyle = FlatStyle.Popup;
            this.mnRew.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(25170), 12f, FontStyle.Bold, GraphicsUnit.Point, 2);
            this.mnRew.Location = new Point(243, 6);
            this.mnRew.Name = StringResources.CryptoHelper.DecryptPayloadText(38306);
            this.mnRew.Size = new Size(26, 55);
            this.mnRew.TabIndex = 7;
            this.mnRew.Tag = StringResources.CryptoHelper.DecryptPayloadText(38326);
            this.mnRew.Text = StringResources.CryptoHelper.DecryptPayloadText(27460);
            this.mnRew.UseCompatibleTextRendering = true;
            this.mnRew.UseVisualStyleBackColor = false;
            this.mnFw.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
            this.mnFw.Cursor = Cursors.Default;
            this.mnFw.FlatStyle = FlatStyle.Popup;
            this.mnFw.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(25170), 15.75f, FontStyle.Bold, GraphicsUnit.Point, 2);
            this.mnFw.Location = new Point(371, 6);
            this.mnFw.Name = StringResources.CryptoHelper.DecryptPayloadText(38342);
            this.mnFw.Size = new Size(26, 55);
            this.mnFw.TabIndex = 8;
            this.mnFw.Tag = StringResources.CryptoHelper.DecryptPayloadText(38360);
            this.mnFw.Text = StringResources.CryptoHelper.DecryptPayloadText(27536);
            this.mnFw.UseCompatibleTextRendering = true;
            this.mnFw.UseVisualStyleBackColor = false;
            this.mnPlay.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.mnPlay.Cursor = Cursors.Default;
            this.mnPlay.FlatStyle = FlatStyle.Popup;
            this.mnPlay.Location = new Point(529, 37);
            this.mnPlay.Name = StringResources.CryptoHelper.DecryptPayloadText(38378);
            this.mnPlay.Size = new Size(37, 24);
            this.mnPlay.TabIndex = 2;
            this.mnPlay.Tag = StringResources.CryptoHelper.DecryptPayloadText(38032);
            this.mnPlay.Text = StringResources.CryptoHelper.DecryptPayloadText(27238);
            this.mnPlay.Image = (Image)componentResourceManager.GetObject(StringResources.CryptoHelper.DecryptPayloadText(38402));
            this.mnPlay.UseCompatibleTextRendering = true;
            this.mnPlay.UseVisualStyleBackColor = false;
            this.mnPause.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.mnPause.Cursor = Cursors.Default;
            this.mnPause.FlatStyle = FlatStyle.Popup;
            this.mnPause.Location = new Point(615, 37);
            this.mnPause.Name = StringResources.CryptoHelper.DecryptPayloadText(38418);
            this.mnPause.Size = new Size(37, 24);
            this.mnPause.TabIndex = 3;
            this.mnPause.Tag = StringResources.CryptoHelper.DecryptPayloadText(38040);
            this.mnPause.Text = StringResources.CryptoHelper.DecryptPayloadText(27304);
            this.mnPause.Image = (Image)componentResourceManager.GetObject(StringResources.CryptoHelper.DecryptPayloadText(38444));
            this.mnPause.UseCompatibleTextRendering = true;
            this.mnPause.UseVisualStyleBackColor = false;
            this.mnActivate.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.mnActivate.Cursor = Cursors.Default;
            this.mnActivate.FlatStyle = FlatStyle.Popup;
            this.mnActivate.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(38462), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.mnActivate.Location = new Point(461, 37);
            this.mnActivate.Name = StringResources.CryptoHelper.DecryptPayloadText(38506);
            this.mnActivate.Size = new Size(58, 24);
            this.mnActivate.TabIndex = 10;
            this.mnActivate.Tag = StringResources.CryptoHelper.DecryptPayloadText(38532);
            this.mnActivate.Text = StringResources.CryptoHelper.DecryptPayloadText(38548);
            this.mnActivate.UseCompatibleTextRendering = true;
            this.mnActivate.UseVisualStyleBackColor = false;
            this.mnStop.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.mnStop.Cursor = Cursors.Default;
            this.mnStop.FlatStyle = FlatStyle.Popup;
            this.mnStop.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(25170), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 2);
            this.mnStop.Location = new Point(319, 37);
            this.mnStop.Name = StringResources.CryptoHelper.DecryptPayloadText(8016);
            this.mnStop.Size = new Size(51, 24);
            this.mnStop.TabIndex = 6;
            this.mnStop.Tag = StringResources.CryptoHelper.DecryptPayloadText(15280);
            this.mnStop.Text = StringResources.CryptoHelper.DecryptPayloadText(38554);
            this.mnStop.UseCompatibleTextRendering = true;
            this.mnStop.UseVisualStyleBackColor = false;
            this.mnScan.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.mnScan.Cursor = Cursors.Default;
            this.mnScan.FlatStyle = FlatStyle.Popup;
            this.mnScan.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(38462), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.mnScan.Location = new Point(403, 37);
            this.mnScan.Name = StringResources.CryptoHelper.DecryptPayloadText(38560);
            this.mnScan.Size = new Size(56, 24);
            this.mnScan.TabIndex = 9;
            this.mnScan.Tag = StringResources.CryptoHelper.DecryptPayloadText(38588);
            this.mnScan.Text = StringResources.CryptoHelper.DecryptPayloadText(38604);
            this.mnScan.UseCompatibleTextRendering = true;
            this.mnScan.UseVisualStyleBackColor = false;
            this.mnNetwork.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
            this.mnNetwork.Cursor = Cursors.Default;
            this.mnNetwork.FlatStyle = FlatStyle.Popup;
            this.mnNetwork.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(25170), 15.75f, FontStyle.Bold, GraphicsUnit.Point, 2);
            this.mnNetwork.Location = new Point(7, 6);
            this.mnNetwork.Name = StringResources.CryptoHelper.DecryptPayloadText(38610);
            this.mnNetwork.Size = new Size(34, 29);
            this.mnNetwork.TabIndex = 13;
            this.mnNetwork.Tag = StringResources.CryptoHelper.DecryptPayloadText(38644);
            this.mnNetwork.Text = StringResources.CryptoHelper.DecryptPayloadText(38662);
            this.mnNetwork.UseCompatibleTextRendering = true;
            this.mnNetwork.UseVisualStyleBackColor = false;
            this.mnSetIn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.mnSetIn.Cursor = Cursors.Default;
            this.mnSetIn.FlatStyle = FlatStyle.Popup;
            this.mnSetIn.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(25170), 15.75f, FontStyle.Bold, GraphicsUnit.Point, 2);
            this.mnSetIn.Location = new Point(7, 37);
            this.mnSetIn.Name = StringResources.CryptoHelper.DecryptPayloadText(38668);
            this.mnSetIn.Size = new Size(34, 24);
            this.mnSetIn.TabIndex = 12;
            this.mnSetIn.Tag = StringResources.CryptoHelper.DecryptPayloadText(38692);
            this.mnSetIn.Text = StringResources.CryptoHelper.DecryptPayloadText(27270);
            this.mnSetIn.UseCompatibleTextRendering = true;
            this.mnSetIn.UseVisualStyleBackColor = false;
            this.mnSetOut.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.mnSetOut.Cursor = Cursors.Default;
            this.mnSetOut.FlatStyle = FlatStyle.Popup;
            this.mnSetOut.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(25170), 15.75f, FontStyle.Bold, GraphicsUnit.Point, 2);
            this.mnSetOut.Location = new Point(270, 37);
            this.mnSetOut.Name = StringResources.CryptoHelper.DecryptPayloadText(31150);
            this.mnSetOut.Size = new Size(47, 24);
            this.mnSetOut.TabIndex = 5;
            this.mnSetOut.Tag = StringResources.CryptoHelper.DecryptPayloadText(15292);
            this.mnSetOut.Text = StringResources.CryptoHelper.DecryptPayloadText(530);
            this.mnSetOut.UseCompatibleTextRendering = true;
            this.mnSetOut.UseVisualStyleBackColor = false;
            this.mnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.mnCancel.Cursor = Cursors.Default;
            this.mnCancel.FlatStyle = FlatStyle.Popup;
            this.mnCancel.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(2194), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 162);
            this.mnCancel.Location = new Point(568, 37);
            this.mnCancel.Name = StringResources.CryptoHelper.DecryptPayloadText(38706);
            this.mnCancel.Size = new Size(45, 24);
            this.mnCancel.TabIndex = 1;
            this.mnCancel.Tag = StringResources.CryptoHelper.DecryptPayloadText(38724);
            this.mnCancel.Text = StringResources.CryptoHelper.DecryptPayloadText(38264);
            this.mnCancel.UseCompatibleTextRendering = true;
            this.mnCancel.UseVisualStyleBackColor = false;
            this.IN.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
            this.IN.BorderStyle = BorderStyle.Fixed3D;
            this.IN.EditingControlDataGridView = null;
            this.IN.EditingControlRowIndex = 0;
            this.IN.EditingControlValueChanged = false;
            this.IN.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(2194), 9f, FontStyle.Bold, GraphicsUnit.Point, 162);
            this.IN.Location = new Point(529, 6);
            this.IN.Name = StringResources.CryptoHelper.DecryptPayloadText(38732);
            this.IN.Framerate = 100.0;
            this.IN.RateForeColor = SystemColors.WindowText;
            this.IN.Size = new Size(122, 29);
            this.IN.TabIndex = 0;
            this.IN.Text = StringResources.CryptoHelper.DecryptPayloadText(38732);
            this.IN.TextElignment = HorizontalAlignment.Center;
            this.IN.TotalFrames = 0L;
            this.LCD.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
            this.LCD.BackColor = Color.Black;
            this.LCD.Cursor = Cursors.Default;
            this.LCD.Devicemode = DeviceMode.None;
            this.LCD.DeviceName = StringResources.CryptoHelper.DecryptPayloadText(214);
            this.LCD.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(38462), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 162);
            this.LCD.ForeColor = Color.FromArgb(192, 255, 192);
            this.LCD.Location = new Point(42, 6);
            this.LCD.Name = StringResources.CryptoHelper.DecryptPayloadText(38750);
            this.LCD.PortName = StringResources.CryptoHelper.DecryptPayloadText(214);
            this.LCD.Size = new Size(200, 55);
            this.LCD.TabIndex = 14;
            this.LCD.TimecodeFont = new Font(StringResources.CryptoHelper.DecryptPayloadText(2194), 12f, FontStyle.Regular, GraphicsUnit.Point, 162);
            this.jog1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
            this.jog1.BehaviourMode = Jog.Behaviour.Horizontal;
            this.jog1.Cursor = Cursors.Default;
            this.jog1.Location = new Point(403, 6);
            this.jog1.Name = StringResources.CryptoHelper.DecryptPayloadText(38770);
            this.jog1.RangeX = 1.0;
            this.jog1.RangeY = 1.0;
            this.jog1.RightToLeft = RightToLeft.No;
            this.jog1.Size = new Size(116, 29);
            this.jog1.BorderStyle = BorderStyle.Fixed3D;
            this.jog1.TabIndex = 11;
            this.jog1.Tag = StringResources.CryptoHelper.DecryptPayloadText(38802);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.IN);
            base.Controls.Add(this.LCD);
            base.Controls.Add(this.mnNetwork);
            base.Controls.Add(this.mnSetIn);
            base.Controls.Add(this.mnSetOut);
            base.Controls.Add(this.mnPrev);
            base.Controls.Add(this.mnRew);
            base.Controls.Add(this.mnFw);
            base.Controls.Add(this.mnCancel);
            base.Controls.Add(this.mnPlay);
            base.Controls.Add(this.mnPause);
            base.Controls.Add(this.jog1);
            base.Controls.Add(this.mnActivate);
            base.Controls.Add(this.mnStop);
            base.Controls.Add(this.mnScan);
            base.Name = StringResources.CryptoHelper.DecryptPayloadText(38812);
            base.Padding = new Padding(2, 2, 2, 4);
            base.Size = new Size(747, 68);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The device the panel drives and listens to. Set it only through DeviceControl so that
        /// event subscriptions stay in step with it.
        /// </summary>
        private IDeviceControl mDevice;


        private IContainer components;


        private MtsButton mnPrev;


        private MtsButton mnCancel;


        private MtsButton mnPlay;


        private MtsButton mnPause;


        private MtsButton mnStop;


        private Jog jog1;


        private MtsButton mnActivate;


        private MtsButton mnScan;


        private MtsButton mnSetOut;


        private MtsButton mnFw;


        private MtsButton mnNetwork;


        private LCDPanel LCD;


        private MtsButton mnSetIn;


        private TimecodeInput IN;


        private MtsButton mnRew;
    }
}
