using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using Engine.Utility;
using MLIntegration.Controls;
using MLIntegration.Exporters;

namespace MLIntegration
{
    /// <summary>
    /// Asks the owner of a metadata set (the profile) for the value of an expression: a tag such
    /// as [DATE], or MarkerInT for the timecode a new marker gets.
    /// </summary>
    public class MLEvaluateExpressionEventArgs : EventArgs
    {
        public MLEvaluateExpressionEventArgs(MLField field, string expression)
        {
            Field = field;
            Expression = expression;
        }

        public MLField Field { get; private set; }
        public string Expression { get; private set; }
        public object Value { get; set; }
        public bool Evaluated { get; set; }
    }

    /// <summary>
    /// The metadata set of a profile: one item per field, list fields holding a DataTable. Changes
    /// made through its methods are announced by its events.
    /// </summary>
    [XmlRoot("Metadata")]
    public class MLMetadata
    {
        /// <summary>
        /// The system list field that holds the markers, and its column fields.
        /// </summary>
        public const string MarkPointsGUID = "Elnenor.Media.MarkPoints";
        private static readonly string[][] s_MarkPointColumns = new string[][]
        {
            new string[] { "Elnenor.Media.TimeCode", "Time Code" },
            new string[] { "Elnenor.Media.MarkPointType", "Type" },
            new string[] { "Elnenor.Media.Description", "Description" },
            new string[] { "Elnenor.Media.ExtraDescription", "Extra Description" },
            new string[] { "Elnenor.Media.MarkGUID", "GUID" },
        };

        private List<MLMetadataItem> m_Items = new List<MLMetadataItem>();

        public event MLMetadataItemEventHandler ItemAdded;
        public event MLMetadataItemEventHandler ItemRemoved;
        public event MLMetadataItemEventHandler ItemUpdated;
        public event EventHandler ItemsCleared;
        public event MLEvaluateExpressionHandler EvaluateExpression;

        [XmlArray("Items")]
        [XmlArrayItem("Item")]
        public List<MLMetadataItem> Items
        {
            get { return m_Items; }
        }

        [XmlIgnore]
        public int Count
        {
            get { return m_Items.Count; }
        }

        public MLMetadataItem this[int index]
        {
            get { return m_Items[index]; }
        }

        /// <summary>
        /// The profile that owns this set; it answers EvaluateExpression.
        /// </summary>
        [XmlIgnore]
        public object Profile { get; set; }

        /// <summary>
        /// The media file the set describes, set before an export.
        /// </summary>
        [XmlIgnore]
        public string SourceFilePath { get; set; }

        public bool Contains(string fieldGUID)
        {
            return GetItem(fieldGUID) != null;
        }

        public bool Contains(MLMetadataItem item)
        {
            return m_Items.Contains(item);
        }

        public MLMetadataItem GetItem(string fieldGUID)
        {
            return m_Items.FirstOrDefault(x => x.FieldGUID == fieldGUID);
        }

        public void Add(MLMetadataItem item)
        {
            m_Items.Add(item);
            ItemAdded?.Invoke(this, item);
        }

        public void Remove(MLMetadataItem item)
        {
            if (m_Items.Remove(item))
                ItemRemoved?.Invoke(this, item);
        }

        /// <summary>
        /// Adds the item, or copies its value into the item of the same field.
        /// </summary>
        public void AddOrUpdate(MLMetadataItem item)
        {
            MLMetadataItem existing = GetItem(item.FieldGUID);
            if (existing == null)
            {
                Add(item);
                return;
            }
            existing.Value = item.Value;
            ItemUpdated?.Invoke(this, existing);
        }

