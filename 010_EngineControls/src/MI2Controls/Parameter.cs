/*
 * One caption-and-value row: a label docked left and, filling the rest, either the built-in
 * read-only text box or a control the caller supplies. ParameterGroup creates these rows and fills
 * them through Caption and ParameterControl.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using Elnenor.Forms;
using Elnenor.Forms.Controls;

namespace MI2Controls
{
    public class Parameter : MtsUserControl
    {
        #region Variable Declaration
        private Control m_Control;
        private ToolTip m_ToolTip;
        private IContainer components;
        private MtsLabel m_lbCaption;
        private ObmenoTextBox m_tbxControl;
        #endregion

        #region PublicProperties
        public ToolTip ConrolToolTip
        {
            get { return m_ToolTip; }
            set { m_ToolTip = value; }
        }
        #endregion

        #region Constructors

        public Parameter(Control _control)
        {
            InitializeComponent();

            // With a null control the built-in read-only text box stays as the value control.
            if (_control == null)
            {
                m_Control = m_tbxControl;                
            }
            else
            {
                m_Control = _control;
                // Only an undocked control is stretched to Fill; a control that already has a Dock
                // setting keeps it.
                if (m_Control.Dock == DockStyle.None)
                {
                    m_Control.Dock = DockStyle.Fill;
                }

                SuspendLayout();
                // The text box is removed so only the supplied control holds the area;
                // BringToFront makes it dock last, so it fills what the left-docked label leaves
                // instead of overlapping it.
                Controls.Remove(m_tbxControl);
                Controls.Add(m_Control);
                m_Control.BringToFront();
                ResumeLayout();
            }
        }
        #endregion

        public Control ParameterControl
        {
            get { return m_Control; }
        }

        public MtsLabel Caption
        {
            get { return m_lbCaption; }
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
            this.components = new Container();
            this.m_tbxControl = new ObmenoTextBox();
            this.m_lbCaption = new MtsLabel();
            this.SuspendLayout();
            // 
            // m_tbxControl
            // 
            this.m_tbxControl.AcceptsReturn = true;
            this.m_tbxControl.Dock = DockStyle.Fill;
            this.m_tbxControl.Location = new Point(151, 0);
            this.m_tbxControl.Name = "m_tbxControl";
            this.m_tbxControl.ReadOnly = true;
            this.m_tbxControl.Size = new Size(321, 22);
            this.m_tbxControl.TabIndex = 1;
            // 
            // m_lbCaption
            // 
            this.m_lbCaption.Dock = DockStyle.Left;
            this.m_lbCaption.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.m_lbCaption.Location = new Point(0, 0);
            this.m_lbCaption.Name = "m_lbCaption";
            this.m_lbCaption.Size = new Size(151, 23);
            this.m_lbCaption.TabIndex = 0;
            this.m_lbCaption.Text = "Caption";
            this.m_lbCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Parameter
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_tbxControl);
            this.Controls.Add(this.m_lbCaption);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Parameter";
            this.Size = new Size(472, 23);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
