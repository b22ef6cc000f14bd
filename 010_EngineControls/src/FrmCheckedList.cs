/*
 * A borderless popup form without taskbar entry that hosts one checked list box, meant to act like
 * a dropdown. The caller fills it with SetItems, then shows it, and the form closes itself when it
 * loses focus, is left or is deactivated. Each toggle is written onto the underlying
 * MtsCheckedListBoxItem before being passed on through this form's ItemCheck event, so the
 * caller's item objects already hold the new state.
 */
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using System.Drawing.Drawing2D;

namespace Engine.Controls
{
    public class FrmCheckedList : ObmenoForm
    {
        private IContainer components;
        private CheckedListBox m_CheckedListbox;

        /// <summary>
        /// Raised after the item's CheckState has been set; the sender is the inner list box, not
        /// this form.
        /// </summary>
        public event ItemCheckEventHandler ItemCheck;

        public FrmCheckedList()
        {
            this.InitializeComponent();
            // Each of these three handlers closes the form, so clicking anywhere else dismisses
            // the popup.
            this.LostFocus += FrmCheckedList_LostFocus;
            this.Leave += FrmCheckedList_Leave;
            this.Deactivate += FrmCheckedList_Deactivate;
            this.ForeColorChanged += FrmCheckedList_ForeColorChanged;
            m_CheckedListbox.ItemCheck += new ItemCheckEventHandler(m_CheckedListbox_ItemCheck);
        }

        /// <summary>
        /// Items are appended in order, each box starting at the item's own CheckState; existing
        /// entries are kept, so a second call adds duplicates.
        /// </summary>
        public void SetItems(List<MtsCheckedListBoxItem> items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                MtsCheckedListBoxItem item = items[i];
                m_CheckedListbox.Items.Add(item, item.CheckState);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Width - 1 and Height - 1 keep the right and bottom edges of the one-pixel border
            // inside the client area, which is why the list box sits at (1,1) and is 2 px smaller
            // than the client size.
            e.Graphics.DrawRectangle(SystemPens.ControlLight, 0, 0, Width - 1, Height - 1);
        }

        /// <summary>
        /// Copies e.NewValue onto the item at e.Index; the cast assumes every entry came in through
        /// SetItems.
        /// </summary>
        private void m_CheckedListbox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ((MtsCheckedListBoxItem)m_CheckedListbox.Items[e.Index]).CheckState = e.NewValue;
            if (ItemCheck != null)
            {
                ItemCheck(sender, e);
            }
        }

        void FrmCheckedList_Leave(object sender, EventArgs e)
        {
            this.Close();
        }

        void FrmCheckedList_LostFocus(object sender, EventArgs e)
        {
            this.Close();
        }

        void FrmCheckedList_Deactivate(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FrmCheckedList_BackColorChanged(object sender, EventArgs e)
        {

        }

        void FrmCheckedList_ForeColorChanged(object sender, EventArgs e)
        {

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
            this.m_CheckedListbox = new CheckedListBox();
            this.SuspendLayout();
            // 
            // m_CheckedListbox
            // 
            this.m_CheckedListbox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_CheckedListbox.BorderStyle = BorderStyle.None;
            this.m_CheckedListbox.CheckOnClick = true;
            this.m_CheckedListbox.IntegralHeight = false;
            this.m_CheckedListbox.Location = new Point(1, 1);
            this.m_CheckedListbox.Name = "m_CheckedListbox";
            this.m_CheckedListbox.Size = new Size(48, 71);
            this.m_CheckedListbox.TabIndex = 0;
            // 
            // FrmCheckedList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(50, 73);
            this.Controls.Add(this.m_CheckedListbox);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MinimumSize = new Size(50, 50);
            this.Name = "FrmCheckedList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "FrmCheckedList";
            this.BackColorChanged += new EventHandler(this.FrmCheckedList_BackColorChanged);
            this.ResumeLayout(false);
        }
    }
}
