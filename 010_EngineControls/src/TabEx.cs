using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Engine.Controls
{
	/// <summary>
	/// Cell Tab Control.  I.e. Tabs and Controls are simultaneously displayed.  Ideal for
	/// Configuration modules.
	/// </summary>
	public class TabEx : Elnenor.Forms.Controls.MtsUserControl 
	{
		/// <summary>
		/// ResizeRedraw makes the caption strip repaint fully on each resize.
		/// </summary>
		class PanelEx : Elnenor.Forms.Controls.MtsPanel
		{
			public PanelEx()
				: base()
			{
				SetStyle(ControlStyles.ResizeRedraw, true);
			}
		}

		/// <summary>
		/// Holds the tab buttons; its Tag and Text carry the current tab's image and caption for
		/// m_lblCaption_Paint.
		/// </summary>
		Panel m_pnlCaption;		
		/// <summary>
		/// Button of the page now shown; null before any tab is selected or after RemoveTab removes
		/// the current one.
		/// </summary>
		private RadioButton m_rbtCurrentTab;

		#region Constructor and Destructor

		public TabEx()
		{

			InitializeComponent();			
		}

		/// <summary>
		/// Clears all children, the caption strip included; they are removed but not disposed.
		/// </summary>
		public void Suicide()
		{
			Controls.Clear();
		}

		#endregion Constructor and Destructor


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			m_pnlCaption = new PanelEx();
			SuspendLayout();
			// 
			// m_lblCaption
			// 
			m_pnlCaption.Dock = DockStyle.Top;
			m_pnlCaption.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			m_pnlCaption.Location = new System.Drawing.Point(0, 0);
			m_pnlCaption.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			m_pnlCaption.Name = "m_lblCaption";
			m_pnlCaption.Padding = new System.Windows.Forms.Padding(2);
			m_pnlCaption.Size = new System.Drawing.Size(470, 28);
			m_pnlCaption.TabIndex = 1;
			m_pnlCaption.Paint += new System.Windows.Forms.PaintEventHandler(this.m_lblCaption_Paint);
			Controls.Add(m_pnlCaption);
			Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			Name = "CellTab";
			Size = new System.Drawing.Size(470, 349);
			ResumeLayout(false);

		}
		#endregion Component Designer generated code


		#region Properties


		public List<Control> Pages
		{
			get
			{
				// Buttons whose Tag is null are skipped, so the list can be shorter than its
				// capacity.
				List<Control> loPages = new List<Control>(m_pnlCaption.Controls.Count);//Has the same amount of controls
				foreach (Control control in m_pnlCaption.Controls)
				{
					if (control.Tag != null)
						loPages.Add((Control)control.Tag);
				}
				return loPages;
			}
		}

		#endregion Properties


		#region Tab Manipulation

		public void AddTab(Control _control) 
		{
			AddTab(_control, _control.Text, null);
		}

		public void AddTab(Control _control, string _text) 
		{
			AddTab(_control, _text, null);
		}

		public void AddTab(Control _control, Image _image) 
		{
			AddTab(_control, _control.Text, _image);
		}

		public void AddTab(Control _control, string _text, Image _image) 
		{
			Elnenor.Forms.Controls.MtsRadioButton tabButton = new Elnenor.Forms.Controls.MtsRadioButton();
			tabButton.Appearance = Appearance.Button;
			tabButton.MinimumSize = new Size(30, 26);
			tabButton.Dock = DockStyle.Right;
			m_pnlCaption.Controls.Add(tabButton);
			tabButton.Tag = _control;
			tabButton.Image = _image;
			tabButton.Font = new Font("Tahoma", 9F);
			tabButton.Text = _text;
			tabButton.TextAlign = ContentAlignment.MiddleRight;
			tabButton.ImageAlign = ContentAlignment.MiddleLeft;
			tabButton.CheckedChanged += new System.EventHandler(Tab_CheckedChanged);
			tabButton.Paint += new PaintEventHandler(Tab_Paint);
			// A tab added while none is current is checked; CheckedChanged then shows its page
			// through SelectTab.
			if (m_rbtCurrentTab == null)
			{
				tabButton.Checked = true;
			}

		}

		private void Tab_Paint(object sender, PaintEventArgs e)
		{
		}

		private void Tab_CheckedChanged(object sender, EventArgs e)
		{
			SelectTab(sender, e);
		}
		private void SelectTab(object sender, EventArgs e) 
		{
			Control loSelectedControl = (Control)((RadioButton)sender).Tag;
			// Re-checking the button that is already current returns before anything is moved.
			if (m_rbtCurrentTab != null  && m_rbtCurrentTab == sender) return;
			// Layout is suspended so the remove, add and dock steps are laid out once at
			// ResumeLayout.
			SuspendLayout();
			//Remove current control
			if (m_rbtCurrentTab != null) 
			{
				Controls.Remove((Control)m_rbtCurrentTab.Tag);
			}

			//Added Next Tab Control
			m_rbtCurrentTab = (RadioButton)sender;
			loSelectedControl.Dock = DockStyle.Fill;
			Controls.Add(loSelectedControl);
			loSelectedControl.BringToFront();
			loSelectedControl.Show();

			// The caption paint handler reads the image from the strip's Tag and the text from its
			// Text.
			m_pnlCaption.Tag = m_rbtCurrentTab.Image;
			m_pnlCaption.Text = m_rbtCurrentTab.Text;
			m_pnlCaption.Invalidate();

			ResumeLayout();
		}

		/// <summary>
		/// Removes the page from view but leaves its button in the strip; clearing the current
		/// button lets the next AddTab check its new one.
		/// </summary>
		public void RemoveTab(Control _control) 
		{
			foreach (Control obj in m_pnlCaption.Controls) 
			{
				// Every caption child needs a non-null Tag here, or Equals throws
				// NullReferenceException.
				if (obj.Tag.Equals(_control)) 
				{
					Controls.Remove(_control);
					if (m_rbtCurrentTab == obj) m_rbtCurrentTab = null;
					break;
				}
			}
		}

		public void RemoveControl(Control _control) 
		{
			Controls.Remove(_control);
		}

		public void AddControl(Control _control)
		{
			Controls.Add(_control);
		}

		/// <summary>
		/// Returns the selected radio button; Selected returns its page.
		/// </summary>
		public Control CurrentTab 
		{
			get { return m_rbtCurrentTab; }
		}

		#endregion Tab Manipulation

		private void m_lblCaption_Paint(object sender, PaintEventArgs e)
		{
			if ((Control)sender != null)
			{
				if (m_pnlCaption.Tag != null)
					e.Graphics.DrawImage((Image)m_pnlCaption.Tag, new Point(2, 2));

				// Text starts at x=24, leaving room for an image drawn at (2,2).
				e.Graphics.DrawString(m_pnlCaption.Text, m_pnlCaption.Font, Elnenor.Forms.MtsControlResources.TextBrush, new PointF(24, 2));
			}
		}


        public Control Selected
        {
            get
            {
                if (m_rbtCurrentTab == null)
                    return null;
                return (Control)m_rbtCurrentTab.Tag;
            }
            set
            {
                // Each caption child is cast to RadioButton; checking the match raises
                // CheckedChanged and so SelectTab.
                foreach (RadioButton rbt in m_pnlCaption.Controls)
                {
                    if (rbt != null && rbt.Tag.Equals(value))
                    {
                        rbt.Checked = true;
                    }
                }
            }
        }
        
        

	}
}
