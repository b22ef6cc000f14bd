/*
 * Pairs a TimeRequestDataType with display text, so ToString shows the text while equality
 * compares only DataType. The implicit conversions in both directions let it stand in for the bare
 * enum value.
 */
using Engine.ExternalDevice.Sony9Pin;

namespace IngestSupport
{
    internal struct TimeRequestValue
    {
        public TimeRequestDataType DataType;
        private string displayText;

        public TimeRequestValue(TimeRequestDataType dataType, string text)
        {
            DataType = dataType;
            displayText = text;
        }

        public override string ToString()
        {
            return displayText;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (obj is TimeRequestValue)
                return ((TimeRequestValue)obj).DataType == DataType;

            // A boxed TimeRequestDataType with the same value also counts as equal.
            return obj is TimeRequestDataType && (TimeRequestDataType)obj == DataType;
        }

        public static implicit operator TimeRequestValue(TimeRequestDataType dataType)
        {
            // A value made this way has null display text, so ToString returns null.
            return new TimeRequestValue(dataType, null);
        }

        public static implicit operator TimeRequestDataType(TimeRequestValue value)
        {
            return value.DataType;
        }
    }
}
