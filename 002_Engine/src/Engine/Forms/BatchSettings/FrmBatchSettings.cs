/*
 * Edits a BatchCaptureSettings object in place through a modal dialog. The constructor fills the
 * timecode, framerate and port lists, applies localized texts, then copies each stored value into
 * its control, raising a too-low preroll to the control minimum and falling back to the first list
 * entry when a stored framerate or port is not offered. btnOK_Click writes the control values back
 * into the same object and closes with OK, while Cancel closes without writing. The checkbox
 * handlers keep split-on-jump and encoder-timecode capture mutually exclusive and enable the
 * threshold box only while splitting.
 */
using Engine.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using Elnenor.Communication.COM;
using Engine.ExternalDevice.Sony9Pin;

namespace Engine.Forms.BatchSettings
{
    public partial class FrmBatchSettings : FrmMI2Base
    {
        /// <summary>
        /// Caller's own instance; OK mutates it directly, so the caller reads results from it after
        /// ShowDialog.
        /// </summary>
        private BatchCaptureSettings _BatchSettings;

        public FrmBatchSettings(BatchCaptureSettings _BatchSettings)
            : base()
        {
            InitializeComponent(); 

            this._BatchSettings = _BatchSettings;

            // Lists must be filled before the selections below can match anything;
            // InitializeFrameratesCombobox also creates availableFramerates, which the constructor
            // searches later.
            InitializeComboBoxes();

            InitializeFrameratesCombobox();

            AssignLanguageStrings();

            // Runs after the field assignment because it reads _BatchSettings.Port to pick the
            // selection.
            FillComboBoxForCOMPort();

            // Stored values must fit the designer ranges (handles 0 to 250, port delay 10 to 30)
            // or NumericUpDown throws ArgumentOutOfRangeException.
            nudHandleIn.Value = _BatchSettings.HandleIn;
            nudHandleOut.Value = _BatchSettings.HandleOut;
            nudPortDelay.Value = _BatchSettings.PortDelay;

            // A stored preroll of 0 is shown as 5, the designer minimum, and OK would then save 5.
            if (_BatchSettings.Preroll >= nudPreroll.Minimum)
            {
                nudPreroll.Value = _BatchSettings.Preroll;
            }
            else
            {
                nudPreroll.Value = nudPreroll.Minimum;
            }

            cbTimeCode.SelectedItem = (IngestSupport.TimeRequestValue)_BatchSettings.TCType;
          
            // Exact double comparison: a stored 30 selects index 1, while 29.97 matches nothing
            // and falls back to index 0, 25 fps.
            var matchingFramerate = availableFramerates.FirstOrDefault(t => t.Framerate == _BatchSettings.Framerate);
            if(matchingFramerate != null)
            {
                comboFramerate.SelectedIndex = availableFramerates.IndexOf(matchingFramerate);
            } 
            else
            {
                comboFramerate.SelectedIndex = 0;
            }
           
            // Assigned after the framerate selection so the enable state set by
            // comboFramerate_SelectedIndexChanged is already in place.
            cbDropFrame.Checked = _BatchSettings.IsDropFrame;
            // These assignments fire the CheckedChanged handlers; if both are stored true, the
            // second assignment wins: encoder timecode ends checked and split ends unchecked and
            // disabled.
            cbSplitOnTCJump.Checked = _BatchSettings.SplitWhenTCJump;
            nudJumpThreshold.Value = _BatchSettings.JumpThresholdFrames;
            cbUseTCForCapture.Checked = _BatchSettings.UseEncoderTCForCapture;
        }

        private void FillComboBoxForCOMPort()
        {
            // The returned list is extended in place, giving USB first, then the detected ports,
            // then LPT1 and LPT2.
            var availablePorts = MtsCOMPortElnenorPort.GetAvailablePorts();

            availablePorts.Insert(0, new COMPortInfo("USB", ""));
            availablePorts.Add(new COMPortInfo("LPT1", ""));
            availablePorts.Add(new COMPortInfo("LPT2", ""));

            comboPort.DisplayMember = "Name";
            comboPort.ValueMember = "Name";
            comboPort.DataSource = availablePorts;

            var isRegularCom = availablePorts.FirstOrDefault(c => c.Name == _BatchSettings.Port);
            if (isRegularCom != null)
            {
                comboPort.SelectedValue = _BatchSettings.Port;
            }
            else
            {
                // The three added entries guarantee at least one item, so a port that is missing
                // from the list, or null, selects USB.
                if (comboPort.Items.Count > 0)
                {
                    comboPort.SelectedIndex = 0;
                }
            }
        }

        private void InitializeComboBoxes()
        {
            cbTimeCode.Items.Clear();
            // Item order sets the indexes; TIMER2 at index 0 is the default selection.
            cbTimeCode.Items.Add(new IngestSupport.TimeRequestValue(TimeRequestDataType.TIMER2, "tcTOD"));
            cbTimeCode.Items.Add(new IngestSupport.TimeRequestValue(TimeRequestDataType.TIMER1, "tcREEL"));
            cbTimeCode.Items.Add(new IngestSupport.TimeRequestValue(TimeRequestDataType.LTC_TIME, "tcSMPTE"));
            cbTimeCode.SelectedIndex = 0;
        }

