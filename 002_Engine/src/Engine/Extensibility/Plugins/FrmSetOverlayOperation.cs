/*
 * A small fixed-size dialog with two text boxes for an overlay item's name and value, and OK and
 * Cancel buttons. The constructor builds the controls and then replaces their texts with
 * statements from the language provider. Each button sets DialogResult and closes the form, so the
 * caller reads the outcome from ShowDialog and then reads the two properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engine.Utility.Language;
using Ingest.Services;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using StringResources = Resources2;
using Resources2;

namespace Engine.Extensibility.Plugins
{
  public class FrmSetOverlayOperation : ObmenoForm
  {
    private IContainer components;
    private MtsLabel nameLabel;
    private ObmenoTextBox nameTextBox;
    private ObmenoTextBox valueTextBox;
    private MtsLabel valueLabel;
    private MtsButton cancelButton;
    private MtsButton okButton;

    public string OverlayItemName
    {
      get => this.nameTextBox.Text;
      set => this.nameTextBox.Text = value;
    }

    public string OverlayItemValue
    {
      get => this.valueTextBox.Text;
      set => this.valueTextBox.Text = value;
    }

    public FrmSetOverlayOperation()
    {
      this.InitializeComponent();
      // This must run after InitializeComponent, because it overwrites the texts that the designer
      // code assigns to the buttons, labels and caption.
      this.ApplyLanguage();
    }

    private void ApplyLanguage()
    {
      IObmenoLanguageProvider service = ServiceLocator.GetService<IObmenoLanguageProvider>();
      // The first argument is the same for all four controls and the second picks the control's
      // statement, so the dialog caption below is the only text drawn from a different first key.
      this.okButton.Text = service.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(10396));
      this.cancelButton.Text = service.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(8584));
      this.nameLabel.Text = service.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(6292));
      this.valueLabel.Text = service.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(102));
      this.Text = service.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(48860), StringResources.CryptoHelper.DecryptPayloadText(48894));
    }

    private void okButton_Click(object e, EventArgs m)
    {
      // Setting DialogResult before Close makes ShowDialog return OK, which is the only case where
      // the plugin uses the entered values.
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void cancelButton_Click(object e, EventArgs m)
    {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    protected override void Dispose(bool disposing)
    {
      // Only the components container is released here; the controls belong to the Controls
      // collection, and the base Dispose handles them.
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.nameLabel = new MtsLabel();
      this.nameTextBox = new ObmenoTextBox();
      this.valueTextBox = new ObmenoTextBox();
      this.valueLabel = new MtsLabel();
      this.cancelButton = new MtsButton();
      this.okButton = new MtsButton();
      this.SuspendLayout();
      this.nameLabel.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(2194), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)162);
      this.nameLabel.Location = new Point(12, 18);
      this.nameLabel.Name = StringResources.CryptoHelper.DecryptPayloadText(48916);
      this.nameLabel.Size = new Size(123, 27);
      this.nameLabel.TabIndex = 18;
      this.nameLabel.Text = StringResources.CryptoHelper.DecryptPayloadText(48946);
      this.nameTextBox.Location = new Point(141, 11);
      this.nameTextBox.Name = StringResources.CryptoHelper.DecryptPayloadText(48968);
      this.nameTextBox.Size = new Size(228, 22);
      this.nameTextBox.TabIndex = 0;
      this.valueTextBox.Location = new Point(141, 39);
      this.valueTextBox.Name = StringResources.CryptoHelper.DecryptPayloadText(48998);
      this.valueTextBox.Size = new Size(228, 22);
      this.valueTextBox.TabIndex = 2;
      this.valueLabel.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(2194), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)162);
      this.valueLabel.Location = new Point(12, 44);
      this.valueLabel.Name = StringResources.CryptoHelper.DecryptPayloadText(49032);
      this.valueLabel.Size = new Size(92, 27);
      this.valueLabel.TabIndex = 20;
      this.valueLabel.Text = StringResources.CryptoHelper.DecryptPayloadText(45054);
      this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.cancelButton.Cursor = Cursors.Arrow;
      this.cancelButton.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(2194), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)162);
      this.cancelButton.Image = SyvoRix.Properties.Resources.dialog_cancel;
      this.cancelButton.ImageAlign = ContentAlignment.MiddleLeft;
      this.cancelButton.Location = new Point(284, 71);
      this.cancelButton.Name = StringResources.CryptoHelper.DecryptPayloadText(8558);
      this.cancelButton.Size = new Size(85, 25);
      this.cancelButton.TabIndex = 6;
      this.cancelButton.Text = StringResources.CryptoHelper.DecryptPayloadText(8584);
      this.cancelButton.TextAlign = ContentAlignment.MiddleRight;
      this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
      this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.okButton.Cursor = Cursors.Arrow;
      this.okButton.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(2194), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)162);
      this.okButton.Image = SyvoRix.Properties.Resources.dialog_apply;
      this.okButton.ImageAlign = ContentAlignment.MiddleLeft;
      this.okButton.Location = new Point(193, 71);
      this.okButton.Name = StringResources.CryptoHelper.DecryptPayloadText(10378);
      this.okButton.Size = new Size(85, 25);
      this.okButton.TabIndex = 5;
      this.okButton.Text = StringResources.CryptoHelper.DecryptPayloadText(10396);
      this.okButton.TextAlign = ContentAlignment.MiddleRight;
      this.okButton.Click += new EventHandler(this.okButton_Click);
      this.AutoScaleDimensions = new SizeF(7f, 14f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(376, 103);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.valueTextBox);
      this.Controls.Add(this.valueLabel);
      this.Controls.Add(this.nameTextBox);
      this.Controls.Add(this.nameLabel);
      this.Font = new Font(StringResources.CryptoHelper.DecryptPayloadText(2194), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)162);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = StringResources.CryptoHelper.DecryptPayloadText(49056);
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = StringResources.CryptoHelper.DecryptPayloadText(49104);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
