/*
 * Hosts one format-specific compression editor inside this borderless form, chosen by the numeric
 * Format of the settings it is given. Assigning Profile passes the profile's Compression into
 * Compression. That keeps the caller's object in m_Settings and makes a fresh working copy in
 * m_CompressionSettings, which the child editors bind to. LoadSettings then tears down any
 * previous child and embeds a new one. Save has the child save, pulls category and name back from
 * it, and copies the working copy onto the caller's object. The child's BeforeSaveSettings is
 * re-raised as this form's own event.
 */
using System;
using System.Windows.Forms;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using IngestCoreLib;
using Engine.Settings;
using Engine.Encoding;
using Engine.Utility.Language;

namespace Engine.Forms.Settings
{
	/// <summary>
	/// Summary description for FrmMI2EncoderCompressionSettings.
	/// </summary>
	public class FrmMI2EncoderCompressionSettings : Elnenor.Forms.ObmenoForm, IFrmMI2SettingsBase
	{
		/// <summary>
		/// Fills the form and is hidden every time LoadSettings runs; only Release makes it visible
		/// again.
		/// </summary>
		private MtsGroupBox MtsGroupBox1;

		private IIngestProfile m_Profile = null;
		/// <summary>
		/// The caller's object: it is written to only at the end of Save, and its Format picks the
		/// editor.
		/// </summary>
		private MI2EncoderCompressionSettings m_Settings = null;
		/// <summary>
		/// Working copy the hosted editor edits, so changes reach m_Settings only through Save.
		/// </summary>
		private MI2EncoderCompressionSettings m_CompressionSettings = null;
		/// <summary>
		/// The hosted child editor, or null. SaveSettings casts it to
		/// FrmMI2CompressionSettingsBase, so every editor put here must derive from that class.
		/// </summary>
		private IFrmMI2SettingsBase m_FormSettings = null;
		private IObmenoLanguageProvider m_LangProvider = null;
		private IIngestManager m_IManager=null;
		private Ingest.Services.UI.IUserInterfaceService m_UIService=null;

		/// <summary>
		/// Raised whenever the hosted child raises its own BeforeSaveSettings.
		/// </summary>
		public event System.EventHandler BeforeSaveSettings;
 

		public Engine.Settings.MI2EncoderCompressionSettings Compression
		{
			// Returns the working copy, not the object that was assigned, so unsaved edits are
			// visible here.
			get{ return m_CompressionSettings;}
			set
			{
				// With a null value the working copy is not replaced, so the getter keeps
				// returning the previous copy while LoadSettings leaves the form empty.
				m_Settings = value;
				if (m_Settings != null)
				{
					// CopyTo fills a new instance, so editing never touches the caller's object
					// before Save.
					m_Settings.CopyTo(m_CompressionSettings = new Engine.Settings.MI2EncoderCompressionSettings());
				}
				// Every assignment rebuilds the hosted editor from scratch.
				LoadSettings();
			}
		}

		public Engine.Encoding.IIngestProfile Profile
		{
			get{ return m_Profile;}
			set
			{
				m_Profile = value;
				// Several format branches in LoadSettings read m_Profile.EncoderPluginCompression,
				// so those formats need Profile set, not just Compression.
				Compression = m_Profile != null ? m_Profile.Compression : null;
			}
		}

