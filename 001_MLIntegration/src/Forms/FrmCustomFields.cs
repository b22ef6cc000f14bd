/*
 * Shows the manager's custom field list in a read-only grid and lets the user add, edit, remove,
 * import and export those fields. The constructor takes the field list from the manager, builds
 * the controls, applies localized texts and then fills the grid. Each grid row carries its MLField
 * in Tag, and findRow matches rows to fields by reference, so add, edit and remove change the list
 * and the matching row together. Adding and editing go through the FrmEditField dialog, while
 * removal is refused for system fields and for fields the manager reports as still in use.
 */
using Engine.Controls;
using Engine.Utility;
using Engine.Utility.Language;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MLIntegration.Controls;

namespace MLIntegration.Forms
{
    /// <summary>
    /// Provides interface to manage custom metadata fields
    /// </summary>
    public class FrmCustomFields : ObmenoForm
    {
        /// <summary>
        /// Taken from the manager's CustomFields at construction; adding and removing change this
        /// list directly, and listFields rebuilds the grid in its order.
        /// </summary>
        private List<MLField> m_Fields;
        private IMLFieldManager m_FieldManager;
        /// <summary>
        /// May be null; loadLanguageTexts then keeps the designer texts and getStatement returns
        /// the bare key.
        /// </summary>
        private IObmenoLanguageProvider m_Language;

        #region Controls
        private ObmenoDataGridView m_dgMetadata;
        private MtsButton m_btnRemove;
        private MtsButton m_btnAdd;
        private MtsButton m_btnEdit;
        private MtsButton m_btnClose;
        private ObmenoDataGridViewTextBoxColumn m_colField;
        private ObmenoDataGridViewTextBoxColumn m_colType;
        private ObmenoDataGridViewTextBoxColumn m_colDescription;
        private ObmenoDataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private MLGridValueColumn mlGridValueColumn1;
        private MtsButton m_btnImport;
        private MtsButton m_btnExport;
        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FrmCustomFields"/> class.
        /// </summary>
        /// <param name="manager">The metadata manager.</param>
        /// <param name="lang">The language.</param>
        public FrmCustomFields(IMLFieldManager manager, IObmenoLanguageProvider lang)
        {
            m_FieldManager = manager;
            m_Language = lang;
            // Set before listFields runs at the end of the constructor, since listFields reads it.
            m_Fields = manager.CustomFields;

            // Must run before loadLanguageTexts and listFields, which write into the columns,
            // buttons and grid created here.
            InitializeComponent();

            loadLanguageTexts();
            listFields();
        }

        /// <summary>
        /// Loads the language texts.
        /// </summary>
        private void loadLanguageTexts()
        {
            IObmenoLanguageProvider curLang = m_Language;
            // With no provider the designer texts such as "Field" and "Close" stay in place; the
            // add, remove and edit buttons show only images and get no text either way.
            if (curLang == null) return;

            m_colField.HeaderText = curLang.GetStatement("General", "Field");
            m_colType.HeaderText = curLang.GetStatement("General", "Type");
            m_colDescription.HeaderText = curLang.GetStatement("General", "Desc");
            m_btnImport.Text = curLang.GetStatement("General", "Import");
            m_btnExport.Text = curLang.GetStatement("General", "Export");
            m_btnClose.Text = curLang.GetStatement("General", "Close");

            this.Text = curLang.GetStatement("FrmMetadata", "CustFlds");
        }

        /// <summary>
        /// Lists the fields of selected metadata.
        /// </summary>
        private void listFields()
        {
            // Clearing first lets this run again, as the import handler does, without duplicating
            // rows.
            m_dgMetadata.Rows.Clear();

            for (int i = 0; i < m_Fields.Count; i++)
            {
                addFieldToList(m_Fields[i]);
            }
        }

        /// <summary>
        /// Adds the new field.
        /// </summary>
        private void addNewField()
        {
            // A new field starts as a visible custom text field with a fresh GUID and ID -1; it
            // reaches the list only if the dialog returns OK.
            MLField field = new MLField
            {
                IsCustom = true,
                Name = "",
                ID = -1,
                GUID = Guid.NewGuid().ToString(),
                FieldType = CasFieldType.Text,
                ControlType = CasControlType.TextBox,
                Description = "",
                Visible = true,
                Hidden = false,
                ReadOnly = false,
                ColumnCount = 1,
                DecimalDigits = 0
            };

            // Passes false here, where editField passes true for an existing field.
            FrmEditField dlg = new FrmEditField(m_FieldManager, field, false);

            // On any other result the new field object is simply dropped, so neither m_Fields nor
            // the grid changes.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_Fields.Add(field);
                addFieldToList(field);
            }

