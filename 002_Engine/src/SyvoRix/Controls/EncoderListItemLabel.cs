/*
 * Draws one encoder profile entry in a list: the label's text, optional extra text under its
 * image, and right-aligned second-line text. In profile mode, which is fixed at construction,
 * assigned text is shortened with "..." to fit the width, and the part after a "\a" marker is kept
 * whole. Turning the status light on creates stop, split and start buttons. These send requests
 * for the attached profile to its encoder, and their enabled state comes from the profile's
 * compression state. A profile must be attached through EncoderProfile before the status light is
 * turned on, because refreshing the buttons reads it.
 */
using Engine.Encoding;
using IngestCoreLib;
using Elnenor.Forms.Controls;
using System;
using System.ComponentModel; 
using System.Drawing;
using System.Windows.Forms;

namespace SyvoRix.Controls
{
    public class EncoderListItemLabel : MtsLabel
    {
        #region Properties

        /// <summary>
        /// OnPaint draws this only while ShowExtraText is true, which is why the setter repaints
        /// only then.
        /// </summary>
        private string _extraText;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ExtraText
        {
            get
            {
                return _extraText;

            }
            set
            {
                _extraText = value;
                if (_showExtraText)
                {
                    this.Invalidate();
                }

            }
        }

        private string _secondLineText;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SecondLineText
        {
            get
            {
                return _secondLineText;

            }
            // No repaint is requested here, so a new value appears at the next paint.
            set
            {
                _secondLineText = value;
            }
        }

        private bool _showExtraText;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowExtraText
        {
            get
            {
                return _showExtraText;
            }
            // Repaints on every assignment, even when the value is unchanged, so the extra text
            // appears or disappears at once.
            set
            {
                _showExtraText = value;
                this.Invalidate();
            }
        }


        private bool _showSplitLine;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowSplitLine
        {
            get
            {
                return _showSplitLine;
            }
            set
            {
                _showSplitLine = value;
            }
        }

        private bool _showStatusLight;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool ShowStatusLight
        {
            // Write-only. True creates the buttons if needed and refreshes their enabled state,
            // and false removes them. Setting true twice refreshes the buttons without creating
            // duplicates.
            set
            {
                _showStatusLight = value;
                if (value)
                {
                    if (!_buttonsLoaded)
                    {
                        LoadButtons();
                    }
                    UpdateButtons();
                }
                else
                {
                    if (_buttonsLoaded)
                    {
                        UnloadButtons();
                    }
                }
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Equal text, including null replacing null, returns early, so there is no
                // remeasuring and no repaint.
                if (string.Compare(value, base.Text) == 0)
                {
                    return;
                }

                if (_forProfile)
                {
                    using (Graphics g = this.CreateGraphics())
                    {
                        string s = value;
                        // The available width is the client area minus the image width and a
                        // 4-pixel gap when an image is shown.
                        RectangleF rValue = new RectangleF(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height);
                        if (this.Image != null)
                        {
                            rValue.X += this.Image.Width + 4;
                            rValue.Width -= this.Image.Width + 4;
                        }
                        if (s != null)
                        {
                            int splitPos = -1;
                            // A "\a" marks where the protected tail starts. It is replaced by a
                            // space, so the tail keeps a leading space: "News\aHD" becomes "News
                            // HD" with splitPos 4.
                            if (s.Contains("\a"))
                            {
                                splitPos = s.IndexOf('\a');
                                s = s.Replace('\a', ' ');
                            }
                            SizeF sf = g.MeasureString(s, this.Font);
                            // Text that fits is stored as is, with the marker turned into a space.
                            // Otherwise 10 pixels are reserved for the appended ellipsis.
                            if (sf.Width > rValue.Width)
                            {
                                rValue.Width -= 10;
                                // A marker at position 0 leaves nothing to shorten before it, so
                                // that case takes the plain truncation path.
                                if (splitPos > 0)
                                {
                                    string sPart1 = s.Substring(0, splitPos);
                                    string sPart2 = s.Substring(splitPos);
                                    // also consider the width of sPart2
                                    rValue.Width -= (g.MeasureString(sPart2, this.Font).Width - 1);
                                    // On the first pass sf still holds the full string's width, so
                                    // at least one character is removed from the head before the
                                    // head's own width is checked.
                                    while (sf.Width > rValue.Width && sPart1.Length > 0)
                                    {
                                        sPart1 = sPart1.Remove(sPart1.Length - 1, 1);
                                        sf = g.MeasureString(sPart1, this.Font);
                                    }
                                    // If the head is trimmed to nothing, the result is "..."
                                    // followed by the tail.
                                    s = sPart1 + "..." + sPart2;
                                }
                                else
                                {
                                    // Characters are cut from the end until the rest fits the
                                    // reduced width, and "..." is appended even if every character
                                    // was cut.
                                    while (sf.Width > rValue.Width && s.Length > 0)
                                    {
                                        s = s.Remove(s.Length - 1, 1);
                                        sf = g.MeasureString(s, this.Font);
                                    }
                                    s += "...";
                                }
                            }
                        }
                        // When value is null, s stays null and is stored as null.
                        base.Text = s;
                    }
                }
                else
                {
                    base.Text = value;
                }
            }
        }

        /// <summary>
        /// Write-only. Assigning null also removes the status buttons.
        /// </summary>
        private IIngestProfile _encoderProfile;
        public IIngestProfile EncoderProfile
        {
            set
            {
                AttachProfile(value);
            }
        }

        #endregion

