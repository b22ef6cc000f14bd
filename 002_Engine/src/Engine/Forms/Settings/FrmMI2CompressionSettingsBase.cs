using Elnenor.Forms.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Engine.Forms.Settings
{
	/// <summary>
	/// <see cref="FrmMI2CompressionSettingsBase"/>
	/// </summary>
	public class FrmMI2CompressionSettingsBase : global::Elnenor.Forms.ObmenoForm
	{
		#region Members

		/// <summary>
		/// Determines whether loading has been completed
		/// </summary>
		protected bool m_LoadingCompleted;

		private global::Elnenor.Forms.Controls.MtsGroupBox groupBox1;

		private global::Elnenor.Forms.Controls.MtsLabel m_lblPresetCategory;

		private global::Elnenor.Forms.Controls.MtsLabel m_lblName;

		/// <summary>
		/// <see cref="ObmenoTextBox"/>
		/// </summary>
		protected global::Elnenor.Forms.Controls.ObmenoTextBox m_tbxCategory;

		private global::Elnenor.Forms.Controls.MtsButton m_btnSaveAs;

		/// <summary>
		/// <see cref="ObmenoTextBox"/>
		/// </summary>
		protected global::Elnenor.Forms.Controls.ObmenoTextBox m_tbxName;

		/// <summary>
		/// Semantic name of the <see cref="FrmMI2CompressionSettingsBase"/> that is available outside
		/// of this class
		/// </summary>
		public string CompressionName { get => m_tbxName.Text; set => m_tbxName.Text = value; }

		/// <summary>
		/// Semantic category of the <see cref="FrmMI2CompressionSettingsBase"/> that is available outside
		/// of this class
		/// </summary>
		public string CompressionCategory { get => m_tbxCategory.Text; set => m_tbxCategory.Text = value; }

		#endregion Members

		#region Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="FrmMI2CompressionSettingsBase"/> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FrmMI2CompressionSettingsBase()
		{
			// 
			// Language initialization
			// 
			InitializeComponent();
			// Language texts overwrite the designer defaults, so they must follow
			// InitializeComponent.
			InitializeLanguage();
		}

		/// <summary>
		/// Initializes the component.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			groupBox1 = new global::Elnenor.Forms.Controls.MtsGroupBox();
			m_btnSaveAs = new global::Elnenor.Forms.Controls.MtsButton();
			m_tbxCategory = new global::Elnenor.Forms.Controls.ObmenoTextBox();
			m_lblPresetCategory = new global::Elnenor.Forms.Controls.MtsLabel();
			m_tbxName = new global::Elnenor.Forms.Controls.ObmenoTextBox();
			m_lblName = new global::Elnenor.Forms.Controls.MtsLabel();
			groupBox1.SuspendLayout();
			SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(m_btnSaveAs);
			groupBox1.Controls.Add(m_tbxCategory);
			groupBox1.Controls.Add(m_lblPresetCategory);
			groupBox1.Controls.Add(m_tbxName);
			groupBox1.Controls.Add(m_lblName);
			groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			groupBox1.Location = new System.Drawing.Point(0, 396);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(520, 44);
			groupBox1.TabIndex = 100;
			groupBox1.TabStop = false;
			groupBox1.Text = "Preset export";
			// 
			// m_btnSaveAs
			// 
			m_btnSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			m_btnSaveAs.Location = new System.Drawing.Point(426, 17);
			m_btnSaveAs.Name = "m_btnSaveAs";
			m_btnSaveAs.Size = new System.Drawing.Size(91, 23);
			m_btnSaveAs.TabIndex = 3;
			m_btnSaveAs.Text = "Export";
			m_btnSaveAs.UseVisualStyleBackColor = true;
			m_btnSaveAs.Click += new System.EventHandler(OnBtnSaveAsPreset);
			// 
			// m_tbxCategory
			// 
			m_tbxCategory.Dock = System.Windows.Forms.DockStyle.Left;
			m_tbxCategory.Location = new System.Drawing.Point(308, 18);
			m_tbxCategory.Name = "m_tbxCategory";
			m_tbxCategory.ReadOnly = false;
			m_tbxCategory.Enabled = false;
			m_tbxCategory.Size = new System.Drawing.Size(116, 22);
			m_tbxCategory.TabIndex = 2;
			// 
			// m_lblPresetCategory
			// 
			m_lblPresetCategory.Dock = System.Windows.Forms.DockStyle.Left;
			m_lblPresetCategory.Location = new System.Drawing.Point(236, 18);
			m_lblPresetCategory.Name = "m_lblPresetCategory";
			m_lblPresetCategory.Size = new System.Drawing.Size(72, 23);
			m_lblPresetCategory.TabIndex = 0;
			m_lblPresetCategory.Text = "Category";
			m_lblPresetCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_tbxName
			// 
			m_tbxName.Dock = System.Windows.Forms.DockStyle.Left;
			m_tbxName.Location = new System.Drawing.Point(50, 18);
			m_tbxName.Name = "m_tbxName";
			m_tbxName.Size = new System.Drawing.Size(186, 22);
			m_tbxName.TabIndex = 1;
			// 
			// m_lblName
			// 
			m_lblName.Dock = System.Windows.Forms.DockStyle.Left;
			m_lblName.Location = new System.Drawing.Point(3, 18);
			m_lblName.Name = "m_lblName";
			m_lblName.Size = new System.Drawing.Size(47, 23);
			m_lblName.TabIndex = 0;
			m_lblName.Text = "Name";
			m_lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FrmEncoderPreset
			// 
			AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			ClientSize = new System.Drawing.Size(520, 440);
			Controls.Add(groupBox1);
			Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			Name = "FrmEncoderPreset";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			ResumeLayout(false);
		}

		/// <summary>
		/// Initializes the language content of the controls
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeLanguage()
		{
			// Without a language provider the designer texts stay, so the form still works.
			var lpProvider = Ingest.Services.ServiceLocator.GetService<global::Engine.Utility.Language.IObmenoLanguageProvider>();
			if (lpProvider == null)
				return;

			var scope = StringStore.IngestScope;
			m_lblName.Text = lpProvider.GetStatement(scope, "Name");
			m_lblPresetCategory.Text = lpProvider.GetStatement(scope, "Category");
			m_btnSaveAs.Text = lpProvider.GetStatement(scope, "Common_Export");
			groupBox1.Text = lpProvider.GetStatement(scope, "Preset export");
		}

		/// <summary>
		/// Called on save and stores the current configuration for later usage
		/// </summary>
		/// <param name="_settings"><see cref="MI2EncoderCompressionSettings"/></param>
		/// <param name="_filename">System.String</param>
		/// <returns>System.Boolean</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual bool OnSave(global::Engine.Settings.MI2EncoderCompressionSettings _settings, string _filename)
		{
			return false;
		}

		/// <summary>
		/// Called when save as preset button is clicked
		/// </summary>
		/// <param name="_sender">Sender that invoked this call</param> 
		/// <param name="_eArgs"><see cref="EventArgs"/></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnBtnSaveAsPreset(object _sender, EventArgs _eArgs)
		{
			// The language provider and UI service are fetched per click and passed to the dialog
			// as they are, even if the locator returns null.
			var frmPreset = new FrmSaveAsProfile(
				Ingest.Services.ServiceLocator.GetService<global::Engine.Utility.Language.IObmenoLanguageProvider>(),
				Ingest.Services.ServiceLocator.GetService<global::Ingest.Services.UI.IUserInterfaceService>());

			// The dialog is seeded with the current name and category so the user edits them
			// instead of typing them again.
			frmPreset.PresetCategory = m_tbxCategory.Text;
			frmPreset.PresetName = m_tbxName.Text;

			if (frmPreset.ShowDialog() == DialogResult.OK)
			{
				var settings = new global::Engine.Settings.MI2EncoderCompressionSettings();
				// Braces wrap the GUID because Guid.ToString() with no format gives the bare "D"
				// form, e.g. "{1b4e28ba-2c1f-11d1-9b3f-00c04fd430c8}" once wrapped.
				settings.GUID = "{" + Guid.NewGuid().ToString() + "}";
				settings.CategoryName = frmPreset.PresetCategory;
				settings.Name = frmPreset.PresetName;
				settings.IsCustom = true;

				// The file name comes from the preset name, not the GUID, so invalid path
				// characters are replaced with '_' first; e.g. "HD/720p" becomes "HD_720p.meip", the
				// extension the preset dialog (FrmMI2EncoderAddPreset) lists.
				global::System.String filename = global::Engine.Utility.MtsFileHelper.ReplaceInvalidChars(frmPreset.PresetName, '_');
				filename += ".meip";
				filename = global::System.IO.Path.Combine(ModuleSettings.PresetsFolder, filename);
				// GenerateFileName is applied to the full path in the presets folder, so any
				// uniqueness check runs against that folder.
				filename = global::Engine.Utility.MtsFileHelper.GenerateFileName(filename);

				// The base OnSave always returns false and stores nothing; subclasses must
				// override it, and the result is ignored here.
				OnSave(settings, filename);
			}

			// The dialog is disposed on both the OK and the cancel paths.
			frmPreset.Dispose();
		}

		#endregion Methods
	}
}