            // The dialog is disposed whether or not the field was accepted.
            dlg.Dispose();
        }

        /// <summary>
        /// Edits the field.
        /// </summary>
        private void editField()
        {
            // MultiSelect is off with full-row selection, so at most one row is selected and
            // getSelectedField returns that row's field.
            if (m_dgMetadata.SelectedRows.Count == 0)
            {
                return;
            }

            MLField field = getSelectedField();
            // The object passed is the same one held in the row Tag and in m_Fields; on OK only
            // the row's cells are rewritten from it.
            FrmEditField dlg = new FrmEditField(m_FieldManager, field, true);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // updateFieldInList finds the row by reference, so the edited row stays in place.
                updateFieldInList(field);
            }
        }

        /// <summary>
        /// Gets a language statement, or the key itself when no language provider is set.
        /// </summary>
        private string getStatement(string section, string key)
        {
            // For example, with no provider, getStatement("Messages", "NoDelSysFld") returns
            // "NoDelSysFld".
            return m_Language != null ? m_Language.GetStatement(section, key) : key;
        }

        /// <summary>
        /// Removes the field.
        /// </summary>
        private void removeField()
        {
            // Nothing selected means nothing to remove, so no message is shown.
            if (m_dgMetadata.SelectedRows.Count == 0)
            {
                return;
            }

            MLField field = getSelectedField();

            // The checks run in order: system field, related list field, metadata use. The first
            // that matches shows its error and stops; the confirmation appears only when all pass.
            if (field.IsSystem)
            {
                MessageBox.Show(getStatement("Messages", "NoDelSysFld"),
                    "Elnenor INGEST", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // if field is used in rel list field
            if (m_FieldManager.GetRelatedListFields(field) != null)
            {
                // Any non-null result from GetRelatedListFields blocks removal.
                MessageBox.Show(getStatement("Messages", "FldUsedInListFld"),
                    "Elnenor INGEST", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // if field is used in any metadata
            if (m_FieldManager.IsUsedInAnyMetadata(field))
            {
                MessageBox.Show(getStatement("Messages", "FldUsedInMtd"),
                    "Elnenor INGEST", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The field name is passed as the first format argument of the localized prompt; only
            // Yes removes the field, from both m_Fields and the grid.
            if (MessageBox.Show(string.Format(getStatement("Messages", "RemFldSure"),
                field.Name), "Elnenor INGEST", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                m_Fields.Remove(field);
                removeFieldFromList(field);
            }
        }

        /// <summary>
        /// Adds the field to list.
        /// </summary>
        /// <param name="field">The field.</param>
        private void addFieldToList(MLField field)
        {
            // The row is added empty with the field in Tag, then updateFieldInList finds it by
            // that Tag and fills the three cells.
            DataGridViewRow r = new DataGridViewRow();
            r.Tag = field;
            m_dgMetadata.Rows.Add(r);

            updateFieldInList(field);
        }

        /// <summary>
        /// Removes the field from list.
        /// </summary>
        /// <param name="field">The field.</param>
        private void removeFieldFromList(MLField field)
        {
            // A field that has no row is ignored.
            DataGridViewRow r = findRow(field);
            if (r != null)
            {
                m_dgMetadata.Rows.Remove(r);
            }
        }

        /// <summary>
        /// Updates the field in list.
        /// </summary>
        /// <param name="field">The field.</param>
        private void updateFieldInList(MLField field)
        {
            // Fields without a row are skipped silently.
            DataGridViewRow r = findRow(field);
            if (r == null) return;

            // Cells 0, 1 and 2 follow the Field, Type and Description columns added in
            // InitializeComponent.
            r.Cells[0].Value = field.Name;
            // Shows the enum name, e.g. "Text" for a new field.
            r.Cells[1].Value = field.FieldType.ToString();
            r.Cells[2].Value = field.Description;
        }

        /// <summary>
        /// Gets the selected field.
        /// </summary>
        /// <returns></returns>
        private MLField getSelectedField()
        {
            if (m_dgMetadata.SelectedRows.Count == 0)
            {
                return null;
            }

            // Rows are only added by addFieldToList, which always sets Tag to an MLField, so the
            // cast holds.
            return (MLField)m_dgMetadata.SelectedRows[0].Tag;
        }

        /// <summary>
        /// Finds the row.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <returns></returns>
        private DataGridViewRow findRow(MLField field)
        {
            // Linear scan comparing by reference, so another MLField instance with equal values
            // does not match; cost grows with the row count.
            for (int i = 0; i < m_dgMetadata.Rows.Count; i++)
            {
                MLField f = (MLField)m_dgMetadata.Rows[i].Tag;
                if (f == field) return m_dgMetadata.Rows[i];
            }

            return null;
        }

        #region Event Handlers
        /// <summary>
        /// Handles the Click event of the m_btnAdd control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            // Opens the edit dialog for a new field and adds it on OK.
            addNewField();
        }

        /// <summary>
        /// Handles the Click event of the m_btnRemove control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            // Runs the guarded removal, which may show an error instead of removing.
            removeField();
        }

        /// <summary>
        /// Handles the Click event of the m_btnEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_btnEdit_Click(object sender, EventArgs e)
        {
            // Does nothing when no row is selected.
            editField();
        }
        /// <summary>
        /// Handles the Click event of the m_btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_btnClose_Click(object sender, EventArgs e)
        {
            // Closing the form does not save anything by itself; changes were already made on the
            // manager's list.
            this.Close();
        }

        private void m_btnImport_Click(object sender, EventArgs e)
        {
            // A null or empty name is treated as no selection and leaves everything unchanged.
            string filename = DialogHelper.SelectFile("Elnenor INGEST Field Package (*.mifp)|*.mifp", null);
            if (string.IsNullOrEmpty(filename))
                return;
            try
            {
                // Import reads the package into the manager's CustomFields, and PrepareListFields
                // is then run on that same collection.
                m_FieldManager.CustomFields.Import(filename);
                m_FieldManager.PrepareListFields(m_FieldManager.CustomFields);
                MessageBox.Show(getStatement("Messages", "FldsImpd"));
            }
            catch (Exception ex)
            {
                // Any exception from the import or the preparation is shown with its message in
                // the localized error text instead of being rethrown.
                MessageBox.Show(string.Format(getStatement("Messages", "ErrMsg"), ex.Message));
            }
            finally
            {
                // The finally block refills the grid from m_Fields even after a failed import, so
                // rows show whatever the list now holds.
                listFields();
            }
        }

        private void m_btnExport_Click(object sender, EventArgs e)
        {
            // ".mifp" is passed as the extension for the new file name.
            string filename = DialogHelper.NewFile("Elnenor INGEST Field Package (*.mifp)|*.mifp", null, ".mifp");
            if (string.IsNullOrEmpty(filename))
                return;
            try
            {
                // Writes the manager's current CustomFields; the grid is not refreshed afterwards.
                m_FieldManager.CustomFields.Export(filename);
                MessageBox.Show(getStatement("Messages", "FldsExpd"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(getStatement("Messages", "ErrMsg"), ex.Message));
            }
        }
        #endregion

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Only when disposing are the designer components released; the base class then
            // disposes the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCustomFields));
            m_dgMetadata = new ObmenoDataGridView();
            m_colField = new ObmenoDataGridViewTextBoxColumn();
            m_colType = new ObmenoDataGridViewTextBoxColumn();
            m_colDescription = new ObmenoDataGridViewTextBoxColumn();
            m_btnClose = new MtsButton();
            dataGridViewTextBoxColumn1 = new ObmenoDataGridViewTextBoxColumn();
            mlGridValueColumn1 = new MLGridValueColumn();
            m_btnEdit = new MtsButton();
            m_btnRemove = new MtsButton();
            m_btnAdd = new MtsButton();
            m_btnImport = new MtsButton();
            m_btnExport = new MtsButton();
            ((ISupportInitialize)(m_dgMetadata)).BeginInit();
            SuspendLayout();
            // 
            // m_dgMetadata
            // 
            m_dgMetadata.AllowUserToAddRows = false;
            m_dgMetadata.AllowUserToDeleteRows = false;
            m_dgMetadata.AllowUserToResizeRows = false;
            m_dgMetadata.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            m_dgMetadata.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_dgMetadata.Columns.AddRange(new DataGridViewColumn[] { m_colField, m_colType, m_colDescription });
            m_dgMetadata.Location = new Point(6, 6);
            m_dgMetadata.MultiSelect = false;
            m_dgMetadata.Name = "m_dgMetadata";
            m_dgMetadata.RowHeadersVisible = false;
            m_dgMetadata.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_dgMetadata.Size = new Size(471, 283);
            m_dgMetadata.TabIndex = 1;
            // 
            // m_colField
            // 
            m_colField.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(56, 56, 56);
            m_colField.DefaultCellStyle = dataGridViewCellStyle1;
            m_colField.HeaderText = "Field";
            m_colField.Name = "m_colField";
            m_colField.ReadOnly = true;
            m_colField.Width = 215;
            // 
            // m_colType
            // 
            m_colType.HeaderText = "Type";
            m_colType.Name = "m_colType";
            m_colType.ReadOnly = true;
            m_colType.Width = 60;
            // 
            // m_colDescription
            // 
            m_colDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            m_colDescription.HeaderText = "Description";
            m_colDescription.Name = "m_colDescription";
            m_colDescription.ReadOnly = true;
            // 
            // m_btnClose
            // 
            m_btnClose.Location = new Point(392, 295);
            m_btnClose.Name = "m_btnClose";
            m_btnClose.Size = new Size(85, 25);
            m_btnClose.TabIndex = 14;
            m_btnClose.Text = "Close";
            m_btnClose.UseVisualStyleBackColor = true;
            m_btnClose.Click += new EventHandler(m_btnClose_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(56, 56, 56);
            dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
            dataGridViewTextBoxColumn1.HeaderText = "Field";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.Width = 200;
            // 
            // mlGridValueColumn1
            // 
            mlGridValueColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            mlGridValueColumn1.HeaderText = "Value";
            mlGridValueColumn1.Name = "mlGridValueColumn1";
            mlGridValueColumn1.Resizable = DataGridViewTriState.True;
            // 
            // m_btnEdit
            // 
            m_btnEdit.Image = Properties.Resources.Edit;
            m_btnEdit.Location = new Point(98, 295);
            m_btnEdit.Name = "m_btnEdit";
            m_btnEdit.Size = new Size(40, 25);
            m_btnEdit.TabIndex = 10;
            m_btnEdit.Click += new EventHandler(m_btnEdit_Click);
            // 
            // m_btnRemove
            // 
            m_btnRemove.Image = Properties.Resources.remove;
            m_btnRemove.Location = new Point(52, 295);
            m_btnRemove.Name = "m_btnRemove";
            m_btnRemove.Size = new Size(40, 25);
            m_btnRemove.TabIndex = 6;
            m_btnRemove.Click += new EventHandler(m_btnRemove_Click);
            // 
            // m_btnAdd
            // 
            m_btnAdd.Image = Properties.Resources.add;
            m_btnAdd.Location = new Point(6, 295);
            m_btnAdd.Name = "m_btnAdd";
            m_btnAdd.Size = new Size(40, 25);
            m_btnAdd.TabIndex = 5;
            m_btnAdd.Click += new EventHandler(m_btnAdd_Click);
            // 
            // m_btnImport
            // 
            m_btnImport.Location = new Point(158, 295);
            m_btnImport.Name = "m_btnImport";
            m_btnImport.Size = new Size(90, 25);
            m_btnImport.TabIndex = 12;
            m_btnImport.Text = "Import";
            m_btnImport.UseVisualStyleBackColor = true;
            m_btnImport.Click += new EventHandler(m_btnImport_Click);
            // 
            // m_btnExport
            // 
            m_btnExport.Location = new Point(254, 295);
            m_btnExport.Name = "m_btnExport";
            m_btnExport.Size = new Size(90, 25);
            m_btnExport.TabIndex = 13;
            m_btnExport.Text = "Export";
            m_btnExport.UseVisualStyleBackColor = true;
            m_btnExport.Click += new EventHandler(m_btnExport_Click);
            // 
            // FrmCustomFields
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(481, 327);
            Controls.Add(m_btnExport);
            Controls.Add(m_btnImport);
            Controls.Add(m_btnClose);
            Controls.Add(m_btnEdit);
            Controls.Add(m_btnRemove);
            Controls.Add(m_btnAdd);
            Controls.Add(m_dgMetadata);
            Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmCustomFields";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Custom Fields";
            ((ISupportInitialize)(m_dgMetadata)).EndInit();
            ResumeLayout(false);

        }
    }

}
