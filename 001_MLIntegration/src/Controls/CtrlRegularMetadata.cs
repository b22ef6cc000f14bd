/*
 * Shows non-list metadata items as rows of a two-column grid holding field name and value; it is
 * the window the list control puts on its Misc tab. Each row carries its MLMetadataItem in Tag,
 * and rows are found by comparing that reference. The owner adds, updates and removes rows through
 * the IMetadataItemList members, while removing selected rows goes through the set instead. User
 * edits flow back when an edit ends, which writes the cell into the item, and value changes
 * publish a MetadataUpdatedEvent on the event hub.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Engine.Events;
using Engine.Utility.Language;
using Ingest.Events;
using Ingest.Services;
using Elnenor.Forms.Controls;

namespace MLIntegration.Controls
{
    public class CtrlRegularMetadata : MtsUserControl, IMetadataItemList
    {
        private IContainer components;
        private ObmenoDataGridView m_dgMetadata;
        private ObmenoDataGridViewTextBoxColumn m_colField;
        private MLGridValueColumn m_colValue;

        private MLField m_Field = null;
        private MLMetadata m_Metadata = null;
        private bool m_HasChanges = false;
        private bool m_LoadingMetadata = false;
        /// <summary>
        /// True while addItemToList fills a row, so CellValueChanged publishes nothing for values
        /// set during the fill.
        /// </summary>
        private bool m_AddingNewItem = false;

        public CtrlRegularMetadata()
        {
            InitializeComponent();
            loadLanguageTexts();

            // Make sure cells word wrap.
            m_dgMetadata.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

            // These grid events carry edits back into the items and out to the event hub.
            m_dgMetadata.CellBeginEdit += new DataGridViewCellCancelEventHandler(m_dgMetadata_CellBeginEdit);
            m_dgMetadata.CellEndEdit += new DataGridViewCellEventHandler(m_dgMetadata_CellEndEdit);
            m_dgMetadata.CellValueChanged += new DataGridViewCellEventHandler(m_dgMetadata_CellValueChanged); 
        }

        #region Language

        /// <summary>
        /// Header texts come from the language provider when one is registered. Without a provider,
        /// the designer's Field and Value headers stay.
        /// </summary>
        private void loadLanguageTexts()
        {
            IObmenoLanguageProvider prov = ServiceLocator.GetService<IObmenoLanguageProvider>();
            if (prov == null)
                return;

            // General texts.
            m_colField.HeaderText = prov.GetStatement("General", "Field");
            m_colValue.HeaderText = prov.GetStatement("General", "Value");
        }

        #endregion

        #region Interface

        /// <summary>
        /// The owner uses this to tell this grid apart from list windows when it looks up list tabs
        /// and removes selections.
        /// </summary>
        public bool IsListMetadata
        {
            get { return false; }
        }

        public MLMetadata Metadata
        {
            get { return m_Metadata; }
            set { setMetadata(value); }
        }

        public MLField Field
        {
            get { return m_Field; }
            set { m_Field = value; }
        }

        /// <summary>
        /// EndEdit commits an open cell edit, which runs CellEndEdit and so writes the value into
        /// its item. Failures are ignored, and the change flag is cleared either way.
        /// </summary>
        public void ApplyChanges()
        {
            try
            {
                m_dgMetadata.EndEdit();
            }
            catch { }
            m_HasChanges = false;
        }

        public void RemoveSelecteds()
        {
            removeSelectedItems();
        }

        /// <summary>
        /// Only the rows are removed; the set is left as it is.
        /// </summary>
        public void ClearWindow()
        {
            m_dgMetadata.Rows.Clear();
        }

        public void AddMetadata(MLMetadataItem metaItem)
        {
            addItemToList(metaItem);
        }

        public void RemoveMetadata(MLMetadataItem metaItem)
        {
            removeItemFromList(metaItem);
        }

        public void UpdateItem(MLMetadataItem metaItem)
        {
            updateItemInList(metaItem);
        }

        #endregion

        #region Private methods

        private void setMetadata(MLMetadata metadata)
        {
            m_Metadata = metadata; 
        }

        /// <summary>
        /// Selected rows are copied before any removal, so the loop does not read SelectedRows
        /// while removals through the set can change the grid. With MultiSelect off this is at most
        /// one row. The rows themselves are removed only by RemoveMetadata.
        /// </summary>
        private void removeSelectedItems()
        {
            if (m_Metadata == null)
                return;

            try
            {
                List<DataGridViewRow> items = new List<DataGridViewRow>(m_dgMetadata.SelectedRows.Count);
                for (int i = 0; i < m_dgMetadata.SelectedRows.Count; ++i)
                {
                    items.Add(m_dgMetadata.SelectedRows[i]);
                }
                foreach (DataGridViewRow item in items)
                {
                    MLMetadataItem metaItem = (MLMetadataItem)item.Tag;
                    m_Metadata.Remove(metaItem);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Adds a row whose value cell gets a data type from MLDataTypeInfo.Create for the item's
        /// field. An item with a value shows it; an item without one takes whatever the value cell
        /// holds after that setup, if anything. The adding flag is cleared after the try, so an
        /// exception does not leave CellValueChanged muted.
        /// </summary>
        private void addItemToList(MLMetadataItem metaItem)
        {
            m_HasChanges = true;
            m_AddingNewItem = true;

            try
            {
                int index = m_dgMetadata.Rows.Add();
                m_dgMetadata.Rows[index].Tag = metaItem;
                DataGridViewRow row = m_dgMetadata.Rows[index];
                MLGridValueCell gridCell = (MLGridValueCell)row.Cells[1];
                gridCell.DataTypeInfo = MLDataTypeInfo.Create(metaItem.Field);
                row.Cells[0].ToolTipText = metaItem.Field.Description;

                // Need to keep a reference to the item... Keeping the item as the value object of
                // the cell does not work that well.

                m_dgMetadata.Rows[index].Cells[0].Value = metaItem.Field.Name;
                if (metaItem.Value != null)
                {
                    m_dgMetadata.Rows[index].Cells[1].Value = metaItem.Value;
                }
                else if (m_dgMetadata.Rows[index].Cells[1].Value != null)
                {
                    metaItem.Value = m_dgMetadata.Rows[index].Cells[1].Value;
                }
            }
            catch (Exception) { }
            m_AddingNewItem = false;
        }

        /// <summary>
        /// The value is written in its string form, or as null when there is no value.
        /// m_AddingNewItem is not set here, so CellValueChanged runs for this write just as for a
        /// user edit. Items with no row are ignored.
        /// </summary>
        private void updateItemInList(MLMetadataItem metaItem)
        {
            DataGridViewRow row = findItemInList(metaItem);
            try
            {
                if (row != null)
                {
                    m_HasChanges = true;
                    // The row should always contain an MLMetadataItem as tag.
                    row.Cells[1].Value = metaItem.Value != null ? metaItem.Value.ToString() : null; 
                }
            }
            catch (Exception)
            {
            }
        }

        private void removeItemFromList(MLMetadataItem metaItem)
        {
            try
            {
                DataGridViewRow row = findItemInList(metaItem);
                if (row != null)
                {
                    m_dgMetadata.Rows.Remove(row);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Tag and item are compared as references, so only the exact object added by addItemToList
        /// matches; returns null otherwise.
        /// </summary>
        private DataGridViewRow findItemInList(MLMetadataItem metaItem)
        {
            for (int i = 0; i < m_dgMetadata.Rows.Count; ++i)
            {
                if (m_dgMetadata.Rows[i].Tag == metaItem)
                {
                    return m_dgMetadata.Rows[i];
                }
            }
            return null;
        }

        #endregion

        #region Event handlers

        private void m_dgMetadata_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            m_HasChanges = true;
        }

        /// <summary>
        /// Copies the value cell into the row's item whichever column was edited. The field column
        /// is read-only, so edits only come from the value column.
        /// </summary>
        private void m_dgMetadata_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridViewRow row = m_dgMetadata.Rows[e.RowIndex];
                MLMetadataItem item = (MLMetadataItem)row.Tag;
                item.Value = row.Cells[1].Value;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Publishes for the row's item with the set's profile. Unlike the owner's handlers, it
        /// does not skip a null profile; a missing set or an untagged row simply ends in the
        /// swallowed exception.
        /// </summary>
        private void m_dgMetadata_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Editing columns while adding should not raise any events!
            if (m_AddingNewItem)
                return;
            try
            {
                MLMetadataItem item = (MLMetadataItem)m_dgMetadata.Rows[e.RowIndex].Tag;
                ServiceLocator.GetService<IEventHub>().Publish(new MetadataUpdatedEvent(m_Metadata.Profile, item), InvokeOption.Default);
            }
            catch { }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Generated Code

        /// <summary>
        /// Sets single, full-row selection, no rows added or deleted by the user, and edit on
        /// enter. The read-only field column is fixed at 200 pixels, and the value column fills the
        /// rest.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            m_dgMetadata = new ObmenoDataGridView();
            m_colField = new ObmenoDataGridViewTextBoxColumn();
            m_colValue = new MLGridValueColumn();
            ((System.ComponentModel.ISupportInitialize)m_dgMetadata).BeginInit();
            SuspendLayout();
            // 
            // m_dgMetadata
            // 
            m_dgMetadata.AllowUserToAddRows = false;
            m_dgMetadata.AllowUserToDeleteRows = false;
            m_dgMetadata.AllowUserToResizeRows = false;
            m_dgMetadata.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_dgMetadata.Columns.AddRange(new DataGridViewColumn[] { m_colField, m_colValue });
            m_dgMetadata.Dock = DockStyle.Fill;
            m_dgMetadata.EditMode = DataGridViewEditMode.EditOnEnter;
            m_dgMetadata.Location = new System.Drawing.Point(0, 0);
            m_dgMetadata.MultiSelect = false;
            m_dgMetadata.Name = "m_dgMetadata";
            m_dgMetadata.RowHeadersVisible = false;
            m_dgMetadata.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_dgMetadata.Size = new System.Drawing.Size(718, 332);
            m_dgMetadata.TabIndex = 1;
            // 
            // m_colField
            // 
            m_colField.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            m_colField.DefaultCellStyle = dataGridViewCellStyle1;
            m_colField.HeaderText = "Field";
            m_colField.Name = "m_colField";
            m_colField.ReadOnly = true;
            m_colField.Width = 200;
            // 
            // m_colValue
            // 
            m_colValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            m_colValue.HeaderText = "Value";
            m_colValue.Name = "m_colValue";
            m_colValue.Resizable = DataGridViewTriState.True;
            // 
            // CtrlRegularMetadata
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_dgMetadata);
            Name = "CtrlRegularMetadata";
            Size = new System.Drawing.Size(718, 332);
            ((System.ComponentModel.ISupportInitialize)m_dgMetadata).EndInit();
            ResumeLayout(false);

        }

        #endregion
    }
}