		public FrmMI2EncoderCompressionSettings(IObmenoLanguageProvider lang,IIngestManager mng,Ingest.Services.UI.IUserInterfaceService uiServ )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Kept for the child editors that take them in their constructors: the WM, AAC and QT
			// editors, and FindSource for Decklink output.
			m_LangProvider = lang;
			m_IManager=mng;
			m_UIService=uiServ;
		}
 
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.MtsGroupBox1 = new Elnenor.Forms.Controls.MtsGroupBox();
			this.SuspendLayout();
			// 
			// MtsGroupBox1
			// 
			this.MtsGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MtsGroupBox1.Location = new System.Drawing.Point(0, 0);
			this.MtsGroupBox1.Name = "MtsGroupBox1";
			this.MtsGroupBox1.Size = new System.Drawing.Size(468, 384);
			this.MtsGroupBox1.TabIndex = 0;
			this.MtsGroupBox1.TabStop = false;
			// 
			// frmMI2Compression_Settings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(468, 384);
			this.Controls.Add(this.MtsGroupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmMI2Compression_Settings";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// A Form has to stop being top-level before it can be added to another control's Controls,
		/// so TopLevel is cleared first. The child is left hidden; each branch makes it visible
		/// after it is hosted.
		/// </summary>
		private IFrmMI2SettingsBase LoadSettings(FrmMI2CompressionSettingsBase e)
		{	
			((Form)e).TopLevel = false;
			e.Visible = false;
			e.Dock = DockStyle.Fill;
			this.Controls.Add(e);
			return (IFrmMI2SettingsBase)e;
		}

		public void Save()
		{
			// Without the caller's object there is nothing to copy back into, so the child is not
			// asked to save either.
			if (m_Settings == null)
			{
				return;
			}
			if (m_FormSettings != null)
			{
				// The order matters: the child writes its values into the working copy first,
				// SaveSettings then takes category and name, and only then does CopyTo push the
				// result to m_Settings.
				m_FormSettings.Save();
			}
			SaveSettings();
			m_CompressionSettings.CopyTo(m_Settings);
		}

		public void Release()
		{
			// The child is released but stays hosted and referenced; LoadSettings is what removes
			// it.
			if (m_FormSettings != null)
			{
				m_FormSettings.Release();
			}
			MtsGroupBox1.Visible = true;
		}
 
		public void SaveSettings()
		{
			if (m_FormSettings == null)
			{
				return;
			}
			m_FormSettings.SaveSettings();
			// Category and name are read from the child's properties because the editor lets them
			// be changed separately from the format settings.
			m_CompressionSettings.CategoryName = ((FrmMI2CompressionSettingsBase)m_FormSettings).CompressionCategory;
			m_CompressionSettings.Name = ((FrmMI2CompressionSettingsBase)m_FormSettings).CompressionName;
		}
		
		public void LoadSettings()
		{
			// Layout is suspended while one child is swapped for another; every return path calls
			// ResumeLayout.
			this.SuspendLayout();
			MtsGroupBox1.Visible = false;

			// Teardown only runs when the current child is a Form. The handler is removed before
			// Release so the old child can no longer raise into this form.
			Form form = m_FormSettings as Form;

			if (form != null)
			{
				if(m_FormSettings!=null)
					m_FormSettings.BeforeSaveSettings-=new EventHandler(OnBeforeSaveSettings);
				form.Visible = false;
				this.Controls.Remove(form);
				m_FormSettings.Release();
				m_FormSettings = null;
			}

			// Null settings leave the form with no editor and with the group box hidden.
			if (m_Settings == null)
			{
				m_FormSettings = null;
				this.ResumeLayout();
				return;
			}

			// The branches are tested in order and the first match wins. So a format that appears
			// in the long list below gets FrmConfigurableCompressionSettings even if a later
			// branch also names it.
			if (m_Settings.Format == (int)_MIFormat.Format_DV)
			{
				FrmMI2DVCompressionSettings frm = new FrmMI2DVCompressionSettings();
				m_FormSettings = LoadSettings(frm);
				frm.Settings =  m_CompressionSettings.DV;
				frm.Visible = true;
				frm.CompressionCategory = m_CompressionSettings.CategoryName;
				frm.CompressionName = m_CompressionSettings.Name;
			}
			else if (m_Settings.Format == (int)_MIFormat.Format_MP3 ||
				m_Settings.Format == (int)_MIFormat.Format_MPEG ||
				m_Settings.Format == (int)_MIFormat.Format_MLOOKS_UDP ||
				m_Settings.Format == (int)_MIFormat.Format_MLOOKS_HLS ||
				m_Settings.Format == (int)_MIFormat.Format_MLOOKS_RTSP ||
				m_Settings.Format == (int)_MIFormat.Format_DivX ||
				m_Settings.Format == (int)_MIFormat.Format_MPEG ||
				m_Settings.Format == (int)_MIFormat.Format_H264 ||
				m_Settings.Format == (int)_MIFormat.Format_X264 ||
				m_Settings.Format == (int)_MIFormat.Format_IntelAVC ||
				m_Settings.Format == (int)_MIFormat.Format_AVC_INTRA ||
				m_Settings.Format == (int)_MIFormat.Format_MatroxPanasonicUltra ||
				m_Settings.Format == (int)_MIFormat.Format_AVC_LONGGOP ||
				m_Settings.Format == (int)_MIFormat.Format_XDCAM ||
				m_Settings.Format == (int)_MIFormat.Format_PCM ||
				m_Settings.Format == (int)_MIFormat.Format_NvidiaCudaAVC ||
				m_Settings.Format == (int)_MIFormat.Format_XAVC ||
				m_Settings.Format == (int)_MIFormat.Format_MatroxM264 ||
				m_Settings.Format == (int)_MIFormat.Format_AS10 ||
				m_Settings.Format == (int)_MIFormat.Format_MFormatsCodec ||
				m_Settings.Format == (int)_MIFormat.Format_PCM ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_IMX ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_XDCAM_HD ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_IMX ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_IMX ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_IMX ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_DNxHD ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_DV ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_DV ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_XDCAM_EX ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_JFIF ||
				m_Settings.Format == (int)_MIFormat.Format_Uncompressed ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_H264 ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_AVCIntra  ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_XAVC ||
				m_Settings.Format == (int)_MIFormat.Format_DV100 ||
				m_Settings.Format == (int)_MIFormat.Format_DV100 ||
				m_Settings.Format == (int)_MIFormat.Format_DV100 ||
				m_Settings.Format == (int)_MIFormat.Format_DV100 ||
				m_Settings.Format == (int)_MIFormat.Format_NvidiaNVENCAVC ||
				m_Settings.Format == (int)_MIFormat.Format_DNxHD_OP1a ||
				m_Settings.Format == (int)_MIFormat.Format_AVID_DNxHR ||
				m_Settings.Format == (int)_MIFormat.Format_Generic)
			{
				
				IngestCoreLib.IMIConfigurable config = m_Profile.EncoderPluginCompression as IngestCoreLib.IMIConfigurable;
				FrmConfigurableCompressionSettings frm = new FrmConfigurableCompressionSettings();
				m_FormSettings = LoadSettings(frm);
				frm.ProfileFormat = (_MIFormat)m_CompressionSettings.Format;
				// The as cast gives null when FormatSettings is not an MIConfigurableSettings.
				frm.Settings = m_CompressionSettings.FormatSettings as MIConfigurableSettings;
				frm.Compression = m_Profile.EncoderPluginCompression;
				frm.CompressionCategory = m_CompressionSettings.CategoryName;
				frm.CompressionName = m_CompressionSettings.Name;
				frm.ShowSummary = true;
				// The summary stays on only for formats in the first list but missing from this
				// one. Examples are MP3, MPEG, DivX, PCM, XDCAM, DV100, AVID_XDCAM_EX, AVID_JFIF
				// and the three MLOOKS streaming formats. So MP3 gives ShowSummary true, while
				// H264 gives false.
				if (m_Settings.Format == (int)_MIFormat.Format_H264 ||
					m_Settings.Format == (int)_MIFormat.Format_X264 ||
					m_Settings.Format == (int)_MIFormat.Format_IntelAVC ||
					m_Settings.Format == (int)_MIFormat.Format_AVC_INTRA ||
					m_Settings.Format == (int)_MIFormat.Format_MatroxPanasonicUltra || 
					m_Settings.Format == (int)_MIFormat.Format_AVC_LONGGOP ||
					m_Settings.Format == (int)_MIFormat.Format_NvidiaCudaAVC ||
					m_Settings.Format == (int)_MIFormat.Format_XAVC ||
					m_Settings.Format == (int)_MIFormat.Format_MatroxM264 ||
					m_Settings.Format == (int)_MIFormat.Format_AS10 ||
					m_Settings.Format == (int)_MIFormat.Format_MFormatsCodec ||
					m_Settings.Format == (int)_MIFormat.Format_AVID_H264 ||
					m_Settings.Format == (int)_MIFormat.Format_AVID_AVCIntra  ||
					m_Settings.Format == (int)_MIFormat.Format_AVID_XAVC ||
					m_Settings.Format == (int)_MIFormat.Format_NvidiaNVENCAVC ||
					m_Settings.Format == (int)_MIFormat.Format_DNxHD_OP1a ||
					m_Settings.Format == (int)_MIFormat.Format_AVID_DNxHR ||
					m_Settings.Format == (int)_MIFormat.Format_Generic ||
					m_Settings.Format == (int)_MIFormat.Format_Uncompressed ||
					m_Settings.Format == (int)_MIFormat.Format_AVID_XDCAM_HD ||
					m_Settings.Format == (int)_MIFormat.Format_AVID_IMX ||
					m_Settings.Format == (int)_MIFormat.Format_AVID_IMX ||
					m_Settings.Format == (int)_MIFormat.Format_AVID_IMX ||
					m_Settings.Format == (int)_MIFormat.Format_AVID_DNxHD ||
					m_Settings.Format == (int)_MIFormat.Format_AVID_DV)
				{
						frm.ShowSummary = false;
				}
				frm.Visible = true;
				// LoadSettings is called last so the child reads the format, settings, plugin and
				// names that were just assigned.
				frm.LoadSettings();
			}
			else if (m_Settings.Format == (int)_MIFormat.Format_WindowsMedia)
			{
				// This case was a WM format
				FrmMI2WMSettings frm = new FrmMI2WMSettings(m_LangProvider);
				m_FormSettings = LoadSettings(frm);
				frm.Visible = true;
				frm.Settings = m_CompressionSettings.WM;
				frm.CompressionSettings = m_CompressionSettings;
				frm.CompressionCategory = m_CompressionSettings.CategoryName;
				frm.CompressionName = m_CompressionSettings.Name;
			}
			else if (m_Settings.Format == (int)_MIFormat.Format_Uncompressed)
			{
				FrmMI2UncompressedSettings frm = new FrmMI2UncompressedSettings();
				m_FormSettings = LoadSettings(frm);
				frm.Settings = m_CompressionSettings.Uncompressed;
				frm.Visible = true;
				frm.CompressionCategory = m_CompressionSettings.CategoryName;
				frm.CompressionName = m_CompressionSettings.Name;
			}
			else if (m_Settings.Format == (int)_MIFormat.Format_AAC)
			{
				FrmMI2AACSettings frm = new FrmMI2AACSettings(m_LangProvider);
				m_FormSettings = LoadSettings(frm);
				frm.Settings = m_CompressionSettings.AAC;
				frm.Compression = m_Profile.EncoderPluginCompression;
				frm.Visible = true;
				frm.CompressionCategory = m_CompressionSettings.CategoryName;
				frm.CompressionName = m_CompressionSettings.Name;
				frm.LoadSettings();
			}
			else if (m_Settings.Format == (int)_MIFormat.Format_QuickTime ||
						m_Settings.Format == (int)_MIFormat.Format_Prores_FFMPEG ||
						m_Settings.Format == (int)_MIFormat.Format_Prores_QT)
			{
				// The format goes to the QT editor because one editor serves QuickTime and both
				// ProRes variants.
				FrmMI2QTSettings frm = new FrmMI2QTSettings(m_LangProvider,this.m_IManager,m_UIService, (_MIFormat)(m_Settings.Format));
				m_FormSettings = LoadSettings(frm);
				frm.Visible = true;
				frm.Settings = m_CompressionSettings.QT;
				frm.Compression = m_Profile.EncoderPluginCompression;
				frm.CompressionCategory = m_CompressionSettings.CategoryName;
				frm.CompressionName = m_CompressionSettings.Name;
				frm.LoadSettings();
			}
			else if (m_Settings.Format == (int)_MIFormat.Format_DecklinkOutput)
			{
				// Decklink output picks its editor by the interface the plugin implements.
				// IMISourceUser is checked before IMIConfigurable.
				if (this.m_Profile != null && this.m_Profile.Compression != null)
				{
					IngestCoreLib.IMISourceUser config1 = m_Profile.EncoderPluginCompression as IngestCoreLib.IMISourceUser;
					IngestCoreLib.IMIConfigurable config2 = m_Profile.EncoderPluginCompression as IngestCoreLib.IMIConfigurable;
					if (config1 != null)
					{
						// At least one used source is needed, and only the first one,
						// UsedSources[0], is looked up.
						if (this.m_Profile.Compression.UsedSources != null && this.m_Profile.Compression.UsedSources.Count > 0)
						{
							FrmMI2SourceUserCompressionSettings FrmMI2SourceUserCompressionSettings1 = new FrmMI2SourceUserCompressionSettings();
							m_FormSettings = LoadSettings(FrmMI2SourceUserCompressionSettings1);
							FrmMI2SourceUserCompressionSettings1.CompressionCategory = m_CompressionSettings.CategoryName;
							FrmMI2SourceUserCompressionSettings1.CompressionName = m_CompressionSettings.Name;
							FrmMI2SourceUserCompressionSettings1.Visible = true;
							_MISource? source = m_IManager.FindSource(m_Profile.Compression.UsedSources[0]);

							// If FindSource returns null, the editor stays hosted and visible but
							// is never given a source or loaded.
							if (source != null)
							{
								FrmMI2SourceUserCompressionSettings1.SourceUser = config1;
								FrmMI2SourceUserCompressionSettings1.Source = (_MISource)source;
								FrmMI2SourceUserCompressionSettings1.LoadSettings();
							}							 
						}
						else
						{
							// Clearing m_Settings makes a later Save return at once, so nothing is
							// written back for this profile.
							this.m_Settings = null;
						}
					}
					else if (config2 != null)
					{
						FrmConfigurableCompressionSettings frm = new FrmConfigurableCompressionSettings();
						m_FormSettings = LoadSettings(frm);
						
						// Unlike the general configurable branch, this one binds AVOutSettings and
						// leaves ProfileFormat unset.
						frm.Settings = m_CompressionSettings.AVOutSettings;
						frm.Compression = m_Profile.EncoderPluginCompression;
						frm.CompressionCategory = m_CompressionSettings.CategoryName;
						frm.CompressionName = m_CompressionSettings.Name;
						frm.ShowSummary = true;
						frm.Visible = true;
						frm.LoadSettings();
					}
					
				}
				else
				{
					this.m_Settings = null;
				}
			}
			// The handler is attached once per new child, matching the removal during teardown, so
			// events are not delivered twice.
			if (m_FormSettings != null)
				m_FormSettings.BeforeSaveSettings+=new EventHandler(OnBeforeSaveSettings);
			this.ResumeLayout();
		}

		public void CancelChanges()
		{
			if (m_FormSettings != null)
			{
				m_FormSettings.CancelChanges();
			}
		}

		/// <summary>
		/// Re-raised with this form as sender and empty arguments, so listeners see the host rather
		/// than the child editor.
		/// </summary>
		private void OnBeforeSaveSettings(object sender, EventArgs e)
		{
			if (this.BeforeSaveSettings!=null)
				this.BeforeSaveSettings(this,EventArgs.Empty);
		}
	}
}
