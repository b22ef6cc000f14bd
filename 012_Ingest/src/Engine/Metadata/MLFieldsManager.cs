/*
 * Keeps the project's field definitions in two collections, custom fields and used external
 * fields, and links metadata items and list-field columns to those definitions by GUID. Every
 * lookup goes through GetField, so both collections must be filled before PrepareListFields or
 * SetMetedataFields run. A GUID that neither collection knows is not left unresolved: a
 * placeholder from MLField.CreateMissingField is attached instead. CheckUsedExternalFields grows
 * UsedExternalFields from the fields that metadata refers to, and follows list columns
 * recursively.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using MLIntegration;

namespace Engine.Metadata
{
    public class MLFieldsManager : IMLFieldManager
    {
        MLField m_ProjectRootField;
        MLFieldCollection m_CustomFields;
        MLFieldCollection m_UsedExternalFields;
        /// <summary>
        /// Only this property is marked to be left out of XML serialization.
        /// </summary>
        [XmlIgnore()]
        public MLField ProjectRootField
        {
            get { return m_ProjectRootField; }
            set { m_ProjectRootField = value; }
        }
        public MLFieldCollection CustomFields
        {
            get { return m_CustomFields; }
            set { m_CustomFields = value; }
        }
        public MLFieldCollection UsedExternalFields
        {
            get { return m_UsedExternalFields; }
            set { m_UsedExternalFields = value; }
        }
        public MLFieldsManager()
        {
            CustomFields = new MLFieldCollection();
            UsedExternalFields = new MLFieldCollection();
        }

        /// <summary>
        /// Custom lists are resolved first, then external ones; each column lookup searches both
        /// collections.
        /// </summary>
        public void PrepareListFields()
        {
            PrepareListFields(CustomFields);
            PrepareListFields(UsedExternalFields);
        }


        /// <summary>
        /// Gives each metadata item its field definition by GUID; an unknown GUID gets a
        /// placeholder carrying the item's own FieldID and GUID. Null metadata is ignored.
        /// </summary>
        public void SetMetedataFields(MLMetadata metadata)
        {
            if (metadata == null)
                return;
            for (int i = 0; i < metadata.Count; i++)
            {
                MLMetadataItem item = metadata[i];
                MLField objField = GetField(item.FieldGUID);
                if (objField == null)
                    objField = MLField.CreateMissingField(item.FieldID, item.FieldGUID, null);
                item.Field = objField;
            }
        }

        public void CheckUsedExternalFields(MLMetadata metadata)
        {
            if (metadata == null || metadata.Items.Count == 0)
                return;
            for (int i = 0; i < metadata.Items.Count; i++)
            {
                MLField objItemField = metadata.Items[i].Field;
                if (objItemField == null)
                    continue;
                // The custom checks here and below skip custom fields of every type, so only
                // non-custom fields with an ID of 1 or more, other than the FIELDID_MACHINENAME
                // field, reach checkUsedExternalField.
                if (objItemField.IsCustom == true && objItemField.FieldType != CasFieldType.List)
                    continue;
                if (objItemField.ID < 1) continue;
                if (objItemField.GUID == Engine.KeyConstants.FIELDID_MACHINENAME)
                    continue;

                if (objItemField.IsCustom == true && objItemField.FieldType == CasFieldType.List)
                {
                    continue;
                }
                checkUsedExternalField(objItemField);
            }
        }

        /// <summary>
        /// Returns each custom list field with a column that points at the given field's GUID, or
        /// null rather than an empty list when none does. Only CustomFields is searched.
        /// </summary>
        public List<MLField> GetRelatedListFields(MLField field)
        {
            List<MLField> listFields = null;
            for (int i = 0; i < m_CustomFields.Count; i++)
            {
                if (m_CustomFields[i].FieldType == CasFieldType.List)
                {
                    MLField listField = m_CustomFields[i];
                    for (int j = 0; j < listField.Columns.Count; j++)
                    {
                        if (listField.Columns[j].FieldGUID == field.GUID)
                        {
                            if (listFields == null)
                                listFields = new List<MLField>();
                            listFields.Add(listField);
                            // Stopping at the first matching column adds a list field once, even
                            // if several of its columns refer to the same field.
                            break;
                        }
                    }
                }
            }
            return listFields;
        }
        /// <summary>
        /// Walks every profile of every encoder from the ingest manager and reports whether any
        /// profile's metadata contains the field's GUID; null or empty metadata is passed over.
        /// </summary>
        public bool IsUsedInAnyMetadata(MLField field)
        {
            foreach (var encoder in Ingest.Services.ServiceLocator.GetService<IIngestManager>().Encoders) {
                foreach (var profile in encoder.Profiles) {
                    if (profile.Metadata != null && profile.Metadata.Count > 0)
                        if (profile.Metadata.Contains(field.GUID)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Columns are linked by GUID; an unknown one gets a placeholder with ID 0, because the
        /// column holds no ID of its own.
        /// </summary>
        public void PrepareListFields(MLFieldCollection col)
        {
            for (int i = 0; i < col.Count; i++)
            {
                if (col[i].FieldType == CasFieldType.List)
                {
                    MLField objListField = col[i];
                    if (objListField.Columns == null)
                        objListField.Columns = new MLFieldColumnList();

                    for (int j = 0; j < objListField.Columns.Count; j++)
                    {
                        MLFieldColumn objColumn = objListField.Columns[j];
                        MLField objField = GetField(objColumn.FieldGUID);
                        if (objField == null)
                            objField = MLField.CreateMissingField(0, objColumn.FieldGUID, null);
                        objColumn.Field = objField;
                    }   //for (j)
                } //if
            }//for(i)
        }
        /// <summary>
        /// Adds the field unless one with the same GUID is already present, then recurses into list
        /// columns even when the list itself was already present. A null column field ends that
        /// branch at the first check.
        /// </summary>
        void checkUsedExternalField(MLField field)
        {
            if (field == null)
                return;
            if (UsedExternalFields == null) {
                UsedExternalFields = new MLFieldCollection();
            }
            MLField col = UsedExternalFields.GetField(field.GUID);
            if (col == null)
                UsedExternalFields.Add(field);
            if (field.FieldType == CasFieldType.List && field.Columns != null && field.Columns.Count > 0)
            {
                for (int i = 0; i < field.Columns.Count; i++)
                {
                    checkUsedExternalField(field.Columns[i].Field);
                }
            }
        }
        /// <summary>
        /// On a duplicate GUID the custom field wins; null when neither collection has it.
        /// </summary>
        public MLField GetField(string guid)
        {
            MLField field = CustomFields.GetField(guid);
            if (field == null && UsedExternalFields != null)
                field = UsedExternalFields.GetField(guid);
            return field;
        }
    }
}
