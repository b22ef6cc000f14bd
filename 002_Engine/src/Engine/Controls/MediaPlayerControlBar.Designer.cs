using Elnenor.Forms.Controls;

namespace Engine.Controls
{
	partial class MediaPlayerControlBar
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
			this.obmenoButton7 = new Elnenor.Forms.Controls.MtsButton();
			this.SuspendLayout();
			// 
			// obmenoButton7
			// 
			this.obmenoButton7.Location = new System.Drawing.Point(3, 54);
			this.obmenoButton7.Name = "obmenoButton7";
			this.obmenoButton7.Size = new System.Drawing.Size(75, 23);
			this.obmenoButton7.TabIndex = 0;
			this.obmenoButton7.UseVisualStyleBackColor = true;
			// 
			// MediaPlayerControlBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.obmenoButton7);
			this.Name = "MediaPlayerControlBar";
			this.Size = new System.Drawing.Size(544, 140);
			this.ResumeLayout(false);

		}

		#endregion

		private MtsButton obmenoButton7;
	}
}
