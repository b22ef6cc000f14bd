/*
 * A settings form whose whole content is a single CtrlSourceParametersPanel filling the client
 * area. The source, source user and encoder properties pass straight through to that panel.
 * LoadSettings passes loading on to the panel, while Release and CancelChanges clear it. Because
 * the constructor creates the panel, every member relies on construction having finished.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using IngestCoreLib;
using Engine.Settings;
using Engine.Controls;

namespace Engine.Forms.Settings
{
    public class FrmMI2SourceUserCompressionSettings : FrmMI2CompressionSettingsBase, IFrmMI2SettingsBase
    {
        #region fields

        /// <summary>
        /// Created in InitializeComponent. Every property and settings member forwards to this
        /// panel, so it has to exist before any of them is called.
        /// </summary>
        CtrlSourceParametersPanel ctrSenderParameter;

        #endregion fields

        #region properties

        /// <summary>
        /// Quelle
        /// </summary>
        public IMISourceUser SourceUser
        {
            get { return ctrSenderParameter.SourceUser; }
            set { ctrSenderParameter.SourceUser = value; }
        }

        /// <summary>
        /// Encoder
        /// </summary>
        public IMIEncoder EncoderPlugin
        {
            get { return ctrSenderParameter.EncoderPlugin; }
            set { ctrSenderParameter.EncoderPlugin = value; }
        }

        /// <summary>
        /// Quelle Komplett
        /// </summary>
        public _MISource Source
        {
            get { return ctrSenderParameter.Source; }
            set { ctrSenderParameter.Source = value; }
        }
        #endregion

        #region ctor

        public FrmMI2SourceUserCompressionSettings()
            : base()
        {
            InitializeComponent();
        }
        #endregion ctor

        #region IFrmMI2SettingsBase Members

        public void Save()
        {
        }

        public void Release()
        {
            // Clears the panel's contents. CancelChanges also calls this, so cancelling empties
            // the panel rather than restoring earlier values.
            ctrSenderParameter.Clear();
        }

        public event EventHandler BeforeSaveSettings;

        public void SaveSettings()
        {
        }

        public void LoadSettings()
        {
            ctrSenderParameter.LoadSettings();

        }

        public void CancelChanges()
        {
            Release();
        }
        #endregion

        #region dispose

        /// <summary>
        /// The components container holds only designer components. The panel is disposed through
        /// the form's Controls collection when the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion dispose

        #region windows code

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The panel is docked with Fill, so it resizes with the form and takes up all of its
        /// client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.Text = "SUser";

            ctrSenderParameter = new CtrlSourceParametersPanel();
            ctrSenderParameter.Dock = DockStyle.Fill;

            Controls.Add(ctrSenderParameter);
        }

        #endregion windows code
    }
}
