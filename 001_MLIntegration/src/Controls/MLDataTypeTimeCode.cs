/*
 * Timecode cell type: values show as the TimeCode's own text and are edited in a timecode input
 * box. Saved text is read back as seconds plus an optional frame rate.
 */
using System;
using System.Windows.Forms;
using Engine.Utility;
using Engine.Controls.TimeCodeInput;

namespace MLIntegration.Controls
{
    class MLDataTypeTimeCode : MLDataTypeInfo
    {
        public override object DefaultValue
        {
            // A new zero TimeCode on each read; GetFormattedValue and ParseFormattedValue use the
            // same zero for null or unreadable input.
            get { return new TimeCode(0L); }
        }

        public override Type FormattedValueType
        {
            get { return typeof(String); }
        }

        public override Type ValueType
        {
            get { return typeof(TimeCode); }
        }

        public override Type EditControlType
        {
            get { return typeof(TimecodeInput); }
        }

        public override object GetFormattedValue(object val)
        {
            if (val == null)
                return new TimeCode(0L).ToString();
            return val.ToString();
        }

        public override object ParseFormattedValue(object val)
        {
            if (val == null)
                return new TimeCode(0L);
            if (val is TimeCode)
                return val;
            try
            {
                // Converts the text through TimeCode's explicit conversion from string; if that
                // throws, zero is returned instead.
                return (TimeCode)val.ToString();
            }
            catch
            {
                return new TimeCode(0L);
            }
        }

        internal override void PrepareEditControl(Control ctrl, object value)
        {
            TimecodeInput lst = (TimecodeInput)ctrl;
            lst.TextElignment = HorizontalAlignment.Left;
            try
            {
                lst.Value = (TimeCode)this.ParseFormattedValue(value);
            }
            catch
            {
                lst.Value = (TimeCode)this.DefaultValue;
            }
        }

        public override object DeserializeFromString(string strVal)
        {
            // ValueAsString writes a timecode as d, the total seconds in invariant culture, a
            // semicolon and the frame rate. Here the first part is read as the seconds and the
            // second as the rate, and no parts give TimeCode.Empty.
            string[] paramArr = GetValueParts(strVal);
            if (paramArr == null || paramArr.Length == 0)
                return TimeCode.Empty;
            double val = (double)DeserializNumberValue(paramArr[0]);
            double rate = 100.0;
            if (paramArr.Length > 1)
            {
                // A missing or unparsable rate becomes 100.0.
                if (!double.TryParse(paramArr[1], out rate))
                    rate = 100.0;
            }
            return new TimeCode(val, rate);

        }
    }
}
