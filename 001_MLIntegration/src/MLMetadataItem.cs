/*
 * Holds one metadata value for a field and converts it to and from the strings and tables used
 * when it is serialized to XML. Setting Field copies the field's ID and GUID. After
 * deserialization the value stays encoded, as a string or a ListMetadataData, until Field is set
 * and Value is read; that read decodes it once with the field's data type. Writing goes the other
 * way: EncodedValue encodes plain values and ListValue encodes DataTable values, and each returns
 * null for the other kind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Xml.Serialization;
using Engine.Utility;
using MLIntegration.Business_Objects;
using MLIntegration.Controls;

namespace MLIntegration
{
    public delegate void MLEvaluateExpressionHandler(object sender, MLEvaluateExpressionEventArgs e);

    public delegate void MLMetadataItemEventHandler(object sender, MLMetadataItem item);

    /// <summary>
    /// One value of a metadata set. Saved as the field's ID and GUID and the value encoded as a
    /// string (list values as typed columns and rows); the saved value is decoded by the field's
    /// data type once the field manager has attached the field again.
    /// </summary>
    [XmlRoot("MetadataItem")]
    public class MLMetadataItem
    {
        private MLField m_Field;
        private int m_FieldID;
        private string m_FieldGUID;
        /// <summary>
        /// Decoded value; meaningful only once the pending encoded forms below have been cleared.
        /// </summary>
        private object m_Value;
        /// <summary>
        /// Set by the XML setters and cleared once Value decodes them or Value is assigned.
        /// </summary>
        private string m_EncodedValue;
        private ListMetadataData m_ListValue;

        public MLMetadataItem()
        {
        }

        public MLMetadataItem(MLField field, object value)
        {
            Field = field;
            Value = value;
        }

        [XmlIgnore]
        public MLField Field
        {
            get { return m_Field; }
            set
            {
                m_Field = value;
                // A null field leaves the previous ID and GUID in place, so they are still
                // written.
                if (value != null)
                {
                    m_FieldID = value.ID;
                    m_FieldGUID = value.GUID;
                }
            }
        }

        [XmlAttribute]
        public int FieldID
        {
            get { return m_FieldID; }
            set { m_FieldID = value; }
        }

        [XmlAttribute]
        public string FieldGUID
        {
            get { return m_FieldGUID; }
            set { m_FieldGUID = value; }
        }

        [XmlIgnore]
        public object Value
        {
            get
            {
                // Decoding needs the field for its data type; without a field, the pending encoded
                // value stays and the stored value is returned.
                if (m_Field != null && (m_EncodedValue != null || m_ListValue != null))
                {
                    m_Value = m_ListValue != null ? decodeList(m_ListValue) : MLDataTypeInfo.Create(m_Field).DeserializeFromString(m_EncodedValue);
                    m_EncodedValue = null;
                    m_ListValue = null;
                }
                return m_Value;
            }
            set
            {
                m_Value = value;
                // Clearing the pending encoded forms makes the assigned value win over anything
                // read from XML.
                m_EncodedValue = null;
                m_ListValue = null;
            }
        }

        [XmlIgnore]
        public object Tag { get; set; }

        [XmlAttribute("Value")]
        public string EncodedValue
        {
            // A pending encoded string is written back unchanged. List values give null, which
            // XmlSerializer omits as an attribute, and other values are encoded fresh. Reading
            // Value here may decode a pending value first.
            get { return m_EncodedValue ?? (m_ListValue != null || Value is DataTable ? null : ValueAsString(Value)); }
            set { m_EncodedValue = value; }
        }

        public ListMetadataData ListValue
        {
            // Non-table values give null, so no list element is written for them.
            get { return m_ListValue ?? encodeList(Value as DataTable); }
            set { m_ListValue = value; }
        }

        /// <summary>
        /// Encodes a value the way MLDataTypeInfo.DeserializeFromString reads it back: strings as
        /// they are, numbers behind a type letter, dates as ticks, booleans as i1 or i0 and
        /// timecodes as seconds and rate.
        /// </summary>
        public static string ValueAsString(object val)
        {
            if (val == null || val == DBNull.Value)
                return null;
            if (val is string)
                return (string)val;
            if (val is bool)
                return (bool)val ? "i1" : "i0";
            // For example, 42 gives "i42", 42L gives "l42", 2.5 gives "d2.5" and true gives "i1".
            if (val is int)
                return "i" + val.ToString();
            if (val is long)
                return "l" + val.ToString();
            // Doubles and timecode seconds use invariant culture, so the decimal point survives a
            // change of culture.
            if (val is double)
                return "d" + ((double)val).ToString(CultureInfo.InvariantCulture);
            if (val is float)
                return "f" + val.ToString();
            if (val is decimal)
                return "m" + val.ToString();
            // Saved as a tick count behind l, the same prefix as a long.
            if (val is DateTime)
                return "l" + ((DateTime)val).Ticks.ToString();
            if (val is TimeCode)
            {
                TimeCode tc = (TimeCode)val;
                return "d" + tc.TotalSeconds.ToString(CultureInfo.InvariantCulture) + ";" + tc.FrameRate.ToString();
            }
            return val.ToString();
        }

        /// <summary>
        /// The value as text to show or write, or null for no value.
        /// </summary>
        public static string GetFormattedValue(object val)
        {
            if (val == null || val == DBNull.Value)
                return null;
            return val.ToString();
        }

        private static ListMetadataData encodeList(DataTable dt)
        {
            if (dt == null)
                return null;
            ListMetadataData data = new ListMetadataData();
            data.Columns = new ListMetadatColumn[dt.Columns.Count];
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Each column keeps its name and the full name of its type, which decodeList
                // resolves again with Type.GetType.
                data.Columns[i] = new ListMetadatColumn { Id = dt.Columns[i].ColumnName, DataType = dt.Columns[i].DataType.FullName };
            }
            data.Rows = new List<string[]>();
            foreach (DataRow dr in dt.Rows)
            {
                string[] cells = new string[dt.Columns.Count];
                for (int i = 0; i < cells.Length; i++)
                {
                    // Each cell is encoded with ValueAsString, so DBNull cells become null.
                    cells[i] = ValueAsString(dr[i]);
                }
                data.Rows.Add(cells);
            }
            return data;
        }

        private static DataTable decodeList(ListMetadataData data)
        {
            DataTable dt = new DataTable();
            MLDataTypeInfo[] types = new MLDataTypeInfo[data.Columns.Length];
            for (int i = 0; i < data.Columns.Length; i++)
            {
                // A type name that doesn't resolve falls back to string: "System.Int32" resolves,
                // while an unknown name gives a string column.
                Type typ = Type.GetType(data.Columns[i].DataType) ?? typeof(string);
                dt.Columns.Add(data.Columns[i].Id, typ);
                types[i] = MLDataTypeInfo.Create(MLDataTypeInfo.GetMLDataTypeForType(typ));
            }
            if (data.Rows != null)
            {
                foreach (string[] cells in data.Rows)
                {
                    DataRow dr = dt.NewRow();
                    // Cells past the column count are ignored, and null cells keep the new row's
                    // default.
                    for (int i = 0; i < cells.Length && i < types.Length; i++)
                    {
                        if (cells[i] != null)
                            dr[i] = types[i].DeserializeFromString(cells[i]);
                    }
                    dt.Rows.Add(dr);
                }
            }
            // Marks every added row as unchanged, so the decoded table starts with no pending
            // changes.
            dt.AcceptChanges();
            return dt;
        }
    }
}
