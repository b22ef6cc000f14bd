/*
 * Edits one image overlay item. Assigning OverlayItem copies the item's values into the controls
 * through LoadSettings, and ApplyChanges copies the edited values back. The transparency trackbar
 * holds the complement of the item's Alpha. The preview combo maps three entries onto the two
 * flags EnablePreview and PreviewOnly. The constructor must build the controls before localizing
 * them, because LoadLanguage overwrites the unit entries that InitializeComponent adds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engine.Settings;
using Engine.Utility.Language;
using Resources2;
using Ingest.Services;
using Elnenor.Forms;
using Elnenor.Forms.Controls;

namespace Engine.Controls;

public class CtrlImageOverlaySettings : MtsUserControl, IOverlayItemSettingsControl
{
    #region Fields

    /// <summary>
    /// Null when no item has been assigned or when the assigned item is not an ImageOverlayItem;
    /// both ApplyChanges and LoadSettings check for it.
    /// </summary>
    private ImageOverlayItem _overlayItem = null;
    private IContainer components = null;
    #endregion

    #region Constructors

    public CtrlImageOverlaySettings()
    {
        InitializeComponent();
        // Must follow InitializeComponent, since it writes to the controls and replaces
        // cmbUnit.Items[0] and [1], which exist only after the AddRange there.
        LoadLanguage();
    }

    #endregion

    #region Form Initialization

    private void LoadLanguage()
    {
        IObmenoLanguageProvider languageProvider =
            Ingest.Services.ServiceLocator.GetService<IObmenoLanguageProvider>();

        // Without a provider the texts set in InitializeComponent stay, and cmbPreview receives no
        // entries, because only this method adds them.
        if (languageProvider == null)
        {
            return;
        }

        grpGeneral.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(602));
        grpImage.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(45314), CryptoHelper.DecryptPayloadText(45352));
        lblName.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(6292));
        lblPosition.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(45366));
        lblX.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(45386));
        lblY.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(45392));
        lblTransparency.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(45314), CryptoHelper.DecryptPayloadText(45398));
        lblTransparencyHint.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(45314), CryptoHelper.DecryptPayloadText(45414));
        btnBrowse.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(32908));
        // Replaces the two entries in place rather than adding new ones, so index 0 and index 1
        // keep the meaning that LoadSettings and ApplyChanges give them.
        cmbUnit.Items[0] = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(45314), CryptoHelper.DecryptPayloadText(45440));
        cmbUnit.Items[1] = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(45314), CryptoHelper.DecryptPayloadText(45454));
        // The order of these three adds fixes preview indices 0, 1 and 2, which ApplyChanges and
        // LoadSettings translate to and from the two preview flags.
        cmbPreview.Items.Add(languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(45314), CryptoHelper.DecryptPayloadText(45472)));
        cmbPreview.Items.Add(languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(45314), CryptoHelper.DecryptPayloadText(45494)));
        cmbPreview.Items.Add(languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(45314), CryptoHelper.DecryptPayloadText(45518)));
    }
    #endregion

    #region IOverlayItemSettingsControl Members

    public OverlayFilterItem OverlayItem
    {
        get => _overlayItem;
        set
        {
            // The as cast turns any other overlay type into null, and LoadSettings then resets
            // every control to its default.
            _overlayItem = value as ImageOverlayItem;
            LoadSettings();
        }
    }

    public void ApplyChanges()
    {
        if (_overlayItem == null)
        {
            return;
        }

        _overlayItem.Name = txtName.Text.Trim();
        _overlayItem.ImageFile = txtImageFile.Text.Trim();
        _overlayItem.Left = (uint)numLeft.Value;
        _overlayItem.Top = (uint)numTop.Value;
        // The trackbar shows transparency from 0 to 100, and Alpha is its complement: a trackbar
        // value of 30 stores Alpha 70.
        _overlayItem.Alpha = (uint)(100 - trkTransparency.Value);
        // Percentage is true only for index 1.
        _overlayItem.Percentage = cmbUnit.SelectedIndex == 1;

        // Index 0 clears both flags, index 1 enables preview alone, and index 2 sets both. With no
        // selection (-1), the item's flags stay unchanged.
        if (cmbPreview.SelectedIndex == 0)
        {
            _overlayItem.EnablePreview = false;
            _overlayItem.PreviewOnly = false;
        }
        else if (cmbPreview.SelectedIndex == 1)
        {
            _overlayItem.EnablePreview = true;
            _overlayItem.PreviewOnly = false;
        }
        else if (cmbPreview.SelectedIndex == 2)
        {
            _overlayItem.EnablePreview = true;
            _overlayItem.PreviewOnly = true;
        }
    }

    private void LoadSettings()
    {
        if (_overlayItem == null)
        {
            txtName.Text = null;
            txtImageFile.Text = null;
            numLeft.Value = decimal.Zero;
            numTop.Value = decimal.Zero;
            trkTransparency.Value = 0;
            cmbUnit.SelectedIndex = 0;
            cmbPreview.SelectedIndex = 0;
            return;
        }

        txtName.Text = _overlayItem.Name;
        txtImageFile.Text = _overlayItem.ImageFile;
        // NumericUpDown throws when given a value above its Maximum, which is 2048 for both
        // position boxes.
        numLeft.Value = _overlayItem.Left;
        numTop.Value = _overlayItem.Top;
        // Alpha 70 shows as 30. Alpha must lie within 0 to 100 to fit the trackbar's range.
        trkTransparency.Value = 100 - (int)_overlayItem.Alpha;
        cmbUnit.SelectedIndex = _overlayItem.Percentage ? 1 : 0;

        // PreviewOnly is consulted only when EnablePreview is set, so an item with PreviewOnly but
        // no preview shows index 0.
        if (_overlayItem.EnablePreview)
        {
            if (_overlayItem.PreviewOnly)
            {
                cmbPreview.SelectedIndex = 2;
            }
            else
            {
                cmbPreview.SelectedIndex = 1;
            }
        }
        else
        {
            cmbPreview.SelectedIndex = 0;
        }
    }
    #endregion

    #region Event Handlers

    private void btnBrowse_Click(object sender, EventArgs e)
    {
        // Any exception from File.Exists is swallowed and treated as a missing file. In that case
        // the dialog opens with no start folder.
        bool fileExists = false;
        if (txtImageFile.Text != null)
        {
            try { fileExists = System.IO.File.Exists(txtImageFile.Text); }
            catch { }
        }

        string s = null;
        if (fileExists)
        {
            s = System.IO.Path.GetDirectoryName(txtImageFile.Text);
        }

        // A cancelled dialog or an empty result leaves the current path untouched.
        string selectedFile = DialogHelper.SelectFile(
            CryptoHelper.DecryptPayloadText(45544), s);
        if (!string.IsNullOrEmpty(selectedFile))
        {
            txtImageFile.Text = selectedFile;
        }
    }
    #endregion

    #region Dispose

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) { components.Dispose(); }
        base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Both groups dock to the top. grpGeneral is added to Controls last, so docking places it
    /// first and grpImage sits below it.
    /// </summary>
    private void InitializeComponent()
    {
        grpGeneral = new MtsGroupBox();
        cmbPreview = new MtsComboBox();
        lblY = new MtsLabel();
        lblX = new MtsLabel();
        cmbUnit = new MtsComboBox();
        numTop = new MtsNumericUpDown();
        numLeft = new MtsNumericUpDown();
        lblPosition = new MtsLabel();
        txtName = new ObmenoTextBox();
        lblName = new MtsLabel();
        grpImage = new MtsGroupBox();
        lblTransparencyHint = new MtsLabel();
        lblTransparency = new MtsLabel();
        trkTransparency = new MtsTrackBar();
        txtImageFile = new ObmenoTextBox();
        btnBrowse = new MtsButton();
        grpGeneral.SuspendLayout();
        ((ISupportInitialize)numTop).BeginInit();
        ((ISupportInitialize)numLeft).BeginInit();
        grpImage.SuspendLayout();
        ((ISupportInitialize)trkTransparency).BeginInit();
        SuspendLayout();

        grpGeneral.Controls.Add(cmbPreview);
        grpGeneral.Controls.Add(lblY);
        grpGeneral.Controls.Add(lblX);
        grpGeneral.Controls.Add(cmbUnit);
        grpGeneral.Controls.Add(numTop);
        grpGeneral.Controls.Add(numLeft);
        grpGeneral.Controls.Add(lblPosition);
        grpGeneral.Controls.Add(txtName);
        grpGeneral.Controls.Add(lblName);
        grpGeneral.Dock = DockStyle.Top;
        grpGeneral.Location = new Point(0, 0);
        grpGeneral.Name = CryptoHelper.DecryptPayloadText(45632);
        grpGeneral.Size = new Size(476, 80);
        grpGeneral.TabIndex = 0;
        grpGeneral.TabStop = false;
        grpGeneral.Text = CryptoHelper.DecryptPayloadText(602);

        cmbPreview.DropDownStyle = ComboBoxStyle.DropDownList;
        cmbPreview.FormattingEnabled = true;
        cmbPreview.Location = new Point(373, 20);
        cmbPreview.Name = CryptoHelper.DecryptPayloadText(45670);
        cmbPreview.Size = new Size(97, 22);
        cmbPreview.TabIndex = 11;
        lblY.AutoSize = true;
        lblY.Location = new Point(334, 29);
        lblY.Name = CryptoHelper.DecryptPayloadText(45706);
        lblY.Size = new Size(15, 14);
        lblY.TabIndex = 10;
        lblY.Text = CryptoHelper.DecryptPayloadText(45392);
        lblX.AutoSize = true;
        lblX.Location = new Point(275, 29);
        lblX.Name = CryptoHelper.DecryptPayloadText(45722);
        lblX.Size = new Size(14, 14);
        lblX.TabIndex = 9;
        lblX.Text = CryptoHelper.DecryptPayloadText(45386);
        cmbUnit.DropDownStyle = ComboBoxStyle.DropDownList;
        cmbUnit.FormattingEnabled = true;
        cmbUnit.Items.AddRange(new object[] { CryptoHelper.DecryptPayloadText(45440), CryptoHelper.DecryptPayloadText(45454) });
        cmbUnit.Location = new Point(373, 48);
        cmbUnit.Name = CryptoHelper.DecryptPayloadText(45738);
        cmbUnit.Size = new Size(97, 22);
        cmbUnit.TabIndex = 5;
        numTop.Location = new Point(318, 48);
        numTop.Maximum = 2048;
        numTop.Name = CryptoHelper.DecryptPayloadText(45766);
        numTop.Size = new Size(48, 22);
        numTop.TabIndex = 4;
        numLeft.Increment = 2;
        numLeft.Location = new Point(264, 48);
        numLeft.Maximum = 2048;
        numLeft.Name = CryptoHelper.DecryptPayloadText(45798);
        numLeft.Size = new Size(48, 22);
        numLeft.TabIndex = 3;
        lblPosition.Location = new Point(194, 48);
        lblPosition.Name = CryptoHelper.DecryptPayloadText(45830);
        lblPosition.Size = new Size(67, 23);
        lblPosition.TabIndex = 2;
        lblPosition.Text = CryptoHelper.DecryptPayloadText(45366);
        lblPosition.TextAlign = ContentAlignment.MiddleLeft;
        txtName.Location = new Point(8, 48);
        txtName.Name = CryptoHelper.DecryptPayloadText(45860);
        txtName.Size = new Size(182, 22);
        txtName.TabIndex = 2;
        txtName.Text = CryptoHelper.DecryptPayloadText(45890);
        lblName.Location = new Point(8, 24);
        lblName.Name = CryptoHelper.DecryptPayloadText(6744);
        lblName.Size = new Size(148, 18);
        lblName.TabIndex = 0;
        lblName.Text = CryptoHelper.DecryptPayloadText(6292);

        grpImage.Controls.Add(lblTransparencyHint);
        grpImage.Controls.Add(lblTransparency);
        grpImage.Controls.Add(trkTransparency);
        grpImage.Controls.Add(txtImageFile);
        grpImage.Controls.Add(btnBrowse);
        grpImage.Dock = DockStyle.Top;
        grpImage.Location = new Point(0, 80);
        grpImage.Name = CryptoHelper.DecryptPayloadText(45908);
        grpImage.Size = new Size(476, 88);
        grpImage.TabIndex = 1;
        grpImage.TabStop = false;
        grpImage.Text = CryptoHelper.DecryptPayloadText(45352);
        lblTransparencyHint.Location = new Point(158, 45);
        lblTransparencyHint.Name = CryptoHelper.DecryptPayloadText(45942);
        lblTransparencyHint.Size = new Size(144, 20);
        lblTransparencyHint.TabIndex = 17;
        lblTransparencyHint.Text = CryptoHelper.DecryptPayloadText(45414);
        lblTransparencyHint.TextAlign = ContentAlignment.MiddleLeft;
        lblTransparency.Location = new Point(8, 45);
        lblTransparency.Name = CryptoHelper.DecryptPayloadText(45978);
        lblTransparency.Size = new Size(65, 20);
        lblTransparency.TabIndex = 16;
        lblTransparency.Text = CryptoHelper.DecryptPayloadText(45398);
        lblTransparency.TextAlign = ContentAlignment.MiddleLeft;
        trkTransparency.Location = new Point(76, 42);
        trkTransparency.Maximum = 100;
        trkTransparency.Name = CryptoHelper.DecryptPayloadText(46004);
        trkTransparency.Size = new Size(80, 45);
        trkTransparency.SmallChange = 5;
        trkTransparency.TabIndex = 3;
        trkTransparency.TickFrequency = 10;
        txtImageFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        txtImageFile.Location = new Point(8, 16);
        txtImageFile.Name = CryptoHelper.DecryptPayloadText(46062);
        txtImageFile.Size = new Size(370, 22);
        txtImageFile.TabIndex = 1;
        btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnBrowse.Location = new Point(383, 16);
        btnBrowse.Name = CryptoHelper.DecryptPayloadText(46102);
        btnBrowse.Size = new Size(88, 23);
        btnBrowse.TabIndex = 2;
        btnBrowse.Text = CryptoHelper.DecryptPayloadText(32908);
        btnBrowse.Click += btnBrowse_Click;

        AutoScaleDimensions = new SizeF(7F, 14F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(grpImage);
        Controls.Add(grpGeneral);
        Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, 162);
        Name = CryptoHelper.DecryptPayloadText(46144);
        Size = new Size(476, 172);
        grpGeneral.ResumeLayout(false);
        grpGeneral.PerformLayout();
        ((ISupportInitialize)numTop).EndInit();
        ((ISupportInitialize)numLeft).EndInit();
        grpImage.ResumeLayout(false);
        grpImage.PerformLayout();
        ((ISupportInitialize)trkTransparency).EndInit();
        ResumeLayout(false);
    }

    #endregion

    #region Private Fields

    private MtsGroupBox grpGeneral;
    private MtsNumericUpDown numTop;
    private MtsNumericUpDown numLeft;
    private MtsLabel lblPosition;
    private ObmenoTextBox txtName;
    private MtsLabel lblName;
    private MtsGroupBox grpImage;
    private MtsLabel lblTransparencyHint;
    private MtsLabel lblTransparency;
    private MtsTrackBar trkTransparency;
    private ObmenoTextBox txtImageFile;
    private MtsButton btnBrowse;
    private MtsComboBox cmbUnit;
    private MtsLabel lblY;
    private MtsLabel lblX;
    private MtsComboBox cmbPreview;
    #endregion
}
