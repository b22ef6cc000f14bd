/*
 * Shows a warranty notice that either gives the expiry date with the days remaining or states that
 * the warranty has expired, with the licensee name from LicenseGuard. The constructor picks one
 * message and fills the label. OnLoad starts a timer that closes the window after 35 seconds, and
 * both the Close button and the first tick stop that timer before closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms;

namespace Notices
{
    internal class ExpiryNoticeForm : ObmenoForm
    {
		private DateTime _expiryDate;

		private String _validFormat;

		private String _expiredFormat;

		private Timer _closeTimer;

		private IContainer components;

		private Label _lblMessage;

		private Elnenor.Forms.Controls.MtsButton _btnClose;

		public ExpiryNoticeForm(bool expired, DateTime expiryDate)
		{
			this._validFormat = "The Elnenor Client has a valid warranty until {0} - {1} days left\r\n(\"{2}\" Application)";
			this._expiredFormat = "The Elnenor Client does not have available licenses, please contact with your technical support, Warranty expired on {0} (\"{1}\" Application).";
			this.InitializeComponent();
			this._closeTimer = new Timer();
			// 35000 ms is 35 seconds; the timer is started in OnLoad, so counting begins when the
			// form loads rather than when it is constructed.
			this._closeTimer.Interval = 35000;
			this._closeTimer.Tick += this.CloseTimer_Tick;
			this._expiryDate = expiryDate;
			if (expired)
			{
				this.ShowExpiredMessage();
				return;
			}
			this.ShowValidMessage();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this._closeTimer.Start();
		}

		private void ShowValidMessage()
		{
			// The whole-day difference plus one counts today as well, so an expiry ten days ahead
			// gives 11 and an expiry today gives 1; Date and Today drop the times of day.
			int num = (int)((this._expiryDate.Date - DateTime.Today).TotalDays + 1.0);
			this._lblMessage.Text = string.Format(this._validFormat, this._expiryDate.ToShortDateString(), num.ToString(), HaspLicensing.LicenseGuard.licensee);
		}

		private void ShowExpiredMessage()
		{
			this._lblMessage.Text = string.Format(this._expiredFormat, this._expiryDate.ToShortDateString(), HaspLicensing.LicenseGuard.licensee);
		}

		private void CloseTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first keeps the timer from firing again once the form is closing.
			this._closeTimer.Stop();
			base.Close();
		}

		private void CloseButton_Click(object sender, EventArgs e)
		{
			this._closeTimer.Stop();
			base.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._lblMessage = new Label();
			this._btnClose = new Elnenor.Forms.Controls.MtsButton();
			base.SuspendLayout();
			this._lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._lblMessage.Location = new Point(10, 7);
			this._lblMessage.Name = "_lblMessage";
			this._lblMessage.Size = new Size(487, 109);
			this._lblMessage.TabIndex = 0;
			this._btnClose.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this._btnClose.Cursor = Cursors.Hand;
			this._btnClose.FlatStyle = FlatStyle.Popup;
			this._btnClose.Location = new Point(198, 129);
			this._btnClose.Margin = new Padding(3, 2, 3, 2);
			this._btnClose.Name = "_Details_But";
			this._btnClose.Size = new Size(76, 21);
			this._btnClose.TabIndex = 80;
			this._btnClose.Text = "Close";
			this._btnClose.Click += this.CloseButton_Click;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(507, 154);
			base.Controls.Add(this._btnClose);
			base.Controls.Add(this._lblMessage);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Margin = new Padding(3, 2, 3, 2);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FrmWarrantyWindow";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Elnenor Client";
			base.ResumeLayout(false);
		}
	}
}
