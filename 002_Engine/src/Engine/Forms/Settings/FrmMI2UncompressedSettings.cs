/*
 * Shows a fixed explanation for uncompressed output. A group box holds two bold headings for
 * success and for errors, each followed by one line of text, and the form adds only labels. The
 * constructor first builds the controls. FillComboBoxes then replaces the label texts through the
 * language service. If no provider is registered, the German designer texts stay in place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Engine.Forms;
using Engine.Utility.Language;
using IngestCoreLib;
using Engine.Controls;
using Ingest.Services;
using Elnenor.Forms.Controls;

namespace Engine.Forms.Settings
{
    public class FrmMI2UncompressedSettings : FrmMI2CompressionSettingsBase, IFrmMI2SettingsBase
    {
        #region ctor

        public FrmMI2UncompressedSettings()
            : base()
        {
            InitializeComponent();
            // Has to run after InitializeComponent because it writes to the labels created there.
            // In the reverse order the labels would still be null.
            FillComboBoxes();
        }
        #endregion ctor

        #region IFrmMI2SettingsBase Members

        public void Save()
        {
        }

        public void Release()
        {
        }

        public event EventHandler BeforeSaveSettings;

        public void SaveSettings()
        {

        }

        public void LoadSettings()
        {
        }

        public void CancelChanges()
        {
            Release();
        }

        #endregion

        #region dispose

        /// <summary>
        /// Frees the designer container and then lets the base form dispose itself and its child
        /// controls.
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
        private MtsGroupBox gbxErgebnisDestination;
        private MtsLabel obmenoLabel4;
        private MtsLabel obmenoLabel3;
        private MtsLabel obmenoLabel2;
        private MtsLabel obmenoLabel1;
        /// <summary>
        /// The headings sit at y 24 and 78, each with its description 20 pixels below.
        /// SetChildIndex 0 puts the group box first in z-order, so it is docked last and its Fill
        /// takes the space left by the base form's other docked controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxErgebnisDestination = new Elnenor.Forms.Controls.MtsGroupBox();
            this.obmenoLabel4 = new MtsLabel();
            this.obmenoLabel3 = new MtsLabel();
            this.obmenoLabel2 = new MtsLabel();
            this.obmenoLabel1 = new MtsLabel();
            this.gbxErgebnisDestination.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxErgebnisDestination
            // 
            this.gbxErgebnisDestination.Controls.Add(this.obmenoLabel4);
            this.gbxErgebnisDestination.Controls.Add(this.obmenoLabel3);
            this.gbxErgebnisDestination.Controls.Add(this.obmenoLabel2);
            this.gbxErgebnisDestination.Controls.Add(this.obmenoLabel1);
            this.gbxErgebnisDestination.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxErgebnisDestination.Location = new System.Drawing.Point(0, 0);
            this.gbxErgebnisDestination.Name = "gbxErgebnisDestination";
            this.gbxErgebnisDestination.Size = new System.Drawing.Size(520, 334);
            this.gbxErgebnisDestination.TabIndex = 1;
            this.gbxErgebnisDestination.TabStop = false;
            this.gbxErgebnisDestination.Text = "Bei Fehlern";
            // 
            // obmenoLabel4
            // 
            this.obmenoLabel4.AutoSize = true;
            this.obmenoLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.obmenoLabel4.Location = new System.Drawing.Point(9, 78);
            this.obmenoLabel4.Name = "obmenoLabel4";
            this.obmenoLabel4.Size = new System.Drawing.Size(47, 14);
            this.obmenoLabel4.TabIndex = 1;
            this.obmenoLabel4.Text = "Fehler";
            // 
            // obmenoLabel3
            // 
            this.obmenoLabel3.AutoSize = true;
            this.obmenoLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.obmenoLabel3.Location = new System.Drawing.Point(9, 24);
            this.obmenoLabel3.Name = "obmenoLabel3";
            this.obmenoLabel3.Size = new System.Drawing.Size(45, 14);
            this.obmenoLabel3.TabIndex = 1;
            this.obmenoLabel3.Text = "Erfolg";
            // 
            // obmenoLabel2
            // 
            this.obmenoLabel2.AutoSize = true;
            this.obmenoLabel2.Location = new System.Drawing.Point(12, 98);
            this.obmenoLabel2.Name = "obmenoLabel2";
            this.obmenoLabel2.Size = new System.Drawing.Size(258, 14);
            this.obmenoLabel2.TabIndex = 0;
            this.obmenoLabel2.Text = "Ordner, Datei1, Datei2... des nicht ersten Auftrages.";
            // 
            // obmenoLabel1
            // 
            this.obmenoLabel1.AutoSize = true;
            this.obmenoLabel1.Location = new System.Drawing.Point(12, 44);
            this.obmenoLabel1.Name = "obmenoLabel1";
            this.obmenoLabel1.Size = new System.Drawing.Size(258, 14);
            this.obmenoLabel1.TabIndex = 0;
            this.obmenoLabel1.Text = "Ordner, Datei1, Datei2... des nicht fehlerhaften Auftrags.";
            // 
            // FrmMI2UncompressedSettings
            // 
            this.ClientSize = new System.Drawing.Size(520, 378);
            this.Controls.Add(this.gbxErgebnisDestination);
            this.Name = "FrmMI2UncompressedSettings";
            this.Controls.SetChildIndex(this.gbxErgebnisDestination, 0);
            this.gbxErgebnisDestination.ResumeLayout(false);
            this.gbxErgebnisDestination.PerformLayout();
            this.ResumeLayout(false);

        }

        private void FillComboBoxes()
        {
            var ls = ServiceLocator.GetService<IObmenoLanguageProvider>();
            // Without a language provider the method returns early, and the labels keep the texts
            // set in InitializeComponent.
            if (ls == null) return;

            // The four labels look up their own keys in one package; a key the package lacks
            // shows as it is.
            obmenoLabel3.Text = ls.GetStatement("SGIN_WRD_43845_FEHLER", "Success");
            obmenoLabel4.Text = ls.GetStatement("SGIN_WRD_43845_FEHLER", "Fehler");
            obmenoLabel1.Text = ls.GetStatement("SGIN_WRD_43845_FEHLER", "Ordner, Datei1, Datei2... des nicht fehlerhaften Auftrags.");
            obmenoLabel2.Text = ls.GetStatement("SGIN_WRD_43845_FEHLER", "Ordner, Datei1, Datei2... des Auftrages.");
        }
        #endregion

        #region properties

        public Engine.Settings.MI2UncompressedSettings Settings
        {
            get { return null; }
            set
            {
            }
        }
        #endregion
    }
}
