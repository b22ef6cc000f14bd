/*
 * A scrollable panel stacking ParameterGroup blocks top to bottom in the order added; AutoScroll
 * shows a scrollbar once the self-sizing groups outgrow its height. Groups are tracked in a list
 * for Count and indexing, separately from Controls, so add and remove update both.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Engine.Controls;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
namespace MI2Controls
{
    public class ParameterGroupList : MtsUserControl
    {
        #region Variable Declaration
        private List<ParameterGroup> m_GroupList;
        private IContainer components;
        #endregion

        #region Constructor
        public ParameterGroupList()
        {
            this.InitializeComponent();
            m_GroupList = new List<ParameterGroup>();
        }
        #endregion

        #region PublicMethods
        public int Count
        {
            get { return m_GroupList.Count; }
        }

        public ParameterGroup this[int _index]
        {
            get
            {
                return m_GroupList[_index];
            }
        }

        public ParameterGroup AddGroup(string _caption)
        {
            ParameterGroup group = new ParameterGroup(_caption);
            group.Dock = DockStyle.Top;

            SuspendLayout();

            m_GroupList.Add(group);
            Controls.Add(group);
            // Docked last among top-docked siblings, so the new group appears below the existing
            // ones.
            group.BringToFront();

            ResumeLayout();
            return group;
        }

        /// <summary>
        /// Removes the group from both the list and the panel inside one layout suspension.
        /// </summary>
        public void Remove(ParameterGroup _group)
        {
            SuspendLayout();
            m_GroupList.Remove(_group);
            Controls.Remove(_group);
            ResumeLayout();
        }

        /// <summary>
        /// Empties the tracked list first, then clears the panel through
        /// MtsDynamicUIHelper.ClearPanel while layout is suspended so the panel lays out once.
        /// </summary>
        public void Clear()
        {
            m_GroupList.Clear();
            SuspendLayout();
            MtsDynamicUIHelper.ClearPanel(this);
            ResumeLayout();
        }
        #endregion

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
            this.SuspendLayout();
            // 
            // ParameterGroupList
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.Name = "ParameterGroupList";
            this.Size = new Size(392, 162);
            this.ResumeLayout(false);
        }
    }
}
