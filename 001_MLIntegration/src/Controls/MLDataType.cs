using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Engine.Utility;

namespace MLIntegration.Controls
{
    /// <summary>
    /// This class encapsulates the data type used in the metadata window.
    /// For each supported data type a separate class that extends this type
    /// must be implemented. See MLDataTypeText for reference.
    /// </summary>
    public abstract class MLDataTypeInfo
    {
        private MLField m_Field = null;
        private MLDataType m_DataType;
        /// <summary>
        /// Default format is two fixed decimals. For example, 3.14159 with "F2" gives "3.14".
        /// </summary>
        private string m_Format = "F2";
        
        #region Abstract Members

        /// <summary>
        /// Gets a default value for the data type.
        /// For strings this is string.Empty.
        /// For numbers it is 0. For booleans it is False.
        /// For dates its DateTime.Now and so on.
        /// </summary>
        public abstract object DefaultValue
        {
            get;
        }

        /// <summary>
        /// Gets the Type used to value formatting.
        /// For reference see the MLDataTypeText class.
        /// </summary>
        public abstract Type FormattedValueType
        {
            get;
        }
        /// <summary>
        /// Gets the Type used to value parsing
        /// </summary>
        public abstract Type ValueType
        {
            get;
        }

        /// <summary>
        /// Gets the control type used while editing the type.
        /// Allows for custom controls to be used.
        /// </summary>
        public abstract Type EditControlType
        {
            get;
        }

        /// <summary>
        /// Returns the formatted version of the given value.
        /// The input value will typically be a string or numeric value.
        /// The type of the returned value must be the same as the type 
        /// returned by FormattedValueType
        /// </summary>
        /// <param name="val">input value</param>
        /// <returns>Formatted version of the given value</returns>
        public abstract Object GetFormattedValue(object val);

        /// <summary>
        /// Returns the parsed version of a value.
        /// The input value type must match the return type of FormattedValueType
        /// </summary>
        /// <param name="val">The value to be parsed</param>
        /// <returns>A numeric or string value</returns>
        public abstract Object ParseFormattedValue(object val);

        /// <summary>
        /// Sets the input control with the correct value
        /// </summary>
        /// <param name="ctrl">the input control</param>
        /// <param name="value">the value to be set</param>
        internal abstract void PrepareEditControl(System.Windows.Forms.Control ctrl, object value);

        /// <summary>
        /// Reads a serialized (string) value and returns it in the correct format.
        /// </summary>
        /// <param name="strVal">A serialized (string) value</param>
        /// <returns>The correctly formatted value.</returns>
        public abstract object DeserializeFromString(string strVal);

        #endregion

        #region Fields
        /// <summary>
        /// The profile field associated with this data type instance.
        /// </summary>
        public MLField Field
        {
            get { return m_Field; }
            // Each assignment calls OnFieldChanged, so subclasses can react to a new field.
            protected set
            {
                this.m_Field = value;
                this.OnFieldChanged();
            }
        }

        /// <summary>
        /// The datatype associated with this instance.
        /// </summary>
        public MLDataType DataType
        {
            get { return m_DataType; }
            private set { m_DataType = value; }
        }

        /// <summary>
        /// Format pattern to be used when formatting a value.
        /// </summary>
        public string Format
        {
            get { return m_Format; }
            protected set { m_Format = value; }
        }

        #endregion

        #region Type Methods

        /// <summary>
        /// Returns a datatype instance within the correct context.
        /// </summary>
        /// <param name="typ"></param>
        /// <returns></returns>
        public static MLDataTypeInfo Create(MLDataType typ)
        {

            // Data types not listed in the switch give null. The DataType property is set only
            // when an instance was created.
            MLDataTypeInfo result = null;
            switch (typ)
            {
                case MLDataType.Text:
                    result = new MLDataTypeText();
                    break;
                case MLDataType.Date:
                case MLDataType.Time:
                case MLDataType.DateTime:
                    result = new MLDataTypeDateTime();
                    break;
                case MLDataType.Decimal:
                case MLDataType.Int:
                    result = new MLDataTypeDecimal();
                    break;
                case MLDataType.Boolean:
                    result = new MLDataTypeBool();
                    break;
                case MLDataType.TimeCode:
                    result = new MLDataTypeTimeCode();
                    break;
            }
            if (result != null)
                result.DataType = typ;
            return result;

        }

