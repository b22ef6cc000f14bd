/*
 * A WinForms settings panel for one text overlay item: assigning OverlayItem loads the item's
 * values into the controls through UpdateComponent, and ApplyChanges writes the edited values
 * back. Nothing is written to the item while the user edits, so the host must call ApplyChanges to
 * keep changes. Several options have no field of their own and are packed into the Content string
 * instead: a custom start timecode after a "~" and a trailing suffix for timecode or date-time
 * content. UpdateComponent unpacks them again. The CheckedChanged and TextChanged handlers keep
 * the enabled state of dependent controls consistent, both during user edits and when
 * UpdateComponent sets values.
 */
using Engine.Controls.TimeCodeInput;
using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Services;
using Elnenor.Forms.Controls;
using Resources2;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using StringResources = Resources2;

namespace Engine.Controls
{
    /// <summary>
    /// A Elnenor Control to configure the settings/control for each <see cref="TextOverlayItem"/>.
    /// </summary>
    public class CtrlTextOverlaySettings : MtsUserControl, IOverlayItemSettingsControl
    {
        #region Members
        /// <summary>
        /// The current <see cref="TextOverlayItem"/> the user is editing.
        /// </summary>
        private TextOverlayItem Component = null;

        /// <summary>
        /// The default content text.
        /// </summary>
        private string defaultContentText;

        /// <summary>
        /// Fields created by InitializeComponent; the event handlers and the two transfer methods
        /// read and write them.
        /// </summary>
        private IContainer components;
        private MtsGroupBox grpGeneral;
        private MtsNumericUpDown numMaxLength;
        private MtsLabel lblVariableLength;
        private MtsNumericUpDown numTop;
        private MtsNumericUpDown numLeft;
        private MtsLabel lblPosition;
        private ObmenoTextBox txtName;
        private MtsLabel lblName;
        private MtsGroupBox grpBackground;
        private MtsPanel pnlBackColor;
        private MtsLabel lblBackColor;
        private MtsGroupBox grpText;
        private MtsPanel pnlTextColor;
        private MtsButton btnSelectFont;
        private MtsComboBox cmbContent;
        /// <summary>
        /// txtFont.Tag holds the Font object that ApplyChanges converts and stores; the box's Text
        /// only shows that font's description.
        /// </summary>
        private ObmenoTextBox txtFont;
        private MtsLabel lblTextColor;
        private MtsLabel lblFont;
        private MtsLabel lblContent;
        private MtsComboBox cmbPositionMode;
        private MtsLabel lblY;
        private MtsLabel lblX;
        private MtsLabel lblMaxLength;
        private ObmenoCheckBox chkVariableLength;
        private ObmenoCheckBox chkTimeDifference;
        private MtsLabel lblFromUtc;
        private DateTimePicker dtpTimeDifference;
        private MtsComboBox cmbTimeDifferenceSign;
        private ObmenoCheckBox chkCustomStartTC;
        private TimecodeInput tcCustomStart;
        private ObmenoCheckBox chkMoveWithIn;
        private MtsPanel pnlFont;
        private ObmenoCheckBox chkMicroseconds;
        /// <summary>
        /// The three entries are added in Localize, in the order that ApplyChanges and
        /// UpdateComponent map to indices 0, 1 and 2.
        /// </summary>
        private MtsComboBox cmbPreview;
        private MtsPanel pnlOptions;
        private MtsLabel lblOpacity;
        private MtsLabel lblBackgroundCaption;
        /// <summary>
        /// The slider runs from 0 to 100, and the stored background alpha is 100 minus its value.
        /// </summary>
        private MtsTrackBar trkTransparency;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public CtrlTextOverlaySettings()
        {
            // Initialize
            defaultContentText = StringResources.CryptoHelper.DecryptPayloadText(47000);

            // Designer
            InitializeComponent();

            // Set defaults
            if (!DesignMode)
            {
                // Seeds the font Tag with the box's own font, so ApplyChanges has a Font to cast
                // before any item or font dialog has supplied one.
                txtFont.Tag = txtFont.Font;

                // Localize
                Localize();
            }
        }


