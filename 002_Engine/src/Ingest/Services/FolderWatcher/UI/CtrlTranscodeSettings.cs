/*
 * Edits a folder watcher's transcode settings: a list of encoder profiles plus two numeric limits.
 * Initialize stores the shared services and fills the label texts, and assigning Settings copies
 * the settings object into the controls. The add button hands a copy of the profile list to a
 * modal profile dialog and reloads the list box from it afterwards. The host is expected to call
 * CheckSettings before ApplySettings, which writes the controls back into the same object it was
 * given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engine;
using Engine.Encoding;
using Engine.Forms;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;

namespace Ingest.Services.FolderWatcher.UI
{
	public class CtrlTranscodeSettings : MtsUserControl
	{
		/// <summary>
		/// Edited in place by ApplySettings, so the object passed to Settings receives the changes;
		/// it must be set before ApplySettings runs.
		/// </summary>
		private MtsFolderWatcherSettings.WatcherTranscodeSettings m_settings;

		private IIngestManager m_ingestManager;

		private IObmenoLanguageProvider m_langManager;

		private IIngestEncoderFactory m_encoderFactory;

		private IUserInterfaceService m_uiServ;

		private IContainer components;

		private MtsLabel mtsLabelDescription;

		private MtsLabel mtsLabelMaxEncoders;

		private MtsButton mtsButtonAdd;

		private MtsNumericUpDown mtsNumericUpDowMaxEncoders;

		private ObmenoListBox mtsListBoxEncoderProfiles;

		private MtsLabel mtsLabel1;

		private MtsNumericUpDown mtsNumericUpDowMaxProgressWait;

		private MtsLabel mtsLabel3;

		private MtsLabel mtsLabel2;

		public MtsFolderWatcherSettings.WatcherTranscodeSettings Settings
		{
			set
			{
				m_settings = value;
				// The numeric boxes accept only 1–8 and 5–120, so a stored MaxEncoders or
				// MaxProgressWait outside those ranges throws here.
				OnSettingsToControls();
			}
		}

		public CtrlTranscodeSettings()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Must run before CheckSettings or the add button, which use these services without null
		/// checks.
		/// </summary>
		public void Initialize(IIngestManager mng, IObmenoLanguageProvider lang, IIngestEncoderFactory encFactory, IUserInterfaceService uiServ)
		{
			m_ingestManager = mng;
			m_langManager = lang;
			m_encoderFactory = encFactory;
			m_uiServ = uiServ;
			OnLanguageChanged();
		}

		private void OnLanguageChanged()
		{
			IObmenoLanguageProvider langManager = m_langManager;
			// Without a provider, the labels keep their designer texts.
			if (langManager != null)
			{
				mtsLabelDescription.Text = langManager.GetStatement(602, 5644);
				mtsButtonAdd.Text = langManager.GetStatement(708, 5664);
				mtsLabelMaxEncoders.Text = langManager.GetStatement(708, 5690);
				mtsLabel2.Text = langManager.GetStatement(708, 5706);
				mtsLabel3.Text = langManager.GetStatement(602, 5722);
				mtsLabel1.Text = langManager.GetStatement(708, 5740);
			}
		}

		public bool CheckSettings()
		{
			// A configuration with no encoder profile is refused and the user is told why.
			if (mtsListBoxEncoderProfiles.Items.Count == 0)
			{
				m_uiServ.MessageBox.Show(m_langManager.GetStatement(642, 5768));
				return false;
			}
			return true;
		}

		public void ApplySettings()
		{
			// A fresh array replaces the old one and keeps the list box order.
			m_settings.Profiles = new MI2EncoderProfileSettings[mtsListBoxEncoderProfiles.Items.Count];
			for (int i = 0; i < mtsListBoxEncoderProfiles.Items.Count; i++)
			{
				MI2EncoderProfileSettings item = (MI2EncoderProfileSettings)mtsListBoxEncoderProfiles.Items[i];
				m_settings.Profiles[i] = item;
			}
			m_settings.MaxEncoders = (int)mtsNumericUpDowMaxEncoders.Value;
			m_settings.MaxProgressWait = (int)mtsNumericUpDowMaxProgressWait.Value;
		}

		private void OnSettingsToControls()
		{
			mtsListBoxEncoderProfiles.Items.Clear();
			if (m_settings.Profiles != null)
			{
				for (int i = 0; i < m_settings.Profiles.Length; i++)
				{
					mtsListBoxEncoderProfiles.Items.Add(m_settings.Profiles[i]);
				}
			}
			mtsNumericUpDowMaxEncoders.Value = m_settings.MaxEncoders;
			mtsNumericUpDowMaxProgressWait.Value = m_settings.MaxProgressWait;
		}

		private void OnButtonAddClick(object sender, EventArgs e)
		{
			List<MI2EncoderProfileSettings> list = new List<MI2EncoderProfileSettings>(mtsListBoxEncoderProfiles.Items.Count);
			for (int i = 0; i < mtsListBoxEncoderProfiles.Items.Count; i++)
			{
				list.Add((MI2EncoderProfileSettings)mtsListBoxEncoderProfiles.Items[i]);
			}
			// The dialog works on this list and may change it.
			FrmMI2EncoderProfile frmMI2EncoderProfile = new FrmMI2EncoderProfile(list, m_ingestManager, m_langManager, m_encoderFactory, m_uiServ);
			frmMI2EncoderProfile.ShowDialog(this);
			// The list box is rebuilt from the list however the dialog was closed, since the
			// ShowDialog result is not checked.
			mtsListBoxEncoderProfiles.Items.Clear();
			for (int j = 0; j < list.Count; j++)
			{
				mtsListBoxEncoderProfiles.Items.Add(list[j]);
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
			this.mtsLabelDescription = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsLabel2 = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsButtonAdd = new Elnenor.Forms.Controls.MtsButton();
			this.mtsNumericUpDowMaxEncoders = new Elnenor.Forms.Controls.MtsNumericUpDown();
			this.mtsListBoxEncoderProfiles = new Elnenor.Forms.Controls.ObmenoListBox();
			this.mtsLabelMaxEncoders = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsNumericUpDowMaxProgressWait = new Elnenor.Forms.Controls.MtsNumericUpDown();
			this.mtsLabel3 = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsLabel1 = new Elnenor.Forms.Controls.MtsLabel();
			((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDowMaxEncoders)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDowMaxProgressWait)).BeginInit();
			base.SuspendLayout();
			this.mtsLabelDescription.AutoSize = true;
			this.mtsLabelDescription.Location = new System.Drawing.Point(4, 12);
			this.mtsLabelDescription.Name = "mtsLabelDescription";
			this.mtsLabelDescription.Size = new System.Drawing.Size(45, 14);
			this.mtsLabelDescription.TabIndex = 19;
			this.mtsLabelDescription.Text = "label1";
			this.mtsLabel2.AutoSize = true;
			this.mtsLabel2.Location = new System.Drawing.Point(115, 198);
			this.mtsLabel2.Name = "mtsLabelContainerNr";
			this.mtsLabel2.Size = new System.Drawing.Size(131, 14);
			this.mtsLabel2.TabIndex = 22;
			this.mtsLabel2.Text = "mtsLabelContainerNr";
			this.mtsButtonAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.mtsButtonAdd.Location = new System.Drawing.Point(423, 4);
			this.mtsButtonAdd.Name = "mtsButtonAdd";
			this.mtsButtonAdd.Size = new System.Drawing.Size(185, 23);
			this.mtsButtonAdd.TabIndex = 23;
			this.mtsButtonAdd.Text = "mtsButtonAdd";
			this.mtsButtonAdd.UseVisualStyleBackColor = true;
			this.mtsButtonAdd.Click += new System.EventHandler(OnButtonAddClick);
			this.mtsNumericUpDowMaxEncoders.Location = new System.Drawing.Point(57, 193);
			this.mtsNumericUpDowMaxEncoders.Maximum = new decimal(new int[4]
			{
				8,
				0,
				0,
				0
			});
			this.mtsNumericUpDowMaxEncoders.Minimum = new decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			this.mtsNumericUpDowMaxEncoders.Name = "mtsNumericUpDowMaxEncoders";
			this.mtsNumericUpDowMaxEncoders.Size = new System.Drawing.Size(51, 22);
			this.mtsNumericUpDowMaxEncoders.TabIndex = 20;
			this.mtsNumericUpDowMaxEncoders.Value = new decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			this.mtsListBoxEncoderProfiles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.mtsListBoxEncoderProfiles.FormattingEnabled = true;
			this.mtsListBoxEncoderProfiles.ItemHeight = 14;
			this.mtsListBoxEncoderProfiles.Location = new System.Drawing.Point(7, 33);
			this.mtsListBoxEncoderProfiles.Name = "mtsListBoxEncoders";
			this.mtsListBoxEncoderProfiles.Size = new System.Drawing.Size(600, 144);
			this.mtsListBoxEncoderProfiles.TabIndex = 18;
			this.mtsLabelMaxEncoders.AutoSize = true;
			this.mtsLabelMaxEncoders.Location = new System.Drawing.Point(4, 198);
			this.mtsLabelMaxEncoders.Name = "mtsLabelMaxEncoders";
			this.mtsLabelMaxEncoders.Size = new System.Drawing.Size(28, 14);
			this.mtsLabelMaxEncoders.TabIndex = 21;
			this.mtsLabelMaxEncoders.Text = "Max";
			this.mtsNumericUpDowMaxProgressWait.Location = new System.Drawing.Point(8, 256);
			this.mtsNumericUpDowMaxProgressWait.Maximum = new decimal(new int[4]
			{
				120,
				0,
				0,
				0
			});
			this.mtsNumericUpDowMaxProgressWait.Minimum = new decimal(new int[4]
			{
				5,
				0,
				0,
				0
			});
			this.mtsNumericUpDowMaxProgressWait.Name = "mtsNumericUpDowMaxProgressWait";
			this.mtsNumericUpDowMaxProgressWait.Size = new System.Drawing.Size(51, 22);
			this.mtsNumericUpDowMaxProgressWait.TabIndex = 24;
			this.mtsNumericUpDowMaxProgressWait.Value = new decimal(new int[4]
			{
				5,
				0,
				0,
				0
			});
			this.mtsLabel3.AutoSize = true;
			this.mtsLabel3.Location = new System.Drawing.Point(65, 263);
			this.mtsLabel3.Name = "mtsLabel3";
			this.mtsLabel3.Size = new System.Drawing.Size(29, 14);
			this.mtsLabel3.TabIndex = 26;
			this.mtsLabel3.Text = "secs";
			this.mtsLabel1.AutoSize = true;
			this.mtsLabel1.Location = new System.Drawing.Point(4, 236);
			this.mtsLabel1.Name = "mtsLabel1";
			this.mtsLabel1.Size = new System.Drawing.Size(171, 14);
			this.mtsLabel1.TabIndex = 25;
			this.mtsLabel1.Text = "Max seconds to wait for progress";
			base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.mtsLabel3);
			base.Controls.Add(this.mtsLabel1);
			base.Controls.Add(this.mtsNumericUpDowMaxProgressWait);
			base.Controls.Add(this.mtsLabelDescription);
			base.Controls.Add(this.mtsLabel2);
			base.Controls.Add(this.mtsButtonAdd);
			base.Controls.Add(this.mtsNumericUpDowMaxEncoders);
			base.Controls.Add(this.mtsListBoxEncoderProfiles);
			base.Controls.Add(this.mtsLabelMaxEncoders);
			this.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
			base.Name = "CtrlTranscodeSettings";
			base.Size = new System.Drawing.Size(610, 317);
			((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDowMaxEncoders)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mtsNumericUpDowMaxProgressWait)).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
