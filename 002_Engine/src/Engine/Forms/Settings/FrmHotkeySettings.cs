/*
 * Hosts an editor for hotkey assignments that works on a private copy of the settings passed in
 * and writes them back only through Save. Hotkeys appear in a tree grouped by their Group value.
 * Selecting a leaf loads its key into the panel. Key presses captured by ProcessCmdKey are
 * filtered by ManageKeyData and shown in the text box, and Set or Delete then writes the change
 * into the copy and marks the page as changed. Import replaces the whole copy with defaults read
 * from a file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Engine.Utility;
using Engine.Utility.Language;
using Elnenor.Forms.Controls;
using Ingest.Services.UI;

namespace Engine.Forms.Settings
{
    public partial class FrmHotkeySettings : FrmMI2SettingsBase, IApplicationSettingsPage
    {
        /// <summary>
        /// GlobalHotkeys is the caller's object and is written only by Save; HotKeySettings is the
        /// working copy that every edit touches.
        /// </summary>
        private MI2HotkeySettings GlobalHotkeys = null;
        private MI2HotkeySettings HotKeySettings = null;

        /// <summary>
        /// The hotkey whose leaf is selected, or null when a group node or nothing is selected; Set
        /// and Delete act on it.
        /// </summary>
        private MI2Hotkey m_Current = null;

        /// <summary>
        /// The candidate key data from the last key press or the selected hotkey; -1 means none,
        /// and 0 means no key assigned.
        /// </summary>
        private int m_KeyData = -1;

        private bool m_Changed = false;

        private bool m_SettingsChanged = false;

        /// <summary>
        /// Key data equal to any of these entries is refused by ManageKeyData, so these
        /// combinations can never be assigned.
        /// </summary>
        private int[] m_Systemkeys = new int[] { 131139, 131160, 131158, 131137, 131162, 131117, 0x1002D, 0x1002E, 0x70, 0x71 };

        private IObmenoLanguageProvider m_Lang = null;

        /// <summary>
        /// Never shown; it exists only so ManageKeyData can test a combination by assigning it to
        /// ShortcutKeys.
        /// </summary>
        private ToolStripMenuItem m_Temp = null;

        public bool IsSettingsChanged { get { return m_SettingsChanged; } }

        public event EventHandler BeforeSaveSettings;



        public FrmHotkeySettings(MI2HotkeySettings settings, IObmenoLanguageProvider lang)
        {

            InitializeComponent();

            m_Lang = lang;
            InitializeLanguage();

            GlobalHotkeys = settings;
            // Edits go into this copy, so closing the page without Save leaves the caller's
            // settings untouched.
            HotKeySettings = new MI2HotkeySettings(settings);

            m_Temp = new ToolStripMenuItem();

            // With the flag false, setting the checkbox during the fill does not mark the page
            // changed, and LoadSettings does not return early.
            m_LoadingCompleted = false;
            LoadSettings();
            m_LoadingCompleted = true;

        }

        private void InitializeLanguage()
        {
            IObmenoLanguageProvider lang = m_Lang;
            if (lang == null) return;

            m_Btn_GlobalCapture.Text = lang.GetStatement("195", "63980");
            m_CBox_Enable.Text = lang.GetStatement("195", "83968");
            m_Lbl_CurrentKey.Text = lang.GetStatement("195", "83969");
            m_Lbl_PressKey.Text = lang.GetStatement("195", "83970");
            m_Lbl_Key2.Text = lang.GetStatement("193", "48448");
            m_Btn_Set.Text = lang.GetStatement("193", "73285");
            m_Btn_Delete.Text = lang.GetStatement("193", "10823");
            m_Btn_Import.Text = lang.GetStatement("195", "9031");
        }

        public void Save()
        {
            // Nothing is written when no edit was made. SaveSettings runs first so that the
            // enabled state is already in the copy when it is copied back and persisted.
            if (m_Changed == false) return;

            SaveSettings();
            HotKeySettings.CopyTo(GlobalHotkeys);
            GlobalHotkeys.Save();

            m_Changed = false;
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
            if (m_Changed == false) return;

            HotKeySettings.IsEnabled = m_CBox_Enable.Checked;
        }

        public void LoadSettings()
        {
            if (m_LoadingCompleted) return;

            FillHotkeyTree();
        }

        public void CancelChanges()
        {
            Release();
        }

        private void FillHotkeyTree()
        {
            IObmenoLanguageProvider lang = m_Lang;
            if (lang == null) return;

            m_TView.Nodes.Clear();
            // This assignment fires CheckedChanged, which also enables or disables the settings
            // panel to match.
            m_CBox_Enable.Checked = HotKeySettings.IsEnabled;

            for (int i = 0; i < HotKeySettings.Hotkeys.Count; ++i)
            {
                MI2Hotkey key = HotKeySettings.Hotkeys[i];
                TreeNode root = null;

                for (int ni = 0; ni < m_TView.Nodes.Count; ++ni)
                {
                    // Group nodes carry their group name as Tag, so the linear search finds the
                    // group created for an earlier hotkey. Groups keep the order in which they
                    // first appear.
                    if (m_TView.Nodes[ni].Tag.ToString() == key.Group)
                    {
                        root = m_TView.Nodes[ni];
                        break;
                    }
                }

                if (root == null)
                {
                    root = m_TView.Nodes.Add(lang.GetStatement(Language.STR_Group, key.Group));
                    root.Tag = key.Group;
                }

                TreeNode node = root.Nodes.Add(lang.GetStatement(Language.STR_Group, key.MenuCommand));
                node.Tag = key;
            }

            for (int i = 0; i < m_TView.Nodes.Count; ++i)
                m_TView.Nodes[i].Expand();

            // The first node is a group whose Tag is a string, so ShowKey receives no hotkey and
            // clears the panel until a leaf is chosen.
            ShowKey(m_TView.Nodes.Count > 0 ? m_TView.Nodes[0] : null);
        }

        private bool ManageKeyData(int data)
        {

            for (int k = 0; k < m_Systemkeys.Length; ++k)
            {
                if (data == m_Systemkeys[k]) return false;
            }


            KeyEventArgs args = new KeyEventArgs((Keys)data);
            int key = (int)(args.KeyCode);

            // A bare modifier press is never a complete hotkey.
            if (args.KeyCode == Keys.ShiftKey ||
                args.KeyCode == Keys.ControlKey ||
                args.KeyCode == Keys.Alt ||
                args.KeyCode == Keys.Menu)
            {
                return false;
            }

            // Without Ctrl or Shift, only F1 to F12 (Keys 112 to 123) are allowed. For example,
            // Alt+A is refused while Alt+F5 and Ctrl+A pass on to the final test.
            if ((int)(args.Modifiers) == 0 || args.Modifiers == Keys.Alt)
            {
                if (key < 112 || key > 123)
                {
                    return false;
                }
            }

            try
            {
                // ToolStripMenuItem throws for combinations it does not accept as shortcuts, so a
                // throw means the key is refused.
                m_Temp.ShortcutKeys = (Keys)data;
                return true;
            }
            catch
            {
                return false;
            }

        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Every command key is recorded and consumed by returning true, so it never reaches
            // the focused control. A refused key clears the text box, while m_KeyData still holds
            // the refused value.
            m_KeyData = (int)keyData;

            if (ManageKeyData(m_KeyData) == true)
            {
                m_TBox_Key.Text = MI2Hotkey.CreateHotKeyString(m_KeyData);
            }
            else
            {
                m_TBox_Key.Text = "";
            }

            return true;
        }

        private void ShowKey(TreeNode node)
        {
            MI2Hotkey key = node == null ? null : node.Tag as MI2Hotkey;
            ShowKey(key);
        }

        private void ShowKey(MI2Hotkey key)
        {
            if (key == null)
            {
                // Clearing the text box also disables Set through TextChanged.
                m_Lbl_Key.Text = m_TBox_Key.Text = m_Lbl_Description.Text = null;
                m_KeyData = -1;
                m_Btn_Delete.Enabled = false;
                m_Current = null;
                return;
            }

            m_KeyData = key.KeyData;

            // Putting the current key string in the text box fires TextChanged, which can enable
            // Set. Clicking Set then does nothing, because the key data is unchanged.
            m_Lbl_Key.Text = m_TBox_Key.Text = key.KeyString;
            m_Lbl_Description.Text = key.Description;
            m_Btn_Delete.Enabled = key.KeyData > 0;


            m_Current = key;
        }

        private void m_TView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowKey(m_TView.SelectedNode);
        }

        private void m_Btn_Set_Click(object sender, EventArgs e)
        {
            if (m_Current == null || m_KeyData == -1) return;
            // Re-setting the same key is not counted as a change.
            if (m_Current.KeyData == m_KeyData) return;

            m_Current.KeyData = m_KeyData;
            m_Current.KeyString = MI2Hotkey.CreateHotKeyString(m_KeyData);
            m_Lbl_Key.Text = m_Current.KeyString;

            ShowKey(m_Current);

            m_Changed = true;
            m_Btn_Set.Enabled = false;
        }

        private void m_Btn_Delete_Click(object sender, EventArgs e)
        {
            if (m_Current == null) return;

            // Zero marks the hotkey as unassigned; ShowKey then disables Delete because KeyData is
            // not above 0.
            m_Current.KeyData = m_KeyData = 0;
            m_Current.KeyString = MI2Hotkey.CreateHotKeyString(m_KeyData);

            ShowKey(m_Current);

            m_Changed = true;
        }

        private void m_TBox_Key_TextChanged(object sender, EventArgs e)
        {
            // Set is enabled only when a node is selected and the box holds a real key string, not
            // the string produced for 0.
            if (m_TView.SelectedNode != null && !string.IsNullOrEmpty(m_TBox_Key.Text) && m_TBox_Key.Text != MI2Hotkey.CreateHotKeyString(0))
            {
                m_Btn_Set.Enabled = true;
                return;
            }

            m_Btn_Set.Enabled = false;
        }

        private void m_CBox_Enable_CheckedChanged(object sender, EventArgs e)
        {
            // Checkbox changes count as edits only after loading, so the initial fill never marks
            // the page dirty.
            if (m_LoadingCompleted) m_Changed = true;
            m_Panel_Settings.Enabled = m_CBox_Enable.Checked;
        }

        private void m_Btn_Import_Click(object sender, EventArgs e)
        {
            MI2HotkeySettings settings = MI2HotkeySettings.LoadFromFile(Path.Combine(ModuleSettings.AppDataFolder, "_default_hotkeys.prefs"));
            // The working copy is replaced outright, which drops any unsaved edits. The caller's
            // settings change only when Save runs.
            HotKeySettings = settings;
            FillHotkeyTree();
            m_Changed = true;
        }

    }
}
