/*
 * A child form that plays a recording through a Windows Media Player object held by the form. A
 * caller passes a file name to PlayRecordItem, which loads it as the current media. When the form
 * is detached from its parent, any loaded media is swapped for an empty item. The group box
 * caption can be localized through a language provider looked up at run time.
 */
using System;
using System.Windows.Forms;
using WMPLib;
using Elnenor.Forms;
using System.Drawing;
using System.Drawing.Printing;
using Engine.Utility;

using Ingest.Services;

using Engine.Utility.Language;

namespace SyvoRix.Forms.Player
{
    public class FrmPlayer : FrmBase
    {
        private WMPLib.WindowsMediaPlayer axWindowsMediaPlayer1;
        private Elnenor.Forms.Controls.MtsGroupBox groupBox2;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Splitter splitter1;

        /// <summary>
        /// The main form goes to the base constructor before the designer layout is built.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public FrmPlayer(FrmMain _frmMain):base(_frmMain)
        {                                        
            InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void LoadLanguage()
        {
            IObmenoLanguageProvider _oProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();

            // If no language provider is registered, the group box keeps the caption set during
            // layout.
            if (_oProvider == null)
                return;
            
               groupBox2.Text = _oProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(32598));

        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The flag is set only after the base handler has run, and cleared before the base
            // teardown in OnHandleDestroyed.
            m_HandleCreated = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected override void OnHandleDestroyed(EventArgs e)
        {
            m_HandleCreated = false;
            base.OnHandleDestroyed(e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public override void Suicide()
        {
                        
        }
        
        /// <summary>
        /// The final SetChildIndex calls leave the group box at index 0 and the splitter at index
        /// 1. Docking works from the highest index down, so the splitter takes the right edge first
        /// and the Fill group box gets the rest. TopLevel false lets the form be embedded in
        /// another control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPlayer));
            this.groupBox2 = new Elnenor.Forms.Controls.MtsGroupBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.axWindowsMediaPlayer1 = new WMPLib.WindowsMediaPlayer();
            (this.axWindowsMediaPlayer1 as System.ComponentModel.ISupportInitialize)?.BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = Resources2.CryptoHelper.DecryptPayloadText(32616);
            this.groupBox2.Size = new System.Drawing.Size(627, 352);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = Resources2.CryptoHelper.DecryptPayloadText(16830);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(653, 0);
            this.splitter1.Name = Resources2.CryptoHelper.DecryptPayloadText(7954);
            this.splitter1.Size = new System.Drawing.Size(3, 352);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // FrmPlayer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(656, 352);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.splitter1);
            this.Name = Resources2.CryptoHelper.DecryptPayloadText(32642);
            this.TopLevel = false;
            this.Controls.SetChildIndex(this.splitter1, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            (this.axWindowsMediaPlayer1 as System.ComponentModel.ISupportInitialize)?.EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void axWindowsMediaPlayer1_PlayStateChange(object sender, EventArgs e)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void PlayRecordItem(string _filename)
        {           
            // Assigning the new item to currentMedia replaces whatever recording was loaded
            // before.
            IWMPMedia media = axWindowsMediaPlayer1.newMedia(_filename);

            axWindowsMediaPlayer1.currentMedia = media;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // This runs only on removal from a parent while media is loaded; the null-built item
            // clears the player's current media.
            if ((Parent == null) && (axWindowsMediaPlayer1.currentMedia != null))
            {
                IWMPMedia media = axWindowsMediaPlayer1.newMedia(null);
                axWindowsMediaPlayer1.currentMedia = media;
            }
        }
    }
}
