/*
 * A titled block of Parameter rows stacked under a bold caption bar. Rows are added below the
 * previous ones and the group's Height grows by each row's height on add and shrinks on removal,
 * so the block sizes itself to its content. Rows are also kept in an ArrayList in insertion order
 * to back Count and the indexer.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Elnenor.Forms;
using Elnenor.Forms.Controls;


namespace MI2Controls
{
    public class ParameterGroup : MtsUserControl
    {
        #region Variable Declaration
        private MtsLabel m_lblCaption;
        private ArrayList m_ArrayList;
        private IContainer components;
        #endregion

        #region Constructor
        public ParameterGroup(string _caption)
        {
            this.InitializeComponent();

            m_ArrayList = new ArrayList();
            m_lblCaption.Text = _caption;

        }
        #endregion

        #region PublicMethods

        public int Count
        {
            get{return m_ArrayList.Count;}
        }

        public Parameter this[int _index]
        {
            get
            {
                // An index outside 0..Count-1 throws ArgumentOutOfRangeException.
                return (Parameter)m_ArrayList[_index];
            }
        }
        #endregion

        #region publicMethods

        public Parameter AddParameter(string _caption,Control _control)
        {
            // A supplied control's height becomes the row height; with null the row keeps its
            // designer height.
            int controlHeight = (_control == null) ? 0 : _control.Height;
            Parameter param = new Parameter(_control);
            param.Height = (_control == null) ? param.Height : controlHeight;

            param.Dock = DockStyle.Top;
            param.Caption.Text = _caption;

            SuspendLayout();
            Controls.Add(param);
            // Top-docked controls dock from the back of the z-order forward, so bringing the
            // newest row to front places it below the caption and all earlier rows.
            param.BringToFront();
            // Example: an empty group 25 high, given a 22-high control, becomes 47 high.
            this.Height += param.Height;

            m_ArrayList.Add(param);
            ResumeLayout();
            return param;
        }

        public void Remove(Parameter _param)
        {
            SuspendLayout();
            m_ArrayList.Remove(_param);
            // Uses the row's height at the time of removal.
            this.Height -= _param.Height;
            Controls.Remove(_param);
            ResumeLayout();
        }

        public MtsLabel Caption
        {
            get { return m_lblCaption; }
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
            this.m_lblCaption = new MtsLabel();
            this.SuspendLayout();
            // 
            // m_lblCaption
            // 
            this.m_lblCaption.BackColor = SystemColors.Control;
            this.m_lblCaption.BorderStyle = BorderStyle.Fixed3D;
            this.m_lblCaption.Dock = DockStyle.Top;
            this.m_lblCaption.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.m_lblCaption.Location = new Point(0, 0);
            this.m_lblCaption.Name = "m_lblCaption";
            this.m_lblCaption.Size = new Size(429, 24);
            this.m_lblCaption.TabIndex = 0;
            this.m_lblCaption.Text = "Group Name";
            this.m_lblCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ParameterGroup
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_lblCaption);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.Name = "ParameterGroup";
            this.Size = new Size(429, 25);
            this.ResumeLayout(false);
        }
    }
}
