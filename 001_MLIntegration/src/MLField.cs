using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace MLIntegration
{
    /// <summary>
    /// A metadata field definition: a project field (ID above 0), a custom field (IsCustom, ID -1)
    /// or a group holding ChildFields. List fields describe their cells with Columns.
    /// </summary>
    public class MLField
    {
        [XmlAttribute] public int ID { get; set; }
        [XmlAttribute] public string GUID { get; set; }
        [XmlAttribute] public string Name { get; set; }
        public string Description { get; set; }
        [XmlAttribute] public CasFieldType FieldType { get; set; } = CasFieldType.String;
        [XmlAttribute] public CasControlType ControlType { get; set; } = CasControlType.TextBox;
        [XmlAttribute] public bool Visible { get; set; } = true;
        [XmlAttribute] public bool Hidden { get; set; }
        [XmlAttribute] public bool ReadOnly { get; set; }
        [XmlAttribute] public bool IsCustom { get; set; }
        [XmlAttribute] public bool IsSystem { get; set; }
        [XmlAttribute] public int ColumnCount { get; set; } = 1;
        [XmlAttribute] public int DecimalDigits { get; set; }
        /// <summary>
        /// The IDs or GUIDs of a project list field's column fields, separated by ';' or ','.
        /// </summary>
        public string ColumnListString { get; set; }
        [XmlArrayItem("Column")] public MLFieldColumnList Columns { get; set; }
        [XmlArrayItem("Field")] public List<MLField> ChildFields { get; set; }

        /// <summary>
        /// A text field standing in for one that no collection defines, so its item still shows.
        /// </summary>
        public static MLField CreateMissingField(int id, string guid, string name)
        {
            return new MLField { ID = id, GUID = guid, Name = name ?? guid };
        }

        public MLField Clone()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MLField));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, this);
            return (MLField)serializer.Deserialize(new StringReader(writer.ToString()));
        }

        /// <summary>
        /// Builds Columns from the fields named in columnList, looked up under root.
        /// </summary>
        public void ConstructListColumns(MLField root, string columnList)
        {
            Columns = new MLFieldColumnList();
            foreach (string key in columnList.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                MLField field = root.FindField(key.Trim());
                if (field != null)
                    Columns.Add(new MLFieldColumn(field, null, false, true));
            }
        }

        /// <summary>
        /// Depth-first search of this field and its children by GUID or by ID.
        /// </summary>
        public MLField FindField(string key)
        {
            if (GUID == key || ID.ToString() == key)
                return this;
            if (ChildFields != null)
                foreach (MLField child in ChildFields)
                {
                    MLField found = child.FindField(key);
                    if (found != null)
                        return found;
                }
            return null;
        }
    }

    /// <summary>
    /// One column of a list field. The column field is saved by its GUID and attached again by
    /// the field manager after loading.
    /// </summary>
    public class MLFieldColumn
    {
        private MLField m_Field;
        private string m_FieldGUID;

        public MLFieldColumn()
        {
            Visible = true;
        }

        public MLFieldColumn(MLField field, string defaultValue, bool readOnly, bool visible)
        {
            Field = field;
            DefaultValue = defaultValue;
            ReadOnly = readOnly;
            Visible = visible;
        }

        [XmlIgnore]
        public MLField Field
        {
            get { return m_Field; }
            set { m_Field = value; if (value != null) m_FieldGUID = value.GUID; }
        }

        [XmlAttribute]
        public string FieldGUID
        {
            get { return m_FieldGUID; }
            set { m_FieldGUID = value; }
        }

        public string DefaultValue { get; set; }
        [XmlAttribute] public bool ReadOnly { get; set; }
        [XmlAttribute] public bool Visible { get; set; }
    }

    public class MLFieldColumnList : List<MLFieldColumn>
    {
        /// <summary>
        /// The column whose field has this GUID, or null.
        /// </summary>
        public MLFieldColumn this[string fieldGUID]
        {
            get { return Find(x => x.FieldGUID == fieldGUID); }
        }
    }

    /// <summary>
    /// A list of fields, saved and read as an XML field package (.mifp).
    /// </summary>
    [XmlRoot("FieldPackage")]
    public class MLFieldCollection : List<MLField>
    {
        public MLField GetField(string guid)
        {
            return Find(x => x.GUID == guid);
        }

        public void Export(string filePath)
        {
            using (StreamWriter writer = new StreamWriter(filePath, false, System.Text.Encoding.UTF8))
            {
                new XmlSerializer(typeof(MLFieldCollection)).Serialize(writer, this);
            }
        }

        /// <summary>
        /// Adds the package's fields whose GUID is not here yet; a missing or invalid file throws.
        /// </summary>
        public void Import(string filePath)
        {
            MLFieldCollection package;
            using (StreamReader reader = new StreamReader(filePath))
            {
                package = (MLFieldCollection)new XmlSerializer(typeof(MLFieldCollection)).Deserialize(reader);
            }
            foreach (MLField field in package)
            {
                if (GetField(field.GUID) == null)
                    Add(field);
            }
        }
    }
}
