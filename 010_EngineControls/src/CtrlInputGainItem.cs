/*
 * A gain strip for one input channel. A vertical track bar sets the gain from -24 to +24, a label
 * mirrors its value, Reset sets it back to 0, and a meter shows the incoming level. When the user
 * moves the bar, GainValueChanged is raised with the new and previous values. Values set through
 * GainValue update the display but raise no event.
 */
using System;
using System.Windows.Forms;

using Elnenor.Forms.Utils;
using Ingest.Services;
using Engine.Utility.Language;

namespace Engine.Controls
{
    public partial class CtrlInputGainItem : Elnenor.Forms.Controls.MtsUserControl
    {
        public delegate void ValueChangedHandler(CtrlInputGainItem sender, int val, int oldval);
        public event ValueChangedHandler GainValueChanged;

        private int m_ChannelNo;
        private int m_OldGainValue;
        private bool m_SettingGainValue = false;

        public CtrlInputGainItem()
        {
            this.InitializeComponent();
            loadLanguageTexts();

            m_vmtAudioInput.SingleBar = true;
            m_vmtAudioInput.EnableContextMenu = false;
            m_tbrRight.Value = 0;
        }

        private void loadLanguageTexts()
        {
            IObmenoLanguageProvider iLanguageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();

            // With no language provider, the button keeps its designer text.
            if (iLanguageProvider == null)
                return;

            m_btnReset.Text = iLanguageProvider.GetStatement("General", "Reset");
        }

        public int ChannelNo
        {
            get { return m_ChannelNo; }
            set
            {
                m_ChannelNo = value;
                m_lblCaption.Text = m_ChannelNo.ToString();
            }
        }

        public int AudioValue
        {
            set
            {
                // Only the second coordinate carries the level and the first is fixed at 0. The
                // constructor has already switched the meter to a single bar.
                m_vmtAudioInput.Values = new System.Drawing.Point(0, value);
            }
        }

        public int GainValue
        {
            get { return m_tbrRight.Value; }
            set
            {
                // The flag makes the ValueChanged handler return before raising GainValueChanged,
                // so updates made from code are not reported as user edits.
                m_SettingGainValue = true;
                m_tbrRight.Value = value;
                m_SettingGainValue = false;
            }
        }

        private void m_btnReset_Click(object sender, EventArgs e)
        {
            // This goes through the track bar's ValueChanged path like a user move, so the reset
            // is reported through GainValueChanged.
            m_tbrRight.Value = 0;
        }

        private void m_tbrRight_ValueChanged(object sender, EventArgs e)
        {
            m_lblRightValue.Text = m_tbrRight.Value.ToString();

            // The old value is recorded even for silent updates. After GainValue = 6, a user move
            // to 9 reports 9 with old value 6.
            int iOldValue = m_OldGainValue;
            m_OldGainValue = m_tbrRight.Value;

            if (m_SettingGainValue)
                return;

            if(GainValueChanged != null)
                GainValueChanged(this, m_tbrRight.Value, iOldValue);
        }
    }
}
