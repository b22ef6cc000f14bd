/*
 * A modal dialog that edits one MLField in place: its name, type, editor control, sizes,
 * description and, for list fields, an ordered set of columns. The constructor loads localized
 * texts, fills the type combo and copies the field into the controls. Changing the type rebuilds
 * the edit-type choices and enables the column grid only for List. Each grid row carries its
 * MLFieldColumn in Tag, so OK can write the grid's default values, visibility and read-only flags
 * back to the column objects. Until OK passes validation the field is never written, so Cancel
 * leaves it as it was.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elnenor.Forms;
using Elnenor.Forms.Controls;

namespace MLIntegration.Forms
{
    public partial class FrmEditField : ObmenoForm
    {
        /// <summary>
        /// The field being edited; applyChanges writes to this object directly, and callers read it
        /// back through Field.
        /// </summary>
        private MLField m_Field;

        /// <summary>
        /// When true, the type, edit type and column list structure are locked, and applyChanges
        /// leaves FieldType, ControlType and the Columns membership alone.
        /// </summary>
        private bool m_ForEdit;

        /// <summary>
        /// Supplies the custom fields and the project root field for the two column pickers.
        /// </summary>
        private IMLFieldManager m_FieldManager;

        public MLField Field
        {
            get { return m_Field; }
        }

        /// <summary>
        /// The English defaults below stay in use when no language provider is registered.
        /// </summary>
        private string m_strCustomFields = "Custom Fields";

        private string m_strEditCustField = "Edit Custom Field - {0}";

        private string m_strAddNewCustField = "Add New Custom Field";

        private string m_strNoEmptyName = "The name cannot be empty.";

        private string m_strNoListColumns = "A list field needs at least one column.";

        private string m_strNoCustomFields = "No custom fields are defined.";

        public FrmEditField(IMLFieldManager manager, MLField field, bool forEdit)
        {
            m_FieldManager = manager;
            m_Field = field;
            m_ForEdit = forEdit;
            // The controls must exist before texts are loaded or values are shown.
            InitializeComponent();
            loadLanguageTexts();
            // This runs after loadLanguageTexts so it uses the localized format and replaces the
            // generic title set there, e.g. "Edit Custom Field - Size" for a field named Size.
            this.Text = m_ForEdit ? string.Format(m_strEditCustField, m_Field.Name) : m_strAddNewCustField;
            // Setting the first type here fires m_cmbType_SelectedIndexChanged, which fills the
            // edit-type combo before showField picks the stored values.
            fillTypesCombo();
            showField();
            if (m_ForEdit)
            {
                m_cmbType.Enabled = false;
                m_cmbEditType.Enabled = false;
                m_btnAddCustomField.Enabled = false;
                m_btnAddProjectField.Enabled = false;
                m_btnRemove.Enabled = false;
                m_btnUp.Enabled = false;
                m_btnDown.Enabled = false;
            }
        }

        private void loadLanguageTexts()
        {
            // Without a registered provider the method returns at once and the designer texts and
            // field initializers remain.
            Engine.Utility.Language.IObmenoLanguageProvider langProvider = Ingest.Services.ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();
            if (langProvider == null)
            {
                return;
            }
            m_lblName.Text = langProvider.GetStatement("General", "Name");
            m_lblType.Text = langProvider.GetStatement("General", "Type");
            m_lblEditType.Text = langProvider.GetStatement("FrmMetadata", "EditType");
            m_lblRowHeight.Text = langProvider.GetStatement("FrmMetadata", "RowHeight");
            m_lblDecDigits.Text = langProvider.GetStatement("FrmMetadata", "DecDig");
            m_lblDescription.Text = langProvider.GetStatement("General", "Desc");
            m_btnOK.Text = langProvider.GetStatement("General", "OK");
            m_btnCancel.Text = langProvider.GetStatement("General", "Cancel");
            m_btnAddCustomField.Text = langProvider.GetStatement("General", "Custom");
            m_btnAddProjectField.Text = langProvider.GetStatement("General", "Project");
            m_colField.HeaderText = langProvider.GetStatement("General", "Field");
            m_colType.HeaderText = langProvider.GetStatement("General", "Type");
            m_colDefaultValue.HeaderText = langProvider.GetStatement("FrmMetadata", "DefVal");
            m_colVisible.HeaderText = langProvider.GetStatement("General", "Visible");
            m_colReadOnly.HeaderText = langProvider.GetStatement("FrmMetadata", "ReadOnly");
            this.Text = langProvider.GetStatement("General", "Field");
            m_tabGeneral.Text = langProvider.GetStatement("General", "General");
            m_tabListColumns.Text = langProvider.GetStatement("FrmMetadata", "ListCols");
            m_strCustomFields = langProvider.GetStatement("FrmMetadata", "CustFlds");
            m_strEditCustField = langProvider.GetStatement("FrmMetadata", "EditCustFild");
            m_strAddNewCustField = langProvider.GetStatement("FrmMetadata", "AddNewCustFld");
            m_strNoEmptyName = langProvider.GetStatement("Messages", "NoEmpNm");
            m_strNoListColumns = langProvider.GetStatement("Messages", "NoColDefLstFld");
            m_strNoCustomFields = langProvider.GetStatement("Messages", "NoCustFldDef");
        }

        private void fillTypesCombo()
        {
            // The eight types the dialog offers; each has at least one branch in
            // fillEditTypesCombo, so its SelectedIndex of 0 finds an item.
            List<CasFieldType> list = new List<CasFieldType>(8)
            {
                CasFieldType.String,
                CasFieldType.Text,
                CasFieldType.Number,
                CasFieldType.Decimal,
                CasFieldType.Date,
                CasFieldType.Time,
                CasFieldType.Boolean,
                CasFieldType.List
            };
            for (int i = 0; i < list.Count; i++)
            {
                m_cmbType.Items.Add(list[i]);
            }
            m_cmbType.SelectedIndex = 0;
        }

        private void fillEditTypesCombo(CasFieldType fieldType)
        {
            // The list is rebuilt on every type change, so the edit types offered always match the
            // current field type; Date offers three pickers, with DatePicker first and thus the
            // default.
            m_cmbEditType.Items.Clear();
            switch (fieldType)
            {
                case CasFieldType.String:
                case CasFieldType.Text:
                    m_cmbEditType.Items.Add(CasControlType.TextBox);
                    break;
                case CasFieldType.Number:
                case CasFieldType.Decimal:
                    m_cmbEditType.Items.Add(CasControlType.NumericBox);
                    break;
                case CasFieldType.Date:
                    m_cmbEditType.Items.Add(CasControlType.DatePicker);
                    m_cmbEditType.Items.Add(CasControlType.TimePicker);
                    m_cmbEditType.Items.Add(CasControlType.DateTimePicker);
                    break;
                case CasFieldType.Time:
                    m_cmbEditType.Items.Add(CasControlType.TimePicker);
                    break;
                case CasFieldType.Boolean:
                    m_cmbEditType.Items.Add(CasControlType.DropDown);
                    break;
                case CasFieldType.List:
                    m_cmbEditType.Items.Add(CasControlType.List);
                    break;
            }
            m_cmbEditType.SelectedIndex = 0;
        }

        private void showField()
        {
            m_txtName.Text = m_Field.Name;
            // The type is set before the edit type because changing it refills the edit-type
            // combo, which would otherwise drop the chosen control type.
            m_cmbType.SelectedItem = m_Field.FieldType;
            m_cmbEditType.SelectedItem = m_Field.ControlType;
            // NumericUpDown throws if the value lies outside its range, which the designer sets to
            // 1–10 here and 0–6 for decimal digits.
            m_numRowHeight.Value = m_Field.ColumnCount;
            m_numDecimalDigits.Value = m_Field.DecimalDigits;
            m_txtDescription.Text = m_Field.Description;
            if (m_Field.FieldType == CasFieldType.List)
            {
                listColumns();
                m_tabListColumns.Enabled = true;
            }
            else
            {
                m_dgColumns.Rows.Clear();
                m_tabListColumns.Enabled = false;
            }
        }

        private void listColumns()
        {
            // Clearing first lets this run more than once (from the type handler and from
            // showField) without duplicating rows; it also discards any unsaved grid edits.
            m_dgColumns.Rows.Clear();
            if (m_Field.Columns == null)
            {
                return;
            }
            for (int i = 0; i < m_Field.Columns.Count; i++)
            {
                addColumn(m_Field.Columns[i]);
            }
        }

        private void addColumn(MLFieldColumn col)
        {
            // The row is read back by its index so Tag and cells are set on the row as it sits in
            // the grid; cells 0–4 follow the designer's column order Field, Type, Def. Value,
            // Visible, Read Only.
            DataGridViewRow o = new DataGridViewRow();
            int num = m_dgColumns.Rows.Add(o);
            o = m_dgColumns.Rows[num];
            // Tag keeps the column object so applyChanges can copy the cell edits back to it.
            o.Tag = col;
            o.Cells[0].Value = col.Field.Name;
            o.Cells[1].Value = col.Field.FieldType.ToString();
            o.Cells[2].Value = col.DefaultValue;
            o.Cells[3].Value = col.Visible;
            o.Cells[4].Value = col.ReadOnly;
        }

        private void addColumn(MLField field)
        {
            // Wraps a field picked from a list in a new column object before showing it in the
            // grid.
            MLFieldColumn col = new MLFieldColumn(field, null, false, true);
            addColumn(col);
        }

        private bool checkSettings()
        {
            // The trimmed text is written back, so a name of only spaces becomes empty and is
            // rejected.
            m_txtName.Text = m_txtName.Text.Trim();
            if (string.IsNullOrEmpty(m_txtName.Text))
            {
                MessageBox.Show(m_strNoEmptyName, "Elnenor INGEST");
                return false;
            }
            // A list field must have at least one grid row before it can be saved.
            if ((CasFieldType)m_cmbType.SelectedItem == CasFieldType.List && m_dgColumns.Rows.Count == 0)
            {
                MessageBox.Show(m_strNoListColumns, "Elnenor INGEST");
                return false;
            }
            return true;
        }

        private bool applyChanges()
        {
            if (!checkSettings())
            {
                return false;
            }
            m_Field.Name = m_txtName.Text;
            // In edit mode the type combos are disabled, so their values are not copied.
            if (!m_ForEdit)
            {
                m_Field.FieldType = (CasFieldType)m_cmbType.SelectedItem;
                m_Field.ControlType = (CasControlType)m_cmbEditType.SelectedItem;
            }
            m_Field.ColumnCount = (int)m_numRowHeight.Value;
            m_Field.DecimalDigits = (int)m_numDecimalDigits.Value;
            m_Field.Description = m_txtDescription.Text;
            if (m_Field.FieldType == CasFieldType.List)
            {
                if (!m_ForEdit)
                {
                    // A new list field rebuilds Columns from the grid in row order, so moves made
                    // with Up and Down decide the saved order.
                    if (m_Field.Columns == null)
                    {
                        m_Field.Columns = new MLFieldColumnList();
                    }
                    else
                    {
                        m_Field.Columns.Clear();
                    }
                    for (int i = 0; i < m_dgColumns.Rows.Count; i++)
                    {
                        DataGridViewRow dataGridViewRow = m_dgColumns.Rows[i];
                        MLFieldColumn mLFieldColumn = (MLFieldColumn)dataGridViewRow.Tag;
                        // Cells 2–4 hold the default value, visible flag and read-only flag that
                        // addColumn put there; the casts assume the checkbox cells still hold
                        // bools.
                        mLFieldColumn.DefaultValue = (string)dataGridViewRow.Cells[2].Value;
                        mLFieldColumn.Visible = (bool)dataGridViewRow.Cells[3].Value;
                        mLFieldColumn.ReadOnly = (bool)dataGridViewRow.Cells[4].Value;
                        m_Field.Columns.Add(mLFieldColumn);
                    }
                }
                else if (m_dgColumns.Rows.Count > 0)
                {
                    for (int j = 0; j < m_dgColumns.Rows.Count; j++)
                    {
                        DataGridViewRow dataGridViewRow2 = m_dgColumns.Rows[j];
                        MLFieldColumn mLFieldColumn2 = (MLFieldColumn)dataGridViewRow2.Tag;
                        mLFieldColumn2.DefaultValue = (string)dataGridViewRow2.Cells[2].Value;
                        mLFieldColumn2.Visible = (bool)dataGridViewRow2.Cells[3].Value;
                        mLFieldColumn2.ReadOnly = (bool)dataGridViewRow2.Cells[4].Value;
                    }
                }
            }
            else
            {
                // Any type other than List stores no columns.
                m_Field.Columns = null;
            }
            return true;
        }

        private void addFieldFromList(MLField rootField, bool isCustom)
        {
            // A null root, such as a missing project root, makes the button do nothing.
            if (rootField == null)
            {
                return;
            }
            FrmFieldList frmFieldList = new FrmFieldList(rootField);
            if (isCustom)
            {
                frmFieldList.Text = m_strCustomFields;
            }
            if (frmFieldList.ShowDialog() == DialogResult.OK)
            {
                // The chosen field is appended as a new grid row; the picker is disposed whether
                // or not a field was chosen.
                addColumn(frmFieldList.SelectedField);
            }
            frmFieldList.Dispose();
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // The dialog stays open when validation fails, so the user can correct the input.
            if (applyChanges())
            {
                base.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void m_cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // None is used while nothing is selected, so decimal digits are disabled and the grid
            // is emptied.
            CasFieldType fieldType = CasFieldType.None;
            if (m_cmbType.SelectedItem != null)
            {
                fieldType = (CasFieldType)m_cmbType.SelectedItem;
            }
            // Only Decimal fields take a decimal-digit count.
            m_numDecimalDigits.Enabled = fieldType == CasFieldType.Decimal;
            fillEditTypesCombo(fieldType);
            if (fieldType == CasFieldType.List)
            {
                listColumns();
                m_tabListColumns.Enabled = true;
            }
            else
            {
                m_dgColumns.Rows.Clear();
                m_tabListColumns.Enabled = false;
            }
        }

        private void m_cmbEditType_SelectedIndexChanged(object sender, EventArgs e)
        {
            CasControlType controlType = CasControlType.None;
            if (m_cmbEditType.SelectedItem != null)
            {
                controlType = (CasControlType)m_cmbEditType.SelectedItem;
            }
            // Row height applies only to text box editors.
            m_numRowHeight.Enabled = (controlType == CasControlType.TextBox);
        }

        private void m_btnAddCustomField_Click(object sender, EventArgs e)
        {
            List<MLField> customFields = m_FieldManager.CustomFields;
            if (customFields != null && customFields.Count > 0)
            {
                // The custom fields are wrapped under a synthetic Group root so the same tree
                // picker used for project fields can show them.
                MLField mLField = new MLField();
                mLField.FieldType = CasFieldType.Group;
                mLField.Name = "Custom Fields";
                mLField.ChildFields = new List<MLField>();
                mLField.ChildFields.AddRange(customFields);
                addFieldFromList(mLField, isCustom: false);
            }
            else
            {
                MessageBox.Show(m_strNoCustomFields);
            }
        }

        private void m_btnAddProjectField_Click(object sender, EventArgs e)
        {
            addFieldFromList(m_FieldManager.ProjectRootField, isCustom: false);
        }

        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            if (m_dgColumns.SelectedRows.Count == 0)
            {
                return;
            }
            // The selected rows are copied to an array first because removing rows changes the
            // live SelectedRows collection while it is being walked.
            DataGridViewRow[] array = new DataGridViewRow[m_dgColumns.SelectedRows.Count];
            m_dgColumns.SelectedRows.CopyTo(array, 0);
            for (int i = 0; i < array.Length; i++)
            {
                m_dgColumns.Rows.Remove(array[i]);
            }
        }

        private void m_btnUp_Click(object sender, EventArgs e)
        {
            if (m_dgColumns.SelectedRows.Count != 0)
            {
                DataGridViewRow dataGridViewRow = m_dgColumns.SelectedRows[0];
                // Example: the row at index 2 is removed and reinserted at 1, swapping it with the
                // row above; the top row stays put.
                int num = dataGridViewRow.Index;
                if (num != 0)
                {
                    num--;
                    m_dgColumns.Rows.Remove(dataGridViewRow);
                    m_dgColumns.Rows.Insert(num, dataGridViewRow);
                    // Removing the row drops its selection, so it is selected again to allow
                    // repeated clicks.
                    dataGridViewRow.Selected = true;
                }
            }
        }

        private void m_btnDown_Click(object sender, EventArgs e)
        {
            if (m_dgColumns.SelectedRows.Count != 0)
            {
                DataGridViewRow dataGridViewRow = m_dgColumns.SelectedRows[0];
                int num = dataGridViewRow.Index;
                // Example with four rows: the row at 1 is removed, leaving three, and reinserted
                // at 2, after its former lower neighbour; the last row stays put.
                if (num != m_dgColumns.Rows.Count - 1)
                {
                    num++;
                    m_dgColumns.Rows.Remove(dataGridViewRow);
                    m_dgColumns.Rows.Insert(num, dataGridViewRow);
                    dataGridViewRow.Selected = true;
                }
            }
        }

        /// <summary>
        /// Handling the event, even with an empty body, stops the grid from showing its own error
        /// dialog for bad cell values.
        /// </summary>
        private void m_dgColumns_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void m_dgColumns_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Column 2 is the default-value column; a DropDown style lets the user type a value
            // instead of only choosing from the list.
            if (m_dgColumns.CurrentCell.ColumnIndex == 2 && e.Control is ComboBox comboBox)
            {
                comboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }
        }
    }
}
