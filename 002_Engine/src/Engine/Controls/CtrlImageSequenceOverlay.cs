/*
 * Edits an image-sequence overlay item through a WinForms panel. Setting OverlayItem copies the
 * item's fields into the child controls, and ApplyChanges copies them back, so edits reach the
 * item only when ApplyChanges is called. The load button takes one chosen image and derives the
 * folder, extension, base name, digit count and start and end counters from its name and the
 * matching files beside it. The extension has no control of its own and is kept in a field between
 * these steps. Checking preload forces preview off and locks the preview choice.
 */
using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;
using System;
using System.IO;
using System.Windows.Forms;

namespace Engine.Controls
{
  /// <summary>
  /// Control to manage ImageSequenceOverlay items
  /// </summary>
  public partial class CtrlImageSequenceOverlay : MtsUserControl, IOverlayItemSettingsControl
  {
    /// <summary>
    /// Stays null when the assigned item is not an ImageSequenceOverlayItem, so the getter then
    /// returns null and ApplyChanges does nothing.
    /// </summary>
    ImageSequenceOverlayItem _overlayItem = null;

    /// <summary>
    /// Holds the extension with its leading dot as Path.GetExtension returns it, for example
    /// ".png". It is set only from the item or by the load button.
    /// </summary>
    string _fileExtension = null;

    IObmenoLanguageProvider _language = null;
    IUserInterfaceService _uiService = null;

    /// <summary>
    /// Init new instance
    /// </summary>
    public CtrlImageSequenceOverlay()
    {
      InitializeComponent();

      _language = ServiceLocator.GetService<IObmenoLanguageProvider>();
      _uiService = ServiceLocator.GetService<IUserInterfaceService>();

      // Must run after InitializeComponent, because it rewrites the child controls and replaces
      // combo entries that the designer created.
      this.UpdateLanguageProvider();
    }

    void UpdateLanguageProvider()
    {
      IObmenoLanguageProvider languageProvider = _language;
      if (languageProvider == null)
        return;

      this._gbNames.Text = languageProvider.GetStatement("Names", "Names");
      this._gbSource.Text = languageProvider.GetStatement("CtrlImageSequenceOverlay", "Source");

      this._lblName.Text = languageProvider.GetStatement("Names", "Name");
      this._lblsearch.Text = languageProvider.GetStatement("Names", "Position");
      this._lblCoordinates.Text = languageProvider.GetStatement("Names", "X");
      this.label1.Text = languageProvider.GetStatement("Names", "Y");

      this._lblXPositions.Text = languageProvider.GetStatement("CtrlImageSequenceOverlay", "X Position");
      this._lblYPositions.Text = languageProvider.GetStatement("CtrlImageSequenceOverlay", "Y Position:");

      this._btnSearchSource.Text = languageProvider.GetStatement("CtrlImageSequenceOverlay", "_btnLoadFileParams");
      
      // Replaces the entries by index instead of adding them, so index 1 still means percentage
      // coordinates for ApplyChanges and InitializeControl.
      this._cbCoordinateSystem.Items[0] = languageProvider.GetStatement("CtrlImageSequenceOverlay", "Absolute");
      this._cbCoordinateSystem.Items[1] = languageProvider.GetStatement("CtrlImageSequenceOverlay", "Percentage");

      this._lblSource.Text = languageProvider.GetStatement("CtrlImageSequenceOverlay", "_lblSource");
      this._cbPreload.Text = languageProvider.GetStatement("CtrlImageSequenceOverlay", "_cbPreload");
      this._lblHint.Text = languageProvider.GetStatement("CtrlImageSequenceOverlay", "_lblHint");

      this._lblBaseName.Text = languageProvider.GetStatement("CtrlDefaultImageSequenceOverlay", "Base name:");
      this._lblNumberLength.Text = languageProvider.GetStatement("CtrlDefaultImageSequenceOverlay", "Filename Length:");
      this._lblStartNumber.Text = languageProvider.GetStatement("CtrlDefaultImageSequenceOverlay", "Start number:");
      this._lblEndNumber.Text = languageProvider.GetStatement("CtrlDefaultImageSequenceOverlay", "End number:");

      //preview
      this._ddlPreview.Items.Add(languageProvider.GetStatement("CtrlImageSequenceOverlay", "Preview Option 0"));
      // The entry order is the preview mode: 0 is off, 1 is preview, and 2 is preview only, as
      // mapped in ApplyChanges and InitializeControl.
      this._ddlPreview.Items.Add(languageProvider.GetStatement("CtrlImageSequenceOverlay", "Preview Option 1"));
      this._ddlPreview.Items.Add(languageProvider.GetStatement("CtrlImageSequenceOverlay", "Preview Option 2"));
    }

