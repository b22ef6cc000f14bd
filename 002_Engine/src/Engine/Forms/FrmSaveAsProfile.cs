/*
 * Shows a small dialog where the caller presets a read-only category and the user types a name;
 * both are read back through PresetCategory and PresetName. The service constructor swaps designer
 * captions for localized statements. OK trims the name and closes with DialogResult.OK only when
 * it is non-blank; Cancel and Escape close with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using Engine.Utility.Language;
using System.Runtime.CompilerServices;
using Ingest.Services.UI;


namespace Engine.Forms
{
  /// <summary>
  /// Used to save as a new profile.
  /// </summary>
  public partial class FrmSaveAsProfile : FrmMI2Base
  {
    private IObmenoLanguageProvider m_languageProvider = null;
    private IUserInterfaceService m_userInterfaceService = null;

    /// <summary>
    /// The category box is disabled in the designer, so only code sets this value.
    /// </summary>
    public string PresetCategory { get => this.txtCategory.Text; set => this.txtCategory.Text = value; }
    public string PresetName { get => this.txtName.Text; set => this.txtName.Text = value; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public FrmSaveAsProfile()
    {
      InitializeComponent();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public FrmSaveAsProfile(IObmenoLanguageProvider lang, IUserInterfaceService uiServ)
      : this()
    {
      m_languageProvider = lang;
      m_userInterfaceService = uiServ;
      // Runs after InitializeComponent through this(), so the localized texts overwrite the
      // designer captions.
      SetLanguage();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetLanguage()
    {
      IObmenoLanguageProvider langProvider = m_languageProvider;
      // With no provider, as after the parameterless constructor, the designer's English captions
      // stay.
      if (langProvider == null)
      {
        return;
      }
      this.mtsLabel3.Text = langProvider.GetStatement("300", "650");
      this.mtsLabel2.Text = langProvider.GetStatement("300", "659");
      this.mtsBtnSave.Text = langProvider.GetStatement("300", "1068");
      this.mtsBtnCancel.Text = langProvider.GetStatement("300", "814");
      this.Text = langProvider.GetStatement("300", "650");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData == Keys.Escape)
      {
        // Escape reuses the Cancel handler; returning true stops further key handling.
        this.mtsBtnCancel_Click(null, null);
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void mtsBtnCancel_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      base.Close();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void mtsBtnSave_Click(object sender, EventArgs e)
    {
      // The trimmed text is written back, so PresetName returns "Base" for "  Base ".
      this.txtName.Text = this.txtName.Text.Trim();
      if (string.IsNullOrWhiteSpace(this.txtName.Text))
      {
        // The dialog stays open with no result set, so the user can correct the name.
        m_userInterfaceService.MessageBox.Show(m_languageProvider.GetStatement("20", "20000"), true);
      }
      else
      {
        this.DialogResult = DialogResult.OK;
        base.Close();
      }
    }
  }
}
