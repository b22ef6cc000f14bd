/*
 * Shows one gain control per audio channel of the ingest manager's current encoder, loading
 * starting gains and the lock flag from the encoder's compression object when it implements
 * IMIAudio. Every gain change, or a toggle of the lock box, writes all gains back through that
 * same interface. Encoder-level statistics events feed per-channel PPM levels into the controls;
 * the handler is moved onto the UI thread and is detached when the form closes. The uiUpdating
 * flag blocks writes and level updates while the controls are built, and _suppressEvents stops
 * re-entry while linked mode shifts the other channels.
 */
using System;
using System.Windows.Forms;

using Engine.Utility.Language;

using IngestCoreLib;

using Engine.Encoding;
using Engine.Controls;
using System.Collections.Generic;
using System.Drawing;

namespace Engine.Forms.Audio
{
    public class FrmAudio : FrmMI2Base
    {
        #region Declarations

        /// <summary>
        /// Set only when the encoder's Compression implements IMIAudio; while it is null, _setGains
        /// sends nothing.
        /// </summary>
        IMIAudio iMIAudio;
        /// <summary>
        /// Linked mode sets other controls' GainValue, which raises GainValueChanged again; this
        /// flag makes those nested calls return at once.
        /// </summary>
        bool _suppressEvents;
        IIngestEncoder currentIngestEncoder;
        List<CtrlInputGainItem> gainControls;
        IObmenoLanguageProvider lang;
        IIngestManager ingestManager;
        IIngestEncoderFactory encoderFactory;
        /// <summary>
        /// True while the constructor and AddGains build the controls. If there is no current
        /// encoder, AddGains returns before clearing it, so lock toggles never write gains and
        /// statistics are never subscribed.
        /// </summary>
        bool uiUpdating;

        #endregion

        #region Construction / Destruction

        public FrmAudio(IObmenoLanguageProvider lang, IIngestManager mng, IIngestEncoderFactory encFactory)
        {
            // Set before InitializeComponent so a CheckedChanged raised during setup does not
            // reach _setGains.
            uiUpdating = true;

            this.lang = lang;
            ingestManager = mng;
            encoderFactory = encFactory;

            InitializeComponent();
            SetLanguageTexts();
            gainControls = new List<CtrlInputGainItem>(4);
            AddGains(ingestManager);
        }

        private void SetLanguageTexts()
        {
            if (lang == null)
                return;

            this.Text = lang.GetStatement("MSG_CAPTION_DETAILS", "Audio Gain Control");
            cbxLocked.Text = lang.GetStatement("MSG_UTL_RTM_UNLOCK", "Unlock");
            cbxFollow.Text = lang.GetStatement("MSG_CAPTION_DETAILS", "Linked");
        }

        private void AddGains(IIngestManager manager)
        {
            if (manager.CurrentEncoder == null)
                return;

            uiUpdating = true;

            var encoder = manager.CurrentEncoder;
            currentIngestEncoder = encoder;

            lblEncoder.Text = encoder.Name;
            lblEncoder.Paint += paintGroupRect;

            int audioNo = 0;

            // The channel count comes from the source's "NumberOfChannels" parameter; with
            // AudioSourceID 0 or a null value, audioNo stays 0 and no gain controls are created.
            if (encoder.EncoderPlugin.AudioSourceID != 0)
            {
                _MIParameter param = new _MIParameter();
                int ret = encoder.EncoderPlugin.GetSourceParameter2(encoder.EncoderPlugin.AudioSourceID, "NumberOfChannels", null, ref param);

                if (param.Value != null)
                    audioNo = Convert.ToInt32(param.Value);
            }

            int[] gains = null;

            bool locked = false;

            if (encoder.Compression != null && encoder.Compression is IMIAudio)
            {
                iMIAudio = (IMIAudio)encoder.Compression;

                object g = null;
                // Fills a per-channel gain array and the lock flag; channels beyond the returned
                // array keep the control's default gain.
                iMIAudio.GetGains(ref g, ref locked);

                if (g != null)
                    gains = (int[])g;
            }

            SuspendLayout();

            for (int i = 0; i < audioNo; i++)
            {
                CtrlInputGainItem ib = new CtrlInputGainItem();
                ib.Dock = DockStyle.Left;
                ib.ChannelNo = i + 1;

                if (gains != null && i < gains.Length)
                    ib.GainValue = (int)gains[i];

                ib.GainValueChanged += ib_GainValueChanged;
                ib.Paint += paintGroupRect;

                ctrlPnlAudioGain.Controls.Add(ib);
                // With DockStyle.Left, bringing each new control to the front docks it right of
                // the earlier ones, so channel 1 ends up leftmost.
                ib.BringToFront();

                gainControls.Add(ib);
            }

            ResumeLayout();
            // This raises CheckedChanged, but uiUpdating is still true, so the handler does not
            // write the gains back.
            cbxLocked.Checked = locked;

            uiUpdating = false;

            // Subscribed only once the controls exist; FrmAudio_FormClosing removes it.
            encoderFactory.Events.OnEncoderStatistics += Events_OnEncoderStatistics;
        }

