/*
 * Date, time and date-time cell type chosen by DataType. Values become culture-dependent text for
 * display, a date picker set to the matching format edits them, and saved text is read back as a
 * tick count.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace MLIntegration.Controls
{
    class MLDataTypeDateTime : MLDataTypeInfo
    {
        public override object DefaultValue
        {
            // Computed on every read, so it is today's date at midnight at the moment of the call.
            get { return DateTime.Now.Date; }
        }

        public override Type FormattedValueType
        {
            get { return typeof(String); }
        }

        public override Type ValueType
        {
            get { return typeof(DateTime); }
        }

        public override Type EditControlType
        {
            get { return typeof(MLGridDateTimeEdit); }
        }

        public override object GetFormattedValue(object val)
        {
            DateTime dtTime = (DateTime)this.DefaultValue;
            if (val == null)
                val = DefaultValue;

            // Values that are not DateTime go through Convert.ToDateTime; anything that fails to
            // convert shows as today's date.
            try
            {
                if (val is DateTime)
                {
                    dtTime = (DateTime)val;
                }
                else
                {
                    dtTime = Convert.ToDateTime(val);
                }
            }
            catch
            {
                dtTime = (DateTime)this.DefaultValue;
            }
            if (DataType == MLDataType.Date)
                return dtTime.ToShortDateString();
            if (DataType == MLDataType.Time)
                return dtTime.ToLongTimeString();
            // Any other DataType shows both parts joined by a space, matching the custom picker
            // format built in PrepareEditControl.
            return dtTime.ToShortDateString() + " " + dtTime.ToLongTimeString();
        }

        public override object ParseFormattedValue(object val)
        {
            if (val == null)
                return this.DefaultValue;
            if (val is DateTime)
                return val;
            DateTime v = (DateTime)this.DefaultValue;
            // Parsed with the current culture, so text written by GetFormattedValue under the same
            // culture reads back; unparsable text gives today's date.
            if (!DateTime.TryParse(val.ToString(), out v))
                return this.DefaultValue;
            return v;
        }

        internal override void PrepareEditControl(Control ctrl, object value)
        {
            MLGridDateTimeEdit lst = (MLGridDateTimeEdit)ctrl;
            // Widened to the picker's full range before Value is assigned, since a DateTimePicker
            // rejects values outside MinDate and MaxDate.
            lst.MinDate = DateTimePicker.MinimumDateTime;
            lst.MaxDate = DateTimePicker.MaximumDateTime;

            if (DataType == MLDataType.Date)
                lst.Format = DateTimePickerFormat.Short;
            else if (DataType == MLDataType.Time)
                lst.Format = DateTimePickerFormat.Time;
            else if (DataType == MLDataType.DateTime)
            {
                lst.Format = DateTimePickerFormat.Custom;
                lst.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
            }
            try
            {
                lst.Value = (DateTime)this.ParseFormattedValue(value);
            }
            catch
            {
                lst.Value = (DateTime)this.DefaultValue;
            }
        }

        public override object DeserializeFromString(string strVal)
        {
            // ValueAsString saves a DateTime as its Ticks behind an l, so the number read back
            // rebuilds the same instant, with an unspecified Kind.
            return new DateTime((long)DeserializNumberValue(strVal));
        }
    }
}
