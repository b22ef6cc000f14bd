/*
 * Borderless base form for settings pages; its Caption property is a direct alias for the form's
 * Text.
 */
namespace Engine.Forms.Settings
{
    using System.Windows.Forms;
    using Ingest.Services.UI;
    using Elnenor.Forms;

    public class FrmMI2SettingsBase : ObmenoForm
    {
        /// <summary>
        /// FrmQuickRecordPresets declares a private field of the same name, which hides this one.
        /// </summary>
        protected bool m_LoadingCompleted;

        public FrmMI2SettingsBase()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(371, 286);
            this.Font = new System.Drawing.Font(
                "Microsoft Sans Serif",
                9F,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point,
                162);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmMI2SettingsBase";
            this.ResumeLayout(false);
        }

        #region Properties

        public string Caption
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        #endregion
    }
}
