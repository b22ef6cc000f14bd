/*
 * A menu item control that can mirror an IMenuItem model. The model-based constructor copies the
 * text, visibility, enabled and checked state, icon, operation name and first hotkey once. It then
 * subscribes to the model's PropertyChanged, so later model changes reach the control through
 * CasMenuCommand_Changed. The other constructors only pass their arguments to the base item and
 * set the defaults: multi-selection on and action id -1.
 */
using System;
using System.Windows.Forms;
using Ingest.Services.UI;
using System.ComponentModel;
using System.Drawing;

namespace Ingest.Services.UI
{
    public class CasMenuCommand : ToolStripMenuItem
    {
        /// <summary>
        /// Set to true by every constructor; read and written through MultiSelection.
        /// </summary>
        protected bool m_blnMultiSelection;
        public CasMenuCommand()
        {
            m_blnMultiSelection = true;
            actionID = -1;
        }

        public CasMenuCommand(string text) : base (text)
        {
            m_blnMultiSelection = true;
            actionID = -1;
        }

        public CasMenuCommand(string text, Image image) : base(text, image)
        {
            m_blnMultiSelection = true;
            actionID = -1;
        }

        public CasMenuCommand(string text, Image image, EventHandler onClick) : base(text, image, onClick)
        {
            m_blnMultiSelection = true;
            actionID = -1;
        }

        public CasMenuCommand(string text, EventHandler onClick) : base(text, null, onClick)
        {
            m_blnMultiSelection = true;
            actionID = -1;
        }

        /// <summary>
        /// Copies the model's state first and subscribes last, so the control starts in step with
        /// the model and then follows its changes.
        /// </summary>
        public CasMenuCommand(IMenuItem menuItem)
        {
            m_blnMultiSelection = true;
            this.actionID = -1;
            this.MenuItem = menuItem;

            this.Text = menuItem.Text;
            this.Visible = menuItem.IsVisible;
            this.Enabled = menuItem.IsEnabled;
            this.Checked = menuItem.IsChecked;

            // A null icon leaves the base Image untouched instead of clearing it.
            if (menuItem.Icon != null)
                this.Image = (Image)menuItem.Icon;

            this.ActionName = menuItem.OperationName;

            // Only the first hotkey becomes the shortcut; for example, with two hotkeys the second
            // is not used.
            if (menuItem.Operation != null && menuItem.Operation.Hotkeys != null && menuItem.Operation.Hotkeys.Count > 0)
            {
                this.ShortcutKeys = (Keys)menuItem.Operation.Hotkeys[0];
            }

            menuItem.PropertyChanged += CasMenuCommand_Changed;

        }

        public IMenuItem MenuItem { get; private set; }

        public bool MultiSelection
        {
            get { return this.m_blnMultiSelection; }
            set { this.m_blnMultiSelection = value; }
        }

        private int actionID;
        public int ActionID
        {
            get { return this.actionID; }
            set { this.actionID = value; }
        }

        private string sActionName;
        public string ActionName
        {
            get { return this.sActionName; }
            set { this.sActionName = value; }
        }

        /// <summary>
        /// Looks the name up among the drop-down children. It returns null both when no child has
        /// that name and when the child is some other item type, such as a separator.
        /// </summary>
        public CasMenuCommand this[string name]
        {
            get
            {
                ToolStripItem item = this.DropDownItems[name];

                if (item is CasMenuCommand)
                    return item as CasMenuCommand;

                return null;
            }
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the same MenuItem reference and gets no
        /// PropertyChanged subscription of its own.
        /// </summary>
        public CasMenuCommand Clone()
        {
            return (CasMenuCommand)base.MemberwiseClone();
        }

        /// <summary>
        /// Returns false without calling the base implementation, so this item does not handle
        /// command keys itself even when ShortcutKeys is set.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message m, Keys keyData)
        {
            return false;
        }

        /// <summary>
        /// Maps a changed model property name to the matching control property. Text is checked on
        /// its own and the rest form one else-if chain; each name matches at most one branch.
        /// </summary>
        private void CasMenuCommand_Changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Text")
            { 
                this.Text = this.MenuItem.Text;
            }
            if (e.PropertyName == "IsEnabled")
            {
                this.Enabled = this.MenuItem.IsEnabled;
            }
            else if (e.PropertyName == "IsChecked")
            {
                this.Checked = this.MenuItem.IsChecked;
            }
            else if (e.PropertyName == "IsVisible")
            {
                this.Visible = this.MenuItem.IsVisible;
            }
            else if (e.PropertyName == "Icon")
            {
                this.Image = this.MenuItem.Icon as Image;
            }
            else if (e.PropertyName == "Operation")
            {
                var hotkeys = this.MenuItem.Operation;
                // If Operation becomes null, the current shortcut is kept. If it has no hotkeys,
                // the shortcut is cleared to Keys.None.
                if (this.MenuItem.Operation != null)
                {
                    if (hotkeys.Hotkeys != null && hotkeys.Hotkeys.Count > 0)
                        this.ShortcutKeys = (Keys)this.MenuItem.Operation.Hotkeys[0];
                    else
                        this.ShortcutKeys = Keys.None;
                }
            }
        }
    }
}
