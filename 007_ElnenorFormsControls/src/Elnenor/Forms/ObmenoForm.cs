/*
 * Sets up a 320x280 form with font-based autoscaling and an icon from its resources, then replaces
 * its background and text colours with the MtsControlResources values; Dispose frees the component
 * container.
 */
using System.Windows.Forms;
using Elnenor.Forms.Utils;

namespace Elnenor.Forms
{
    public class ObmenoForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        public ObmenoForm()
        {
            InitializeComponent();

            BackColor = MtsControlResources.ControlBackColor;
            ForeColor = MtsControlResources.TextColor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObmenoForm));
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 280);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ObmenoForm";
            this.ResumeLayout(false);
        }
    }
}
