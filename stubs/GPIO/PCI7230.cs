// Stand-in for the Adlink PCI-7230 GPIO card wrapper (16 isolated inputs, 16 outputs), which needs
// the card and its driver. No hardware: Input holds lines a test sets, Output the lines the plug-in
// writes; setting Input raises OnInputState as the card's interrupt did. Compiled into the GPIO
// plug-in only (005_GPIO/GPIO.csproj).
using System;

namespace GPIO.Adlink
{
    public delegate void InputStateChange(UInt16 value);

    public class PCI7230 : IDisposable
    {
        UInt16 m_Input;

        public event InputStateChange OnInputState;

        /// <summary>The card last opened by InitCard, for a test to reach its lines.</summary>
        public static PCI7230 Opened { get; private set; }

        public bool InitCard(int cardNo)
        {
            Opened = this;
            return true;
        }

        /// <summary>The input lines; set it to raise OnInputState with the new mask.</summary>
        public UInt16 Input
        {
            get { return m_Input; }
            set
            {
                m_Input = value;
                OnInputState?.Invoke(value);
            }
        }

        /// <summary>The output lines as last written.</summary>
        public UInt16 Output { get; set; }

        public void Dispose()
        {
            if (Opened == this)
                Opened = null;
            OnInputState = null;
        }
    }
}