        private void AssignLanguageStrings()
        {
            // Without a registered provider the designer placeholder texts stay visible.
            var provider = Ingest.Services.ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();

            if (provider == null)
            {
                return;
            }

            this.Text = provider.GetStatement("RFrmBatch", "sText");
            btnOK.Text = provider.GetStatement("RFrmBatch", "btnOK");
            btnCancel.Text = provider.GetStatement("RFrmBatch", "btnCancle");
            lblHandleIn.Text = provider.GetStatement("RFrmBatch", "lblHandleIn");
            lblHandleOut.Text = provider.GetStatement("RFrmBatch", "lblHandleOut");
            lblPreroll.Text = provider.GetStatement("RFrmBatch", "lblPreroll");
            lblPortDelay.Text = provider.GetStatement("RFrmBatch", "lblPortDelay");
            lblPort.Text = provider.GetStatement("RFrmBatch", "lblPortValue");
            // The three unit labels share one language key.
            lblHandleFrames.Text = provider.GetStatement("RFrmBatch", "lblFrames");
            lblGpFrames.Text = provider.GetStatement("RFrmBatch", "lblFrames");
            lblMsTimeout.Text = provider.GetStatement("RFrmBatch", "lblFrames");

            lblTimeCodeSource.Text = provider.GetStatement("RFrmBatch", "lblTimeCodeSource");
            cbDropFrame.Text = provider.GetStatement("RFrmBatch", "cbDropFrame");
            cbSplitOnTCJump.Text = provider.GetStatement("RFrmBatch", "cbSplitOnTCJump");
            lblFramerate.Text = provider.GetStatement("RFrmBatch", "lblFramerate");
            cbUseTCForCapture.Text = provider.GetStatement("RFrmBatch", "cbUseTCForCapture");

            lblJumpThreshold.Text = provider.GetStatement("RFrmBatch", "lblJumpThreshold");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _BatchSettings.HandleIn = (int)nudHandleIn.Value;
            _BatchSettings.HandleOut = (int)nudHandleOut.Value;
            _BatchSettings.Preroll = (int)nudPreroll.Value;
            // SelectedValue comes from ValueMember "Name"; as string yields null when nothing is
            // selected.
            _BatchSettings.Port = comboPort.SelectedValue as string;
            _BatchSettings.PortDelay = (int)nudPortDelay.Value;

            _BatchSettings.TCType = (((IngestSupport.TimeRequestValue)cbTimeCode.SelectedItem).DataType);
            _BatchSettings.Framerate = ((FramerateOption)comboFramerate.SelectedItem).Framerate;
           
            _BatchSettings.IsDropFrame = cbDropFrame.Checked;
            _BatchSettings.SplitWhenTCJump = cbSplitOnTCJump.Checked;
            _BatchSettings.UseEncoderTCForCapture = cbUseTCForCapture.Checked;
            _BatchSettings.JumpThresholdFrames = (int)nudJumpThreshold.Value;

            // Settings have already been written, so the caller can read them once ShowDialog
            // returns OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // No field is written, so the caller's settings keep their previous values.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }


        private void comboFramerate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is 25 fps, so drop frame is only offered for 30 and 24; switching to 25 also
            // unchecks it, saving IsDropFrame as false.
            cbDropFrame.Enabled = (comboFramerate.SelectedIndex > 0);
            if (comboFramerate.SelectedIndex < 1)
                cbDropFrame.Checked = false;
        }

        private void cbSplitOnTCJump_CheckedChanged(object sender, EventArgs e)
        {
            // Checking split forces encoder timecode off and locks it; unchecking unlocks it but
            // does not restore its earlier state.
            if (cbSplitOnTCJump.Checked)
            {
                cbUseTCForCapture.Checked = false;
                cbUseTCForCapture.Enabled = false;
                nudJumpThreshold.Enabled = true;
            }
            else
            {
                cbUseTCForCapture.Enabled = true;
                nudJumpThreshold.Enabled = false;
            }
        }

        private void cbUseTCForCapture_CheckedChanged(object sender, EventArgs e)
        {
            // The return skips re-enabling split, which stays locked until encoder timecode is
            // unchecked.
            if (cbUseTCForCapture.Checked)
            {
                cbSplitOnTCJump.Checked = false;
                cbSplitOnTCJump.Enabled = false;
                return;
            }
            cbSplitOnTCJump.Enabled = true;
        }

        private class FramerateOption
        {
            /// <summary>
            /// Compared with == against the stored framerate when the dialog opens.
            /// </summary>
            public System.Double Framerate;
            public string Label;

            public FramerateOption(double framerate, string displayString)
            {
                this.Framerate = framerate;
                this.Label = displayString;
            }

            /// <summary>
            /// The combo box has no DisplayMember, so this text is what the list shows.
            /// </summary>
            public override string ToString()
            {
                return Label;
            }
        }

        List<FramerateOption> availableFramerates;

        private void InitializeFrameratesCombobox()
        {
            // Insertion order fixes the indexes that the constructor fallback and the drop-frame
            // handler depend on.
            availableFramerates = new List<FramerateOption>(3);

            availableFramerates.Add(new FramerateOption(25, "25 fps"));
            availableFramerates.Add(new FramerateOption(30, "30 fps"));
            availableFramerates.Add(new FramerateOption(24, "24 fps"));

            for (int i = 0; i < availableFramerates.Count; i++)
            {
                comboFramerate.Items.Add(availableFramerates[i]);
            }

            comboFramerate.SelectedIndex = 0;
        }

        private void lblJumpThreshold_Click(object sender, EventArgs e)
        {

        }
    }
}
