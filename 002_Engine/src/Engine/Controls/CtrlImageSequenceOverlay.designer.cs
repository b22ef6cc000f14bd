namespace Engine.Controls
{
  partial class CtrlImageSequenceOverlay
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this._gbSource = new Elnenor.Forms.Controls.MtsGroupBox();
      this._lblHint = new Elnenor.Forms.Controls.MtsLabel();
      this._cbPreload = new Elnenor.Forms.Controls.ObmenoCheckBox();
      this._numEndNumber = new Elnenor.Forms.Controls.MtsNumericUpDown();
      this._lblEndNumber = new Elnenor.Forms.Controls.MtsLabel();
      this._numStartNumber = new Elnenor.Forms.Controls.MtsNumericUpDown();
      this._lblStartNumber = new Elnenor.Forms.Controls.MtsLabel();
      this._numberLength = new Elnenor.Forms.Controls.MtsNumericUpDown();
      this._lblNumberLength = new Elnenor.Forms.Controls.MtsLabel();
      this._lblBaseName = new Elnenor.Forms.Controls.MtsLabel();
      this._textboxBaseName = new Elnenor.Forms.Controls.ObmenoTextBox();
      this._lblSource = new Elnenor.Forms.Controls.MtsLabel();
      this._lblYPositions = new Elnenor.Forms.Controls.MtsLabel();
      this._lblXPositions = new Elnenor.Forms.Controls.MtsLabel();
      this._tkAlpha = new Elnenor.Forms.Controls.MtsTrackBar();
      this._txtSource = new Elnenor.Forms.Controls.ObmenoTextBox();
      this._btnSearchSource = new Elnenor.Forms.Controls.MtsButton();
      this._gbNames = new Elnenor.Forms.Controls.MtsGroupBox();
      this._ddlPreview = new Elnenor.Forms.Controls.MtsComboBox();
      this.label1 = new Elnenor.Forms.Controls.MtsLabel();
      this._lblCoordinates = new Elnenor.Forms.Controls.MtsLabel();
      this._cbCoordinateSystem = new Elnenor.Forms.Controls.MtsComboBox();
      this._numYPositions = new Elnenor.Forms.Controls.MtsNumericUpDown();
      this._numXPositions = new Elnenor.Forms.Controls.MtsNumericUpDown();
      this._lblsearch = new Elnenor.Forms.Controls.MtsLabel();
      this._txtName = new Elnenor.Forms.Controls.ObmenoTextBox();
      this._lblName = new Elnenor.Forms.Controls.MtsLabel();
      this._gbSource.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._numEndNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._numStartNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._numberLength)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._tkAlpha)).BeginInit();
      this._gbNames.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._numYPositions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._numXPositions)).BeginInit();
      this.SuspendLayout();
      // 
      // _gbSource
      // 
      this._gbSource.Controls.Add(this._lblHint);
      this._gbSource.Controls.Add(this._cbPreload);
      this._gbSource.Controls.Add(this._numEndNumber);
      this._gbSource.Controls.Add(this._lblEndNumber);
      this._gbSource.Controls.Add(this._numStartNumber);
      this._gbSource.Controls.Add(this._lblStartNumber);
      this._gbSource.Controls.Add(this._numberLength);
      this._gbSource.Controls.Add(this._lblNumberLength);
      this._gbSource.Controls.Add(this._lblBaseName);
      this._gbSource.Controls.Add(this._textboxBaseName);
      this._gbSource.Controls.Add(this._lblSource);
      this._gbSource.Controls.Add(this._lblYPositions);
      this._gbSource.Controls.Add(this._lblXPositions);
      this._gbSource.Controls.Add(this._tkAlpha);
      this._gbSource.Controls.Add(this._txtSource);
      this._gbSource.Controls.Add(this._btnSearchSource);
      this._gbSource.Dock = System.Windows.Forms.DockStyle.Top;
      this._gbSource.Location = new System.Drawing.Point(0, 80);
      this._gbSource.Name = "_gbSource";
      this._gbSource.Size = new System.Drawing.Size(476, 220);
      this._gbSource.TabIndex = 3;
      this._gbSource.TabStop = false;
      this._gbSource.Text = "Source";
      // 
      // _lblHint
      // 
      this._lblHint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
      this._lblHint.Location = new System.Drawing.Point(121, 48);
      this._lblHint.Name = "_lblHint";
      this._lblHint.Size = new System.Drawing.Size(349, 16);
      this._lblHint.TabIndex = 28;
      this._lblHint.Text = "Click button Load params to auto-load the following params";
      // 
      // _cbPreload
      // 
      this._cbPreload.Location = new System.Drawing.Point(204, 128);
      this._cbPreload.Name = "_cbPreload";
      this._cbPreload.Size = new System.Drawing.Size(266, 20);
      this._cbPreload.TabIndex = 27;
      this._cbPreload.Text = "Preload";
      this._cbPreload.UseVisualStyleBackColor = true;
      this._cbPreload.CheckedChanged += new System.EventHandler(this._cbPreload_CheckedChanged);
      // 
      // _numEndNumber
      // 
      this._numEndNumber.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this._numEndNumber.Location = new System.Drawing.Point(121, 183);
      this._numEndNumber.Maximum = new decimal(new int[] {
            2048,
            0,
            0,
            0});
      this._numEndNumber.Name = "_numEndNumber";
      this._numEndNumber.Size = new System.Drawing.Size(69, 22);
      this._numEndNumber.TabIndex = 26;
      // 
      // _lblEndNumber
      // 
      this._lblEndNumber.AutoSize = true;
      this._lblEndNumber.Location = new System.Drawing.Point(8, 191);
      this._lblEndNumber.Name = "_lblEndNumber";
      this._lblEndNumber.Size = new System.Drawing.Size(76, 14);
      this._lblEndNumber.TabIndex = 25;
      this._lblEndNumber.Text = "End number:";
      this._lblEndNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _numStartNumber
      // 
      this._numStartNumber.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this._numStartNumber.Location = new System.Drawing.Point(120, 155);
      this._numStartNumber.Maximum = new decimal(new int[] {
            2048,
            0,
            0,
            0});
      this._numStartNumber.Name = "_numStartNumber";
      this._numStartNumber.Size = new System.Drawing.Size(69, 22);
      this._numStartNumber.TabIndex = 24;
      // 
      // _lblStartNumber
      // 
      this._lblStartNumber.AutoSize = true;
      this._lblStartNumber.Location = new System.Drawing.Point(8, 163);
      this._lblStartNumber.Name = "_lblStartNumber";
      this._lblStartNumber.Size = new System.Drawing.Size(82, 14);
      this._lblStartNumber.TabIndex = 23;
      this._lblStartNumber.Text = "Start number:";
      this._lblStartNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _numberLength
      // 
      this._numberLength.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this._numberLength.Location = new System.Drawing.Point(121, 127);
      this._numberLength.Name = "_numberLength";
      this._numberLength.Size = new System.Drawing.Size(69, 22);
      this._numberLength.TabIndex = 22;
      // 
      // _lblNumberLength
      // 
      this._lblNumberLength.AutoSize = true;
      this._lblNumberLength.Location = new System.Drawing.Point(8, 135);
      this._lblNumberLength.Name = "_lblNumberLength";
      this._lblNumberLength.Size = new System.Drawing.Size(68, 14);
      this._lblNumberLength.TabIndex = 21;
      this._lblNumberLength.Text = "Filename Length:";
      this._lblNumberLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _lblBaseName
      // 
      this._lblBaseName.AutoSize = true;
      this._lblBaseName.Location = new System.Drawing.Point(8, 101);
      this._lblBaseName.Name = "_lblBaseName";
      this._lblBaseName.Size = new System.Drawing.Size(67, 14);
      this._lblBaseName.TabIndex = 20;
      this._lblBaseName.Text = "Base name:";
      this._lblBaseName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _textboxBaseName
      // 
      this._textboxBaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._textboxBaseName.Location = new System.Drawing.Point(120, 98);
      this._textboxBaseName.Name = "_textboxBaseName";
      this._textboxBaseName.Size = new System.Drawing.Size(350, 22);
      this._textboxBaseName.TabIndex = 19;
      // 
      // _lblSource
      // 
      this._lblSource.AutoSize = true;
      this._lblSource.Location = new System.Drawing.Point(8, 73);
      this._lblSource.Name = "_lblSource";
      this._lblSource.Size = new System.Drawing.Size(94, 14);
      this._lblSource.TabIndex = 18;
      this._lblSource.Text = "Source:";
      this._lblSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _lblYPositions
      // 
      this._lblYPositions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._lblYPositions.Location = new System.Drawing.Point(354, 172);
      this._lblYPositions.Name = "_lblYPositions";
      this._lblYPositions.Size = new System.Drawing.Size(116, 20);
      this._lblYPositions.TabIndex = 17;
      this._lblYPositions.Text = "Y Position:";
      this._lblYPositions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _lblXPositions
      // 
      this._lblXPositions.Location = new System.Drawing.Point(204, 172);
      this._lblXPositions.Name = "_lblXPositions";
      this._lblXPositions.Size = new System.Drawing.Size(57, 20);
      this._lblXPositions.TabIndex = 16;
      this._lblXPositions.Text = "X Position";
      this._lblXPositions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _tkAlpha
      // 
      this._tkAlpha.AutoSize = false;
      this._tkAlpha.Location = new System.Drawing.Point(272, 169);
      this._tkAlpha.Maximum = 100;
      this._tkAlpha.Name = "_lblAlpha";
      this._tkAlpha.Size = new System.Drawing.Size(80, 35);
      this._tkAlpha.SmallChange = 5;
      this._tkAlpha.TabIndex = 3;
      this._tkAlpha.TickFrequency = 10;
      // 
      // _txtSource
      // 
      this._txtSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._txtSource.Location = new System.Drawing.Point(121, 70);
      this._txtSource.Name = "_txtSource";
      this._txtSource.ReadOnly = true;
      this._txtSource.Size = new System.Drawing.Size(349, 22);
      this._txtSource.TabIndex = 1;
      // 
      // _btnSearchSource
      // 
      this._btnSearchSource.Location = new System.Drawing.Point(121, 20);
      this._btnSearchSource.Name = "_btnSearchSource";
      this._btnSearchSource.Size = new System.Drawing.Size(143, 23);
      this._btnSearchSource.TabIndex = 2;
      this._btnSearchSource.Text = "Load params";
      this._btnSearchSource.Click += new System.EventHandler(this._btnSource_Click);
      // 
      // _gbNames
      // 
      this._gbNames.Controls.Add(this._ddlPreview);
      this._gbNames.Controls.Add(this.label1);
      this._gbNames.Controls.Add(this._lblCoordinates);
      this._gbNames.Controls.Add(this._cbCoordinateSystem);
      this._gbNames.Controls.Add(this._numYPositions);
      this._gbNames.Controls.Add(this._numXPositions);
      this._gbNames.Controls.Add(this._lblsearch);
      this._gbNames.Controls.Add(this._txtName);
      this._gbNames.Controls.Add(this._lblName);
      this._gbNames.Dock = System.Windows.Forms.DockStyle.Top;
      this._gbNames.Location = new System.Drawing.Point(0, 0);
      this._gbNames.Name = "_gbNames";
      this._gbNames.Size = new System.Drawing.Size(476, 80);
      this._gbNames.TabIndex = 2;
      this._gbNames.TabStop = false;
      this._gbNames.Text = "Names";
      // 
      // _ddlPreview
      // 
      this._ddlPreview.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._ddlPreview.FormattingEnabled = true;
      this._ddlPreview.Location = new System.Drawing.Point(373, 20);
      this._ddlPreview.Name = "_ddlPreview";
      this._ddlPreview.Size = new System.Drawing.Size(97, 22);
      this._ddlPreview.TabIndex = 12;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(334, 29);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(15, 14);
      this.label1.TabIndex = 10;
      this.label1.Text = "Y";
      // 
      // _lblCoordinates
      // 
      this._lblCoordinates.AutoSize = true;
      this._lblCoordinates.Location = new System.Drawing.Point(275, 29);
      this._lblCoordinates.Name = "_lblCoordinates";
      this._lblCoordinates.Size = new System.Drawing.Size(14, 14);
      this._lblCoordinates.TabIndex = 9;
      this._lblCoordinates.Text = "X";
      // 
      // _cbCoordinateSystem
      // 
      this._cbCoordinateSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cbCoordinateSystem.FormattingEnabled = true;
      this._cbCoordinateSystem.Items.AddRange(new object[] {
            "Absolute",
            "Percentage"});
      this._cbCoordinateSystem.Location = new System.Drawing.Point(373, 48);
      this._cbCoordinateSystem.Name = "_cbCoordinateSystem";
      this._cbCoordinateSystem.Size = new System.Drawing.Size(97, 22);
      this._cbCoordinateSystem.TabIndex = 5;
      // 
      // _numYPositions
      // 
      this._numYPositions.Location = new System.Drawing.Point(318, 48);
      this._numYPositions.Maximum = new decimal(new int[] {
            2048,
            0,
            0,
            0});
      this._numYPositions.Name = "_numYPositions";
      this._numYPositions.Size = new System.Drawing.Size(48, 22);
      this._numYPositions.TabIndex = 4;
      // 
      // _numXPositions
      // 
      this._numXPositions.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this._numXPositions.Location = new System.Drawing.Point(264, 48);
      this._numXPositions.Maximum = new decimal(new int[] {
            2048,
            0,
            0,
            0});
      this._numXPositions.Name = "_numXPositions";
      this._numXPositions.Size = new System.Drawing.Size(48, 22);
      this._numXPositions.TabIndex = 3;
      // 
      // _lblsearch
      // 
      this._lblsearch.Location = new System.Drawing.Point(194, 48);
      this._lblsearch.Name = "_lblsearch";
      this._lblsearch.Size = new System.Drawing.Size(67, 23);
      this._lblsearch.TabIndex = 2;
      this._lblsearch.Text = "Position";
      this._lblsearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _txtName
      // 
      this._txtName.Location = new System.Drawing.Point(8, 48);
      this._txtName.Name = "_txtName";
      this._txtName.Size = new System.Drawing.Size(182, 22);
      this._txtName.TabIndex = 2;
      this._txtName.Text = "NewImageSequence";
      // 
      // _lblName
      // 
      this._lblName.Location = new System.Drawing.Point(8, 24);
      this._lblName.Name = "_lblName";
      this._lblName.Size = new System.Drawing.Size(148, 17);
      this._lblName.TabIndex = 0;
      this._lblName.Text = "Name";
      // 
      // CtrlImageSequenceOverlay
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._gbSource);
      this.Controls.Add(this._gbNames);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
      this.Name = "CtrlImageSequenceOverlay";
      this.Size = new System.Drawing.Size(476, 313);
      this._gbSource.ResumeLayout(false);
      this._gbSource.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._numEndNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._numStartNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._numberLength)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._tkAlpha)).EndInit();
      this._gbNames.ResumeLayout(false);
      this._gbNames.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._numYPositions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._numXPositions)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private Elnenor.Forms.Controls.MtsLabel _lblSource;
    private Elnenor.Forms.Controls.MtsLabel _lblYPositions;
    private Elnenor.Forms.Controls.MtsLabel _lblXPositions;
    private Elnenor.Forms.Controls.ObmenoTextBox _txtSource;
    private Elnenor.Forms.Controls.MtsGroupBox _gbSource;
    private Elnenor.Forms.Controls.MtsButton _btnSearchSource;
    private Elnenor.Forms.Controls.MtsGroupBox _gbNames;
    private Elnenor.Forms.Controls.MtsLabel _lblsearch;
    private Elnenor.Forms.Controls.ObmenoTextBox _txtName;
    private Elnenor.Forms.Controls.MtsLabel _lblName;
    private Elnenor.Forms.Controls.MtsComboBox _cbCoordinateSystem;
    private Elnenor.Forms.Controls.MtsNumericUpDown _numYPositions;
    private Elnenor.Forms.Controls.MtsNumericUpDown _numXPositions;
    private Elnenor.Forms.Controls.MtsLabel _lblCoordinates;
    private Elnenor.Forms.Controls.MtsTrackBar _tkAlpha;
    private Elnenor.Forms.Controls.ObmenoTextBox _textboxBaseName;
    private Elnenor.Forms.Controls.MtsLabel _lblBaseName;
    private Elnenor.Forms.Controls.MtsLabel _lblNumberLength;
    private Elnenor.Forms.Controls.MtsLabel _lblStartNumber;
    private Elnenor.Forms.Controls.MtsNumericUpDown _numberLength;
    private Elnenor.Forms.Controls.MtsNumericUpDown _numEndNumber;
    private Elnenor.Forms.Controls.MtsLabel _lblEndNumber;
    private Elnenor.Forms.Controls.MtsNumericUpDown _numStartNumber;
    private Elnenor.Forms.Controls.MtsLabel label1;
    private Elnenor.Forms.Controls.MtsComboBox _ddlPreview;
    private Elnenor.Forms.Controls.MtsLabel _lblHint;
    private Elnenor.Forms.Controls.ObmenoCheckBox _cbPreload;
  }
}
