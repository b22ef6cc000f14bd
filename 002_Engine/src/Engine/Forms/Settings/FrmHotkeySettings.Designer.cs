using System;
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms.Controls;

namespace Engine.Forms.Settings
{
    partial class FrmHotkeySettings
    {
        private System.ComponentModel.IContainer components = null;

        private MtsGroupBox m_Btn_GlobalCapture;
        private ObmenoCheckBox m_CBox_Enable;
        private MtsTreeView m_TView;
        private MtsLabel m_Lbl_CurrentKey;
        private MtsLabel m_Lbl_Key;
        private ObmenoTextBox m_TBox_Key;
        private MtsLabel m_Lbl_PressKey;
        private MtsButton m_Btn_Set;
        private MtsLabel m_Lbl_Description;
        private MtsLabel m_Lbl_Key2;
        private MtsPanel m_Panel_Settings;
        private MtsButton m_Btn_Delete;
        private MtsButton m_Btn_Import;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_Btn_GlobalCapture = new MtsGroupBox();
            this.m_Panel_Settings = new MtsPanel();
            this.m_Btn_Delete = new MtsButton();
            this.m_Lbl_Description = new MtsLabel();
            this.m_TView = new MtsTreeView();
            this.m_Lbl_Key2 = new MtsLabel();
            this.m_Lbl_CurrentKey = new MtsLabel();
            this.m_Btn_Set = new MtsButton();
            this.m_Lbl_Key = new MtsLabel();
            this.m_TBox_Key = new ObmenoTextBox();
            this.m_Lbl_PressKey = new MtsLabel();
            this.m_CBox_Enable = new ObmenoCheckBox();
            this.m_Btn_Import = new MtsButton();
            this.m_Btn_GlobalCapture.SuspendLayout();
            this.m_Panel_Settings.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_Btn_GlobalCapture
            // 
            this.m_Btn_GlobalCapture.Controls.Add(this.m_Panel_Settings);
            this.m_Btn_GlobalCapture.Controls.Add(this.m_CBox_Enable);
            this.m_Btn_GlobalCapture.Dock = DockStyle.Fill;
            this.m_Btn_GlobalCapture.Location = new Point(0, 0);
            this.m_Btn_GlobalCapture.Name = "m_Btn_GlobalCapture";
            this.m_Btn_GlobalCapture.Size = new Size(458, 418);
            this.m_Btn_GlobalCapture.TabIndex = 0;
            this.m_Btn_GlobalCapture.TabStop = false;
            this.m_Btn_GlobalCapture.Text = "Hotkeys";
            // 
            // m_Panel_Settings
            // 
            this.m_Panel_Settings.Controls.Add(this.m_Btn_Import);
            this.m_Panel_Settings.Controls.Add(this.m_Btn_Delete);
            this.m_Panel_Settings.Controls.Add(this.m_Lbl_Description);
            this.m_Panel_Settings.Controls.Add(this.m_TView);
            this.m_Panel_Settings.Controls.Add(this.m_Lbl_Key2);
            this.m_Panel_Settings.Controls.Add(this.m_Lbl_CurrentKey);
            this.m_Panel_Settings.Controls.Add(this.m_Btn_Set);
            this.m_Panel_Settings.Controls.Add(this.m_Lbl_Key);
            this.m_Panel_Settings.Controls.Add(this.m_TBox_Key);
            this.m_Panel_Settings.Controls.Add(this.m_Lbl_PressKey);
            this.m_Panel_Settings.Location = new Point(7, 48);
            this.m_Panel_Settings.Name = "m_Panel_Settings";
            this.m_Panel_Settings.Size = new Size(446, 358);
            this.m_Panel_Settings.TabIndex = 0;
            // 
            // m_Btn_Delete
            // 
            this.m_Btn_Delete.Cursor = Cursors.Hand;
            this.m_Btn_Delete.Enabled = false;
            this.m_Btn_Delete.FlatStyle = FlatStyle.Popup;
            this.m_Btn_Delete.Location = new Point(328, 112);
            this.m_Btn_Delete.Name = "m_Btn_Delete";
            this.m_Btn_Delete.Size = new Size(76, 23);
            this.m_Btn_Delete.TabIndex = 14;
            this.m_Btn_Delete.Text = "Delete";
            this.m_Btn_Delete.Click += new EventHandler(this.m_Btn_Delete_Click);
            // 
            // m_Lbl_Description
            // 
            this.m_Lbl_Description.BorderStyle = BorderStyle.FixedSingle;
            this.m_Lbl_Description.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.m_Lbl_Description.Location = new Point(241, 166);
            this.m_Lbl_Description.Name = "m_Lbl_Description";
            this.m_Lbl_Description.Size = new Size(201, 126);
            this.m_Lbl_Description.TabIndex = 4;
            // 
            // m_TView
            // 
            this.m_TView.HideSelection = false;
            this.m_TView.Location = new Point(3, 6);
            this.m_TView.Name = "m_TView";
            this.m_TView.ShowLines = false;
            this.m_TView.Size = new Size(225, 286);
            this.m_TView.TabIndex = 1;
            this.m_TView.AfterSelect += new TreeViewEventHandler(this.m_TView_AfterSelect);
            // 
            // m_Lbl_Key2
            // 
            this.m_Lbl_Key2.AutoSize = true;
            this.m_Lbl_Key2.Location = new Point(238, 147);
            this.m_Lbl_Key2.Name = "m_Lbl_Key2";
            this.m_Lbl_Key2.Size = new Size(71, 14);
            this.m_Lbl_Key2.TabIndex = 13;
            this.m_Lbl_Key2.Text = "Description:";
            // 
            // m_Lbl_CurrentKey
            // 
            this.m_Lbl_CurrentKey.AutoSize = true;
            this.m_Lbl_CurrentKey.Location = new Point(238, 4);
            this.m_Lbl_CurrentKey.Name = "m_Lbl_CurrentKey";
            this.m_Lbl_CurrentKey.Size = new Size(90, 14);
            this.m_Lbl_CurrentKey.TabIndex = 7;
            this.m_Lbl_CurrentKey.Text = "Current hotkey:";
            // 
            // m_Btn_Set
            // 
            this.m_Btn_Set.Cursor = Cursors.Hand;
            this.m_Btn_Set.Enabled = false;
            this.m_Btn_Set.FlatStyle = FlatStyle.Popup;
            this.m_Btn_Set.Location = new Point(241, 112);
            this.m_Btn_Set.Name = "m_Btn_Set";
            this.m_Btn_Set.Size = new Size(76, 23);
            this.m_Btn_Set.TabIndex = 3;
            this.m_Btn_Set.Text = "Set";
            this.m_Btn_Set.Click += new EventHandler(this.m_Btn_Set_Click);
            // 
            // m_Lbl_Key
            // 
            this.m_Lbl_Key.BorderStyle = BorderStyle.FixedSingle;
            this.m_Lbl_Key.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.m_Lbl_Key.Location = new Point(241, 26);
            this.m_Lbl_Key.Name = "m_Lbl_Key";
            this.m_Lbl_Key.Size = new Size(201, 24);
            this.m_Lbl_Key.TabIndex = 8;
            this.m_Lbl_Key.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_TBox_Key
            // 
            this.m_TBox_Key.Location = new Point(241, 84);
            this.m_TBox_Key.Name = "m_TBox_Key";
            this.m_TBox_Key.Size = new Size(201, 22);
            this.m_TBox_Key.TabIndex = 2;
            this.m_TBox_Key.TextChanged += new EventHandler(this.m_TBox_Key_TextChanged);
            // 
            // m_Lbl_PressKey
            // 
            this.m_Lbl_PressKey.AutoSize = true;
            this.m_Lbl_PressKey.Location = new Point(238, 64);
            this.m_Lbl_PressKey.Name = "m_Lbl_PressKey";
            this.m_Lbl_PressKey.Size = new Size(105, 14);
            this.m_Lbl_PressKey.TabIndex = 9;
            this.m_Lbl_PressKey.Text = "Press new hotkey:";
            // 
            // m_CBox_Enable
            // 
            this.m_CBox_Enable.AutoSize = true;
            this.m_CBox_Enable.Checked = true;
            this.m_CBox_Enable.CheckState = CheckState.Checked;
            this.m_CBox_Enable.Location = new Point(10, 21);
            this.m_CBox_Enable.Name = "m_CBox_Enable";
            this.m_CBox_Enable.Size = new Size(109, 18);
            this.m_CBox_Enable.TabIndex = 0;
            this.m_CBox_Enable.Text = "Enable hotkeys";
            this.m_CBox_Enable.CheckedChanged += new EventHandler(this.m_CBox_Enable_CheckedChanged);
            // 
            // m_Btn_Import
            // 
            this.m_Btn_Import.Cursor = Cursors.Hand;
            this.m_Btn_Import.FlatStyle = FlatStyle.Popup;
            this.m_Btn_Import.Location = new Point(3, 307);
            this.m_Btn_Import.Name = "m_Btn_Import";
            this.m_Btn_Import.Size = new Size(194, 23);
            this.m_Btn_Import.TabIndex = 4;
            this.m_Btn_Import.Text = "Import default hotkeys";
            this.m_Btn_Import.Click += new EventHandler(this.m_Btn_Import_Click);
            // 
            // FrmHotkeySettings
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Caption = "FrmHotkeySettings";
            this.ClientSize = new Size(458, 418);
            this.Controls.Add(this.m_Btn_GlobalCapture);
            this.Name = "FrmHotkeySettings";
            this.Text = "FrmHotkeySettings";
            this.m_Btn_GlobalCapture.ResumeLayout(false);
            this.m_Btn_GlobalCapture.PerformLayout();
            this.m_Panel_Settings.ResumeLayout(false);
            this.m_Panel_Settings.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
