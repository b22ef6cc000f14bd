/*
 * Edits an MI2MP3Settings object through the encoding group's combo boxes, read-only text box and
 * slider. Assigning Settings, directly or through the second constructor, copies its values into
 * the controls, and Save or SaveSettings copies them back. Release and CancelChanges drop the
 * reference, so later saves return at once and unsaved edits are lost.
 */
using System;
using Engine.Settings;

namespace Engine.Forms.Settings
{
	/// <summary>
	/// Summary description for FrmMI2MP3Settings.
	/// </summary>
	public partial class FrmMI2MP3Settings : FrmMI2CompressionSettingsBase, IFrmMI2SettingsBase
	{
		//***************************************
		private MI2MP3Settings	m_Settings;
		public event EventHandler	BeforeSaveSettings;
		//***************************************
		public FrmMI2MP3Settings()
		{
			InitializeComponent();	   
		}
		//***************************************
		public FrmMI2MP3Settings(MI2MP3Settings _settings)
			: this()
		{
			this.Settings = _settings;
		}
		//***************************************
		#region IFrmMI2SettingsBase Members
		//***************************************
		public void Save()
		{
			this.SaveSettings();
		}
		//***************************************
		public void Release()
		{
			m_Settings = null;
		}
		//***************************************
		public void SaveSettings()
		{
			if(m_Settings == null) return;
			// Stores the list position, not the text: with the items Joint Stereo, Stereo, Mono
			// and Dual Channel, choosing Mono stores 2.
			m_Settings.AudioMode		= this.cboAudioMode.SelectedIndex;
			m_Settings.Bitrate			= Convert.ToInt32(this.cboBitrate.Text);
			m_Settings.Quality			= this.tBrQuality.Value;
			int sampleBitrate;
			// Non-numeric text leaves the stored value unchanged.
			if(int.TryParse(this.txtSamplebitrate.Text, out sampleBitrate))
				m_Settings.SampleBitrate	= sampleBitrate;
			m_Settings.SampleRate		= Convert.ToInt32(this.cboSamplerate.Text);
		}
		//***************************************
		public void LoadSettings()
		{
			this.cboAudioMode.SelectedIndex	= m_Settings.AudioMode;
			this.cboBitrate.Text			= m_Settings.Bitrate.ToString();
			this.tBrQuality.Value			= m_Settings.Quality;	
			this.txtSamplebitrate.Text		= m_Settings.SampleBitrate.ToString();
			this.cboSamplerate.Text			= m_Settings.SampleRate.ToString();
		}
		//***************************************
		public void CancelChanges()
		{
			this.Release();
		}
		//***************************************
		#endregion
		//***************************************
		public MI2MP3Settings Settings
		{
			get { return m_Settings; }
			set { m_Settings = value; LoadSettings(); }
		}
		//***************************************
	}
}
