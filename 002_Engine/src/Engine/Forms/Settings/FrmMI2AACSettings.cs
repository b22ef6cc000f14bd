/*
 * Edits AAC compression settings: the caller assigns Settings and Compression, LoadSettings fills
 * the embedded dynamic settings control from the compression's IMIConfigurable view, and
 * SaveSettings copies it back into the settings and commits the control. OnSave marks an encoder
 * settings object as AAC, attaches these settings and writes it to a file. Release drops all
 * references, so LoadSettings must run again before saving takes effect.
 */
using Engine.Controls;
using Engine.Settings;
using Engine.Utility.Language;
using IngestCoreLib;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Engine.Forms.Settings
{
	public class FrmMI2AACSettings : FrmMI2CompressionSettingsBase, IFrmMI2SettingsBase
	{
		private MI2AACSettings _settings;
		private IMICompression _compression;
		private IMIConfigurable _configurable;
		private IObmenoLanguageProvider _language;
		private EventHandler BeforeSaveSettingsEvent;
		private global::System.ComponentModel.IContainer components;
		private CtrlDynamicCompressionSettings m_ctrlDynamicCompressionSettings;
		/// <summary>
		/// Adds or removes a handler without a lock: the loop retries the compare-exchange until no
		/// other thread changed the delegate between the read and the write.
		/// </summary>
		public event EventHandler BeforeSaveSettings
		{
			add
			{
				EventHandler eventHandler = this.BeforeSaveSettingsEvent;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
					eventHandler = global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.BeforeSaveSettingsEvent,  value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
			remove
			{
				EventHandler eventHandler = this.BeforeSaveSettingsEvent;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
					eventHandler = global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.BeforeSaveSettingsEvent,  value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
		}

		public FrmMI2AACSettings(IObmenoLanguageProvider lang)
		{
			this._language = lang;
			this.InitializeComponent();
			this.ApplyLanguage();
		}

		public MI2AACSettings Settings
		{
			get
			{
				return this._settings;
			}
			set
			{
				// A null assignment is ignored, so the previous settings object is kept.
				if (value != null)
				{
					this._settings = value;
				}
			}
		}

		public IMICompression Compression
		{
			get
			{
				return this._compression;
			}
			set
			{
				this._compression = value;
			}
		}

		private void ApplyLanguage()
		{
			IObmenoLanguageProvider languageProvider = this._language;
		}

		public void Release()
		{
			this._settings = null;
			this.m_ctrlDynamicCompressionSettings.Release();
			this._configurable = null;
			this._compression = null;
		}

		public void CancelChanges()
		{
			this.m_ctrlDynamicCompressionSettings.CancelChanges();
			// The control is reverted before its references are cleared; afterwards SaveSettings
			// does nothing until settings are reassigned and reloaded.
			this.Release();
		}

		public void Save()
		{
			this.SaveSettings();
		}

		public void SaveSettings()
		{
			// Saving is skipped when LoadSettings never ran or the compression is not
			// IMIConfigurable, because _configurable is null in both cases.
			bool flag = this._settings == null || this._configurable == null;
			if (!flag)
			{
				((MIConfigurableSettings)this._settings).RefreshSettings(this._configurable);
				this.m_ctrlDynamicCompressionSettings.CommitChanges();
			}
		}

		public void LoadSettings()
		{
			// The as-cast gives null for a compression that is not IMIConfigurable, leaving the
			// control unloaded.
			this._configurable = (this._compression as IMIConfigurable);
			bool flag = this._configurable == null;
			if (!flag)
			{
				this.m_ctrlDynamicCompressionSettings.LoadSettings(this._configurable);
			}
		}

		protected override bool OnSave(MI2EncoderCompressionSettings _settings, string _filename)
		{
			_settings.AAC = this._settings;
			_settings.Format = (int)_MIFormat.Format_AAC;
			// Runs after the settings object is attached to the encoder settings and before the
			// file write, so the file holds the control's current values.
			this.SaveSettings();
			MI2EncoderCompressionSettings.Save(_settings, _filename, true);
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			bool flag = disposing && this.components != null;
			if (flag)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_ctrlDynamicCompressionSettings = new CtrlDynamicCompressionSettings();
			base.SuspendLayout();
			this.m_tbxCategory.TabIndex = 3;
			this.m_tbxName.TabIndex = 2;
			this.m_ctrlDynamicCompressionSettings.AutoScroll = true;
			this.m_ctrlDynamicCompressionSettings.Dock = DockStyle.Fill;
			this.m_ctrlDynamicCompressionSettings.Location = new Point(0, 0);
			this.m_ctrlDynamicCompressionSettings.Name = Resources2.CryptoHelper.DecryptPayloadText(111558);
			this.m_ctrlDynamicCompressionSettings.Size = new Size(520, 396);
			this.m_ctrlDynamicCompressionSettings.TabIndex = 102;
			base.ClientSize = new Size(520, 440);
			base.Controls.Add(this.m_ctrlDynamicCompressionSettings);
			base.Name = Resources2.CryptoHelper.DecryptPayloadText(112564);
			base.Controls.SetChildIndex(this.m_ctrlDynamicCompressionSettings, 0);
			base.ResumeLayout(false);
		}
	}
}
