/*
 * Edits an MI2QTSettings object through an embedded CtrlDynamicCompressionSettings control driven
 * by an IMICompression. Callers set Compression and Settings, then call LoadSettings, which passes
 * the compression's IMIConfigurable view to the control. SaveSettings raises BeforeSaveSettings,
 * refreshes Settings from that view and commits the control. OnSave attaches the settings and the
 * constructor's format to encoder settings and writes them to a file, while Release clears the
 * settings, compression and configurable references.
 */
using System;
using System.Windows.Forms;
using Engine.Settings;
using IngestCoreLib;
using Ingest.Services.UI;
using Engine.Utility.Language;

namespace Engine.Forms.Settings
{
	/// <summary>
	/// Form for viewing and editing QT compression settings.
	/// </summary>
	public partial class FrmMI2QTSettings : Engine.Forms.Settings.FrmMI2CompressionSettingsBase, IFrmMI2SettingsBase
	{
		//***************************************

		private MI2QTSettings				m_Settings;
		private IMICompression				m_Compression;
		private IMIConfigurable				m_Configurable;
		private IObmenoLanguageProvider		m_Language;
		private IIngestManager			m_IngestProject;
		private IUserInterfaceService		m_UserInterfaceService;
		private _MIFormat					m_Format;
		public event EventHandler			BeforeSaveSettings;

		//***************************************
		public FrmMI2QTSettings(IObmenoLanguageProvider lang, IIngestManager mng, IUserInterfaceService uiServ, _MIFormat nFormat)
		{
			m_Language				= lang;
			m_IngestProject			= mng;
			m_UserInterfaceService	= uiServ;
			m_Format				= nFormat;
            InitializeComponent();
		}
		//***************************************
		public MI2QTSettings	Settings
		{
			get { return m_Settings; }
			set { m_Settings = value; }
		}
		//***************************************
		public IMICompression	Compression
		{
			get { return m_Compression; }
			set { m_Compression = value; }
		}
		//***************************************

		#region IFrmMI2SettingsBase Members

		//***************************************
		public void Save()
		{
			this.SaveSettings();
		}
		//***************************************
		public void SaveSettings()
		{
			// Both references are needed, so nothing is saved unless a prior LoadSettings found an
			// IMIConfigurable.
			if(m_Settings == null || m_Configurable == null) return;
				
			if (BeforeSaveSettings != null) BeforeSaveSettings(this, EventArgs.Empty);
			m_Settings.RefreshSettings(m_Configurable);
			m_CtrlSettings.CommitChanges();
		}
		//***************************************
		public void Release()
		{
			// Returns early when no settings are held, so a second call does nothing and the
			// control is not released.
			if(m_Settings == null) return;
			
			m_Settings = null;
			m_CtrlSettings.Release();
			m_Configurable = null;
			m_Compression  = null;
		}
		//***************************************
		public void LoadSettings()
		{
			// A null compression, or one that does not implement IMIConfigurable, leaves the
			// control unloaded and makes SaveSettings a no-op.
			m_Configurable = m_Compression as IMIConfigurable;
			if(m_Configurable == null) return;

			m_CtrlSettings.LoadSettings(m_Configurable);
		}
		//***************************************
		public void CancelChanges()
		{
			//---Undo all changes:
			m_CtrlSettings.CancelChanges();
			//---Release the object:
			this.Release();
		}
		//***************************************
		#endregion
		//***************************************
		protected override bool OnSave( MI2EncoderCompressionSettings _settings, string _filename )
		{
			_settings.QT = m_Settings;
			_settings.Format = (int)m_Format;
			// Runs after the settings are attached, so current edits are pushed into m_Settings
			// before the file is written.
			this.SaveSettings();
			MI2EncoderCompressionSettings.Save( _settings, _filename, true );
			return true;
		}
		//***************************************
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
		//***************************************
	}
}