        private void Events_OnEncoderStatistics(Engine.Encoding.IIngestEncoder encoder, Engine.Encoding.IIngestProfile profile, ref _MICompressionStatistics stats)
        {
            // Only statistics with a null profile, the encoder-level ones, carry the levels shown
            // here.
            if (profile != null)
                return;

            if (InvokeRequired)
            {
                // The ref stats is copied into the argument list, so the UI-thread call works on a
                // snapshot of it.
                BeginInvoke(new EncoderStatistics(Events_OnEncoderStatistics), encoder, profile, stats);
                return;
            }

            if (uiUpdating)
                return;

            if (encoder == currentIngestEncoder && stats.PPM != null)
            {
                int[] gains = (int[])stats.PPM;
                // E.g. 8 PPM values and 2 channel controls update only the first 2; extra controls
                // keep their last level.
                int gainLen = Math.Min(gains.Length, gainControls.Count);

                for (int i = 0; i < gainLen; i++)
                    gainControls[i].AudioValue = gains[i];
            }
        }

        private void _setGains()
        {
            if (iMIAudio != null)
            {
                int[] gains = new int[ctrlPnlAudioGain.Controls.Count];

                for (int i = 0; i < gainControls.Count; i++)
                {
                    gains[i] = gainControls[i].GainValue;
                }

                // Gains go out in channel order, together with the current lock state.
                iMIAudio.SetGains(gains, cbxLocked.Checked);
            }
        }

        private void ib_GainValueChanged(CtrlInputGainItem sender, int currentValue, int oldValue)
        {
            if (_suppressEvents)
                return;

            _suppressEvents = true;

            if (cbxFollow.Checked)
            {
                // E.g. the sender moves from 3 to 5, so diff is 2; a channel at 23 becomes 25 and
                // is clamped to 24, so that channel's offset from the others changes.
                int diff = currentValue - oldValue;

                for (int i = 0; i < gainControls.Count; i++)
                {
                    var ctrl = gainControls[i];

                    int value = ctrl.GainValue;

                    if (ctrl != sender)
                    {
                        value += diff;
                        if (value > 24)
                            value = 24;
                        else if (value < -24)
                            value = -24;

                        ctrl.GainValue = value;
                    }

                }
            }

            // Runs whether or not linked is on, and only once after all controls are adjusted,
            // because the nested change events were suppressed.
            _setGains();
            _suppressEvents = false;
        }

        private void cbLocked_CheckedChanged(object sender, EventArgs e)
        {
            if (!uiUpdating)
                _setGains();
        }

        /// <summary>
        /// Draws an etched 3D border around the client area of the encoder label and of each gain
        /// control.
        /// </summary>
        private void paintGroupRect(object sender, PaintEventArgs e)
        {
            Control c = (Control)sender;

            ControlPaint.DrawBorder3D(
                e.Graphics,
                new Rectangle(c.ClientRectangle.X, c.ClientRectangle.Y, c.ClientRectangle.Width, c.ClientRectangle.Height),
                Border3DStyle.Etched);
        }