    /// <summary>
    /// Gets or sets the overlay item that this control should display.
    /// <para>Pass NULL to initialize the control.</para>
    /// </summary>
    public OverlayFilterItem OverlayItem
    {
      get { return _overlayItem; }
      set
      {
        // Any other OverlayFilterItem type casts to null, and InitializeControl then resets the
        // controls to empty defaults.
        _overlayItem = value as ImageSequenceOverlayItem;
        this.InitializeControl();
      }
    }

    /// <summary>
    /// Apply changes to the item
    /// <para>Would be best to call MtsFilterSettings.OnChanged after changes</para>
    /// </summary>
    public void ApplyChanges()
    {
      if (_overlayItem == null)
        return;

      _overlayItem.Name = _txtName.Text.Trim();
      _overlayItem.FolderPath = _txtSource.Text;

      _overlayItem.Left = (uint)_numXPositions.Value;
      _overlayItem.Top = (uint)_numYPositions.Value;

      // The slider is inverted against Alpha: a slider value of 30 stores Alpha 70, and
      // InitializeControl applies the same subtraction in reverse.
      _overlayItem.Alpha = (uint)(100 - _tkAlpha.Value);

      _overlayItem.Percentage = _cbCoordinateSystem.SelectedIndex == 1;
      _overlayItem.BaseName = _textboxBaseName.Text.Trim();

      _overlayItem.DigitCount = (int)_numberLength.Value;
      _overlayItem.CounterStart = (int)_numStartNumber.Value;
      _overlayItem.CounterEnd = (int)_numEndNumber.Value;
      _overlayItem.FileExtension = _fileExtension;
      // Preload is stored as the integer 1 or 0 rather than as a bool.
      _overlayItem.Preload = (_cbPreload.Checked ? 1 : 0);

      // If no preview entry is selected (index -1), no branch runs and the item keeps its previous
      // preview flags.
      if (_ddlPreview.SelectedIndex == 0)
      {
        _overlayItem.EnablePreview = false;
        _overlayItem.PreviewOnly = false;
      }
      else if (_ddlPreview.SelectedIndex == 1)
      {
        _overlayItem.EnablePreview = true;
        _overlayItem.PreviewOnly = false;
      }
      else if (_ddlPreview.SelectedIndex == 2)
      {
        _overlayItem.EnablePreview = true;
        _overlayItem.PreviewOnly = true;
      }
    }