        /// <summary>
        /// Returns a proper MLDataType for the given type.
        /// </summary>
        /// <param name="typ">A CLR type (optional <c>null</c>).</param>
        /// <returns>MLDataType object.</returns>
        public static MLDataType GetMLDataTypeForType(Type typ)
        {
            if (typ == null)
                return MLDataType.Text;

            // Both int and Int64 map to Int. Unknown types and null fall back to Text.
            if (typ == typeof(int) || typ == typeof(Int64))
                return MLDataType.Int;
            if (typ == typeof(decimal))
                return MLDataType.Decimal;
            if (typ == typeof(DateTime))
                return MLDataType.DateTime;
            if (typ == typeof(bool))
                return MLDataType.Boolean;
            if (typ == typeof(TimeCode))
                return MLDataType.TimeCode;

            return MLDataType.Text;
        }

        /// <summary>
        /// Returns the MLDataType in use by the given field.
        /// </summary>
        /// <param name="field">The field to be inspected.</param>
        /// <returns>The data type.</returns>
        public static MLDataType GetDataType(MLField field)
        {
            MLDataType typ = MLDataType.Text;
            switch (field.FieldType)
            {
                case CasFieldType.String:
                case CasFieldType.Text:
                case CasFieldType.RTF:
                    typ = MLDataType.Text;
                    break;
                case CasFieldType.Boolean:
                    typ = MLDataType.Boolean;
                    break;
                case CasFieldType.Date:
                case CasFieldType.Time:
                    {
                        // For Date and Time fields, the control type refines the kind. A
                        // TimePicker maps to TimeCode, not Time. Other controls stay DateTime.
                        typ = MLDataType.DateTime;
                        if (field.ControlType == CasControlType.DatePicker)
                            typ = MLDataType.Date;
                        else if (field.ControlType == CasControlType.DateTimePicker)
                            typ = MLDataType.DateTime;
                        else if (field.ControlType == CasControlType.TimePicker)
                            typ = MLDataType.TimeCode;
                    }
                    break;
                case CasFieldType.Decimal:
                    typ = MLDataType.Decimal;
                    break;
                case CasFieldType.Number:
                    typ = MLDataType.Int;
                    break;
            }
            return typ;
        }

        /// <summary>
        /// Returns a datatype instance of the correct type in the given context.
        /// This means that the necessary information from the values of the given 
        /// field object are taken into account when determining the data type as well
        /// as further field object specific adjustments.
        /// </summary>
        /// <param name="field">The field for which we want a data type.</param>
        /// <returns>A data type that suits the given field.</returns>
        public static MLDataTypeInfo Create(MLField field)
        {
            // Fields with control type None always get text editing, whatever their field type.
            if (field.ControlType == CasControlType.None) // Used for file browsing.
            {
                return new MLDataTypeText() { Field = field };
            }
            MLDataType typ = GetDataType(field);
            // Null for a data type without an implementation, and then setting Field throws a
            // NullReferenceException.
            var dataType = Create(typ);
            dataType.Field = field;
            return dataType;
        }
        
        #endregion
        
        #region Implementation

        /// <summary>
        /// Splits a serialized string by the special conventional characters
        /// </summary>
        /// <param name="strVal">A serialized string</param>
        /// <returns>An array of serialized values</returns>
        protected static string[] GetValueParts(string strVal)
        {
            // Null or empty input gives null, not an empty array.
            if (string.IsNullOrEmpty(strVal))
                return null;
            return strVal.Split(new char[] { ';' });
        }

        /// <summary>
        /// Converts a string to an IEEE 754 - 1985 double value. The actual conversion takes into account
        /// that the decimal separator can be either '.' or ',' characters.
        /// </summary>
        /// <param name="input">A string containing a value representable as a double value.</param>
        /// <returns>The string converted to double.</returns>
        private static double StringToDouble(string input)
        {
            // Return the converted double.
            return double.Parse(input, SeparatorCulture(input));
        }

