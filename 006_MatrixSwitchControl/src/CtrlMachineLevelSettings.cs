/*
 * A WinForms settings panel that edits two values of a device preset: a machine number and the set
 * of selected levels. LoadSettings keeps the preset, reads "MachineNo" and the semicolon-separated
 * "Levels" parameter from its DeviceSettings, and fills the checked list with the plugin's allowed
 * levels, ticking those already stored. SaveSettings writes both values back into that same
 * preset, so LoadSettings must run first. The Title shown for the panel comes from the language
 * provider, read once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using Engine.Extensibility.Switchers;
using Engine.Collections;
using Engine.Utility.Language;
using Engine;
using Engine.Utility;

namespace MatrixSwitchControl
{
    internal class CtrlMachineLevelSettings : MtsUserControl, IPluginSettingsPanel
    {
        string m_Title;
        DevicePreset m_Preset;
        MatrixSwitcherBase m_SwticherPlugin;
        SwitcherPluginInfo m_PluginInfo;
        public CtrlMachineLevelSettings()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it sets the text of labels that method
            // creates.
            loadLanguageTexts();
        }

        private void loadLanguageTexts()
        {
            IObmenoLanguageProvider langProv = Ingest.Services.ServiceLocator.GetService<IObmenoLanguageProvider>();
            // Without a provider the title stays null and the labels keep their designer text.
            if (langProv == null)
                return;
            m_Title = "Machine/Level Settings";
            m_Title = langProv.GetStatement("SwitchControl", "MchLvlSett");
            m_lblMachine.Text = langProv.GetStatement("SwitchControl", "MchMtxNo");
            m_lblLevel.Text = langProv.GetStatement("SwitchControl", "Levels");
        }

        #region IPluginSettingsPanel Members

        public string Title
        {
            get { return m_Title; }
        }

        public void LoadSettings(DevicePreset prst, MatrixSwitcherBase swPlugin, SwitcherPluginInfo plgInfo)
        {
            m_Preset = prst;
            m_SwticherPlugin = swPlugin;
            m_PluginInfo = plgInfo;
            List<string> selectedLvl = new List<string>();
            if (prst.DeviceSettings != null)
            {
                //load the machine index number
                if (prst.DeviceSettings.ContainsParameter("MachineNo"))
                    m_numMachineNo.Value = (int)prst.DeviceSettings.GetByName("MachineNo").GetRealValue();
                //and load the input levels
                if (prst.DeviceSettings.ContainsParameter("Levels"))
                {
                    string levels = prst.DeviceSettings.GetByName("Levels").Value;
                    if (!String.IsNullOrEmpty(levels))
                    {
                        // Empty entries are dropped, so "A;;B;" yields the two levels "A" and "B".
                        string[] item = levels.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        selectedLvl.AddRange(item);
                    }
                }
            }
            //load the list of the details levels and check those selected
            if (plgInfo.AllowedLevels != null && plgInfo.AllowedLevels.Count > 0)
            {
                for (int i = 0; i < plgInfo.AllowedLevels.Count; i++)
                {
                    // Only allowed levels are listed, and matching is exact and case-sensitive; a
                    // stored level missing from AllowedLevels is not shown and is not written back
                    // on save.
                    m_lbxLevels.Items.Add(plgInfo.AllowedLevels[i], selectedLvl.Contains(plgInfo.AllowedLevels[i]));
                }
            }
        }
        public bool SaveSettings()
        {
            // Relies on m_Preset set by LoadSettings; without that call this line throws a
            // NullReferenceException.
            if (m_Preset.DeviceSettings == null)
                m_Preset.DeviceSettings = new ObmenoCustomParameterList();

            //save the machine number
            m_Preset.DeviceSettings.Add(new ObmenoCustomParameter("MachineNo", "int", ((int)m_numMachineNo.Value).ToString()));
            //save the selected levels
            string tmp = "";
            // Checked items A and B build ";A;B", and removing the first character gives "A;B".
            // With nothing checked the level list is saved as an empty string.
            if (m_lbxLevels.CheckedItems.Count > 0)
            {
                for (int i = 0; i < m_lbxLevels.CheckedItems.Count; i++)
                    tmp += ";" + m_lbxLevels.CheckedItems[i].ToString();
                tmp = tmp.Remove(0, 1);
            }
            m_Preset.DeviceSettings.Add(new ObmenoCustomParameter("Levels", "string", tmp));

            // No validation is done, so saving never reports failure.
            return true;
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private MtsNumericUpDown m_numMachineNo;
        private MtsLabel m_lblMachine;
        private MtsCheckedListBox m_lbxLevels;
        private MtsLabel m_lblLevel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The machine number ranges from 0 to 1000000 and starts at 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_numMachineNo = new MtsNumericUpDown();
            this.m_lblMachine = new MtsLabel();
            this.m_lbxLevels = new MtsCheckedListBox();
            this.m_lblLevel = new MtsLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_numMachineNo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_numMachineNo
            // 
            this.m_numMachineNo.Location = new System.Drawing.Point(139, 8);
            this.m_numMachineNo.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.m_numMachineNo.Name = "m_numMachineNo";
            this.m_numMachineNo.Size = new System.Drawing.Size(60, 22);
            this.m_numMachineNo.TabIndex = 35;
            this.m_numMachineNo.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // m_lblMachine
            // 
            this.m_lblMachine.AutoSize = true;
            this.m_lblMachine.Location = new System.Drawing.Point(9, 14);
            this.m_lblMachine.Name = "m_lblMachine";
            this.m_lblMachine.Size = new System.Drawing.Size(51, 14);
            this.m_lblMachine.TabIndex = 36;
            this.m_lblMachine.Text = "Machine";
            // 
            // m_lbxLevels
            // 
            this.m_lbxLevels.FormattingEnabled = true;
            this.m_lbxLevels.IntegralHeight = false;
            this.m_lbxLevels.Location = new System.Drawing.Point(12, 65);
            this.m_lbxLevels.Name = "m_lbxLevels";
            this.m_lbxLevels.Size = new System.Drawing.Size(126, 112);
            this.m_lbxLevels.TabIndex = 37;
            // 
            // m_lblLevel
            // 
            this.m_lblLevel.AutoSize = true;
            this.m_lblLevel.Location = new System.Drawing.Point(9, 45);
            this.m_lblLevel.Name = "m_lblLevel";
            this.m_lblLevel.Size = new System.Drawing.Size(40, 14);
            this.m_lblLevel.TabIndex = 38;
            this.m_lblLevel.Text = "Levels";
            // 
            // CtrlMachineLevelSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lblLevel);
            this.Controls.Add(this.m_lbxLevels);
            this.Controls.Add(this.m_lblMachine);
            this.Controls.Add(this.m_numMachineNo);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.Name = "CtrlMachineLevelSettings";
            this.Size = new System.Drawing.Size(228, 185);
            ((System.ComponentModel.ISupportInitialize)(this.m_numMachineNo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