        #region Language
        /// <summary>
        /// Localize
        /// </summary>
        private void Localize()
        {
            // If no language provider is registered, the method returns at once and the texts set
            // by the designer stay in place.
            IObmenoLanguageProvider lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
            if (lang == null) return; // Master lang not yet existing

            this.grpGeneral.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(602));
            grpBackground.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(47028));
            this.grpText.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(102));
            lblName.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(6292));
            lblPosition.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(45366));
            lblX.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(45386));
            lblY.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(45392));
            lblTextColor.Text = lblBackColor.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(47040));
            lblContent.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(102));
            lblFont.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(47054));
            chkVariableLength.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(47066));
            chkTimeDifference.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(47084));
            lblVariableLength.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(47110));
            btnSelectFont.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(47134));
            lblMaxLength.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(47154));
            lblFromUtc.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(47168));
            this.chkCustomStartTC.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(47200));
            this.chkMoveWithIn.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(47226));
            this.chkMicroseconds.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(23866), StringResources.CryptoHelper.DecryptPayloadText(47244));

            // Replaces the designer entries in place so their indices keep their meaning: index 1
            // means Percentage positioning.
            cmbPositionMode.Items[0] = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(45440));
            cmbPositionMode.Items[1] = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(45454));

            // Setting Text raises cmbContent_TextChanged, which recomputes which options are
            // enabled for this content.
            cmbContent.Text = defaultContentText = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(47266));

            // The order of these three entries defines the preview modes: off, enabled, and
            // preview only.
            cmbPreview.Items.Add(lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(45472)));
            cmbPreview.Items.Add(lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(45494)));
            cmbPreview.Items.Add(lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(45518)));

            this.lblBackgroundCaption.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(45398));
            this.lblOpacity.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(45414));
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the overlay item that the user is currently configuring.
        /// </summary>
        public OverlayFilterItem OverlayItem
        {
            get => Component;
            set
            {
                // The as-cast turns any item that is not a TextOverlayItem into null, and
                // UpdateComponent then resets every control to its default.
                this.Component = value as TextOverlayItem;


                UpdateComponent();
            }
        }
        #endregion
        #region Method: ApplyChanges
        /// <summary>
        /// Applies changes by the user to the overlay item.
        /// </summary>
        public void ApplyChanges()
        {
            // Without an item there is nothing to write, so the control values are discarded.
            if (Component == null)
                return;

            Component.Name = txtName.Text.Trim();
            // The casts rely on the up-down ranges set in the designer (0 to 2048 for position, up
            // to 255 for length), so the values fit.
            Component.Left = (uint)numLeft.Value;
            Component.Top = (uint)numTop.Value;
            Component.MaxLength = (int)numMaxLength.Value;
            Component.Percentage = cmbPositionMode.SelectedIndex == 1;
            Component.TextAlignment = TextOverlayItem.OverlayTextAlignment.Left;
            Component.VariableLength = chkVariableLength.Checked;

            // If no entry is selected (index -1), none of the branches runs and both preview flags
            // keep their previous values.
            if (cmbPreview.SelectedIndex == 0)
            {
                Component.EnablePreview = false;
                Component.PreviewOnly = false;
            }
            else if (cmbPreview.SelectedIndex == 1)
            {
                Component.EnablePreview = true;
                Component.PreviewOnly = false;
            }
            else if (cmbPreview.SelectedIndex == 2)
            {
                Component.EnablePreview = true;
                Component.PreviewOnly = true;
            }


            // Converts slider position to opacity, for example slider 30 gives alpha 70;
            // UpdateComponent reverses this when it loads an item.
            Component.Background = new OverlayFilterItem.Color(pnlBackColor.BackColor, (uint)(100 - trkTransparency.Value));


            // Only trailing whitespace is removed, so leading spaces in free text are kept.
            Component.Content = cmbContent.Text.TrimEnd();
            Component.ForeColor = new OverlayFilterItem.Color(pnlTextColor.BackColor);
            Component.TextFont = new OverlayFilterItem.Font((Font)txtFont.Tag);

            // Special overlay content (timecode/ datetime optional custom start TC/ moving (change at 'in'))
            if (chkCustomStartTC.Checked && TextOverlayItem.IsPredefinedFormat(Component.Content))
            {
                // Appends the start time as "~HH:MM:SS:FF" with two digits per field, for example
                // 1 h 2 min 3 s frame 4 gives "~01:02:03:04"; UpdateComponent later splits at the
                // first "~".
                TimeCode TC = tcCustomStart.Value;
                Component.Content += "~" + TC.Hour.ToString("00") + ":" + TC.Minute.ToString("00") + ":" +
                    TC.Second.ToString("00") + ":" + TC.Frame.ToString("00");
                Component.UpdateTCWithIn = chkMoveWithIn.Checked;
                Component.Content = Component.Content ?? "";
            }
            else
                Component.UpdateTCWithIn = false;

            // Special overlay content (timecode/ datetime microseconds)
            if (Component.IsTimeCode())
                Component.Content += chkMicroseconds.Checked ? StringResources.CryptoHelper.DecryptPayloadText(47336) : ".";
            else if (Component.IsDateTime())
                Component.Content += chkMicroseconds.Checked ? StringResources.CryptoHelper.DecryptPayloadText(47336) : ".";


            // Time difference [seconds]
            int iNum = (int)dtpTimeDifference.Value.TimeOfDay.TotalSeconds;
            // The picker's time of day is converted to seconds, for example 02:30:00 gives 9000,
            // and Subtract makes it -9000. An unchecked box always stores 0.
            if (chkTimeDifference.Checked)
            {
                if (cmbTimeDifferenceSign.SelectedIndex == 1)  // - Subtract
                    iNum = 0 - iNum;
            }
            else
                iNum = 0;
            // A stored difference of 0 loads back as an unchecked box, so a checked box with
            // 00:00:00 does not keep its checked state.
            Component.TimeDifference = iNum;


        }
        #endregion

        #region Method: UpdateComponent
        /// <summary>
        /// Updates the controls with the current overlay item.
        /// </summary>
        private void UpdateComponent()
        {
            // Set to default
            if (Component == null)
            {
                // Each control gets a fixed neutral value, so no values from a previously shown
                // item stay visible.
                txtName.Text = null;
                numLeft.Value = 0;
                numTop.Value = 0;
                numMaxLength.Value = 0;
                trkTransparency.Value = 0;
                pnlBackColor.BackColor = System.Drawing.Color.White;
                cmbContent.Text = null;
                pnlTextColor.BackColor = System.Drawing.Color.Black;
                cmbPositionMode.SelectedIndex = 0;
                cmbPreview.SelectedIndex = 0;
                chkVariableLength.Checked = false;
                chkTimeDifference.Checked = false;
                cmbTimeDifferenceSign.SelectedIndex = 0;

                // The picker is filled through the same seconds-to-DateTime helper used for loaded
                // items, here with zero seconds.
                dtpTimeDifference.Value = MI2OutputSettings.GetDateTime(0);

                return;
            }


            txtName.Text = Component.Name;
            numLeft.Value = Component.Left;
            numTop.Value = Component.Top;
            numMaxLength.Value = Component.MaxLength;
            chkVariableLength.Checked = Component.VariableLength;
            // This mirrors the mapping in ApplyChanges, where index 1 means Percentage.
            cmbPositionMode.SelectedIndex = Component.Percentage ? 1 : 0;

            // Preview
            if (Component.EnablePreview)
            {
                // Maps the two flags back to the three preview entries, the reverse of
                // ApplyChanges.
                if (Component.PreviewOnly)
                    cmbPreview.SelectedIndex = 2;
                else
                    cmbPreview.SelectedIndex = 1;
            }
            else
                cmbPreview.SelectedIndex = 0;

            // Background
            pnlBackColor.BackColor = System.Drawing.Color.FromArgb(255, Component.Background.ToSystemColor());
            trkTransparency.Value = (100 - (int)Component.Background.Alpha);

            // Text
            Font font;

            // Any custom time code format available?
            if (TextOverlayItem.IsCustomTCFormat(Component.Content))
            {
                // Setting Checked raises chkCustomStartTC_CheckedChanged, which enables
                // chkMoveWithIn before its own value is loaded further down.
                chkCustomStartTC.Checked = true;

                // Only the text before the first "~" goes to the combo box, because the start
                // timecode is shown separately in tcCustomStart.
                int c = Component.Content.IndexOf("~");
                cmbContent.Text = Component.Content.Substring(0, c);

                tcCustomStart.Value = Component.GetCustomTCVal();
            }
            else
            {
                chkCustomStartTC.Checked = false;
                cmbContent.Text = Component.Content;
                tcCustomStart.Value = new TimeCode(0);
            }

            // Strips the suffixes that ApplyChanges appends for timecode and datetime content, so
            // the combo box shows the bare format. Only one trailing suffix is removed.
            string suffix = StringResources.CryptoHelper.DecryptPayloadText(47336);
            if ((Component.IsTimeCode() || Component.IsDateTime()) && cmbContent.Text.EndsWith(suffix))
                cmbContent.Text = cmbContent.Text.Substring(0, cmbContent.Text.Length - suffix.Length);// Additional timcode part
            else if ((Component.IsTimeCode() || Component.IsDateTime()) && cmbContent.Text.EndsWith("."))
                cmbContent.Text = cmbContent.Text.Substring(0, cmbContent.Text.Length - 1);// Additional timcode part
            // Its CheckedChanged handler recomputes whether tcCustomStart is editable, now that
            // both checkboxes hold their loaded values.
            chkMoveWithIn.Checked = Component.UpdateTCWithIn;
            // Reads the raw Content rather than the combo text, because the suffix was stripped
            // from the combo text above.
            chkMicroseconds.Checked = (Component.IsTimeCode() || Component.IsDateTime()) &&
                Component.Content.EndsWith(StringResources.CryptoHelper.DecryptPayloadText(47336));


            // If the stored font cannot be converted (null), the previous font stays in the Tag
            // and the text box.
            font = Component.TextFont.ToSystemFont();
            if (font != null)
            {
                txtFont.Tag = font;
                txtFont.Text = font.ToString();
            }

            // A transparent foreground leaves the panel's current colour unchanged instead of
            // showing an invisible one.
            if (!Component.ForeColor.IsTransparent)
                pnlTextColor.BackColor = Component.ForeColor.ToSystemColor();

            // Time difference to create 'localtime' from a utctime
            chkTimeDifference.Checked = Math.Abs(Component.TimeDifference) > 0;
            // The sign and the magnitude are split: -9000 selects Subtract and passes 9000 seconds
            // to the picker helper.
            cmbTimeDifferenceSign.SelectedIndex = Component.TimeDifference >= 0 ? 0 : 1;
            dtpTimeDifference.Value = MI2OutputSettings.GetDateTime(Math.Abs(Component.TimeDifference));
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Changes the font clicked.
        /// </summary>
        private void btnSelectFont_Click(object sender, System.EventArgs e)
        {
            // The dialog starts from the current font, and a null result keeps that font.
            Font font = DialogHelper.SelectFont((Font)txtFont.Tag);
            if (font != null)
            {
                txtFont.Tag = font;
                txtFont.Text = font.ToString();
            }
        }

        /// <summary>
        /// Background color clicked.
        /// </summary>
        private void pnlBackColor_DoubleClick(object sender, System.EventArgs e)
        {
            bool selected;
            System.Drawing.Color color = DialogHelper.SelectColor(pnlBackColor.BackColor, out selected);
            // The colour is applied only when the dialog reports a selection.
            if (selected == true)
                pnlBackColor.BackColor = color;
        }

        /// <summary>
        /// Text color clicked.
        /// </summary>
        private void pnlTextColor_DoubleClick(object sender, System.EventArgs e)
        {
            bool selected;
            System.Drawing.Color color = DialogHelper.SelectColor(pnlTextColor.BackColor, out selected);
            if (selected == true)
                pnlTextColor.BackColor = color;
        }

        /// <summary>
        /// The variable length option changed.
        /// </summary>
        private void chkVariableLength_CheckedChanged(object sender, System.EventArgs e)
        {
            // The maximum length can be edited only while variable length is on, but ApplyChanges
            // writes its value in both cases.
            numMaxLength.Enabled = chkVariableLength.Checked;
        }

        /// <summary>
        /// Changed the text overlay row text
        /// </summary>
        private void cmbContent_TextChanged(object sender, System.EventArgs e)
        {
            // Allways valid in TC text format, for predefined TC formats only with out sliding option
            if (TextOverlayItem.IsEmbeddedTCFormat(cmbContent.Text))
                pnlOptions.Enabled = false;
            else
                pnlOptions.Enabled = true;

            // Variable text length (for "None" TC text) and sliding is not allowed
            if (TextOverlayItem.IsPredefinedFormat(cmbContent.Text))
            {
                // Unchecking raises chkVariableLength_CheckedChanged, which also disables
                // numMaxLength.
                chkVariableLength.Checked = false;
                chkVariableLength.Enabled = false;
            }
            else
                chkVariableLength.Enabled = true;
        }

        /// <summary>
        /// Check changed event of: check box 'Time difference'
        /// </summary>
        private void chkTimeDifference_CheckedChanged(object sender, System.EventArgs e)
        {
            // The sign and the duration are enabled together, and only while the time difference
            // option is checked.
            cmbTimeDifferenceSign.Enabled = dtpTimeDifference.Enabled = chkTimeDifference.Checked;
        }

        /// <summary>
        /// Check changed event of the TC slider checkbox
        /// </summary>
        private void chkCustomStartTC_CheckedChanged(object sender, System.EventArgs e)
        {
            // The start timecode can be edited only when a custom start is on and it does not move
            // with the in point. chkMoveWithIn_CheckedChanged applies the same rule.
            chkMoveWithIn.Enabled = chkCustomStartTC.Checked;
            tcCustomStart.Enabled = chkCustomStartTC.Checked && !chkMoveWithIn.Checked;
        }

        /// <summary>
        /// Check changed event of the 'UpdateTCWithIn' checkbox
        /// </summary>
        private void chkMoveWithIn_CheckedChanged(object sender, System.EventArgs e)
        {
            tcCustomStart.Enabled = chkCustomStartTC.Checked && !chkMoveWithIn.Checked;
        }
        #endregion
        #region IDisposable Support
        /// <summary>
        /// When disposing, releases the designer component container, if one exists, before the
        /// base class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        /// <summary>
        /// Builds the layout: three group boxes docked to the top. They are added in the order
        /// Text, Background, General, so General is docked first and appears at the top. pnlOptions
        /// holds every option that cmbContent_TextChanged can disable at once.
        /// </summary>
        private void InitializeComponent() {
          this.grpGeneral = new Elnenor.Forms.Controls.MtsGroupBox();
          this.cmbPreview = new Elnenor.Forms.Controls.MtsComboBox();
          this.cmbPositionMode = new Elnenor.Forms.Controls.MtsComboBox();
          this.lblY = new Elnenor.Forms.Controls.MtsLabel();
          this.lblX = new Elnenor.Forms.Controls.MtsLabel();
          this.numTop = new Elnenor.Forms.Controls.MtsNumericUpDown();
          this.numLeft = new Elnenor.Forms.Controls.MtsNumericUpDown();
          this.lblPosition = new Elnenor.Forms.Controls.MtsLabel();
          this.txtName = new Elnenor.Forms.Controls.ObmenoTextBox();
          this.lblName = new Elnenor.Forms.Controls.MtsLabel();
          this.numMaxLength = new Elnenor.Forms.Controls.MtsNumericUpDown();
          this.lblVariableLength = new Elnenor.Forms.Controls.MtsLabel();
          this.grpBackground = new Elnenor.Forms.Controls.MtsGroupBox();
          this.pnlBackColor = new Elnenor.Forms.Controls.MtsPanel();
          this.lblBackColor = new Elnenor.Forms.Controls.MtsLabel();
          this.grpText = new Elnenor.Forms.Controls.MtsGroupBox();
          this.pnlFont = new Elnenor.Forms.Controls.MtsPanel();
          this.txtFont = new Elnenor.Forms.Controls.ObmenoTextBox();
          this.lblFont = new Elnenor.Forms.Controls.MtsLabel();
          this.lblContent = new Elnenor.Forms.Controls.MtsLabel();
          this.lblTextColor = new Elnenor.Forms.Controls.MtsLabel();
          this.pnlTextColor = new Elnenor.Forms.Controls.MtsPanel();
          this.btnSelectFont = new Elnenor.Forms.Controls.MtsButton();
          this.cmbContent = new Elnenor.Forms.Controls.MtsComboBox();
          this.pnlOptions = new Elnenor.Forms.Controls.MtsPanel();
          this.chkMicroseconds = new Elnenor.Forms.Controls.ObmenoCheckBox();
          this.chkMoveWithIn = new Elnenor.Forms.Controls.ObmenoCheckBox();
          this.tcCustomStart = new Engine.Controls.TimeCodeInput.TimecodeInput();
          this.chkCustomStartTC = new Elnenor.Forms.Controls.ObmenoCheckBox();
          this.lblFromUtc = new Elnenor.Forms.Controls.MtsLabel();
          this.dtpTimeDifference = new System.Windows.Forms.DateTimePicker();
          this.cmbTimeDifferenceSign = new Elnenor.Forms.Controls.MtsComboBox();
          this.chkTimeDifference = new Elnenor.Forms.Controls.ObmenoCheckBox();
          this.chkVariableLength = new Elnenor.Forms.Controls.ObmenoCheckBox();
          this.lblMaxLength = new Elnenor.Forms.Controls.MtsLabel();
          this.lblOpacity = new Elnenor.Forms.Controls.MtsLabel();
          this.lblBackgroundCaption = new Elnenor.Forms.Controls.MtsLabel();
          this.trkTransparency = new Elnenor.Forms.Controls.MtsTrackBar();
          this.grpGeneral.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.numTop)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.numLeft)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.numMaxLength)).BeginInit();
          this.grpBackground.SuspendLayout();
          this.grpText.SuspendLayout();
          this.pnlFont.SuspendLayout();
          this.pnlOptions.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.trkTransparency)).BeginInit();
          this.SuspendLayout();
          // 
          // grpGeneral
          // 
          this.grpGeneral.Controls.Add(this.cmbPreview);
          this.grpGeneral.Controls.Add(this.cmbPositionMode);
          this.grpGeneral.Controls.Add(this.lblY);
          this.grpGeneral.Controls.Add(this.lblX);
          this.grpGeneral.Controls.Add(this.numTop);
          this.grpGeneral.Controls.Add(this.numLeft);
          this.grpGeneral.Controls.Add(this.lblPosition);
          this.grpGeneral.Controls.Add(this.txtName);
          this.grpGeneral.Controls.Add(this.lblName);
          this.grpGeneral.Dock = System.Windows.Forms.DockStyle.Top;
          this.grpGeneral.Location = new System.Drawing.Point(0, 0);
          this.grpGeneral.Name = "grpGeneral";
          this.grpGeneral.Size = new System.Drawing.Size(604, 80);
          this.grpGeneral.TabIndex = 0;
          this.grpGeneral.TabStop = false;
          this.grpGeneral.Text = "Statement";
          // 
          // cmbPreview
          // 
          this.cmbPreview.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.cmbPreview.FormattingEnabled = true;
          this.cmbPreview.Location = new System.Drawing.Point(373, 20);
          this.cmbPreview.Name = "cmbPreview";
          this.cmbPreview.Size = new System.Drawing.Size(97, 22);
          this.cmbPreview.TabIndex = 11;
          // 
          // cmbPositionMode
          // 
          this.cmbPositionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.cmbPositionMode.FormattingEnabled = true;
          this.cmbPositionMode.Items.AddRange(new object[] {
            "Value",
            "Scale"});
          this.cmbPositionMode.Location = new System.Drawing.Point(373, 48);
          this.cmbPositionMode.Name = "cmbPositionMode";
          this.cmbPositionMode.Size = new System.Drawing.Size(97, 22);
          this.cmbPositionMode.TabIndex = 5;
          // 
          // lblY
          // 
          this.lblY.AutoSize = true;
          this.lblY.Location = new System.Drawing.Point(334, 29);
          this.lblY.Name = "lblY";
          this.lblY.Size = new System.Drawing.Size(15, 14);
          this.lblY.TabIndex = 6;
          this.lblY.Text = "y:";
          // 
          // lblX
          // 
          this.lblX.AutoSize = true;
          this.lblX.Location = new System.Drawing.Point(275, 29);
          this.lblX.Name = "lblX";
          this.lblX.Size = new System.Drawing.Size(14, 14);
          this.lblX.TabIndex = 5;
          this.lblX.Text = "x:";
          // 
          // numTop
          // 
          this.numTop.Location = new System.Drawing.Point(318, 48);
          this.numTop.Maximum = new decimal(new int[] {
            2048,
            0,
            0,
            0});
          this.numTop.Name = "numTop";
          this.numTop.Size = new System.Drawing.Size(48, 22);
          this.numTop.TabIndex = 4;
          // 
          // numLeft
          // 
          this.numLeft.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
          this.numLeft.Location = new System.Drawing.Point(264, 48);
          this.numLeft.Maximum = new decimal(new int[] {
            2048,
            0,
            0,
            0});
          this.numLeft.Name = "numLeft";
          this.numLeft.Size = new System.Drawing.Size(48, 22);
          this.numLeft.TabIndex = 3;
          // 
          // lblPosition
          // 
          this.lblPosition.Location = new System.Drawing.Point(195, 48);
          this.lblPosition.Name = "lblPosition";
          this.lblPosition.Size = new System.Drawing.Size(65, 23);
          this.lblPosition.TabIndex = 2;
          this.lblPosition.Text = "Position:";
          this.lblPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // txtName
          // 
          this.txtName.Location = new System.Drawing.Point(8, 48);
          this.txtName.Name = "txtName";
          this.txtName.Size = new System.Drawing.Size(182, 22);
          this.txtName.TabIndex = 2;
          this.txtName.Text = "obmeno";
          // 
          // lblName
          // 
          this.lblName.AutoSize = true;
          this.lblName.Location = new System.Drawing.Point(8, 25);
          this.lblName.Name = "lblName";
          this.lblName.Size = new System.Drawing.Size(38, 14);
          this.lblName.TabIndex = 0;
          this.lblName.Text = "Name:";
          // 
          // numMaxLength
          // 
          this.numMaxLength.Enabled = false;
          this.numMaxLength.Location = new System.Drawing.Point(337, 85);
          this.numMaxLength.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
          this.numMaxLength.Name = "numMaxLength";
          this.numMaxLength.Size = new System.Drawing.Size(48, 22);
          this.numMaxLength.TabIndex = 6;
          // 
          // lblVariableLength
          // 
          this.lblVariableLength.Location = new System.Drawing.Point(214, 85);
          this.lblVariableLength.Name = "lblVariableLength";
          this.lblVariableLength.Size = new System.Drawing.Size(120, 23);
          this.lblVariableLength.TabIndex = 5;
          this.lblVariableLength.Text = "Variable text length:";
          this.lblVariableLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // grpBackground
          // 
          this.grpBackground.Controls.Add(this.lblOpacity);
          this.grpBackground.Controls.Add(this.lblBackgroundCaption);
          this.grpBackground.Controls.Add(this.trkTransparency);
          this.grpBackground.Controls.Add(this.pnlBackColor);
          this.grpBackground.Controls.Add(this.lblBackColor);
          this.grpBackground.Dock = System.Windows.Forms.DockStyle.Top;
          this.grpBackground.Location = new System.Drawing.Point(0, 80);
          this.grpBackground.Name = "grpBackground";
          this.grpBackground.Size = new System.Drawing.Size(604, 48);
          this.grpBackground.TabIndex = 1;
          this.grpBackground.TabStop = false;
          this.grpBackground.Text = "Background";
          // 
          // pnlBackColor
          // 
          this.pnlBackColor.BackColor = System.Drawing.Color.Black;
          this.pnlBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.pnlBackColor.Location = new System.Drawing.Point(421, 16);
          this.pnlBackColor.Name = "pnlBackColor";
          this.pnlBackColor.Size = new System.Drawing.Size(48, 24);
          this.pnlBackColor.TabIndex = 2;
          this.pnlBackColor.DoubleClick += new System.EventHandler(this.pnlBackColor_DoubleClick);
          // 
          // lblBackColor
          // 
          this.lblBackColor.Location = new System.Drawing.Point(365, 16);
          this.lblBackColor.Name = "lblBackColor";
          this.lblBackColor.Size = new System.Drawing.Size(53, 23);
          this.lblBackColor.TabIndex = 1;
          this.lblBackColor.Text = "Color:";
          this.lblBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // grpText
          // 
          this.grpText.Controls.Add(this.pnlFont);
          this.grpText.Controls.Add(this.lblFont);
          this.grpText.Controls.Add(this.lblContent);
          this.grpText.Controls.Add(this.lblTextColor);
          this.grpText.Controls.Add(this.pnlTextColor);
          this.grpText.Controls.Add(this.btnSelectFont);
          this.grpText.Controls.Add(this.cmbContent);
          this.grpText.Controls.Add(this.pnlOptions);
          this.grpText.Dock = System.Windows.Forms.DockStyle.Top;
          this.grpText.Location = new System.Drawing.Point(0, 128);
          this.grpText.Name = "grpText";
          this.grpText.Size = new System.Drawing.Size(604, 176);
          this.grpText.TabIndex = 2;
          this.grpText.TabStop = false;
          this.grpText.Text = "Text";
          // 
          // pnlFont
          // 
          this.pnlFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
          this.pnlFont.Controls.Add(this.txtFont);
          this.pnlFont.Location = new System.Drawing.Point(69, 44);
          this.pnlFont.Name = "pnlFont";
          this.pnlFont.Size = new System.Drawing.Size(418, 36);
          this.pnlFont.TabIndex = 36;
          // 
          // txtFont
          // 
          this.txtFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
          this.txtFont.BackColor = System.Drawing.SystemColors.Window;
          this.txtFont.Location = new System.Drawing.Point(0, 0);
          this.txtFont.Name = "txtFont";
          this.txtFont.ReadOnly = true;
          this.txtFont.Size = new System.Drawing.Size(418, 22);
          this.txtFont.TabIndex = 3;
          // 
          // lblFont
          // 
          this.lblFont.AutoSize = true;
          this.lblFont.Location = new System.Drawing.Point(9, 47);
          this.lblFont.Name = "lblFont";
          this.lblFont.Size = new System.Drawing.Size(32, 14);
          this.lblFont.TabIndex = 27;
          this.lblFont.Text = "Font:";
          // 
          // lblContent
          // 
          this.lblContent.Location = new System.Drawing.Point(9, 20);
          this.lblContent.Name = "lblContent";
          this.lblContent.Size = new System.Drawing.Size(50, 14);
          this.lblContent.TabIndex = 26;
          this.lblContent.Text = "Content:";
          // 
          // lblTextColor
          // 
          this.lblTextColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.lblTextColor.Location = new System.Drawing.Point(491, 16);
          this.lblTextColor.Name = "lblTextColor";
          this.lblTextColor.Size = new System.Drawing.Size(53, 23);
          this.lblTextColor.TabIndex = 24;
          this.lblTextColor.Text = "Color:";
          this.lblTextColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // pnlTextColor
          // 
          this.pnlTextColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.pnlTextColor.BackColor = System.Drawing.Color.Black;
          this.pnlTextColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.pnlTextColor.Location = new System.Drawing.Point(549, 14);
          this.pnlTextColor.Name = "pnlTextColor";
          this.pnlTextColor.Size = new System.Drawing.Size(48, 24);
          this.pnlTextColor.TabIndex = 2;
          this.pnlTextColor.DoubleClick += new System.EventHandler(this.pnlTextColor_DoubleClick);
          // 
          // btnSelectFont
          // 
          this.btnSelectFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.btnSelectFont.Location = new System.Drawing.Point(491, 44);
          this.btnSelectFont.Name = "btnSelectFont";
          this.btnSelectFont.Size = new System.Drawing.Size(108, 23);
          this.btnSelectFont.TabIndex = 4;
          this.btnSelectFont.Text = "Select";
          this.btnSelectFont.Click += new System.EventHandler(this.btnSelectFont_Click);
          // 
          // cmbContent
          // 
          this.cmbContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
          this.cmbContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
          this.cmbContent.Items.AddRange(new object[] {
            StringResources.CryptoHelper.DecryptPayloadText(47840),
            StringResources.CryptoHelper.DecryptPayloadText(47854),
            StringResources.CryptoHelper.DecryptPayloadText(47876),
            StringResources.CryptoHelper.DecryptPayloadText(47910),
            StringResources.CryptoHelper.DecryptPayloadText(47938),
            StringResources.CryptoHelper.DecryptPayloadText(47952),
            StringResources.CryptoHelper.DecryptPayloadText(47976),
            StringResources.CryptoHelper.DecryptPayloadText(48002),
            StringResources.CryptoHelper.DecryptPayloadText(48022),
            StringResources.CryptoHelper.DecryptPayloadText(48058),
            StringResources.CryptoHelper.DecryptPayloadText(48088),
            StringResources.CryptoHelper.DecryptPayloadText(48150)});
          this.cmbContent.Location = new System.Drawing.Point(69, 16);
          this.cmbContent.Name = "cmbContent";
          this.cmbContent.Size = new System.Drawing.Size(418, 22);
          this.cmbContent.TabIndex = 1;
          this.cmbContent.Text = "obmeno";
          this.cmbContent.TextChanged += new System.EventHandler(this.cmbContent_TextChanged);
          // 
          // pnlOptions
          // 
          this.pnlOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
          this.pnlOptions.Controls.Add(this.chkMicroseconds);
          this.pnlOptions.Controls.Add(this.chkMoveWithIn);
          this.pnlOptions.Controls.Add(this.tcCustomStart);
          this.pnlOptions.Controls.Add(this.chkCustomStartTC);
          this.pnlOptions.Controls.Add(this.lblFromUtc);
          this.pnlOptions.Controls.Add(this.dtpTimeDifference);
          this.pnlOptions.Controls.Add(this.cmbTimeDifferenceSign);
          this.pnlOptions.Controls.Add(this.chkTimeDifference);
          this.pnlOptions.Controls.Add(this.chkVariableLength);
          this.pnlOptions.Controls.Add(this.lblMaxLength);
          this.pnlOptions.Controls.Add(this.numMaxLength);
          this.pnlOptions.Controls.Add(this.lblVariableLength);
          this.pnlOptions.Location = new System.Drawing.Point(2, 2);
          this.pnlOptions.Name = "pnlOptions";
          this.pnlOptions.Size = new System.Drawing.Size(550, 170);
          this.pnlOptions.TabIndex = 37;
          // 
          // chkMicroseconds
          // 
          this.chkMicroseconds.AutoSize = true;
          this.chkMicroseconds.Location = new System.Drawing.Point(518, 84);
          this.chkMicroseconds.Name = "chkMicroseconds";
          this.chkMicroseconds.Size = new System.Drawing.Size(108, 18);
          this.chkMicroseconds.TabIndex = 37;
          this.chkMicroseconds.Text = "Microseconds";
          // 
          // chkMoveWithIn
          // 
          this.chkMoveWithIn.AutoSize = true;
          this.chkMoveWithIn.Enabled = false;
          this.chkMoveWithIn.Location = new System.Drawing.Point(341, 144);
          this.chkMoveWithIn.Name = "chkMoveWithIn";
          this.chkMoveWithIn.Size = new System.Drawing.Size(79, 18);
          this.chkMoveWithIn.TabIndex = 35;
          this.chkMoveWithIn.Text = "Move with";
          this.chkMoveWithIn.CheckedChanged += new System.EventHandler(this.chkMoveWithIn_CheckedChanged);
          // 
          // tcCustomStart
          // 
          this.tcCustomStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(39)))), ((int)(((byte)(39)))));
          this.tcCustomStart.BackColorFocus = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
          this.tcCustomStart.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
          this.tcCustomStart.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
          this.tcCustomStart.EditingControlDataGridView = null;
          this.tcCustomStart.EditingControlRowIndex = 0;
          this.tcCustomStart.EditingControlValueChanged = false;
          this.tcCustomStart.Enabled = false;
          this.tcCustomStart.Framerate = 100D;
          this.tcCustomStart.Location = new System.Drawing.Point(217, 142);
          this.tcCustomStart.Name = "tcCustomStart";
          this.tcCustomStart.RateForeColor = System.Drawing.SystemColors.WindowText;
          this.tcCustomStart.Size = new System.Drawing.Size(117, 23);
          this.tcCustomStart.TabIndex = 34;
          this.tcCustomStart.Text = "+00:00:00:00";
          this.tcCustomStart.TextElignment = System.Windows.Forms.HorizontalAlignment.Center;
          this.tcCustomStart.TotalFrames = ((long)(0));
          // 
          // chkCustomStartTC
          // 
          this.chkCustomStartTC.AutoSize = true;
          this.chkCustomStartTC.Location = new System.Drawing.Point(58, 144);
          this.chkCustomStartTC.Name = "chkCustomStartTC";
          this.chkCustomStartTC.Size = new System.Drawing.Size(117, 18);
          this.chkCustomStartTC.TabIndex = 33;
          this.chkCustomStartTC.Text = "Custom start TC";
          this.chkCustomStartTC.CheckedChanged += new System.EventHandler(this.chkCustomStartTC_CheckedChanged);
          // 
          // lblFromUtc
          // 
          this.lblFromUtc.AutoSize = true;
          this.lblFromUtc.Location = new System.Drawing.Point(392, 117);
          this.lblFromUtc.Name = "lblFromUtc";
          this.lblFromUtc.Size = new System.Drawing.Size(63, 14);
          this.lblFromUtc.TabIndex = 32;
          this.lblFromUtc.Text = "From UTC";
          this.lblFromUtc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // dtpTimeDifference
          // 
          this.dtpTimeDifference.CustomFormat = "HH:mm:ss";
          this.dtpTimeDifference.Enabled = false;
          this.dtpTimeDifference.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
          this.dtpTimeDifference.Location = new System.Drawing.Point(274, 114);
          this.dtpTimeDifference.Name = "dtpTimeDifference";
          this.dtpTimeDifference.ShowUpDown = true;
          this.dtpTimeDifference.Size = new System.Drawing.Size(112, 22);
          this.dtpTimeDifference.TabIndex = 31;
          this.dtpTimeDifference.Value = new System.DateTime(2005, 7, 6, 0, 0, 0, 0);
          // 
          // cmbTimeDifferenceSign
          // 
          this.cmbTimeDifferenceSign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.cmbTimeDifferenceSign.Enabled = false;
          this.cmbTimeDifferenceSign.Items.AddRange(new object[] {
            "Add",
            "Subtract"});
          this.cmbTimeDifferenceSign.Location = new System.Drawing.Point(217, 114);
          this.cmbTimeDifferenceSign.Name = "cmbTimeDifferenceSign";
          this.cmbTimeDifferenceSign.Size = new System.Drawing.Size(51, 22);
          this.cmbTimeDifferenceSign.TabIndex = 30;
          // 
          // chkTimeDifference
          // 
          this.chkTimeDifference.AutoSize = true;
          this.chkTimeDifference.Location = new System.Drawing.Point(58, 114);
          this.chkTimeDifference.Name = "chkTimeDifference";
          this.chkTimeDifference.Size = new System.Drawing.Size(119, 18);
          this.chkTimeDifference.TabIndex = 29;
          this.chkTimeDifference.Text = "Change local time";
          this.chkTimeDifference.CheckedChanged += new System.EventHandler(this.chkTimeDifference_CheckedChanged);
          // 
          // chkVariableLength
          // 
          this.chkVariableLength.Location = new System.Drawing.Point(58, 84);
          this.chkVariableLength.Name = "chkVariableLength";
          this.chkVariableLength.Size = new System.Drawing.Size(143, 24);
          this.chkVariableLength.TabIndex = 5;
          this.chkVariableLength.Text = "Variable length";
          this.chkVariableLength.CheckedChanged += new System.EventHandler(this.chkVariableLength_CheckedChanged);
          // 
          // lblMaxLength
          // 
          this.lblMaxLength.AutoSize = true;
          this.lblMaxLength.Location = new System.Drawing.Point(389, 88);
          this.lblMaxLength.Name = "lblMaxLength";
          this.lblMaxLength.Size = new System.Drawing.Size(64, 14);
          this.lblMaxLength.TabIndex = 28;
          this.lblMaxLength.Text = "Max. length";
          this.lblMaxLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // lblOpacity
          // 
          this.lblOpacity.Location = new System.Drawing.Point(157, 16);
          this.lblOpacity.Name = "lblOpacity";
          this.lblOpacity.Size = new System.Drawing.Size(144, 20);
          this.lblOpacity.TabIndex = 20;
          this.lblOpacity.Text = "Opacity";
          this.lblOpacity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // lblBackgroundCaption
          // 
          this.lblBackgroundCaption.Location = new System.Drawing.Point(7, 16);
          this.lblBackgroundCaption.Name = "lblBackgroundCaption";
          this.lblBackgroundCaption.Size = new System.Drawing.Size(65, 20);
          this.lblBackgroundCaption.TabIndex = 19;
          this.lblBackgroundCaption.Text = "Background";
          this.lblBackgroundCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // trkTransparency
          // 
          this.trkTransparency.Location = new System.Drawing.Point(75, 15);
          this.trkTransparency.Maximum = 100;
          this.trkTransparency.Name = "trkTransparency";
          this.trkTransparency.Size = new System.Drawing.Size(80, 45);
          this.trkTransparency.SmallChange = 5;
          this.trkTransparency.TabIndex = 18;
          this.trkTransparency.TickFrequency = 10;
          // 
          // CtrlTextOverlaySettings
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.grpText);
          this.Controls.Add(this.grpBackground);
          this.Controls.Add(this.grpGeneral);
          this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
          this.Name = "CtrlTextOverlaySettings";
          this.Size = new System.Drawing.Size(604, 304);
          this.grpGeneral.ResumeLayout(false);
          this.grpGeneral.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.numTop)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.numLeft)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.numMaxLength)).EndInit();
          this.grpBackground.ResumeLayout(false);
          this.grpBackground.PerformLayout();
          this.grpText.ResumeLayout(false);
          this.grpText.PerformLayout();
          this.pnlFont.ResumeLayout(false);
          this.pnlFont.PerformLayout();
          this.pnlOptions.ResumeLayout(false);
          this.pnlOptions.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.trkTransparency)).EndInit();
          this.ResumeLayout(false);

        }

    }
}
