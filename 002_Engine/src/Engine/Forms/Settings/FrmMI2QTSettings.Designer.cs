namespace Engine.Forms.Settings
{
    partial class FrmMI2QTSettings
    {
        private System.ComponentModel.IContainer components = null;
        private Engine.Controls.CtrlDynamicCompressionSettings m_CtrlSettings;

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_CtrlSettings = new Engine.Controls.CtrlDynamicCompressionSettings();
            this.SuspendLayout();
            // 
            // m_CtrlSettings
            // 
            this.m_CtrlSettings.AutoScroll = true;
            this.m_CtrlSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CtrlSettings.Location = new System.Drawing.Point(0, 0);
            this.m_CtrlSettings.Name = "m_CtrlSettings";
            this.m_CtrlSettings.Size = new System.Drawing.Size(496, 384);
            this.m_CtrlSettings.TabIndex = 103;
            this.m_CtrlSettings.ShowSummary = false;
            // 
            // FrmMI2QTSettings
            // 
            this.ClientSize = new System.Drawing.Size(496, 428);
            this.Controls.Add(this.m_CtrlSettings);
            this.Name = "FrmMI2QTSettings";
            this.Text = "FrmMI2QTSettings";
            this.Controls.SetChildIndex(this.m_CtrlSettings, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
