/*
 * Edits metadata options through a working copy. The constructor copies the caller's
 * MIMetadataSettings into m_EditSettings and shows that copy in the controls. SaveSettings reads
 * the controls back into the copy, and Save then copies it onto the original, so the passed-in
 * object stays as it was until ApplyChanges runs. The exporter combo box lists
 * MLMetadata.GetExporters and keeps the chosen exporter's GUID as ExporterID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;
using MLIntegration;
using MLIntegration.Exporters;
namespace Engine.Forms.Settings;

public class FrmMetadataEditorSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase, IApplicationSettingsPage, IDisposable
{
	private MIMetadataSettings m_Settings;

	/// <summary>
	/// Working copy that the controls are loaded from and saved to; only Save pushes it into
	/// m_Settings.
	/// </summary>
	private MIMetadataSettings m_EditSettings;

	private IObmenoLanguageProvider m_Language;

	private bool m_SettingsChanged;

	private IContainer components;

	private MtsGroupBox gbGeneral;

	private ObmenoCheckBox chkSaveMetadataFileAutomatically;

	private ObmenoCheckBox chkAddMarkersOnBatchCapture;

	private ObmenoCheckBox chkSaveDescToFileComments;

	private MtsLabel lbExporter;

	private MtsComboBox cbExporter;

	private ObmenoCheckBox chkUseTCInputForMarkers;

	private ObmenoCheckBox chkClearMetadataOnStop;

	public bool IsSettingsChanged
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return m_SettingsChanged;
		}
	}

	public event EventHandler BeforeSaveSettings;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public FrmMetadataEditorSettings(MIMetadataSettings sett, IObmenoLanguageProvider lang)
	{
		m_Language = lang;
		// InitializeComponent has to run first, because ApplyLanguage writes to the controls it
		// creates.
		InitializeComponent();
		ApplyLanguage();
		m_Settings = sett;
		m_Settings.CopyTo(m_EditSettings = new MIMetadataSettings());
		// m_LoadingCompleted, inherited from the base class, stays false while the controls are
		// filled. Exporters are bound before LoadSettings so that setting SelectedValue can match
		// an item in the list.
		m_LoadingCompleted = false;
		LoadExporters();
		LoadSettings();
		m_LoadingCompleted = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ApplyLanguage()
	{
		IObmenoLanguageProvider mtsLanguageProvider = m_Language;
		// With no language provider, the English texts set in InitializeComponent stay in place.
		if (mtsLanguageProvider != null)
		{
			gbGeneral.Text = mtsLanguageProvider.GetStatement("dialogs_metadatasettings", "Metadata");
			chkSaveMetadataFileAutomatically.Text = mtsLanguageProvider.GetStatement("dialogs_metadatasettings", "SaveMetadataFileAutomatically");
			chkAddMarkersOnBatchCapture.Text = mtsLanguageProvider.GetStatement("dialogs_metadatasettings", "AddTCOnBatchCapture");
			chkSaveDescToFileComments.Text = mtsLanguageProvider.GetStatement("dialogs_metadatasettings", "SaveDescToFileComments");
			lbExporter.Text = mtsLanguageProvider.GetStatement("dialogs_metadatasettings", "Exporter");
			chkUseTCInputForMarkers.Text = mtsLanguageProvider.GetStatement("dialogs_metadatasettings", "UseInputTCForMarkers");
			chkClearMetadataOnStop.Text = mtsLanguageProvider.GetStatement("dialogs_metadatasettings", "ClearMetadataOnStop");
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LoadExporters()
	{
		List<IMetadataExporter> exporters = MLMetadata.GetExporters();
		cbExporter.DisplayMember = "Name";
		cbExporter.ValueMember = "GUID";
		// As an array the list binds by its item type, the interface, whose GUID each exporter has.
		cbExporter.DataSource = exporters.ToArray();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void LoadSettings()
	{
		chkSaveMetadataFileAutomatically.Checked = m_EditSettings.SaveMetadataFileAutomatically;
		chkAddMarkersOnBatchCapture.Checked = m_EditSettings.AddTCOnBatchCapture;
		chkSaveDescToFileComments.Checked = m_EditSettings.SaveDescToFileComments;
		// Matched against the GUID values of the bound exporters.
		cbExporter.SelectedValue = m_EditSettings.ExporterID;
		chkUseTCInputForMarkers.Checked = m_EditSettings.UseInputTCForMarkers;
		chkClearMetadataOnStop.Checked = m_EditSettings.ClearMetadataOnStop;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Save()
	{
		// The controls are read first, so the copy pushed into m_Settings holds what is on screen.
		SaveSettings();
		m_EditSettings.CopyTo(m_Settings);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool ApplyChanges()
	{
		Save();
		// Always reports success; no value is checked here.
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SaveSettings()
	{
		m_EditSettings.SaveMetadataFileAutomatically = chkSaveMetadataFileAutomatically.Checked;
		m_EditSettings.AddTCOnBatchCapture = chkAddMarkersOnBatchCapture.Checked;
		m_EditSettings.SaveDescToFileComments = chkSaveDescToFileComments.Checked;
		// The cast expects the GUID member to be a string; with no item selected, SelectedValue is
		// null and ExporterID becomes null.
		m_EditSettings.ExporterID = (string)cbExporter.SelectedValue;
		m_EditSettings.UseInputTCForMarkers = chkUseTCInputForMarkers.Checked;
		m_EditSettings.ClearMetadataOnStop = chkClearMetadataOnStop.Checked;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Release()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CancelChanges()
	{
		Release();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds and places the controls inside the docked group box; chkSaveDescToFileComments is
	/// hidden but is still loaded and saved like the others.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void InitializeComponent()
	{
		this.gbGeneral = new Elnenor.Forms.Controls.MtsGroupBox();
		this.chkUseTCInputForMarkers = new Elnenor.Forms.Controls.ObmenoCheckBox();
		this.cbExporter = new Elnenor.Forms.Controls.MtsComboBox();
		this.lbExporter = new Elnenor.Forms.Controls.MtsLabel();
		this.chkSaveDescToFileComments = new Elnenor.Forms.Controls.ObmenoCheckBox();
		this.chkAddMarkersOnBatchCapture = new Elnenor.Forms.Controls.ObmenoCheckBox();
		this.chkSaveMetadataFileAutomatically = new Elnenor.Forms.Controls.ObmenoCheckBox();
		this.chkClearMetadataOnStop = new Elnenor.Forms.Controls.ObmenoCheckBox();
		gbGeneral.SuspendLayout();
		this.SuspendLayout();
		gbGeneral.Controls.Add(chkClearMetadataOnStop);
		gbGeneral.Controls.Add(chkUseTCInputForMarkers);
		gbGeneral.Controls.Add(cbExporter);
		gbGeneral.Controls.Add(lbExporter);
		gbGeneral.Controls.Add(chkSaveDescToFileComments);
		gbGeneral.Controls.Add(chkAddMarkersOnBatchCapture);
		gbGeneral.Controls.Add(chkSaveMetadataFileAutomatically);
		gbGeneral.Dock = DockStyle.Fill;
		gbGeneral.Location = new Point(0, 0);
		gbGeneral.Name = "gbGeneral";
		gbGeneral.Size = new Size(651, 322);
		gbGeneral.TabIndex = 6;
		gbGeneral.TabStop = false;
		gbGeneral.Text = "Metadata";
		chkUseTCInputForMarkers.AutoSize = true;
		chkUseTCInputForMarkers.Location = new Point(10, 198);
		chkUseTCInputForMarkers.Name = "chkUseTCInputForMarkers";
		chkUseTCInputForMarkers.Size = new Size(194, 18);
		chkUseTCInputForMarkers.TabIndex = 6;
		chkUseTCInputForMarkers.Text = "Use input timecode for markers";
		cbExporter.DropDownStyle = ComboBoxStyle.DropDownList;
		cbExporter.FormattingEnabled = true;
		cbExporter.Location = new Point(13, 156);
		cbExporter.Name = "cbBakcupPath";
		cbExporter.Size = new Size(314, 22);
		cbExporter.TabIndex = 5;
		lbExporter.AutoSize = true;
		lbExporter.Location = new Point(10, 136);
		lbExporter.Name = "lbBackupPath";
		lbExporter.Size = new Size(161, 14);
		lbExporter.TabIndex = 4;
		lbExporter.Text = "Select Metadata Exporter:";
		chkSaveDescToFileComments.CheckAlign = ContentAlignment.TopLeft;
		chkSaveDescToFileComments.Location = new Point(10, 261);
		chkSaveDescToFileComments.Name = "chkSaveDescToFileComments";
		chkSaveDescToFileComments.Size = new Size(449, 41);
		chkSaveDescToFileComments.TabIndex = 3;
		chkSaveDescToFileComments.Text = "Save markers description to video file comments";
		chkSaveDescToFileComments.TextAlign = ContentAlignment.TopLeft;
		chkSaveDescToFileComments.Visible = false;
		chkAddMarkersOnBatchCapture.CheckAlign = ContentAlignment.TopLeft;
		chkAddMarkersOnBatchCapture.Location = new Point(10, 95);
		chkAddMarkersOnBatchCapture.Name = "chkAddMarkersOnBatchCapture";
		chkAddMarkersOnBatchCapture.Size = new Size(629, 30);
		chkAddMarkersOnBatchCapture.TabIndex = 2;
		chkAddMarkersOnBatchCapture.Text = "Add Metadata Markers automatically while Batch Capturing";
		chkAddMarkersOnBatchCapture.TextAlign = ContentAlignment.TopLeft;
		chkSaveMetadataFileAutomatically.AutoSize = true;
		chkSaveMetadataFileAutomatically.Location = new Point(10, 21);
		chkSaveMetadataFileAutomatically.Name = "chkSaveMetadataFileAutomatically";
		chkSaveMetadataFileAutomatically.Size = new Size(201, 18);
		chkSaveMetadataFileAutomatically.TabIndex = 1;
		chkSaveMetadataFileAutomatically.Text = "Save XML metadata automatically";
		chkClearMetadataOnStop.AutoSize = true;
		chkClearMetadataOnStop.Location = new Point(10, 56);
		chkClearMetadataOnStop.Name = "chkClearMetadataOnStop";
		chkClearMetadataOnStop.Size = new Size(154, 18);
		chkClearMetadataOnStop.TabIndex = 7;
		chkClearMetadataOnStop.Text = "Clear metadata on stop";
		this.AutoScaleDimensions = new SizeF(7f, 14f);
		this.ClientSize = new Size(651, 322);
		this.Controls.Add(gbGeneral);
		this.Name = "FrmMetadataSettingsEditor";
		gbGeneral.ResumeLayout(false);
		gbGeneral.PerformLayout();
		this.ResumeLayout(false);
	}
}