        /// <summary>
        /// An invariant culture whose decimal separator is the last '.' or ',' in the input, or '.'.
        /// </summary>
        private static System.Globalization.CultureInfo SeparatorCulture(string input)
        {
            // The last '.' or ',' is taken as the decimal separator. For example, "1,5" parses as
            // 1.5. The group separator stays the invariant ',', so "1.234,5" with ',' as the
            // decimal separator makes Parse throw.
            var decimalSeparatorIndex = input.LastIndexOfAny(new[] { ',', '.' });

            // Try to find the correct decimal separator. Could be both ',' or '.'. If none is provided use '.'.
            var decimalSeparator = decimalSeparatorIndex >= 0 ? input[decimalSeparatorIndex] : '.';

            // We will be performing a InvariantCulture conversion, so we need to change the culture info.
            // Clone the invariant culture info (making a read/writeable copy).
            var ci = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();

            // Set the decimal separator.
            ci.NumberFormat.NumberDecimalSeparator = decimalSeparator.ToString(System.Globalization.CultureInfo.InvariantCulture);

            return ci;
        }
        
        /// <summary>
        /// Deserializes a serialized number value, that has been serialized with the MLDataTypeDecimal.DeserializeFromString()
        /// method.
        /// </summary>
        /// <param name="serVal">Serialized number value</param>
        /// <returns>The deserialized number value or null if serVal is null, empty or could not be deserialized.</returns>
        protected static object DeserializNumberValue(string serVal)
        {
            // The first character is a type tag and the rest is the value. For example, "i42"
            // gives int 42 and "m2.5" gives decimal 2.5. A one-character string, an unknown tag,
            // or a failed parse returns the input string unchanged.
            if (string.IsNullOrEmpty(serVal))
                return null;
            char tsign = serVal[0];
            string val = null;
            if (serVal.Length > 1)
                val = serVal.Substring(1, serVal.Length - 1);
            if (val == null)
                return serVal;
            try
            {
                switch (tsign)
                {
                    case 's':
                        return val;
                    case 'i':
                        return int.Parse(val);
                    case 'l':
                        return Int64.Parse(val);
                    case 'd':
                        return StringToDouble(val);
                    case 'f':
                        // ValueAsString writes float and decimal in the current culture, so like 'd'
                        // the last '.' or ',' is the decimal separator.
                        return float.Parse(val, SeparatorCulture(val));
                    case 'm':
                        return decimal.Parse(val, SeparatorCulture(val));
                }
            }
            catch { }
            return serVal;
        }

        #endregion

        #region Event Handlers 

        protected virtual void OnFieldChanged()
        {
            // When extending this class this method can be overloaded 
            // to provide more functionality when a field is set.
        }
        #endregion

    }

    #region Datatypes Implementation

    /// <summary>
    /// Provides Text as the formatted value
    /// </summary>
    internal class MLDataTypeText : MLDataTypeInfo
    {
        #region Properties

        public override object DefaultValue
        {
            get { return string.Empty; }
        }

        public override Type FormattedValueType
        {
            get { return typeof(string); }
        }


        public override Type ValueType
        {
            get { return typeof(string); }
        }

        public override Type EditControlType
        {
            get { return typeof(MLTextEditingControl); }
        }

        #endregion

        #region Constructors
            
        public MLDataTypeText() : base() { }

        #endregion

        #region Methods

        public override object GetFormattedValue(object val)
        {
            // A null value shows as an empty string, the default for this type.
            if (val == null)
                return DefaultValue;
            return val.ToString();
        }

        public override object ParseFormattedValue(object val)
        {
            if (val == null)
                return string.Empty;

            return val.ToString();
        }

        internal override void PrepareEditControl(System.Windows.Forms.Control ctrl, object value)
        {
            var mask = (DataGridViewTextBoxEditingControl)ctrl;
            // Fields with more than one column edit in a multiline box where Enter inserts a new
            // line.
            if (Field != null && Field.ColumnCount > 1)
            {
                mask.Multiline = true;
                mask.AcceptsReturn = true;
                mask.ScrollBars = ScrollBars.Vertical;
            }
            mask.Text = (string)ParseFormattedValue(value);
        }


        public override object DeserializeFromString(string strVal)
        {
            return strVal;
        }


        protected override void OnFieldChanged()
        {
        }

        #endregion
    }

    #endregion
}
