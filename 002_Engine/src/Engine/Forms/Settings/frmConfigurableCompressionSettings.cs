/*
 * Shows and edits the settings of a compression through a dynamic settings control. The caller
 * sets Compression and then calls LoadSettings, which keeps the compression only if it is an
 * IMIConfigurable and fills the control from it. SaveSettings raises BeforeSaveSettings, refreshes
 * the Settings object from that configurable and commits the control's edits. OnSave places
 * Settings and ProfileFormat into encoder compression settings, saves, and writes them to a file.
 * Release and CancelChanges drop the held references, so nothing more is saved until Settings is
 * set and LoadSettings runs again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using IngestCoreLib;

using Engine.Controls;
using Engine.Settings;

namespace Engine.Forms.Settings {
	/// <summary>
	/// Dialog that shows and edits the settings of a configurable compression.
	/// </summary>
	public class FrmConfigurableCompressionSettings : FrmMI2CompressionSettingsBase, IFrmMI2SettingsBase {
		//=====================================================================
		private MIConfigurableSettings m_Settings	= null;
		/// <summary>
		/// Supplied by the caller and read by LoadSettings; it does nothing on its own until
		/// LoadSettings runs.
		/// </summary>
		private IMICompression m_Compression	= null;
		/// <summary>
		/// Assigned only in LoadSettings; it stays null when the compression is not an
		/// IMIConfigurable, and SaveSettings then does nothing.
		/// </summary>
		private IMIConfigurable m_Configurable	= null;
		private _MIFormat m_Profileformat;

		/// <summary>
		/// Backing delegate for the custom add and remove accessors of BeforeSaveSettings.
		/// </summary>
		private System.EventHandler m_BeforeSave_EventHandler = null;
		private System.ComponentModel.Container components = null;
		private CtrlDynamicCompressionSettings ctrlDynamicCompressionSettings;

		//=====================================================================
		//=====================================================================
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FrmConfigurableCompressionSettings()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// The setter ignores null, so assigning null keeps the previous settings object; only
		/// Release clears it.
		/// </summary>
		public MIConfigurableSettings Settings
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.m_Settings; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { if (value != null) this.m_Settings = value; }
		}

		public IMICompression Compression
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get	{ return m_Compression; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set	{ m_Compression = value; }
		}

		public bool ShowSummary
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get	{ return this.ctrlDynamicCompressionSettings.ShowSummary; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set	{ this.ctrlDynamicCompressionSettings.ShowSummary = value; }
		}

		public _MIFormat ProfileFormat
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_Profileformat;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_Profileformat = value;
			}
		}

		public event System.EventHandler BeforeSaveSettings
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add	{ this.m_BeforeSave_EventHandler += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove	{ this.m_BeforeSave_EventHandler -= value; }
		}
		#region "IFrmMI2CompressionSettings members"
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Save()
		{
			SaveSettings();
		}

		///<summary>
		///Releases the settings, the compression and the settings control held by this form.
		///</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Release()
		{
			this.m_Settings = null;
			this.ctrlDynamicCompressionSettings.Release();
			this.m_Configurable = null;
			this.m_Compression = null;
		}

		///<summary>
		///Raises BeforeSaveSettings, refreshes the settings from the configurable compression
		///and commits the changes made in the settings control.
		///</summary> 
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SaveSettings()
		{
			// Without both a settings object and a configurable compression there is nothing to
			// refresh, and BeforeSaveSettings is not raised either.
			if (this.m_Settings == null || this.m_Configurable == null) return;
			if (this.m_BeforeSave_EventHandler != null)
			{
				// Handlers run before RefreshSettings reads the configurable, so a change they
				// make to it is included in the refreshed settings.
				this.m_BeforeSave_EventHandler(this, EventArgs.Empty);
			}
			// The settings are refreshed before the control commits its edits.
			this.m_Settings.RefreshSettings(this.m_Configurable);
			this.ctrlDynamicCompressionSettings.CommitChanges();
		}

		///<summary>
		///Loads the settings of the current compression into the settings control,
		///if the compression is configurable.
		///</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void LoadSettings()
		{
			// The cast yields null for a compression that is not configurable, which clears the
			// configurable even if an earlier load had set one.
			this.m_Configurable = this.m_Compression as IMIConfigurable;
			if (this.m_Configurable == null) return;
			this.ctrlDynamicCompressionSettings.LoadSettings(this.m_Configurable);
		}

		#endregion
		///<summary>
		///Cancels changes that the user might have made to the control.
		///</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void CancelChanges()
		{
			// The control discards its edits before Release clears the references, because Release
			// also releases the control.
			this.ctrlDynamicCompressionSettings.CancelChanges();
			this.Release();
		}
		//=====================================================================
		#region "Base class overrides"

		///<summary>
		///Saves the settings with the profile format to the specified location.
		///</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override bool OnSave(MI2EncoderCompressionSettings _settings, string _filename)
		{
			// The settings are assigned before SaveSettings runs and then written by Save. If
			// Settings is null, FormatSettings becomes null and SaveSettings returns early.
			_settings.FormatSettings = this.m_Settings;
			// The enum is stored as its integer value in Format.
			_settings.Format = (int)ProfileFormat;
			SaveSettings();
			MI2EncoderCompressionSettings.Save(_settings, _filename, true);
			// True is returned whatever SaveSettings did, including when it returned early.
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ctrlDynamicCompressionSettings = new CtrlDynamicCompressionSettings();
			this.SuspendLayout();
			// 
			// ctrlDynamicCompressionSettings
			// 
			this.ctrlDynamicCompressionSettings.AutoScroll = true;
			this.ctrlDynamicCompressionSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlDynamicCompressionSettings.Location = new System.Drawing.Point(0, 0);
			this.ctrlDynamicCompressionSettings.Name = "ctrlDynamicCompressionSettings";
			this.ctrlDynamicCompressionSettings.Size = new System.Drawing.Size(496, 384);
			this.ctrlDynamicCompressionSettings.TabIndex = 103;
			// 
			// FrmConfigurableCompressionSettings
			// 
			this.ClientSize = new System.Drawing.Size(496, 428);
			this.Controls.Add(this.ctrlDynamicCompressionSettings);
			this.Name = "FrmConfigurableCompressionSettings";
			this.Controls.SetChildIndex(this.ctrlDynamicCompressionSettings, 0);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
