/*
 * Hosts a VisualStyler component on an otherwise empty form. InitializeComponent creates the
 * styler in the components container and reads its license from resources, then the constructor
 * sets its hook options and loads the style file.
 */
using System.Windows.Forms;
using SkinSoft.VisualStyler;
namespace SyvoRix.Forms
{
	public class Skinner : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private SkinSoft.VisualStyler.VisualStyler Styler;

		/// <summary>
		/// Never meant to be shown; constructing it loads SyvoRix.vssf from the startup folder and
		/// hooks system drawing, so the skin reaches every form.
		/// </summary>
		public Skinner()
		{
			InitializeComponent();
			// These lines run after InitializeComponent, which creates the styler, and
			// HookVisualStyles repeats the value set there.
			Styler.HookSystemDrawing = true;
			Styler.HookVisualStyles = true;
			Styler.ShowFocusCues = false;
			Styler.LoadVisualStyle(System.IO.Path.Combine(Application.StartupPath, "SyvoRix.vssf"));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyvoRix.Forms.Skinner));
			this.Styler = new SkinSoft.VisualStyler.VisualStyler(this.components);
			((System.ComponentModel.ISupportInitialize)(this.Styler)).BeginInit();
			this.SuspendLayout();
			// 
			// Styler
			// 
			this.Styler.HookVisualStyles = true;
			this.Styler.HostForm = this;
			this.Styler.License = ((SkinSoft.VisualStyler.Licensing.VisualStylerLicense)(resources.GetObject("Styler.License")));
			// 
			// Skinner
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Name = "Skinner";
			this.Text = "Skinner";
			((System.ComponentModel.ISupportInitialize)(this.Styler)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
