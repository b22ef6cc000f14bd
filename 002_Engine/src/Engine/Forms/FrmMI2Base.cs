/*
 * Base dialog form that supplies a Segoe UI 9 pt font, default size and title for derived forms.
 */
using Elnenor.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Engine.Forms
{
    public class FrmMI2Base : ObmenoForm
    {
        public FrmMI2Base()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMI2Base));
            SuspendLayout();
            AutoScaleBaseSize = new Size(6, 15);
            this.ClientSize = new Size(444, 369);
            this.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)162);
            this.Name = "FrmMI2Base";
            this.Text = "ElnenorIngest 6";
            ResumeLayout(false);
        }
    }
}
