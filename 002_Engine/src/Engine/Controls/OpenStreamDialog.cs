/*
 * Collects an address in a small fixed-size dialog. Typing in the box enables or disables the OK
 * button, which closes the dialog with DialogResult.OK, and the caller then reads the text through
 * Address.
 */
using Engine.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Engine.Controls
{
	public class OpenStreamDialog : FrmMI2Base
	{
		private System.ComponentModel.IContainer components;
		private Elnenor.Forms.Controls.ObmenoTextBox addressTextBox;
		private Elnenor.Forms.Controls.MtsLabel addressLabel;
		private Elnenor.Forms.Controls.MtsButton okButton;
		private Elnenor.Forms.Controls.MtsButton cancelButton;

		public OpenStreamDialog()
		{
			InitializeComponent();
		}

		private void addressTextBox_TextChanged(object sender, EventArgs e)
		{
			// Null or empty text disables OK, while any single character, even a space, enables
			// it.
			if (addressTextBox.Text != null && addressTextBox.Text.Length > 0)
			{
				okButton.Enabled = true;
			}
			else
			{
				okButton.Enabled = false;
			}
		}

		/// <summary>
		/// Returns the entered address
		/// </summary>
		public string Address
		{
			get
			{
				return addressTextBox.Text;
			}
		}

		/// <summary>
		/// Passing true makes any use of this property a compile error.
		/// </summary>
		[Obsolete("No Standardization", true)]
		public string CompleteAddress
		{
			get
			{
				return Address;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on an explicit Dispose, not during finalization.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(OpenStreamDialog));
			addressTextBox = new Elnenor.Forms.Controls.ObmenoTextBox();
			addressLabel = new Elnenor.Forms.Controls.MtsLabel();
			okButton = new Elnenor.Forms.Controls.MtsButton();
			cancelButton = new Elnenor.Forms.Controls.MtsButton();
			SuspendLayout();
			addressTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			addressTextBox.Location = new System.Drawing.Point(88, 12);
			addressTextBox.Name = Resources2.CryptoHelper.DecryptPayloadText(45218);
			addressTextBox.Size = new System.Drawing.Size(355, 22);
			addressTextBox.TabIndex = 0;
			addressTextBox.TextChanged += addressTextBox_TextChanged;
			addressLabel.AutoSize = true;
			addressLabel.Location = new System.Drawing.Point(12, 15);
			addressLabel.Name = Resources2.CryptoHelper.DecryptPayloadText(7976);
			addressLabel.Size = new System.Drawing.Size(70, 14);
			addressLabel.TabIndex = 1;
			addressLabel.Text = Resources2.CryptoHelper.DecryptPayloadText(45238);
			okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			okButton.Cursor = Cursors.Default;
			okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			okButton.Image = SyvoRix.Properties.Resources.dialog_apply;
			okButton.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			okButton.Location = new System.Drawing.Point(287, 44);
			okButton.Name = Resources2.CryptoHelper.DecryptPayloadText(10378);
			okButton.Size = new System.Drawing.Size(75, 25);
			okButton.TabIndex = 3;
			okButton.Text = Resources2.CryptoHelper.DecryptPayloadText(10396);
			cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			cancelButton.Cursor = Cursors.Default;
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Image = SyvoRix.Properties.Resources.dialog_cancel;
			cancelButton.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			cancelButton.Location = new System.Drawing.Point(368, 44);
			cancelButton.Name = Resources2.CryptoHelper.DecryptPayloadText(8558);
			cancelButton.Size = new System.Drawing.Size(75, 25);
			cancelButton.TabIndex = 2;
			cancelButton.Text = Resources2.CryptoHelper.DecryptPayloadText(8584);
			cancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(455, 81);
			base.Controls.Add(okButton);
			base.Controls.Add(cancelButton);
			base.Controls.Add(addressLabel);
			base.Controls.Add(addressTextBox);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Name = Resources2.CryptoHelper.DecryptPayloadText(45266);
			Text = Resources2.CryptoHelper.DecryptPayloadText(45302);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
