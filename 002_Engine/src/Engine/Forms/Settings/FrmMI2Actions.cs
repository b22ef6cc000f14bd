/*
 * A settings page for editing the application's list of actions in a grid. The grid is bound
 * through a BindingSource straight to the settings' Actions collection. The constructor first
 * creates the designer controls, then applies localized column headers and the default texts for
 * new rows. It then configures the column bindings and the action-type choices, and binds the grid
 * last. Row edits, additions and deletions go through the binding source into that collection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Engine.Forms;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;

namespace Engine.Forms.Settings
{
    /// <summary>
    /// Settings page that edits the list of application actions.
    /// </summary>
    public class FrmMI2Actions : FrmMI2SettingsBase, IFrmMI2SettingsBase, IApplicationSettingsPage, IDisposable
    {
        /// <summary>
        /// A combo-box entry that pairs a display label with an action type. The column shows Name
        /// and stores ActionType in the bound MI2Action.
        /// </summary>
        public struct ActionTypeItem
        {
            private string m_Name;
            private MI2Action.ActionTypes m_ActionType;

            public ActionTypeItem(string name, MI2Action.ActionTypes act)
            {
                m_Name = name;
                m_ActionType = act;
            }


            public string Name { get { return m_Name; } }
            public MI2Action.ActionTypes ActionType { get { return m_ActionType; } }


            /// <summary>
            /// Only ActionType is compared, so an item equals another item or a bare enum value
            /// with the same type whatever its label. For example, ActionTypeItem("Copy",
            /// CopyFile).Equals(MI2Action.ActionTypes.CopyFile) is true.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;
                if (obj is ActionTypeItem)
                    return ((ActionTypeItem)obj).ActionType == this.ActionType;

                if (obj is MI2Action.ActionTypes)
                    return (MI2Action.ActionTypes)obj == this.ActionType;

                return base.Equals(obj);
            }


            /// <summary>
            /// The item created from an enum value has an empty label. Because Equals ignores the
            /// label, it still matches the listed item for that type.
            /// </summary>
            public static implicit operator ActionTypeItem(MI2Action.ActionTypes act)
            {
                return new ActionTypeItem("", act);
            }

            public static implicit operator MI2Action.ActionTypes(ActionTypeItem actInfo)
            {
                return actInfo.ActionType;
            }
        }



        MI2ApplicationActions m_Settings;

        /// <summary>
        /// Placeholder texts for rows the user adds. They are set in DataTransferLanguage and stay
        /// null when there is no language provider.
        /// </summary>
        string statName;
        string statProg;
        string statParams;

        IObmenoLanguageProvider m_Lang;

        bool m_IsSettingsChanged;

        private IContainer components;
        private ObmenoDataGridView mtsDataGridView1;
        private BindingSource bindingSource1;
        private MtsDataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private ObmenoDataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private ObmenoDataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private ObmenoDataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

        public bool IsSettingsChanged
        {
            get { return m_IsSettingsChanged; }
        }

        public event EventHandler BeforeSaveSettings;

        public FrmMI2Actions(MI2ApplicationActions _settings, IObmenoLanguageProvider lang)
        {
            //
            // Required for Windows Form Designer support
            //
            m_Lang = lang;
            // m_Lang must be set before this point, and the columns must exist before
            // DataTransferLanguage overwrites their designer headers.
            InitializeComponent();

            DataTransferLanguage();

            m_Settings = _settings;

            // The binding source wraps the settings' own Actions list rather than a separate list.
            bindingSource1.DataSource = m_Settings.Actions;

            bindingSource1.AddingNew += new AddingNewEventHandler(bindingSource1_AddingNew);


            // With auto-generation off, only the four designer columns appear, each mapped by its
            // DataPropertyName.
            this.mtsDataGridView1.AutoGenerateColumns = false;
            this.dataGridViewTextBoxColumn2.DataPropertyName = @"Program";
            this.dataGridViewTextBoxColumn3.DataPropertyName = @"Parameters";
            this.dataGridViewComboBoxColumn1.DisplayMember = @"Name";
            this.dataGridViewComboBoxColumn1.ValueMember = @"ActionType";
            // Lists four action types. Each label is localized when a provider exists and
            // otherwise is the enum name; for example, Execute shows "Execute" when lang is null.
            this.dataGridViewComboBoxColumn1.DataSource = new ActionTypeItem[] {
                new ActionTypeItem(lang != null ? lang.GetStatement(@"Actions", @"RUN_PROGRAM") : MI2Action.ActionTypes.Execute.ToString(), MI2Action.ActionTypes.Execute),
                new ActionTypeItem(lang != null ? lang.GetStatement(@"Actions", @"SET_METADATA") : MI2Action.ActionTypes.SetMetadata.ToString(), MI2Action.ActionTypes.SetMetadata),
                new ActionTypeItem(lang != null ? lang.GetStatement(@"Actions", @"COPY_FILE") : MI2Action.ActionTypes.CopyFile.ToString(), MI2Action.ActionTypes.CopyFile),
                new ActionTypeItem(lang != null ? lang.GetStatement(@"Actions", @"MOVE_FILE") : MI2Action.ActionTypes.MoveFile.ToString(), MI2Action.ActionTypes.MoveFile)
            };
            dataGridViewComboBoxColumn1.DataPropertyName = @"ActionType";
            dataGridViewTextBoxColumn1.DataPropertyName = @"Name";

            // The grid is bound only after every column is configured.
            mtsDataGridView1.DataSource = bindingSource1;
        }

        /// <summary>
        /// Supplies the object for a new grid row. Name, Program and Parameters are prefilled with
        /// the localized placeholders.
        /// </summary>
        void bindingSource1_AddingNew(object sender, AddingNewEventArgs e)
        {
            var act = new MI2Action() { Name = statName, Program = statProg, Parameters = statParams };
            e.NewObject = act;
        }

        /// <summary>
        /// Without a provider this returns at once, so the designer headers stay and the new-row
        /// placeholders remain null.
        /// </summary>
        void DataTransferLanguage()
        {
            var lang = m_Lang;
            if (lang == null) return;
            this.dataGridViewComboBoxColumn1.HeaderText = lang.GetStatement(@"NAV", "ACTION");
            this.dataGridViewTextBoxColumn1.HeaderText = lang.GetStatement(@"NAV", "Name");
            this.dataGridViewTextBoxColumn2.HeaderText = lang.GetStatement(@"Actions", "Program");
            this.dataGridViewTextBoxColumn3.HeaderText = lang.GetStatement(@"Actions", "Parameters");
            
            statName = lang.GetStatement(@"Actions", @"NewActionName");
            statProg = lang.GetStatement(@"Actions", @"Program");
            statParams = lang.GetStatement(@"Actions", @"Parameters");
        }

        public void Save()
        {
        }

        public bool ApplyChanges()
        {
            Save();
            return true;
        }

        public void Release()
        {
        }

        public void SaveSettings()
        {
        }

        public void LoadSettings()
        {
        }

        public void CancelChanges()
        {
            Release();
        }

        /// <summary>
        /// The components container also owns bindingSource1, because it was constructed with
        /// this.components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mtsDataGridView1 = new Elnenor.Forms.Controls.ObmenoDataGridView();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridViewComboBoxColumn1 = new Elnenor.Forms.Controls.MtsDataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn1 = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.mtsDataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // mtsDataGridView1
            // 
            this.mtsDataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mtsDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mtsDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.dataGridViewComboBoxColumn1,
                this.dataGridViewTextBoxColumn1,
                this.dataGridViewTextBoxColumn2,
                this.dataGridViewTextBoxColumn3});
            this.mtsDataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mtsDataGridView1.Location = new System.Drawing.Point(0, 0);
            this.mtsDataGridView1.Name = "mtsDataGridView1";
            this.mtsDataGridView1.Size = new System.Drawing.Size(527, 286);
            this.mtsDataGridView1.TabIndex = 0;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewComboBoxColumn1.HeaderText = "ACTION";
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewComboBoxColumn1.Width = 200;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 63;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Program";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 77;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Parameters";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 93;
            // 
            // FrmMI2Actions
            // 
            this.ClientSize = new System.Drawing.Size(527, 286);
            this.Controls.Add(this.mtsDataGridView1);
            this.Name = "Actions";
            ((System.ComponentModel.ISupportInitialize)(this.mtsDataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
