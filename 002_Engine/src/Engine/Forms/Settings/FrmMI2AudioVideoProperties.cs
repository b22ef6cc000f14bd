/*
 * A borderless settings page that edits one MI2WMStreamConfig holding the capture audio format and
 * the video encoding values. Assigning Settings copies the given config into a working copy and
 * fills the controls from it through LoadSettings. Save writes the controls into the working copy
 * through SaveSettings, then copies that over the caller's object, so edits reach the caller only
 * on Save. Release and CancelChanges drop both configs, so Settings must be assigned again before
 * the next load or save. UpdateTotal adds the video bit rate to a number read from the audio
 * format text and shows the sum in the caption and the bandwidth label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Elnenor.Forms;
using Elnenor.Forms.Controls;
using Engine.Utility;
using Engine.Settings;

namespace Engine.Forms.Settings
{
    public class FrmMI2AudioVideoProperties : ObmenoForm, IFrmMI2SettingsBase
    {
        public MtsGroupBox grpbxVideo;
        public MtsLabel label12;
        public MtsLabel label9;
        public MtsLabel label10;
        public MtsLabel label11;
        public MtsLabel label8;
        public MtsGroupBox grpbxAudio;
        public MtsLabel label1;
        public MtsLabel label17;
        public MtsLabel lblVideoSize;
        private MtsLabel label4;
        public MtsLabel label6;
        private MtsLabel label7;
        public MtsComboBox m_cmbxDecoderComplexity;
        public MtsComboBox m_cmbxAudioFormat;
        private MtsLabel label13;
        private MtsComboBox mtsComboBox3;
        private MtsNumericUpDown mtsNumericUpDown6;
        private MtsNumericUpDown mtsNumericUpDown5;
        private MtsTrackBar mtsTrackBar4;
        private MtsNumericUpDown mtsNumericUpDown4;
        private MtsNumericUpDown mtsNumericUpDown3;
        private MtsNumericUpDown mtsNumericUpDown2;

        private EventHandler BeforeSaveSettingsEvent;
        public event EventHandler BeforeSaveSettings
        {
            add { BeforeSaveSettingsEvent += value; }
            remove { BeforeSaveSettingsEvent -= value; }
        }

        public object frmParent;
        private System.ComponentModel.Container components = null;
        public readonly int m_TabIndex;

        /// <summary>
        /// The caller's config; controls never write to it directly.
        /// </summary>
        private MI2WMStreamConfig curWMStreamConfig = null;
        /// <summary>
        /// The working copy that LoadSettings reads and SaveSettings writes.
        /// </summary>
        private MI2WMStreamConfig tmpWMStreamConfig = null;

        public Engine.Settings.MI2WMStreamConfig Settings
        {
            get { return curWMStreamConfig; }
            set
            {
                // A null assignment is ignored, so the previous config and the control values stay
                // as they were.
                if (value == null)
                    return;

                curWMStreamConfig = value;
                tmpWMStreamConfig = new Engine.Settings.MI2WMStreamConfig();
                // The copy must be made before LoadSettings, because LoadSettings reads only the
                // working copy.
                curWMStreamConfig.CopyTo(tmpWMStreamConfig);

                LoadSettings();
            }
        }

        private FrmMI2WMSettings ownerForm = null;
        public FrmMI2WMSettings OwnerForm
        {
            get { return ownerForm; }
            set
            {
                // A null owner is ignored, and the previous owner is kept.
                if (value != null)
                {
                    ownerForm = value;
                }
            }
        }

        private uint m_currentBitRate;
        private uint m_maxBitRate;
        /// <summary>
        /// Returns the value cached by the last CalculateTotalBitRate call; reading it does not
        /// recompute anything.
        /// </summary>
        public uint TotalBitRate
        {
            get { return m_currentBitRate; }
        }

        /*******************************************************
         *  constructor
         *******************************************************/
        public FrmMI2AudioVideoProperties(int tabNo)
        {
            InitializeComponent();
            // Not top-level, so the form can be placed inside another control as an embedded page.
            TopLevel = false;

            m_TabIndex = tabNo;

            // Empty configs are created up front, so Save and LoadSettings have objects to work on
            // even if Settings is never assigned.
            this.curWMStreamConfig = new Engine.Settings.MI2WMStreamConfig();
            this.tmpWMStreamConfig = new Engine.Settings.MI2WMStreamConfig();
        }

        public FrmMI2AudioVideoProperties()
        {
            InitializeComponent();
            TopLevel = false;

            m_TabIndex = 0;

            this.curWMStreamConfig = new Engine.Settings.MI2WMStreamConfig();
            this.tmpWMStreamConfig = new Engine.Settings.MI2WMStreamConfig();

        }

        /*******************************************************
         *  InitializeComponent
         *******************************************************/
        private void InitializeComponent()
        {
            this.grpbxVideo = new Elnenor.Forms.Controls.MtsGroupBox();
            this.mtsNumericUpDown2 = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.mtsNumericUpDown3 = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.mtsNumericUpDown4 = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.m_cmbxDecoderComplexity = new Elnenor.Forms.Controls.MtsComboBox();
            this.label8 = new Elnenor.Forms.Controls.MtsLabel();
            this.label7 = new Elnenor.Forms.Controls.MtsLabel();
            this.mtsTrackBar4 = new Elnenor.Forms.Controls.MtsTrackBar();
            this.mtsNumericUpDown6 = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.mtsNumericUpDown5 = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.mtsComboBox3 = new Elnenor.Forms.Controls.MtsComboBox();
            this.label4 = new Elnenor.Forms.Controls.MtsLabel();
            this.label17 = new Elnenor.Forms.Controls.MtsLabel();
            this.label12 = new Elnenor.Forms.Controls.MtsLabel();
            this.lblVideoSize = new Elnenor.Forms.Controls.MtsLabel();
            this.label9 = new Elnenor.Forms.Controls.MtsLabel();
            this.label10 = new Elnenor.Forms.Controls.MtsLabel();
            this.label11 = new Elnenor.Forms.Controls.MtsLabel();
            this.label6 = new Elnenor.Forms.Controls.MtsLabel();
            this.grpbxAudio = new Elnenor.Forms.Controls.MtsGroupBox();
            this.m_cmbxAudioFormat = new Elnenor.Forms.Controls.MtsComboBox();
            this.label1 = new Elnenor.Forms.Controls.MtsLabel();
            this.label13 = new Elnenor.Forms.Controls.MtsLabel();
            this.grpbxVideo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mtsTrackBar4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDown6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDown5)).BeginInit();
            this.grpbxAudio.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpbxVideo
            // 
            this.grpbxVideo.Controls.Add(this.mtsNumericUpDown2);
            this.grpbxVideo.Controls.Add(this.mtsNumericUpDown3);
            this.grpbxVideo.Controls.Add(this.mtsNumericUpDown4);
            this.grpbxVideo.Controls.Add(this.m_cmbxDecoderComplexity);
            this.grpbxVideo.Controls.Add(this.label8);
            this.grpbxVideo.Controls.Add(this.label7);
            this.grpbxVideo.Controls.Add(this.mtsTrackBar4);
            this.grpbxVideo.Controls.Add(this.mtsNumericUpDown6);
            this.grpbxVideo.Controls.Add(this.mtsNumericUpDown5);
            this.grpbxVideo.Controls.Add(this.mtsComboBox3);
            this.grpbxVideo.Controls.Add(this.label4);
            this.grpbxVideo.Controls.Add(this.label17);
            this.grpbxVideo.Controls.Add(this.label12);
            this.grpbxVideo.Controls.Add(this.lblVideoSize);
            this.grpbxVideo.Controls.Add(this.label9);
            this.grpbxVideo.Controls.Add(this.label10);
            this.grpbxVideo.Controls.Add(this.label11);
            this.grpbxVideo.Controls.Add(this.label6);
            this.grpbxVideo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.grpbxVideo.Location = new System.Drawing.Point(8, 68);
            this.grpbxVideo.Name = "grpbxVideo";
            this.grpbxVideo.Size = new System.Drawing.Size(416, 200);
            this.grpbxVideo.TabIndex = 2;
            this.grpbxVideo.TabStop = false;
            this.grpbxVideo.Text = "Video";
            // 
            // mtsNumericUpDown2
            // 
            this.mtsNumericUpDown2.Location = new System.Drawing.Point(324, 96);
            this.mtsNumericUpDown2.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.mtsNumericUpDown2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mtsNumericUpDown2.Name = "mtsNumericUpDown2";
            this.mtsNumericUpDown2.Size = new System.Drawing.Size(52, 22);
            this.mtsNumericUpDown2.TabIndex = 7;
            this.mtsNumericUpDown2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mtsNumericUpDown2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // mtsNumericUpDown3
            // 
            this.mtsNumericUpDown3.Location = new System.Drawing.Point(100, 96);
            this.mtsNumericUpDown3.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.mtsNumericUpDown3.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.mtsNumericUpDown3.Name = "mtsNumericUpDown3";
            this.mtsNumericUpDown3.Size = new System.Drawing.Size(64, 22);
            this.mtsNumericUpDown3.TabIndex = 6;
            this.mtsNumericUpDown3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mtsNumericUpDown3.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // mtsNumericUpDown4
            // 
            this.mtsNumericUpDown4.DecimalPlaces = 2;
            this.mtsNumericUpDown4.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.mtsNumericUpDown4.Location = new System.Drawing.Point(312, 60);
            this.mtsNumericUpDown4.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.mtsNumericUpDown4.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mtsNumericUpDown4.Name = "mtsNumericUpDown4";
            this.mtsNumericUpDown4.Size = new System.Drawing.Size(64, 22);
            this.mtsNumericUpDown4.TabIndex = 5;
            this.mtsNumericUpDown4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mtsNumericUpDown4.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // m_cmbxDecoderComplexity
            // 
            this.m_cmbxDecoderComplexity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbxDecoderComplexity.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_cmbxDecoderComplexity.Items.AddRange(new object[] {
            "High Speed Encode",
            "Medium Speed Encode",
            "Medium Quality Encode",
            "Highest Quality Encode"});
            this.m_cmbxDecoderComplexity.Location = new System.Drawing.Point(144, 164);
            this.m_cmbxDecoderComplexity.Name = "m_cmbxDecoderComplexity";
            this.m_cmbxDecoderComplexity.Size = new System.Drawing.Size(121, 22);
            this.m_cmbxDecoderComplexity.TabIndex = 9;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label8.Location = new System.Drawing.Point(8, 168);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(132, 16);
            this.label8.TabIndex = 35;
            this.label8.Text = "Decoder Complexity:";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(280, 132);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 16);
            this.label7.TabIndex = 67;
            this.label7.Text = "(Lower)";
            // 
            // mtsTrackBar4
            // 
            this.mtsTrackBar4.Location = new System.Drawing.Point(72, 128);
            this.mtsTrackBar4.Maximum = 100;
            this.mtsTrackBar4.Name = "mtsTrackBar4";
            this.mtsTrackBar4.Size = new System.Drawing.Size(200, 42);
            this.mtsTrackBar4.TabIndex = 8;
            this.mtsTrackBar4.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // mtsNumericUpDown6
            // 
            this.mtsNumericUpDown6.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.mtsNumericUpDown6.Location = new System.Drawing.Point(264, 24);
            this.mtsNumericUpDown6.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.mtsNumericUpDown6.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.mtsNumericUpDown6.Name = "mtsNumericUpDown6";
            this.mtsNumericUpDown6.Size = new System.Drawing.Size(52, 22);
            this.mtsNumericUpDown6.TabIndex = 3;
            this.mtsNumericUpDown6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mtsNumericUpDown6.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // mtsNumericUpDown5
            // 
            this.mtsNumericUpDown5.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.mtsNumericUpDown5.Location = new System.Drawing.Point(56, 24);
            this.mtsNumericUpDown5.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.mtsNumericUpDown5.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.mtsNumericUpDown5.Name = "mtsNumericUpDown5";
            this.mtsNumericUpDown5.Size = new System.Drawing.Size(52, 22);
            this.mtsNumericUpDown5.TabIndex = 2;
            this.mtsNumericUpDown5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mtsNumericUpDown5.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // mtsComboBox3
            // 
            this.mtsComboBox3.Location = new System.Drawing.Point(100, 60);
            this.mtsComboBox3.Name = "mtsComboBox3";
            this.mtsComboBox3.Size = new System.Drawing.Size(92, 22);
            this.mtsComboBox3.TabIndex = 4;
            this.mtsComboBox3.Text = "CBR";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 16);
            this.label4.TabIndex = 62;
            this.label4.Text = "Bit Rate Mode:";
            // 
            // label17
            // 
            this.label17.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label17.Location = new System.Drawing.Point(164, 100);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(40, 16);
            this.label17.TabIndex = 61;
            this.label17.Text = "Kbps";
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label12.Location = new System.Drawing.Point(208, 100);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(112, 16);
            this.label12.TabIndex = 52;
            this.label12.Text = "Second(s)";
            // 
            // lblVideoSize
            // 
            this.lblVideoSize.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblVideoSize.Location = new System.Drawing.Point(208, 27);
            this.lblVideoSize.Name = "lblVideoSize";
            this.lblVideoSize.Size = new System.Drawing.Size(44, 16);
            this.lblVideoSize.TabIndex = 53;
            this.lblVideoSize.Text = "By";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label9.Location = new System.Drawing.Point(8, 100);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 16);
            this.label9.TabIndex = 40;
            this.label9.Text = "Key Frame Rate:";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label10.Location = new System.Drawing.Point(208, 63);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(72, 16);
            this.label10.TabIndex = 39;
            this.label10.Text = "Frames / sec.";
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label11.Location = new System.Drawing.Point(8, 27);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(60, 16);
            this.label11.TabIndex = 38;
            this.label11.Text = "Dimensions:";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label6.Location = new System.Drawing.Point(8, 132);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 16);
            this.label6.TabIndex = 37;
            this.label6.Text = "Smoothness:";
            // 
            // grpbxAudio
            // 
            this.grpbxAudio.Controls.Add(this.m_cmbxAudioFormat);
            this.grpbxAudio.Controls.Add(this.label1);
            this.grpbxAudio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpbxAudio.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.grpbxAudio.Location = new System.Drawing.Point(8, 4);
            this.grpbxAudio.Name = "grpbxAudio";
            this.grpbxAudio.Size = new System.Drawing.Size(416, 56);
            this.grpbxAudio.TabIndex = 1;
            this.grpbxAudio.TabStop = false;
            this.grpbxAudio.Text = "Capture Sound Format";
            // 
            // m_cmbxAudioFormat
            // 
            this.m_cmbxAudioFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbxAudioFormat.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_cmbxAudioFormat.Location = new System.Drawing.Point(120, 20);
            this.m_cmbxAudioFormat.Name = "m_cmbxAudioFormat";
            this.m_cmbxAudioFormat.Size = new System.Drawing.Size(252, 22);
            this.m_cmbxAudioFormat.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label1.Location = new System.Drawing.Point(8, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 20);
            this.label1.TabIndex = 27;
            this.label1.Text = "Audio format:";
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label13.Location = new System.Drawing.Point(8, 272);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(332, 20);
            this.label13.TabIndex = 58;
            this.label13.Text = "Estimated Required Bandwidth: 000 Kbps";
            // 
            // FrmMI2AudioVideoProperties
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(428, 324);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.grpbxVideo);
            this.Controls.Add(this.grpbxAudio);
            this.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(162)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmMI2AudioVideoProperties";
            this.Text = "FrmMI2AudioVideoProperties";
            this.grpbxVideo.ResumeLayout(false);
            this.grpbxVideo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mtsTrackBar4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDown6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDown5)).EndInit();
            this.grpbxAudio.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /*******************************************************
         *  Dispose
         *******************************************************/
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /*******************************************************
         *  Save
         *******************************************************/
        public void Save()
        {
            // The order matters: controls go into the working copy first, and only then is it
            // copied over the caller's config.
            SaveSettings();

            tmpWMStreamConfig.CopyTo(curWMStreamConfig);
        }

        /*******************************************************
         *  Release
         *******************************************************/
        public void Release()
        {
            tmpWMStreamConfig = curWMStreamConfig = null;
        }

        //*******************************************************
        //   SaveSettings
        //*******************************************************
        public void SaveSettings()
        {
            // A disabled audio list clears the name; an enabled list with nothing selected leaves
            // the previous name unchanged.
            if (m_cmbxAudioFormat.Enabled == false)
                tmpWMStreamConfig.AudioFormatName = string.Empty;
            else if (m_cmbxAudioFormat.SelectedItem != null)
                tmpWMStreamConfig.AudioFormatName = m_cmbxAudioFormat.SelectedItem.ToString();

            if (mtsComboBox3.Enabled == false)
            {
                // Returning here leaves every other video field in the working copy as it was.
                tmpWMStreamConfig.VideoFormatName = string.Empty;
                return;
            }

            // The format box accepts typed text, so its Text is stored rather than a selected
            // item. On the next line the frame rate is stored as hundredths: 29.97 becomes 2997.
            tmpWMStreamConfig.VideoFormatName = mtsComboBox3.Text;

            // Save other video settings
            tmpWMStreamConfig.VideoFrameRate = (int)(mtsNumericUpDown4.Value * 100m);
            tmpWMStreamConfig.VideoBitRate = (uint)mtsNumericUpDown3.Value;
            tmpWMStreamConfig.VideoWidth = (uint)mtsNumericUpDown5.Value;
            tmpWMStreamConfig.VideoHeight = (uint)mtsNumericUpDown6.Value;
            tmpWMStreamConfig.VideoKeyFrame = (uint)mtsNumericUpDown2.Value;
            tmpWMStreamConfig.VideoSmoothness = (uint)mtsTrackBar4.Value;
            // Stores the position of the selected entry in the four-item list, from 0 to 3.
            tmpWMStreamConfig.VideoComplexity = (uint)m_cmbxDecoderComplexity.SelectedIndex;
        }

        /*******************************************************
         *  LoadSettings
         *******************************************************/
        public void LoadSettings()
        {
            // FindStringExact returns -1 for a name that is not in the list, which clears the
            // selection.
            m_cmbxAudioFormat.SelectedIndex = m_cmbxAudioFormat.FindStringExact(tmpWMStreamConfig.AudioFormatName);

            mtsComboBox3.Text = tmpWMStreamConfig.VideoFormatName;

            // Reverses the hundredths conversion: 2997 gives 29.97. A value outside a control's
            // Minimum..Maximum range, such as a width under 4, makes the Value setter throw
            // ArgumentOutOfRangeException.
            mtsNumericUpDown4.Value = (decimal)(tmpWMStreamConfig.VideoFrameRate / 100d);
            mtsNumericUpDown3.Value = (decimal)tmpWMStreamConfig.VideoBitRate;
            mtsNumericUpDown5.Value = (decimal)tmpWMStreamConfig.VideoWidth;
            mtsNumericUpDown6.Value = (decimal)tmpWMStreamConfig.VideoHeight;
            mtsNumericUpDown2.Value = (decimal)tmpWMStreamConfig.VideoKeyFrame;
            mtsTrackBar4.Value = (int)tmpWMStreamConfig.VideoSmoothness;
            m_cmbxDecoderComplexity.SelectedIndex = (int)tmpWMStreamConfig.VideoComplexity;

            // Recomputed after the controls are filled, because the total is read from the
            // bit-rate control and the audio list text.
            UpdateTotal();
        }

        /*******************************************************
         *  CancelChanges
         *******************************************************/
        public void CancelChanges()
        {
            Release();
        }

        /*******************************************************
         *  UpdateTotal
         *******************************************************/
        public void UpdateTotal()
        {
            m_currentBitRate = CalculateTotalBitRate();

            // With video 300 and an audio text starting with "128", the caption becomes "428Kbps".
            Text = m_currentBitRate.ToString() + "Kbps";
            label13.Text = "Estimated Required Bandwidth: " + m_currentBitRate.ToString() + "kbps + " + m_maxBitRate.ToString() + "kbps";
        }

        /*******************************************************
         *  CalculateTotalBitRate
         *******************************************************/
        public uint CalculateTotalBitRate()
        {
            // A disabled bit-rate control adds 0, so the total then comes only from the audio
            // text.
            m_currentBitRate = mtsNumericUpDown3.Enabled == true ? (uint)mtsNumericUpDown3.Value : 0;

            string text = m_cmbxAudioFormat.Text;
            if (text == null || text.Length == 0)
                return m_currentBitRate;

            // The audio rate comes from the first three characters of the format text. Text
            // shorter than three characters makes Substring throw ArgumentOutOfRangeException, and
            // characters that are not a number make Convert throw FormatException.
            string theStr = text.Substring(0, 3);
            m_currentBitRate += Convert.ToUInt32(theStr);

            return m_currentBitRate;
        }
    }
}
