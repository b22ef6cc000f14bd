/*
 * Edits an encoder's snapshot settings: file name, folder, image format, output width and height,
 * de-interlace mode, and whether to keep the source dimensions. The constructor builds the
 * controls and fills the format list. It then makes sure the encoder has a settings object,
 * translates the labels and copies that object's values into the controls. SaveSettings, also
 * reached through Save, writes the control values back into snapshotSettings. CancelChanges only
 * drops the encoder reference. The two "..." buttons open other dialogs and write their results
 * into the file-name and folder boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Engine.Encoding;
using Engine.Forms;
using Engine.Forms.Storage;
using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest;
using Ingest.Services;
using Elnenor.Forms.Controls;

namespace Engine.Forms.Settings
{
  public class FrmSnapshotSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase
  {

    private IIngestEncoder encoder;

    /// <summary>
    /// Taken from the encoder in the constructor; LoadSettings reads from it and SaveSettings
    /// writes into it.
    /// </summary>
    private MtsEncoderSnapshotSettings snapshotSettings;

    private IContainer components;

    private MtsButton mbtOpenFile;

    private MtsComboBox mtbFolder;

    private MtsComboBox mtbFileName;

    private MtsLabel mlblFilename;

    private MtsLabel mlblFolder;

    private MtsButton mbtSelectFolder;

    private MtsLabel mlblFormat;

    private MtsComboBox cgoFormat;

    private MtsComboBox cgoDeInterlaceMode;

    private MtsLabel mlblResolution;

    private MtsNumericUpDown mudWidth;

    private MtsNumericUpDown mudHeight;

    private MtsLabel mlblWidth;

    private MtsLabel mlblHeight;

    private MtsLabel mlblDimensions;

    private CheckBox mchkScaling;

    public event EventHandler BeforeSaveSettings;

    public FrmSnapshotSettings(IIngestEncoder enc)
    {
      InitializeComponent();
      InitializeCodecBox();
      encoder = enc;
      // A missing settings object is replaced with a new one first, so LoadSettings has something
      // to read.
      if (enc.SnapshotSettings == null)
        enc.SnapshotSettings = new MtsEncoderSnapshotSettings();
      snapshotSettings = enc.SnapshotSettings;
      TranslateMi2Labels();
      LoadSettings();
    }

    private void InitializeCodecBox()
    {
      // Each pair's Key is the text shown in the list, and its Value (for example "PNG") is what
      // gets stored as ImageFormat.
      List<KeyValuePair<string, string>> source = new List<KeyValuePair<string, string>> {
        new KeyValuePair<string, string>("Elnenor.JPG", "JPEG"),
        new KeyValuePair<string, string>("Elnenor.PNG", "PNG"),
        new KeyValuePair<string, string>("Microsoft.BMP", "BMP"),
        new KeyValuePair<string, string>("Microsoft.TIFF", "TIFF")
      };
      cgoFormat.DisplayMember = "Key";
      cgoFormat.ValueMember = "Value";
      cgoFormat.DataSource = source;
      // The list starts on the first entry until LoadSettings selects the stored format.
      cgoFormat.SelectedIndex = 0;
    }

    private void TranslateMi2Labels()
    {
      IObmenoLanguageProvider service = ServiceLocator.GetService<IObmenoLanguageProvider>();
      // Without a language provider, the labels keep the texts set in InitializeComponent.
      if (service == null)
        return;
      mlblFormat.Text = service.GetStatement("File.Graphics", "Format");
      mlblFilename.Text = service.GetStatement("File.Graphics", "66");
      mlblFolder.Text = service.GetStatement("File.Graphics", "Folder");
      mlblResolution.Text = service.GetStatement("File.Encoder", "112");
      mlblWidth.Text = service.GetStatement("File.Graphics", "Width");
      mlblHeight.Text = service.GetStatement("File.Graphics", "Height");
      mlblDimensions.Text = service.GetStatement("File.Graphics", "Source");
      mchkScaling.Text = service.GetStatement("File.Encoder", "88");
    }

    public void Save()
    {
      SaveSettings();
    }

    public void Release()
    {
      encoder = null;
    }

    public void LoadSettings()
    {
      mtbFileName.Text = snapshotSettings.ImageFileName;
      mtbFolder.Text = snapshotSettings.ImageFolder;
      // The format is selected by Value, so a stored "TIFF" selects the "Microsoft.TIFF" entry.
      cgoFormat.SelectedValue = snapshotSettings.ImageFormat;
      mudWidth.Value = snapshotSettings.Width;
      mudHeight.Value = snapshotSettings.Height;
      // Any exception from selecting the de-interlace mode is swallowed, so the remaining field
      // still loads.
      try
      {
        cgoDeInterlaceMode.SelectedItem = snapshotSettings.DeinterlaceMode;
      }
      catch
      {
      }
      // When this changes Checked, CheckedChanged fires and enables or disables the width and
      // height inputs to match.
      mchkScaling.Checked = snapshotSettings.UseOriginalDimensions;
    }

    public void SaveSettings()
    {
      snapshotSettings.ImageFileName = mtbFileName.Text;
      snapshotSettings.ImageFolder = mtbFolder.Text;
      // SelectedValue is the Value string of the chosen pair, such as "JPEG".
      snapshotSettings.ImageFormat = (string)cgoFormat.SelectedValue;
      snapshotSettings.Width = (int)mudWidth.Value;
      snapshotSettings.Height = (int)mudHeight.Value;
      // Casting SelectedItem gives null when no mode is selected.
      snapshotSettings.DeinterlaceMode = (string)cgoDeInterlaceMode.SelectedItem;
      snapshotSettings.UseOriginalDimensions = mchkScaling.Checked;
    }

    public void CancelChanges()
    {
      Release();
    }

    private void MbtOpenFile_Click(object sender, EventArgs e)
    {
      FrmMI2Tags frmMI2Tags = new FrmMI2Tags(null);
      frmMI2Tags.SourceName = mtbFileName.Text;
      // The file name is replaced only when the tags dialog closes with OK.
      if (frmMI2Tags.ShowDialog() != DialogResult.OK)
        return;
      mtbFileName.Text = frmMI2Tags.SourceName;
    }

    private void MbtFolderSelect_Click(object sender, EventArgs e)
    {
      MI2FolderSettings str = MI2FolderSettings.SelectFolder(null);
      if (str == null)
        return;
      // Tag holds the whole folder-selection result, while the text shows only its Folder.
      mtbFolder.Tag = str;
      mtbFolder.Text = str.Folder;
    }

    private void ChkScaling_CheckedChanged(object sender, EventArgs e)
    {
      // Width and height can be edited only while original dimensions are not in use.
      mudWidth.Enabled = mudHeight.Enabled = !mchkScaling.Checked;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      mbtOpenFile = new MtsButton();
      mtbFolder = new MtsComboBox();
      mtbFileName = new MtsComboBox();
      mlblFilename = new MtsLabel();
      mlblFolder = new MtsLabel();
      mbtSelectFolder = new MtsButton();
      mlblFormat = new MtsLabel();
      cgoFormat = new MtsComboBox();
      cgoDeInterlaceMode = new MtsComboBox();
      mlblResolution = new MtsLabel();
      mudWidth = new MtsNumericUpDown();
      mudHeight = new MtsNumericUpDown();
      mlblWidth = new MtsLabel();
      mlblHeight = new MtsLabel();
      mlblDimensions = new MtsLabel();
      mchkScaling = new CheckBox();
      mudWidth.BeginInit();
      mudHeight.BeginInit();
      SuspendLayout();
      mbtOpenFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      mbtOpenFile.Cursor = Cursors.Hand;
      mbtOpenFile.Location = new Point(434, 35);
      mbtOpenFile.Name = "mbtOpenFile";
      mbtOpenFile.Size = new Size(77, 23);
      mbtOpenFile.TabIndex = 7;
      mbtOpenFile.Text = "...";
      mbtOpenFile.Click += MbtOpenFile_Click;
      mtbFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      mtbFolder.AutoCompleteMode = AutoCompleteMode.Suggest;
      mtbFolder.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
      mtbFolder.Location = new Point(94, 63);
      mtbFolder.Name = "mtbFolder";
      mtbFolder.Size = new Size(336, 22);
      mtbFolder.TabIndex = 8;
      mtbFileName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      mtbFileName.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
      mtbFileName.AutoCompleteSource = AutoCompleteSource.ListItems;
      mtbFileName.Location = new Point(94, 36);
      mtbFileName.Name = "mtbFileName";
      mtbFileName.Size = new Size(336, 22);
      mtbFileName.TabIndex = 6;
      mlblFilename.AutoSize = true;
      mlblFilename.Location = new Point(9, 40);
      mlblFilename.Name = "mlblFilename";
      mlblFilename.Size = new Size(54, 14);
      mlblFilename.TabIndex = 4;
      mlblFilename.Text = "Filename";
      mlblFolder.AutoSize = true;
      mlblFolder.Location = new Point(9, 69);
      mlblFolder.Name = "mlblFolder";
      mlblFolder.Size = new Size(40, 14);
      mlblFolder.TabIndex = 5;
      mlblFolder.Text = "Folder";
      mbtSelectFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      mbtSelectFolder.Cursor = Cursors.Hand;
      mbtSelectFolder.Location = new Point(434, 62);
      mbtSelectFolder.Name = "mbtSelectFolder";
      mbtSelectFolder.Size = new Size(77, 23);
      mbtSelectFolder.TabIndex = 9;
      mbtSelectFolder.Text = "...";
      mbtSelectFolder.Click += MbtFolderSelect_Click;
      mlblFormat.AutoSize = true;
      mlblFormat.Location = new Point(9, 11);
      mlblFormat.Name = "mlblFormat";
      mlblFormat.Size = new Size(45, 14);
      mlblFormat.TabIndex = 10;
      mlblFormat.Text = "Format";
      cgoFormat.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      cgoFormat.DropDownStyle = ComboBoxStyle.DropDownList;
      cgoFormat.Location = new Point(94, 8);
      cgoFormat.Name = "cboFormat";
      cgoFormat.Size = new Size(124, 22);
      cgoFormat.TabIndex = 11;
      cgoDeInterlaceMode.DropDownStyle = ComboBoxStyle.DropDownList;
      cgoDeInterlaceMode.FormattingEnabled = true;
      cgoDeInterlaceMode.Items.AddRange(new object[4]
      {
        "None",
        "Single field",
        "Interpolate",
        "Blend"
      });
      cgoDeInterlaceMode.Location = new Point(191, 153);
      cgoDeInterlaceMode.Name = "cboDeInterlaceMode";
      cgoDeInterlaceMode.Size = new Size(152, 22);
      cgoDeInterlaceMode.TabIndex = 13;
      mlblResolution.AutoSize = true;
      mlblResolution.Location = new Point(9, 156);
      mlblResolution.Name = "mlblResolution";
      mlblResolution.Size = new Size(102, 14);
      mlblResolution.TabIndex = 12;
      mlblResolution.Text = "De-Interlace mode";
      mudWidth.Increment = 64M;
      mudWidth.Location = new Point(94, 116);
      mudWidth.Maximum = 10000M;
      mudWidth.Minimum = 10M;
      mudWidth.Name = "mudWidth";
      mudWidth.Size = new Size(75, 22);
      mudWidth.TabIndex = 14;
      mudWidth.TextAlign = HorizontalAlignment.Right;
      mudWidth.Value = 1024M;
      mudHeight.Increment = 64M;
      mudHeight.Location = new Point(191, 116);
      mudHeight.Maximum = 10000M;
      mudHeight.Minimum = 10M;
      mudHeight.Name = "mudHeight";
      mudHeight.Size = new Size(75, 22);
      mudHeight.TabIndex = 15;
      mudHeight.TextAlign = HorizontalAlignment.Right;
      mudHeight.Value = 1024M;
      mlblWidth.AutoSize = true;
      mlblWidth.Location = new Point(9, 118);
      mlblWidth.Name = "mlblWidth";
      mlblWidth.Size = new Size(28, 14);
      mlblWidth.TabIndex = 16;
      mlblWidth.Text = "Width";
      mlblHeight.AutoSize = true;
      mlblHeight.Location = new Point(91, 97);
      mlblHeight.Name = "mlblHeight";
      mlblHeight.Size = new Size(40, 14);
      mlblHeight.TabIndex = 17;
      mlblHeight.Text = "Height";
      mlblDimensions.AutoSize = true;
      mlblDimensions.Location = new Point(188, 97);
      mlblDimensions.Name = "mlblDimensions";
      mlblDimensions.Size = new Size(43, 14);
      mlblDimensions.TabIndex = 18;
      mlblDimensions.Text = "Source";
      mchkScaling.AutoSize = true;
      mchkScaling.Location = new Point(281, 117);
      mchkScaling.Name = "mchkScaling";
      mchkScaling.Size = new Size(127, 18);
      mchkScaling.TabIndex = 19;
      mchkScaling.Text = "Use original dimensions";
      mchkScaling.UseVisualStyleBackColor = true;
      mchkScaling.CheckedChanged += new EventHandler(ChkScaling_CheckedChanged);
      AutoScaleDimensions = new SizeF(7f, 14f);
      AutoScaleMode = AutoScaleMode.Font;
      Caption = "Graphics";
      ClientSize = new Size(520, 349);
      Controls.Add(mchkScaling);
      Controls.Add(mlblDimensions);
      Controls.Add(mlblHeight);
      Controls.Add(mlblWidth);
      Controls.Add(mudHeight);
      Controls.Add(mudWidth);
      Controls.Add(cgoDeInterlaceMode);
      Controls.Add(mlblResolution);
      Controls.Add(cgoFormat);
      Controls.Add(mlblFormat);
      Controls.Add(mbtOpenFile);
      Controls.Add(mtbFolder);
      Controls.Add(mtbFileName);
      Controls.Add(mlblFilename);
      Controls.Add(mlblFolder);
      Controls.Add(mbtSelectFolder);
      Name = "Graphics";
      Text = "Graphics";
      mudWidth.EndInit();
      mudHeight.EndInit();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
