/*
 * Shows a caller-supplied message above a read-only rich text box filled from a file. Clicking a
 * link in that text passes the link text to MtsFileHelper.View, and Ok closes the dialog.
 */
using Engine.Utility;
using Elnenor.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elnenor.Forms.Controls;
namespace SyvoRix.Forms
{
	public class FrmUACWarning : ObmenoForm
	{
		private IContainer components;

		private MtsButton btnOk;

		private MtsLabel mtsLabel1;

		private RichTextBox rtbDescription;

		public FrmUACWarning(string msg, string infofilePath)
		{
			// The controls exist only after this call, so the label and text box are filled
			// afterwards.
			InitializeComponent();
			mtsLabel1.Text = msg;
			rtbDescription.LoadFile(infofilePath);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void rtbDescription_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			MtsFileHelper.View(e.LinkText);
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmUACWarning));
			btnOk = new MtsButton();
			mtsLabel1 = new MtsLabel();
			rtbDescription = new RichTextBox();
			SuspendLayout();
			btnOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			btnOk.Cursor = Cursors.Default;
			btnOk.Image = global::SyvoRix.Properties.Resources.dialog_apply;
			btnOk.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			btnOk.Location = new System.Drawing.Point(651, 523);
			btnOk.Name = "btnOk";
			btnOk.Size = new System.Drawing.Size(96, 27);
			btnOk.TabIndex = 4;
			btnOk.Text = "&Ok";
			btnOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnOk.Click += new EventHandler(btnOk_Click);
			mtsLabel1.AutoSize = true;
			mtsLabel1.Location = new System.Drawing.Point(13, 14);
			mtsLabel1.Name = "mtsLabel1";
			mtsLabel1.Size = new System.Drawing.Size(53, 14);
			mtsLabel1.TabIndex = 5;
			mtsLabel1.Text = "mtsLabel1";
			rtbDescription.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			rtbDescription.BackColor = System.Drawing.SystemColors.Window;
			rtbDescription.Location = new System.Drawing.Point(16, 45);
			rtbDescription.Name = "rtbDescription";
			rtbDescription.ReadOnly = true;
			rtbDescription.Size = new System.Drawing.Size(731, 472);
			rtbDescription.TabIndex = 6;
			rtbDescription.Text = "";
			rtbDescription.LinkClicked += new LinkClickedEventHandler(rtbDescription_LinkClicked);
			AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(759, 558);
			Controls.Add(rtbDescription);
			Controls.Add(mtsLabel1);
			Controls.Add(btnOk);
			Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FrmUACWarning";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "UAC Warning";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
