/*
 * Holds two generations of persisted settings for the GPIO encoder controller. The older form
 * pairs one pin number with one encoder name. The newer form keeps separate input and output
 * tables, with an ON and an OFF action for each input. Each Clone copies the top object memberwise
 * and then clones every array element, so the copy's entries can be edited without touching the
 * original's.
 */
namespace GPIO
{
    public class ObmenoGPIOEncoderControlSettings
    {
        public bool IsActive;

        public string DeviceID;
        public string DeviceName;

        public EncoderMatch[] Encoders;

        #region Clone

        public ObmenoGPIOEncoderControlSettings Clone()
        {
            // MemberwiseClone would share the array reference, so the array is replaced with fresh
            // element clones; Encoders must be non-null because its Length is read.
            var ret = (ObmenoGPIOEncoderControlSettings)MemberwiseClone();
            if (ret != null)
            {
                ret.Encoders = new EncoderMatch[this.Encoders.Length];
                for (int i = 0; i < this.Encoders.Length; i++)
                {
                    ret.Encoders[i] = this.Encoders[i].Clone();
                }
            }
            return ret;
        }

        #endregion


        /// <summary>
        /// One pin number serves as both input and output, bound to an encoder by name; the loader
        /// turns each entry into one input and one output configuration.
        /// </summary>
        public class EncoderMatch
        {
            public int InOutNo;
            public string EncoderName;

            #region Clone

            public EncoderMatch Clone()
            {
                return (EncoderMatch)MemberwiseClone();
            }

            #endregion
        }
    }


    public class ObmenoGPIOEncoderControlSettings2
    {
        public bool IsActive;

        public string DeviceID;
        public string DeviceName;

        public InputConfiguration[] InputSettings;

        public OutputConfiguration[] OutputSettings;

        #region Clone

        public ObmenoGPIOEncoderControlSettings2 Clone()
        {
            // Both arrays must be set before cloning, since their Length is read; strings and enum
            // values are carried over as they are.
            var ret = (ObmenoGPIOEncoderControlSettings2)MemberwiseClone();
            if (ret != null)
            {
                ret.InputSettings = new InputConfiguration[this.InputSettings.Length];
                for (int i = 0; i < this.InputSettings.Length; i++)
                {
                    ret.InputSettings[i] = this.InputSettings[i].Clone();
                }
                ret.OutputSettings = new OutputConfiguration[this.OutputSettings.Length];
                for (int i = 0; i < this.OutputSettings.Length; i++)
                {
                    ret.OutputSettings[i] = this.OutputSettings[i].Clone();
                }
            }
            return ret;
        }

        #endregion

        public class InputConfiguration
        {
            public int No;

            public string EncoderName;

            /// <summary>
            /// Action taken when the input turns on; OFF_Action is taken when it turns off.
            /// </summary>
            public InputStateActionType ON_Action;

            public InputStateActionType OFF_Action;

            #region Clone

            public InputConfiguration Clone()
            {
                return (InputConfiguration)MemberwiseClone();
            }

            #endregion
        }

        public class OutputConfiguration
        {
            public int No;
            public string EncoderName;

            #region Clone

            public OutputConfiguration Clone()
            {
                return (OutputConfiguration)MemberwiseClone();
            }

            #endregion
        }
    }

}