        public void Clear()
        {
            m_Items.Clear();
            ItemsCleared?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Asks the owner for the value of expression; false when nobody gave one.
        /// </summary>
        public bool Evaluate(MLField field, string expression, out object value)
        {
            value = null;
            if (string.IsNullOrEmpty(expression) || EvaluateExpression == null)
                return false;
            MLEvaluateExpressionEventArgs e = new MLEvaluateExpressionEventArgs(field, expression);
            EvaluateExpression(this, e);
            if (!e.Evaluated || e.Value == null)
                return false;
            value = e.Value;
            return true;
        }

        /// <summary>
        /// Replaces each [TAG] of text that the owner can evaluate with its value.
        /// </summary>
        public string ReplaceTags(MLField field, string text)
        {
            foreach (string tag in ObmenoStringHelper.ParseString(text, '[', ']'))
            {
                object value;
                if (tag.EndsWith("]") && Evaluate(field, tag, out value))
                    text = text.Replace(tag, MLMetadataItem.GetFormattedValue(value));
            }
            return text;
        }

        /// <summary>
        /// Writes the text values, one "Name: value" line each, into the file's comment property.
        /// </summary>
        public bool SaveFileProperties(string filePath)
        {
            System.Text.StringBuilder comment = new System.Text.StringBuilder();
            foreach (MLMetadataItem item in m_Items)
            {
                if (item.Field != null && (item.Field.FieldType == CasFieldType.String || item.Field.FieldType == CasFieldType.Text) && item.Value != null)
                    comment.AppendLine(item.Field.Name + ": " + item.Value);
            }
            return XMPHelper.NativeMethods.SetFileComment(filePath, comment.ToString());
        }

        public MLMetadataItem GetMarkPointsItem()
        {
            return GetItem(MarkPointsGUID);
        }

        /// <summary>
        /// Adds a marker row at the timecode the owner gives for MarkerInT. The mark-point field
        /// and its columns are added to customFields as system fields when missing. False when no
        /// timecode could be had.
        /// </summary>
        public bool AddMarker(string markerType, string description, string extraDescription, MLFieldCollection customFields)
        {
            object tc;
            if (!Evaluate(null, "MarkerInT", out tc))
                return false;
            MLMetadataItem item = GetMarkPointsItem();
            if (item == null)
            {
                MLField field = customFields.GetField(MarkPointsGUID) ?? createMarkPointsField(customFields);
                item = new MLMetadataItem(field, CreateListMetadataValueTable(field));
                Add(item);
            }
            DataTable dt = item.Value as DataTable;
            if (dt == null)
                item.Value = dt = CreateListMetadataValueTable(item.Field);
            DataRow dr = dt.NewRow();
            dr["Elnenor.Media.TimeCode"] = tc;
            dr["Elnenor.Media.MarkPointType"] = markerType;
            dr["Elnenor.Media.Description"] = description;
            dr["Elnenor.Media.ExtraDescription"] = extraDescription;
            dr["Elnenor.Media.MarkGUID"] = Guid.NewGuid().ToString();
            dt.Rows.Add(dr);
            return true;
        }

        /// <summary>
        /// Removes every marker row; false when the set has no marker table.
        /// </summary>
        public bool ClearMarkers()
        {
            MLMetadataItem item = GetMarkPointsItem();
            DataTable dt = item == null ? null : item.Value as DataTable;
            if (dt == null)
                return false;
            dt.Rows.Clear();
            return true;
        }

        private static MLField createMarkPointsField(MLFieldCollection customFields)
        {
            MLField listField = new MLField { ID = -1, GUID = MarkPointsGUID, Name = "Markers", FieldType = CasFieldType.List, ControlType = CasControlType.List, IsCustom = true, IsSystem = true, Columns = new MLFieldColumnList() };
            foreach (string[] col in s_MarkPointColumns)
            {
                MLField field = customFields.GetField(col[0]);
                if (field == null)
                {
                    field = new MLField { ID = -1, GUID = col[0], Name = col[1], IsCustom = true, IsSystem = true };
                    if (col[0] == "Elnenor.Media.TimeCode")
                    {
                        field.FieldType = CasFieldType.Time;
                        field.ControlType = CasControlType.TimePicker;
                    }
                    customFields.Add(field);
                }
                listField.Columns.Add(new MLFieldColumn(field, null, col[0] == "Elnenor.Media.MarkGUID", col[0] != "Elnenor.Media.MarkGUID"));
            }
            customFields.Add(listField);
            return listField;
        }

        /// <summary>
        /// An empty table with one column per list column, named by the column field's GUID and
        /// typed by its data type.
        /// </summary>
        public static DataTable CreateListMetadataValueTable(MLField field)
        {
            DataTable dt = new DataTable(field.GUID);
            if (field.Columns != null)
            {
                foreach (MLFieldColumn col in field.Columns)
                {
                    dt.Columns.Add(col.FieldGUID, col.Field != null ? MLDataTypeInfo.Create(col.Field).ValueType : typeof(string));
                }
            }
            return dt;
        }

        public static List<IMetadataExporter> GetExporters()
        {
            return new List<IMetadataExporter>
            {
                new MLMetadataFileExporter(),
                new CSVMetadataExporter(),
                new AvidTXTMarkerExporter(),
                new XSPFExporter(),
                new AdobeXMPExporter(),
                new AvecoMetadataExporter(),
            };
        }

        /// <summary>
        /// Writes the set with the exporter of that GUID, the XML exporter when none has it.
        /// Returns the written path, or null.
        /// </summary>
        public string Export(string exporterID, double frameRate, string filePath)
        {
            List<IMetadataExporter> exporters = GetExporters();
            IMetadataExporter exporter = exporters.FirstOrDefault(x => x.GUID == exporterID) ?? exporters[0];
            return exporter.Export(this, frameRate, filePath);
        }
    }
}