        private Button button_start;
        private Button button_stop;
        private Button button_split;
        private Button button_copysource;
        /// <summary>
        /// Fixed at construction, it selects whether Text assignments are shortened to fit.
        /// </summary>
        private bool _forProfile = false;
        /// <summary>
        /// Guards LoadButtons and UnloadButtons so that the buttons are created once and torn down
        /// once per load cycle.
        /// </summary>
        private bool _buttonsLoaded;
        private IContainer components = null;

        #region Constructors

        public EncoderListItemLabel()
            : this(false)
        {
        }

        public EncoderListItemLabel(bool forProfile)
        {
            _forProfile = forProfile;
            _extraText = "";
            _showExtraText = false;
            this.Tag = "HasProfileData";
            InitializeComponent();
        }

        #endregion

        private void AttachProfile(IIngestProfile profile)
        {
            _encoderProfile = profile;

            if (_encoderProfile == null)
            {
                UnloadButtons();
            }
        }
        private void LoadButtons()
        {
            if (_buttonsLoaded)
            {
                return;
            }
            // Set before the buttons exist, so a repeated call returns at once.
            _buttonsLoaded = true;

            // stop
            button_stop = new Button();
            button_stop.BackColor = Color.Red;
            button_stop.Size = new Size(20, 17);
            // The buttons are 20 pixels wide, 21 pixels apart at x 20, 41 and 62, in one row 18
            // pixels down.
            button_stop.Location = new Point(20, 18);
            this.Controls.Add(button_stop);

            // split
            button_split = new Button();
            button_split.BackColor = Color.Yellow;
            button_split.Size = new Size(20, 17);
            button_split.Location = new Point(41, 18);
            this.Controls.Add(button_split);

            // start
            button_start = new Button();
            button_start.BackColor = Color.Green;
            button_start.Size = new Size(20, 17);
            button_start.Location = new Point(62, 18);
            this.Controls.Add(button_start);



            button_stop.Click += button_stop_Click;
            button_split.Click += button_split_Click;
            button_start.Click += new EventHandler(button_start_Click);

            // Enabled states are set from the current compression state right after the buttons
            // are created.
            UpdateButtons();
        }
        private void UnloadButtons()
        {
            if (_buttonsLoaded)
            {
                // Handlers are detached before the fields are nulled. Controls.Clear removes every
                // child control of the label, not only these buttons.
                _buttonsLoaded = false;
                button_stop.Click -= button_stop_Click;
                button_split.Click -= button_split_Click;
                button_start.Click -= button_start_Click;

                button_stop = button_split = button_copysource = button_start = null;
                this.Controls.Clear();
            }
        }

        private void button_start_Click(object sender, EventArgs e)
        {
            Ingest.Scheduler.EncoderParameters requestParameters = new Ingest.Scheduler.EncoderParameters();
            requestParameters.AllProfiles = false;
            // Only this profile is addressed. Its ProfileOrder minus one is used as the index, so
            // order 3 sends index 2.
            requestParameters.ProfileIndices.Add(_encoderProfile.ProfileOrder - 1);
            _encoderProfile.Encoder.Run(requestParameters);
            // Button states are refreshed right after the request, from whatever state the profile
            // reports at that moment.
            UpdateButtons();
        }

        private void button_stop_Click(object sender, EventArgs e)
        {
            Ingest.Scheduler.EncoderParameters requestParameters = new Ingest.Scheduler.EncoderParameters();
            requestParameters.AllProfiles = false;
            requestParameters.ProfileIndices.Add(_encoderProfile.ProfileOrder - 1);
            _encoderProfile.Encoder.Stop(requestParameters);
            UpdateButtons();
        }

        private void button_copy_Click(object sender, EventArgs e)
        {
            Ingest.Scheduler.EncoderParameters requestParameters = new Ingest.Scheduler.EncoderParameters();
            requestParameters.AllProfiles = false;
            requestParameters.ProfileIndices.Add(_encoderProfile.ProfileOrder - 1);
            UpdateButtons();
        }

        private void button_split_Click(object sender, EventArgs e)
        {
            Ingest.Scheduler.EncoderParameters requestParameters = new Ingest.Scheduler.EncoderParameters();
            requestParameters.AllProfiles = false;
            requestParameters.ProfileIndices.Add(_encoderProfile.ProfileOrder - 1);
            _encoderProfile.Encoder.Split(requestParameters);
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            if (_buttonsLoaded)
            {
                // Stopped enables split and start and disables stop. Prepared enables stop and
                // split. Any other state enables only stop.
                _MIEncoderState state = _encoderProfile.EncoderPluginCompression.CompressionState;
                button_stop.Enabled = !(state == _MIEncoderState.ES_Stopped);
                button_split.Enabled = (state == _MIEncoderState.ES_Stopped || state == _MIEncoderState.ES_Prepared);
                button_start.Enabled = (state == _MIEncoderState.ES_Stopped);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_showExtraText && _extraText != null)
            {
                int xPos = this.ClientRectangle.X;
                // Extra text starts at the left edge, 4 pixels below the image, or 4 pixels from
                // the top when there is no image.
                int yPos = this.ClientRectangle.Y + (this.Image != null ? this.Image.Height + 4 : 4);
                e.Graphics.DrawString(_extraText, this.Font, SystemBrushes.WindowText, xPos, yPos);
            }

            // second line text
            if (!string.IsNullOrEmpty(_secondLineText))
            {
                SizeF size = e.Graphics.MeasureString(_secondLineText, this.Font);
                // Right-aligned with a 2-pixel margin, starting 2 pixels below the vertical
                // middle.
                e.Graphics.DrawString(_secondLineText, this.Font, SystemBrushes.WindowText,
                    new PointF(this.Width - size.Width - 2, this.ClientRectangle.Height / 2 + 2));
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // EncoderListItemLabel
            // 
            this.ResumeLayout(false);
        }

        #endregion
    }
}
