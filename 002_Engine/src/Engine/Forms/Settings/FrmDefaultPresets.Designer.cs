using Elnenor.Forms.Controls;
using System.Diagnostics;
using System.Windows.Forms;

namespace Engine.Forms.Settings
{
	public partial class FrmDefaultPresets
	{
		private System.ComponentModel.IContainer components;

		private MtsGroupBox groupBox1;

		private ObmenoCheckBox checkBoxEnco1;

		private MtsButton buttonClearEncoder3;

		private MtsButton buttonClearEncoder1;

		private ObmenoTextBox presetEnco3;

		private ObmenoCheckBox checkBoxEnco3;

		private ObmenoTextBox presetEnco2;

		private ObmenoCheckBox checkBoxEnco2;

		private ObmenoTextBox presetEnco1;

		private MtsButton buttonClearEncoder2;

		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.groupBox1 = new MtsGroupBox();
			this.buttonClearEncoder3 = new MtsButton();
			this.buttonClearEncoder2 = new MtsButton();
			this.buttonClearEncoder1 = new MtsButton();
			this.presetEnco3 = new ObmenoTextBox();
			this.checkBoxEnco3 = new ObmenoCheckBox();
			this.presetEnco2 = new ObmenoTextBox();
			this.checkBoxEnco2 = new ObmenoCheckBox();
			this.presetEnco1 = new ObmenoTextBox();
			this.checkBoxEnco1 = new ObmenoCheckBox();
			this.groupBox1.SuspendLayout();
			base.SuspendLayout();
			this.groupBox1.Controls.Add(this.buttonClearEncoder3);
			this.groupBox1.Controls.Add(this.buttonClearEncoder2);
			this.groupBox1.Controls.Add(this.buttonClearEncoder1);
			this.groupBox1.Controls.Add(this.presetEnco3);
			this.groupBox1.Controls.Add(this.checkBoxEnco3);
			this.groupBox1.Controls.Add(this.presetEnco2);
			this.groupBox1.Controls.Add(this.checkBoxEnco2);
			this.groupBox1.Controls.Add(this.presetEnco1);
			this.groupBox1.Controls.Add(this.checkBoxEnco1);
			this.groupBox1.Dock = DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(532, 390);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Encoder Encoder presets";
			this.buttonClearEncoder3.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.buttonClearEncoder3.Location = new System.Drawing.Point(475, 88);
			this.buttonClearEncoder3.Name = "buttonClearEncoder3";
			this.buttonClearEncoder3.Size = new System.Drawing.Size(52, 23);
			this.buttonClearEncoder3.TabIndex = 5;
			this.buttonClearEncoder3.Text = "●●●";
			this.buttonClearEncoder3.UseVisualStyleBackColor = true;
			this.buttonClearEncoder3.Click += this.OnButtonEnco3_Clicked;
			this.buttonClearEncoder2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.buttonClearEncoder2.Location = new System.Drawing.Point(475, 60);
			this.buttonClearEncoder2.Name = "buttonClearEncoder2";
			this.buttonClearEncoder2.Size = new System.Drawing.Size(52, 23);
			this.buttonClearEncoder2.TabIndex = 3;
			this.buttonClearEncoder2.Text = "●●●";
			this.buttonClearEncoder2.UseVisualStyleBackColor = true;
			this.buttonClearEncoder2.Click += this.OnButtonEnco2_Clicked;
			this.buttonClearEncoder1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.buttonClearEncoder1.Location = new System.Drawing.Point(475, 32);
			this.buttonClearEncoder1.Name = "buttonClearEncoder1";
			this.buttonClearEncoder1.Size = new System.Drawing.Size(52, 23);
			this.buttonClearEncoder1.TabIndex = 1;
			this.buttonClearEncoder1.Text = "●●●";
			this.buttonClearEncoder1.UseVisualStyleBackColor = true;
			this.buttonClearEncoder1.Click += this.OnButtonEnco1_Clicked;
			this.presetEnco3.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.presetEnco3.Location = new System.Drawing.Point(143, 89);
			this.presetEnco3.Name = "presetEnco3";
			this.presetEnco3.Enabled = false;
			this.presetEnco3.Size = new System.Drawing.Size(326, 22);
			this.presetEnco3.TabIndex = 1;
			this.checkBoxEnco3.AutoSize = true;
			this.checkBoxEnco3.Location = new System.Drawing.Point(12, 93);
			this.checkBoxEnco3.Name = "checkBoxEnco3";
			this.checkBoxEnco3.Size = new System.Drawing.Size(76, 18);
			this.checkBoxEnco3.TabIndex = 4;
			this.checkBoxEnco3.Text = "Preset 3:";
			this.checkBoxEnco3.UseVisualStyleBackColor = true;
			this.presetEnco2.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.presetEnco2.Location = new System.Drawing.Point(143, 61);
			this.presetEnco2.Name = "presetEnco2";
			this.presetEnco2.Enabled = false;
			this.presetEnco2.Size = new System.Drawing.Size(326, 22);
			this.presetEnco2.TabIndex = 1;
			this.checkBoxEnco2.AutoSize = true;
			this.checkBoxEnco2.Location = new System.Drawing.Point(12, 65);
			this.checkBoxEnco2.Name = "checkBoxEnco2";
			this.checkBoxEnco2.Size = new System.Drawing.Size(76, 18);
			this.checkBoxEnco2.TabIndex = 2;
			this.checkBoxEnco2.Text = "Preset 2:";
			this.checkBoxEnco2.UseVisualStyleBackColor = true;
			this.presetEnco1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.presetEnco1.Location = new System.Drawing.Point(143, 33);
			this.presetEnco1.Name = "presetEnco1";
			this.presetEnco1.Enabled = false;
			this.presetEnco1.Size = new System.Drawing.Size(326, 22);
			this.presetEnco1.TabIndex = 1;
			this.checkBoxEnco1.AutoSize = true;
			this.checkBoxEnco1.Location = new System.Drawing.Point(12, 37);
			this.checkBoxEnco1.Name = "checkBoxEnco1";
			this.checkBoxEnco1.Size = new System.Drawing.Size(76, 18);
			this.checkBoxEnco1.TabIndex = 0;
			this.checkBoxEnco1.Text = "Preset 1:";
			this.checkBoxEnco1.UseVisualStyleBackColor = true;
			base.ClientSize = new System.Drawing.Size(532, 390);
			base.Controls.Add(this.groupBox1);
			base.Name = "FrmDefaultPresets";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
