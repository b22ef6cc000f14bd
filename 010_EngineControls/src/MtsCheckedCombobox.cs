/*
 * A multi-select combo: a read-only text box shows the checked items joined by commas, and the
 * arrow button opens a FrmCheckedList popup just below the control. The popup edits the CheckState
 * of the same MtsCheckedListBoxItem objects held in Items. When it closes, the text is refreshed
 * and CheckedItemsChanged raised, but only if a box was toggled while it was open. Code that edits
 * Items directly must call UpdateText to show the change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engine.Controls.Properties;
using Elnenor.Forms;
using Elnenor.Forms.Controls;

namespace Engine.Controls
{
    public class MtsCheckedCombobox : MtsUserControl
    {
        List<MtsCheckedListBoxItem> m_Items;
        private FrmCheckedList m_CheckedListForm;

        /// <summary>
        /// Reset to false when the popup opens, set true on any toggle, read when the popup closes.
        /// </summary>
        private bool m_IsChanged;

        private IContainer components;
        private MtsButton m_btnButton;
        private ObmenoTextBox m_txtText;

        public MtsCheckedCombobox()
        {
            this.InitializeComponent();
            // Raises the button to the text box height when the text box is taller, never lowering
            // it.
            m_btnButton.Height = Math.Max(m_btnButton.Height, m_txtText.Height);
            m_Items = new List<MtsCheckedListBoxItem>();
        }

        public event EventHandler CheckedItemsChanged;

        public List<MtsCheckedListBoxItem> Items
        {
            get { return m_Items; }
        }

        public List<MtsCheckedListBoxItem> GetCheckedItems()
        {
            List<MtsCheckedListBoxItem> CheckedItems = new List<MtsCheckedListBoxItem>();
            foreach (MtsCheckedListBoxItem item in m_Items)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    CheckedItems.Add(item);
                }
            }
            return CheckedItems;
        }

        /// <summary>
        /// Example: A checked, B unchecked, C checked gives "A,C"; the trailing comma is cut, and
        /// with nothing checked the text is empty.
        /// </summary>
        public void UpdateText()
        {
            string text = string.Empty;
            foreach (MtsCheckedListBoxItem item in m_Items)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    text += item.ToString() + ",";
                }
            }
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Remove(text.Length - 1);
            }
            m_txtText.Text = text;
        }

        /// <summary>
        /// Updates the text but does not raise CheckedItemsChanged.
        /// </summary>
        public void UncheckAll()
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                this.Items[i].CheckState = CheckState.Unchecked;
            }
            this.UpdateText();
        }

        private void fillCheckedList()
        {
            m_CheckedListForm.SetItems(this.Items);
        }

        private void m_txtText_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the control two pixels taller than the text box, matching its one-pixel offset
            // at y = 1.
            Height = m_txtText.Height + 2;
        }

        private void m_btnButton_Click(object sender, EventArgs e)
        {
            // A fresh popup is built on every click and filled from Items.
            m_CheckedListForm = new FrmCheckedList();
            this.fillCheckedList();
            m_CheckedListForm.FormClosing += m_CheckedListForm_FormClosing;
            m_CheckedListForm.ItemCheck += MtsCheckedCombobox_ItemCheck;
            m_IsChanged = false;

            // The control's lower-left corner in screen coordinates, so the popup drops directly
            // below it, as wide as the control and 75 high.
            Point point = this.PointToScreen(new Point(0, this.Height));

            m_CheckedListForm.Size = new Size(this.Width, 75);
            m_CheckedListForm.Location = point;
            // Owned by the containing form so it stays above that form.
            m_CheckedListForm.Owner = this.FindForm();
            m_CheckedListForm.Show();
        }

        void MtsCheckedCombobox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            m_IsChanged = true;
        }

        private void m_CheckedListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Drops the reference to the closing popup.
            m_CheckedListForm = null;
            if (m_IsChanged)
            {
                UpdateText();
                if (CheckedItemsChanged != null)
                {
                    CheckedItemsChanged(this, EventArgs.Empty);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_btnButton = new MtsButton();
            this.m_txtText = new ObmenoTextBox();
            this.SuspendLayout();
            // 
            // m_btnButton
            // 
            this.m_btnButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnButton.Image = Resources.combo_button_arrow;
            this.m_btnButton.Location = new Point(124, 1);
            this.m_btnButton.Name = "m_btnButton";
            this.m_btnButton.Size = new Size(20, 22);
            this.m_btnButton.TabIndex = 1;
            this.m_btnButton.Click += new EventHandler(this.m_btnButton_Click);
            // 
            // m_txtText
            // 
            this.m_txtText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_txtText.BackColor = SystemColors.Control;
            this.m_txtText.ForeColor = SystemColors.ControlText;
            this.m_txtText.Location = new Point(1, 1);
            this.m_txtText.Name = "m_txtText";
            this.m_txtText.ReadOnly = true;
            this.m_txtText.Size = new Size(122, 20);
            this.m_txtText.TabIndex = 0;
            this.m_txtText.SizeChanged += new EventHandler(this.m_txtText_SizeChanged);
            // 
            // MtsCheckedCombobox
            // 
            this.Controls.Add(this.m_txtText);
            this.Controls.Add(this.m_btnButton);
            this.Name = "MtsCheckedCombobox";
            this.Size = new Size(145, 22);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
