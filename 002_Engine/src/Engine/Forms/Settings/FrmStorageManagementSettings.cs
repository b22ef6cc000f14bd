/*
 * Presents three storage-related settings editors (garbage collection under the Mover tab,
 * Transfer, and sequential Disk Fill) as tabs of one settings page. Each page-level call (Save,
 * Release, SaveSettings, LoadSettings) is forwarded to the three embedded sub-forms in the same
 * order. The constructor stores the services, localizes the tab captions, then builds each
 * sub-form from its settings object and docks it inside its tab page. A companion extension, named
 * "StorageManagement", fetches the services through a service locator and the settings from the
 * ingest manager to build the page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms.Controls;
using Ingest.Services.GarbageCollection;
using Ingest.Services.Transfer;
using Ingest.Services.SequentialFill;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;

namespace Engine.Forms.Settings
{
    /// <summary>
    /// The three sub-forms are created in the constructor, so every public page method below
    /// assumes they exist.
    /// </summary>
    public class FrmStorageManagementSettings : FrmMI2SettingsBase, IApplicationSettingsPage
    {
        private FrmMI2GarbageCollectionSettings gcSets;
        private FrmDiskFillSettings diskFillSets;
        private FrmMI2TransferSettings transferSets;
        private GCSettings gcSettings;
        private TransferSettings transferSettings;
        private MISequentialFillSettings seqFillSettings;
        private IObmenoLanguageProvider language;
        private IUserInterfaceService uiService;
        private IIngestManager ingestMng;
        private ISequentialFillService seqFillService;
        private bool isSettingsChanged = false;
        public bool IsSettingsChanged { get { return isSettingsChanged; } }

        public event EventHandler BeforeSaveSettings;

        private IContainer components = null;
        private MtsTabControl tabControl;
        private TabPage tabDiskFill;
        private TabPage tabMover;
        private TabPage tabTransfer;

        public FrmStorageManagementSettings(MISequentialFillSettings seqFillSettings, TransferSettings trSettings, GCSettings gcSettings, 
            IObmenoLanguageProvider lang, IIngestManager mng, IUserInterfaceService uiServ, ISequentialFillService seqFill)
        {
            // This must run first: InitializeLanguage sets the tab pages' Text, and the
            // Initialize*Settings methods add controls to those tab pages, which are null until
            // this call creates them.
            InitializeComponent();
            language = lang;
            uiService = uiServ;
            ingestMng = mng;
            seqFillService = seqFill;
            InitializeLanguage();
            this.transferSettings = trSettings;
            this.gcSettings = gcSettings;
            this.seqFillSettings = seqFillSettings;
            // The services and settings must be assigned before these calls, because each sub-form
            // receives them through its constructor.
            InitializeSequentialFillSettings();
            InitializeTransferSettings();
            InitializeMoverSettings();
        }

        private void InitializeLanguage()
        {
            // With no provider, the tabs keep the captions set in InitializeComponent ("Mover",
            // "TransferCommon", "Disk Fill").
            if (language == null)
                return;

            // Localization section:
            tabMover.Text = language.GetStatement("Settings", "MoverCommon");
            tabTransfer.Text = language.GetStatement("Settings", "TransferCommon");
            tabDiskFill.Text = language.GetStatement("Settings", "DiskFillCommon");
        }

        private void InitializeMoverSettings()
        {
            gcSets = new FrmMI2GarbageCollectionSettings(gcSettings, language, ingestMng, uiService);
            gcSets.Dock = DockStyle.Fill;
            // A Form is top-level by default, and WinForms throws when a top-level control is
            // added to another control's Controls collection, so this must be cleared before the
            // Add below.
            gcSets.TopLevel = false;
            gcSets.Visible = true;
            tabMover.Controls.Add(gcSets);
        }

        private void InitializeTransferSettings()
        {
            transferSets = new FrmMI2TransferSettings(transferSettings, language, ingestMng, uiService);
            transferSets.Dock = DockStyle.Fill;
            transferSets.TopLevel = false;
            transferSets.Visible = true;
            tabTransfer.Controls.Add(transferSets);
        }

        private void InitializeSequentialFillSettings()
        {
            diskFillSets = new FrmDiskFillSettings(seqFillSettings, language, uiService, seqFillService);
            diskFillSets.Dock = DockStyle.Fill;
            diskFillSets.TopLevel = false;
            diskFillSets.Visible = true;
            tabDiskFill.Controls.Add(diskFillSets);
        }

        /// <summary>
        /// Calls the sub-forms in this order: garbage collection, disk fill, transfer. An exception
        /// from one sub-form stops the ones after it.
        /// </summary>
        public void Save()
        {
            gcSets.Save();
            diskFillSets.Save();
            transferSets.Save();
        }

        /// <summary>
        /// Returns true with no check of its own; any failure shows up only as an exception thrown
        /// from Save.
        /// </summary>
        public bool ApplyChanges()
        {
            Save();
            return true;
        }

        public void Release()
        {
            gcSets.Release();
            diskFillSets.Release();
            transferSets.Release();
        }

        public void SaveSettings()
        {
            gcSets.SaveSettings();
            diskFillSets.SaveSettings();
            transferSets.SaveSettings();
        }

        public void LoadSettings()
        {
            gcSets.LoadSettings();
            diskFillSets.LoadSettings();
            transferSets.LoadSettings();
        }

        /// <summary>
        /// Releases the sub-forms and reloads nothing, so undoing edits depends on what each
        /// sub-form's Release does.
        /// </summary>
        public void CancelChanges()
        {
            this.Release();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the embedded sub-forms are child
            // controls of the tab pages, which dispose their children.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab pages are added in the order Mover, Transfer, Disk Fill, so with SelectedIndex 0
        /// the Mover tab opens first.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new MtsTabControl();
            this.tabDiskFill = new TabPage();
            this.tabTransfer = new TabPage();
            this.tabMover = new TabPage();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Appearance = TabAppearance.FlatButtons;
            this.tabControl.Controls.Add(this.tabMover);
            this.tabControl.Controls.Add(this.tabTransfer);
            this.tabControl.Controls.Add(this.tabDiskFill);
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Location = new Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(600, 580);
            this.tabControl.TabIndex = 0;
            // 
            // tabDiskFill
            // 
            this.tabDiskFill.Location = new Point(4, 26);
            this.tabDiskFill.Name = "tabDiskFill";
            this.tabDiskFill.Padding = new Padding(3);
            this.tabDiskFill.Size = new Size(592, 550);
            this.tabDiskFill.TabIndex = 0;
            this.tabDiskFill.Text = "Disk Fill";
            this.tabDiskFill.UseVisualStyleBackColor = true;
            // 
            // tabTransfer
            // 
            this.tabTransfer.Location = new Point(4, 26);
            this.tabTransfer.Name = "tabTransfer";
            this.tabTransfer.Size = new Size(592, 550);
            this.tabTransfer.TabIndex = 2;
            this.tabTransfer.Text = "TransferCommon";
            this.tabTransfer.UseVisualStyleBackColor = true;
            // 
            // tabMover
            // 
            this.tabMover.Location = new Point(4, 26);
            this.tabMover.Name = "tabMover";
            this.tabMover.Padding = new Padding(3);
            this.tabMover.Size = new Size(592, 550);
            this.tabMover.TabIndex = 1;
            this.tabMover.Text = "Mover";
            this.tabMover.UseVisualStyleBackColor = true;
            // 
            // FrmStorageManagementSettings
            // 
            this.ClientSize = new Size(600, 580);
            this.Controls.Add(this.tabControl);
            this.Name = "FrmStorageManagementSettings";
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }


    public class StorageManagementAppSettingsPanelExtension : IApplicationSettingsPageExtension
    {
        private string _Name;
        public StorageManagementAppSettingsPanelExtension()
            : base()
        {
            Name = "StorageManagement";
        }
        public string Name
        {
            get { return _Name; }
            private set { _Name = value; }
        }
        /// <summary>
        /// Looks the caption up through the service locator on every read. The setter discards its
        /// value.
        /// </summary>
        public string Text
        {
            get
            {
                return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Settings", "StorageManagementCaption");
            }
            set
            {
            }
        }

        public IApplicationSettingsPage CreatePage()
        {
            // Each service is resolved at the moment the page is built, so all of them must
            // already be registered by then.
            IObmenoLanguageProvider lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
            IIngestManager mng = ServiceLocator.GetService<IIngestManager>();
            IUserInterfaceService uiService = ServiceLocator.GetService<IUserInterfaceService>();
            ISequentialFillService seqFill = ServiceLocator.GetService<ISequentialFillService>();
            // The three settings objects handed to the page all come from this one
            // ApplicationSettings instance.
            ApplicationSettings autoMoverSetts = mng.ApplicationSettings;

            var page = new FrmStorageManagementSettings(autoMoverSetts.SequentialFillSettings, autoMoverSetts.Transfer, autoMoverSetts.GC, 
                lang, mng, uiService, seqFill);
            // Caption is taken from Text, so it goes through the same localized lookup.
            page.Caption = Text;
            return page;
        }
    }
}