        private void FrmAudio_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Without this, the factory's event would keep calling into the closed form.
            encoderFactory.Events.OnEncoderStatistics -= Events_OnEncoderStatistics;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            
                components.Dispose();
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAudio));
            this.ctrlPnlAudioInputBottom = new Elnenor.Forms.Controls.MtsPanel();
            this.cbxLocked = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.cbxFollow = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.ctrlPnlAudioGain = new Elnenor.Forms.Controls.MtsPanel();
            this.lblEncoder = new Elnenor.Forms.Controls.MtsLabel();
            this.ctrlPnlAudioInputBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctrlPnlAudioInputBottom
            // 
            this.ctrlPnlAudioInputBottom.Controls.Add(this.cbxLocked);
            this.ctrlPnlAudioInputBottom.Controls.Add(this.cbxFollow);
            this.ctrlPnlAudioInputBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ctrlPnlAudioInputBottom.Location = new System.Drawing.Point(0, 243);
            this.ctrlPnlAudioInputBottom.Name = "ctrlPnlAudioInputBottom";
            this.ctrlPnlAudioInputBottom.Size = new System.Drawing.Size(84, 30);
            this.ctrlPnlAudioInputBottom.TabIndex = 0;
            // 
            // cbxLocked
            // 
            this.cbxLocked.AutoSize = true;
            this.cbxLocked.Location = new System.Drawing.Point(51, 8);
            this.cbxLocked.Name = "cbxFollow";
            this.cbxLocked.Size = new System.Drawing.Size(99, 18);
            this.cbxLocked.TabIndex = 4;
            this.cbxLocked.Text = "cbFollow_Linked";
            this.cbxLocked.UseVisualStyleBackColor = true;
            this.cbxLocked.CheckedChanged += new System.EventHandler(this.cbLocked_CheckedChanged);
            // 
            // cbxFollow
            // 
            this.cbxFollow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbxFollow.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbxFollow.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.cbxFollow.Location = new System.Drawing.Point(4, 6);
            this.cbxFollow.Name = "cbxLocked";
            this.cbxFollow.Size = new System.Drawing.Size(37, 20);
            this.cbxFollow.TabIndex = 3;
            this.cbxFollow.Text = "Linked";
            this.cbxFollow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbxFollow.UseVisualStyleBackColor = true;
            // 
            // ctrlPnlAudioGain
            // 
            this.ctrlPnlAudioGain.AutoSize = true;
            this.ctrlPnlAudioGain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlPnlAudioGain.Location = new System.Drawing.Point(0, 25);
            this.ctrlPnlAudioGain.Name = "ctrlPnlAudioGain";
            this.ctrlPnlAudioGain.Size = new System.Drawing.Size(84, 218);
            this.ctrlPnlAudioGain.TabIndex = 1;
            // 
            // lblEncoder
            // 
            this.lblEncoder.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblEncoder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblEncoder.Location = new System.Drawing.Point(0, 0);
            this.lblEncoder.Name = "lblEncoder";
            this.lblEncoder.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblEncoder.Size = new System.Drawing.Size(84, 25);
            this.lblEncoder.TabIndex = 2;
            this.lblEncoder.Text = "Encoder Name";
            this.lblEncoder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmAudio
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(84, 273);
            this.Controls.Add(this.ctrlPnlAudioGain);
            this.Controls.Add(this.lblEncoder);
            this.Controls.Add(this.ctrlPnlAudioInputBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAudio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Audio Gain Control";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmAudio_FormClosing);
            this.ctrlPnlAudioInputBottom.ResumeLayout(false);
            this.ctrlPnlAudioInputBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        System.ComponentModel.IContainer components;

        Elnenor.Forms.Controls.MtsPanel ctrlPnlAudioInputBottom;
        Elnenor.Forms.Controls.MtsPanel ctrlPnlAudioGain;
        Elnenor.Forms.Controls.ObmenoCheckBox cbxFollow;
        Elnenor.Forms.Controls.ObmenoCheckBox cbxLocked;
        Elnenor.Forms.Controls.MtsLabel lblEncoder;
    }
}
