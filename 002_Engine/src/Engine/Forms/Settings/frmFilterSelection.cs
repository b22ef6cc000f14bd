/*
 * Dialog that lets the user pick one filter from a list that holds only the "Audio" entry.
 * Selecting an entry records its text and enables the OK button. Double-clicking an entry or
 * clicking OK closes the form with DialogResult.OK, and the Cancel button closes it with
 * DialogResult.Cancel. After the dialog closes, the caller reads the choice from FilterName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Elnenor.Forms;

namespace Engine.Forms.Settings
{
	/// <summary>
	/// Dialog that lets the user select a filter.
	/// </summary>
	public class FrmFilterSelection	: ObmenoForm
	{
		//=====================================================================
		private System.ComponentModel.Container components = null;
		private Elnenor.Forms.Controls.MtsPanel pnlBottom;
		private Elnenor.Forms.Controls.MtsGroupBox gbFilters;
		private Elnenor.Forms.Controls.MtsButton btOk;
		private Elnenor.Forms.Controls.MtsPanel pnlMain;
		private Elnenor.Forms.Controls.ObmenoListBox lbFilters;
		/// <summary>
		/// Cancel button; its DialogResult property closes the dialog with Cancel without any click
		/// handler.
		/// </summary>
		private Elnenor.Forms.Controls.MtsButton obmenoButton1;

		/// <summary>
		/// Keeps the text of the last selected entry and is never cleared.
		/// </summary>
		protected string m_FilterName;

		//=====================================================================
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FrmFilterSelection()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Null until the user selects an entry.
		/// </summary>
		public string FilterName
		{ 
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get{ return m_FilterName; }
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFilterSelection));
			this.btOk = new Elnenor.Forms.Controls.MtsButton();
			this.pnlBottom = new Elnenor.Forms.Controls.MtsPanel();
			this.obmenoButton1 = new Elnenor.Forms.Controls.MtsButton();
			this.gbFilters = new Elnenor.Forms.Controls.MtsGroupBox();
			this.lbFilters = new Elnenor.Forms.Controls.ObmenoListBox();
			this.pnlMain = new Elnenor.Forms.Controls.MtsPanel();
			this.pnlBottom.SuspendLayout();
			this.gbFilters.SuspendLayout();
			this.SuspendLayout();
			// 
			// btOk
			// 
			this.btOk.Enabled = false;
			this.btOk.Image = ((System.Drawing.Image)(resources.GetObject("btOk.Image")));
			this.btOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btOk.Location = new System.Drawing.Point(281, 8);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(75, 25);
			this.btOk.TabIndex = 0;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.OnButtonOk);
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.obmenoButton1);
			this.pnlBottom.Controls.Add(this.btOk);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 240);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(440, 38);
			this.pnlBottom.TabIndex = 1;
			// 
			// obmenoButton1
			// 
			this.obmenoButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.obmenoButton1.Image = ((System.Drawing.Image)(resources.GetObject("obmenoButton1.Image")));
			this.obmenoButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.obmenoButton1.Location = new System.Drawing.Point(362, 8);
			this.obmenoButton1.Name = "obmenoButton1";
			this.obmenoButton1.Size = new System.Drawing.Size(75, 25);
			this.obmenoButton1.TabIndex = 1;
			this.obmenoButton1.Text = "Cancel";
			// 
			// gbFilters
			// 
			this.gbFilters.Controls.Add(this.lbFilters);
			this.gbFilters.Dock = System.Windows.Forms.DockStyle.Left;
			this.gbFilters.Location = new System.Drawing.Point(0, 0);
			this.gbFilters.Name = "gbFilters";
			this.gbFilters.Size = new System.Drawing.Size(120, 240);
			this.gbFilters.TabIndex = 2;
			this.gbFilters.TabStop = false;
			this.gbFilters.Text = "Filters";
			// 
			// lbFilters
			// 
			this.lbFilters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbFilters.ItemHeight = 14;
			this.lbFilters.Items.AddRange(new object[] {
														   "Audio"});
			this.lbFilters.Location = new System.Drawing.Point(3, 18);
			this.lbFilters.Name = "lbFilters";
			this.lbFilters.Size = new System.Drawing.Size(114, 214);
			this.lbFilters.TabIndex = 0;
			this.lbFilters.DoubleClick += new System.EventHandler(this.FilterListDoubleClick);
			this.lbFilters.SelectedIndexChanged += new System.EventHandler(this.FilterChanged);
			// 
			// pnlMain
			// 
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(120, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(320, 240);
			this.pnlMain.TabIndex = 3;
			// 
			// FrmFilterSelection
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(440, 278);
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.gbFilters);
			this.Controls.Add(this.pnlBottom);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.Name = "FrmFilterSelection";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add New Filter";
			this.pnlBottom.ResumeLayout(false);
			this.gbFilters.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#region Button/Control events

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void FilterChanged(object sender, System.EventArgs e)
		{
			// When the selection is cleared, OK is disabled but m_FilterName keeps the previous
			// choice.
			if (this.lbFilters.SelectedItem != null)
			{
				this.m_FilterName = this.lbFilters.SelectedItem.ToString();
				this.btOk.Enabled = true;
			}
			else
				this.btOk.Enabled = false;
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void FilterListDoubleClick(object sender, System.EventArgs e)
		{
			// A double-click on empty list space selects nothing. The guard stops the call to
			// OnButtonOk, which does not check the disabled OK button.
			if (this.lbFilters.SelectedItem == null)
				return;

			// Reuses the OK handler, so a double-click closes the dialog in the same way as the OK
			// button.
			this.OnButtonOk(this, new System.EventArgs());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnButtonOk(object sender, System.EventArgs e)
		{
			// DialogResult is set before Close so that a modal caller sees OK.
			this.DialogResult = DialogResult.OK;
			Close();
		}
		#endregion
	}
}