    void InitializeControl()
    {
      if (_overlayItem == null)
      {
        _txtName.Text = null;
        _txtSource.Text = null;
        _textboxBaseName.Text = null;
        _numXPositions.Value = 0m;
        _numYPositions.Value = 0m;
        _tkAlpha.Value = 0;
        _cbCoordinateSystem.SelectedIndex = 0;
        _ddlPreview.SelectedIndex = 0;

        _numberLength.Value = 0m;
        _numStartNumber.Value = 0m;
        _numEndNumber.Value = 0m;

        _fileExtension = null;

        _cbPreload.Checked = false;
      }
      else
      {
        _txtName.Text = _overlayItem.Name;
        _txtSource.Text = _overlayItem.FolderPath;

        _numXPositions.Value = _overlayItem.Left;
        _numYPositions.Value = _overlayItem.Top;
        // The item's values must fit the control ranges: Alpha within 0 to 100, and positions and
        // counters up to the designer maximum of 2048. A value outside a range makes the
        // assignment throw.
        _tkAlpha.Value = 100 - (int)_overlayItem.Alpha;
        _cbCoordinateSystem.SelectedIndex = (_overlayItem.Percentage ? 1 : 0);

        _txtSource.Text = _overlayItem.FolderPath;
        _textboxBaseName.Text = _overlayItem.BaseName;

        _numberLength.Value = (decimal)_overlayItem.DigitCount;
        _numStartNumber.Value = (decimal)_overlayItem.CounterStart;
        _numEndNumber.Value = (decimal)_overlayItem.CounterEnd;

        _fileExtension = _overlayItem.FileExtension;
        _cbPreload.Checked = _overlayItem.Preload == 1;

        if (_overlayItem.EnablePreview)
        {
          if (_overlayItem.PreviewOnly)
          {
            _ddlPreview.SelectedIndex = 2;
          }
          else
          {
            _ddlPreview.SelectedIndex = 1;
          }
        }
        else
        {
          _ddlPreview.SelectedIndex = 0;
        }
      }
    }

    void _btnSource_Click(object sender, EventArgs e)
    {
      string pathToFile = DialogHelper.SelectFile("*.jpg,*.png|*.jpg;*.png", _txtSource.Text);
      if (string.IsNullOrEmpty(pathToFile))
        return;

      // Only the folder is kept, and the file name itself is used only for the guesses below.
      _txtSource.Text = Path.GetDirectoryName(pathToFile);

      // guesses
      _fileExtension = Path.GetExtension(pathToFile);
      var fileName = Path.GetFileNameWithoutExtension(pathToFile);

      // The result is used as the position where the counter digits begin. A result of 0 or less
      // goes to the warning branch, because no base name can be split off. For example, if it
      // yields 5 for "frame0012", the base name is "frame" and the digit count is 4.
      var index = ObmenoStringHelper.FindFirstNumber(fileName);
      if (index > 0)
      {
        _textboxBaseName.Text = fileName.Substring(0, index);
        try
        {
          _numberLength.Value = fileName.Length - index;

          // Start and end are parsed from the first and last names in the returned array, each cut
          // at the same index. Non-numeric text or a value above 2048 throws and is reported by
          // the catch below.
          string[] imageList = Directory.GetFiles(_txtSource.Text, _textboxBaseName.Text + "*" + _fileExtension);
          if (imageList.Length > 0)
          {
            var start = int.Parse(Path.GetFileNameWithoutExtension(imageList[0]).Substring(index));
            var end = int.Parse(Path.GetFileNameWithoutExtension(imageList[imageList.Length - 1]).Substring(index));

            _numStartNumber.Value = start;
            _numEndNumber.Value = end;
          }

        }
        catch (Exception ex)
        {
          // The localized message is used as a format string with the exception text in place of
          // {0}.
          _uiService.MessageBox.Show(string.Format(_language.GetStatement("ImageSequenceOverlay", "ERROR_IMAGE_SEQUENCE"),
            ex.Message), MessageBoxIcon.Error);

        }
      }
      else
      {
        _uiService.MessageBox.Show(_language.GetStatement("ImageSequenceOverlay", "ERROR_IMAGE_SEQUENCE")
          , MessageBoxIcon.Warning);
      }
    }

    void _cbPreload_CheckedChanged(object sender, EventArgs e)
    {
      // Preload locks preview to off. Unchecking preload re-enables the choice but leaves it at
      // off.
      if (_cbPreload.Checked)
      {
        _ddlPreview.SelectedIndex = 0;
        _ddlPreview.Enabled = false;
      }
      else
      {
        _ddlPreview.Enabled = true;
      }
    }

  }
}
