/*
 * Shows the folder watchers held by an MtsFolderWatcherManager in a list, hosts the settings panel
 * of the selected watcher beside it, and lets the user start, stop, add, remove and apply settings
 * for them. The constructor stores the services, rejects a non-Ingest main type, registers the
 * singleton, builds the controls, loads the manager from the project settings and fills the list.
 * Each list entry pairs a watcher with its own embedded FrmMI2FolderWatcher2 panel. Selecting an
 * entry swaps that panel into the container and hooks the watcher's StateChanged event so the
 * start and stop buttons follow it. The manager's WatcherAdded and WatcherRemoved events keep the
 * list in step. Closing stops every watcher, writes all settings back to ProjectSettings.Watchers
 * and disposes the manager.
 */
using Engine;
using Engine.Encoding;
using Engine.Forms;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using MI2Database;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Ingest.Services.FolderWatcher.UI
{
    /// <summary>
    /// Provides the ability to manager the various folder watchers within the system.
    /// </summary>
    public class FrmFolderWatcherManager : ObmenoForm
    {
        #region - Class Variables -

        /// <summary>
        /// Created by LoadManager and disposed by UnloadManager; it holds the watchers the list
        /// displays.
        /// </summary>
        private MtsFolderWatcherManager FolderManager;
        /// <summary>
        /// The watcher whose panel is shown. setupSelectedProject keeps folderWatcher_StateChanged
        /// subscribed on this watcher only.
        /// </summary>
        private ObmenoFolderWatcher CurrentFolderWatcher;
        private FrmMI2FolderWatcher2 DefaultFolderWatcherPanel;
        /// <summary>
        /// Set by CloseWindow so that FormClosing skips the running-watchers confirmation.
        /// </summary>
        private bool ClosePermit;
        private IObmenoLanguageProvider Language;
        private IReportRepository ReportRepository;
        private IFileRepository FileRepository;
        private IUserInterfaceService UserInterface;
        private IIngestManager IngestManager;
        private IIngestEncoderFactory EncoderFactory;

        /// <summary>
        /// Assigned in the constructor only after the main-type check passes, and cleared on
        /// FormClosed, so Instance is null once the form has closed.
        /// </summary>
        private static FrmFolderWatcherManager _Instance;

        #endregion - Class Variables -

        #region - Properties -

        /// <summary>
        /// Gets the singleton instance of this form.
        /// </summary>
        public static FrmFolderWatcherManager Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Instance;
            }
        }

        #endregion - Properties -

        #region - Local Variables -

        /// <summary>
        /// True while UpdateWatchers rebuilds the list, so that lsbWatchers_SelectedIndexChanged
        /// ignores the selection events the rebuild raises.
        /// </summary>
        private bool isProjectLoading;
        /// <summary>
        /// True during applyFolderWatcherSettings, so panel_SettingsApplied returns early during
        /// the bulk apply; a single UpdateWatchers call follows once the bulk apply finishes.
        /// </summary>
        private bool isSettingsChanging;

        #endregion - Local Variables -

        #region - Designer Variables -

        private IContainer components;
        private ToolStrip toolStrip1;
        private MtsPanel pnlWatchers;
        private MtsPanel pnlPanelContainer;
        private Splitter splitter1;
        private ObmenoListBox lsbWatchers;
        private ToolStripButton btnWatcherStart;
        private ToolStripButton btnWatcherStop;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnAdd;
        private ToolStripButton btnRemove;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnApply;
        private ToolStripButton btnWatchersStartAll;
        private ToolStripButton btnWatchersStopAll;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnReset;
        private MtsLabel lblLine;

        #endregion - Designer Variables -

        #region - Construction -

        /// <summary>
        /// Creates a new form instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmFolderWatcherManager(IIngestManager mng, IObmenoLanguageProvider lang, IReportRepository reportRep, IFileRepository fileRep, IUserInterfaceService uiServ, IIngestEncoderFactory encFactory)
        {
            Language = lang;
            ReportRepository = reportRep;
            FileRepository = fileRep;
            UserInterface = uiServ;
            IngestManager = mng;
            EncoderFactory = encFactory;

            // The check runs before _Instance is assigned or any control is created, so a rejected
            // construction leaves nothing registered.
            if (IngestManager.GetMainType() != (int)Engine.MainType.Ingest)
            {
                throw new Exception("This form is only compatible with the MI2 Encoder");
            }

            _Instance = this;

            // The order matters: controls must exist before translateControls sets their text, and
            // LoadManager must create FolderManager before UpdateWatchers reads it.
            InitializeComponent();

            toolStrip1.Renderer = new ElnenorToolStripRender();

            translateControls();

            // LoadManager subscribes to WatcherAdded only after the initial watchers are created,
            // so those watchers reach the list through UpdateWatchers, whose empty-list branch
            // adds them.
            LoadManager();

            UpdateWatchers();

            // With no current watcher this clears the panel area and disables Remove, Start and
            // Stop until a list entry is chosen.
            setupSelectedProject(null);
        }

        #endregion - Construction -

        #region - Start/Stop Functions -

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartAutos()
        {
            // Walks the manager's watchers by index and starts those flagged AutoStart. Unlike
            // btnWatcherStart_Click, no panel settings are applied first.
            for (int t = 0; t < FolderManager.FolderWatchers.Count; t++)
            {
                // Is this folder watcher configured to start automatically
                if (FolderManager.FolderWatchers[t].Settings.General.AutoStart)
                {
                    // If so, start it automatically.
                    FolderManager.FolderWatchers[t].Start();
                }
            }
        }

        #endregion - Start/Stop Functions -

        #region - Functions -

        /// <summary>
        /// Closes the window because shutdown has been triggered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CloseWindow()
        {
            // This must be set before Close, because Close raises FormClosing, which reads the
            // flag.
            ClosePermit = true;
            Close();
        }

        /// <summary>
        /// Calls each control to translate itself using the language provider.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void translateControls()
        {
            IObmenoLanguageProvider lang = Language;

            // Without a language provider, the designer title stays and the tooltips remain unset.
            if (lang == null)
            {
                return;
            }

            Text = lang.GetStatement("Dialog FW Manager", "Title");

            btnWatcherStart.ToolTipText = lang.GetStatement("Button", "Start");
            btnWatchersStartAll.ToolTipText = lang.GetStatement("Button", "Start All");
            btnWatcherStop.ToolTipText = lang.GetStatement("Button", "Stop");
            btnWatchersStopAll.ToolTipText = lang.GetStatement("Button", "Stop All");
            btnAdd.ToolTipText = lang.GetStatement("Dialog FW Manager", "Tooltip Add");
            btnRemove.ToolTipText = lang.GetStatement("Dialog FW Manager", "Tooltip Delete");
            btnApply.ToolTipText = lang.GetStatement("Dialog FW Manager", "Tooltip Save Settings");
            btnReset.ToolTipText = lang.GetStatement("Dialog FW Manager", "Reset Directory");
        }

        #endregion - Functions -

        #region - Private Functions -

        /// <summary>
        /// Loads and setups the folder manager
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadManager()
        {
            // A new manager is built on every load, with the same services the form received.
            FolderManager = new MtsFolderWatcherManager(IngestManager, Language, ReportRepository, UserInterface);

            // The Watchers array takes precedence. The single WatcherSettings value is used only
            // when the array is null, and if both are null the manager starts empty.
            if (IngestManager.ProjectSettings.Watchers != null)
            {
                FolderManager.CreateWatchers(IngestManager.ProjectSettings.Watchers);
            }
            else if (IngestManager.ProjectSettings.WatcherSettings != null)
            {
                FolderManager.AddWatcher(IngestManager.ProjectSettings.WatcherSettings);
            }

            // From here on, watchers added or removed through the manager are mirrored in the list
            // by these handlers.
            FolderManager.WatcherAdded += folderManager_WatcherAdded;
            FolderManager.WatcherRemoved += folderManager_WatcherRemoved;
        }

        /// <summary>
        /// Unloads and destroys the folder manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnloadManager()
        {
            // These handlers are detached first, so the list stops following the manager while it
            // is stopped and torn down.
            FolderManager.WatcherAdded -= folderManager_WatcherAdded;
            FolderManager.WatcherRemoved -= folderManager_WatcherRemoved;

            // All watchers are stopped before their settings are collected and the manager is
            // disposed.
            FolderManager.StopAll();

            // Clear out the selected watcher.
            lsbWatchers.SelectedItem = null;

            // Update the project settings, ready to be saved out
            IngestManager.ProjectSettings.Watchers = FolderManager.GetAllWatcherSettings();

            // Disposal comes last, because GetAllWatcherSettings on the line above reads the
            // settings from this manager.
            FolderManager.Dispose();
        }

        /// <summary>
        /// Setup the list of folder watchers for the system
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateWatchers()
        {
            isProjectLoading = true;
            lsbWatchers.BeginUpdate();

            object selectedItem;
            // The selection is saved here and restored after the rebuild. isProjectLoading keeps
            // the resulting SelectedIndexChanged from calling setupSelectedProject again.
            selectedItem = lsbWatchers.SelectedItem;

            lsbWatchers.DisplayMember = "Name";

            // On the first call the list is filled from the manager. Later calls remove and re-add
            // the same entry objects, so their displayed text is redrawn and shows any renamed
            // watchers.
            if (lsbWatchers.Items.Count == 0)
            {
                for (int t = 0; t < FolderManager.FolderWatchers.Count; t++)
                {
                    addWatcherToList(FolderManager.FolderWatchers[t]);
                }
            }
            else
            {
                object[] items;

                // The items are copied out first because Items.Clear empties the very collection
                // being read.
                items = new Object[lsbWatchers.Items.Count];

                for (int t = 0; t < items.Length; t++)
                {
                    items[t] = lsbWatchers.Items[t];
                }

                lsbWatchers.Items.Clear();

                for (int t = 0; t < items.Length; t++)
                {
                    lsbWatchers.Items.Add(items[t]);
                }
            }

            lsbWatchers.SelectedItem = selectedItem;
            lsbWatchers.EndUpdate();
            isProjectLoading = false;
        }

        /// <summary>
        /// Add a folder watcher to the list, and create a folder watcher panel in case it is selected
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addWatcherToList(ObmenoFolderWatcher folderWatcher)
        {
            // Each watcher gets one panel, created here and kept in its WatcherEntry. Switching
            // the selection reuses that panel instead of building a new one.
            FrmMI2FolderWatcher2 panel = new FrmMI2FolderWatcher2(folderWatcher, Language, IngestManager, EncoderFactory, UserInterface);

            // Make the form a panel
            panel.FormBorderStyle = FormBorderStyle.None;
            // A Form must be non-top-level before it can be added to another control's Controls
            // collection, as pnlPanelContainer does in setupSelectedProject.
            panel.TopLevel = false;

            // Update the panel showing on the screen, as well
            panel.Dock = DockStyle.Fill;
            panel.Visible = true;

            // Each panel's apply event routes to panel_SettingsApplied, which refreshes the list
            // and may append the watcher's settings to the project.
            panel.SettingsApplied += new MtsFolderWatcherEventHandler(this.panel_SettingsApplied);

            WatcherEntry item = new WatcherEntry(folderWatcher, panel);

            lsbWatchers.Items.Add(item);
        }

        /// <summary>
        /// Setup the currently selected project.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setupSelectedProject(ObmenoFolderWatcher folderWatcher)
        {
            // Reselecting the current watcher returns here, which avoids a second StateChanged
            // subscription. Passing null while nothing is selected falls through and refreshes the
            // buttons.
            if (CurrentFolderWatcher != null && folderWatcher == CurrentFolderWatcher)
            {
                // The watcher is already selected, don't do anything.
                return;
            }

            // Remove state change handler from folder watcher.
            if (CurrentFolderWatcher != null)
            {
                // The previous watcher is unsubscribed so its later state changes no longer drive
                // the buttons.
                CurrentFolderWatcher.StateChanged -= folderWatcher_StateChanged;
                CurrentFolderWatcher = null;
            }

            // Set the new active folder watcher.
            CurrentFolderWatcher = folderWatcher;

            // Clear out the panel area
            pnlPanelContainer.Controls.Clear();

            if (CurrentFolderWatcher != null)
            {
                // This runs after CurrentFolderWatcher is assigned, because findWatcherItem
                // compares the list entries against that field.
                var item = findWatcherItem(CurrentFolderWatcher);

                pnlPanelContainer.Controls.Add(item.Form);

                // Add state change handler to folder watcher.
                CurrentFolderWatcher.StateChanged += folderWatcher_StateChanged;
            }

            // Remove is enabled only while a watcher is selected. Start and Stop are set by
            // updateSelectedProjectState.
            btnRemove.Enabled = CurrentFolderWatcher != null;

            // Update the state of the current selected project
            updateSelectedProjectState();
        }

        /// <summary>
        /// Updates the start/stop buttons to match the state of the current project.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateSelectedProjectState()
        {
            // When called off the UI thread, for example through folderWatcher_StateChanged, the
            // method re-runs itself synchronously through Invoke, because control properties must
            // be set on the UI thread.
            if (this.InvokeRequired)
            {
                Engine.Function function = new Engine.Function(updateSelectedProjectState);
                this.Invoke(function);
                return;
            }

            bool hasWatcher;
            MI2FolderWatcherState state;
            bool isRunning;

            hasWatcher = (CurrentFolderWatcher != null);

            // With no watcher the state counts as Disabled, so both buttons end up disabled
            // through hasWatcher. Running enables only Stop, and any other state enables only
            // Start.
            state = hasWatcher ? CurrentFolderWatcher.State : MI2FolderWatcherState.Disabled;

            isRunning = state == MI2FolderWatcherState.Running;

            btnWatcherStart.Enabled = hasWatcher && !isRunning;
            btnWatcherStop.Enabled = hasWatcher && isRunning;
        }

        /// <summary>
        /// Gets the manager item for the currently selected folder watcher.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private WatcherEntry findWatcherItem(ObmenoFolderWatcher folderWatcher)
        {
            // This is a linear scan that compares each entry's Watcher with CurrentFolderWatcher.
            // It returns null when no entry matches.
            for (int t = 0; t < lsbWatchers.Items.Count; t++)
            {
                WatcherEntry watcherItem = (WatcherEntry)lsbWatchers.Items[t];

                if (watcherItem.Watcher == CurrentFolderWatcher)
                {
                    return (watcherItem);
                }
            }

            return (null);
        }

        /// <summary>
        /// Applies the settings of every folder watcher that is not running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool applyFolderWatcherSettings()
        {
            // Example: with three entries, one of them Running, ApplySettings is called on the
            // other two. The result is true only if both return true, and because &= does not
            // short-circuit, every panel is applied even after one fails.
            isSettingsChanging = true;
            bool result = true;

            for (int t = 0; t < lsbWatchers.Items.Count; t++)
            {
                WatcherEntry item = ((WatcherEntry)lsbWatchers.Items[t]);

                if (item.Watcher.State != MI2FolderWatcherState.Running)
                {
                    result &= item.Form.ApplySettings();
                }
            }

            isSettingsChanging = false;

            // The list is rebuilt once at the end so that changed watcher names appear.
            UpdateWatchers();

            return result;
        }

        #endregion - Private Functions -

        #region - Event Handlers -

        /// <summary>
        /// Handles the state change of folder watchers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void folderWatcher_StateChanged(object sender, EventArgs e)
        {
            // See if the sender is the current selected watcher, if so
            // update the button states.
            if (sender == CurrentFolderWatcher)
            {
                updateSelectedProjectState();
            }
        }

        /// <summary>
        /// Handles the settings of a watcher panel being applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void panel_SettingsApplied(object sender, ObmenoFolderWatcher folderWatcher)
        {
            // Bulk applies from applyFolderWatcherSettings are skipped here, since that method
            // calls UpdateWatchers itself.
            if (isSettingsChanging)
            {
                return;
            }

            UpdateWatchers();

            // Settings are appended only when the project array exists and is non-empty; a null or
            // empty array is left untouched.
            MtsFolderWatcherSettings[] watchers = IngestManager.ProjectSettings.Watchers;

            if (watchers != null && watchers.Length != 0)
            {
                bool found = false;

                for (int t = 0; t < watchers.Length; t++)
                {
                    // This is a reference comparison, so it matches the very settings object and
                    // not an equal copy. Example: a two-element array without it becomes a
                    // three-element array with it last.
                    if (ReferenceEquals(watchers[t], folderWatcher.Settings))
                    {
                        found = true;
                        break;
                    }
                }

                // Add the settings to the project if they are not there yet.
                if (!found)
                {
                    MtsFolderWatcherSettings[] newWatchers = new MtsFolderWatcherSettings[watchers.Length + 1];
                    Array.Copy(watchers, newWatchers, watchers.Length);
                    newWatchers[watchers.Length] = folderWatcher.Settings;
                    IngestManager.ProjectSettings.Watchers = newWatchers;
                }
            }
        }

        /// <summary>
        /// Handles a watcher being removed from the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void folderManager_WatcherRemoved(object sender, ObmenoFolderWatcher folderWatcher)
        {
            // The entry is removed from the list only when findWatcherItem returns one.
            var item = findWatcherItem(folderWatcher);

            if (item != null)
            {
                lsbWatchers.Items.Remove(item);
            }
        }

        /// <summary>
        /// Handles a watcher being added to the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void folderManager_WatcherAdded(object sender, ObmenoFolderWatcher folderWatcher)
        {
            // A new watcher gets its list entry and panel here, but it is not selected
            // automatically.
            addWatcherToList(folderWatcher);
        }

        /// <summary>
        /// Starts the currently selected project or watcher
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnWatcherStart_Click(object sender, EventArgs e)
        {
            if (CurrentFolderWatcher != null)
            {
                // Start acts only from Stopped, and the panel's settings must apply successfully
                // before the watcher starts.
                if (CurrentFolderWatcher.State == MI2FolderWatcherState.Stopped)
                {
                    var item = findWatcherItem(CurrentFolderWatcher);
                    if (item.Form.ApplySettings())
                    {
                        CurrentFolderWatcher.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Stops the currently selected project or watcher
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnWatcherStop_Click(object sender, EventArgs e)
        {
            if (CurrentFolderWatcher != null)
            {
                // Stop acts only on a Running watcher, which matches when
                // updateSelectedProjectState enables the Stop button.
                if (CurrentFolderWatcher.State == MI2FolderWatcherState.Running)
                {
                    CurrentFolderWatcher.Stop();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnWatchersStartAll_Click(object sender, EventArgs e)
        {
            // The boolean result is not checked, so StartAll runs even if some panel's settings
            // failed to apply. Panels of watchers that are already running are not applied.
            applyFolderWatcherSettings();
            FolderManager.StartAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnWatchersStopAll_Click(object sender, EventArgs e)
        {
            FolderManager.StopAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lsbWatchers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes caused by UpdateWatchers' rebuild are ignored.
            if (isProjectLoading)
            {
                return;
            }

            // Clearing the selection passes null, which empties the panel area and disables the
            // watcher buttons.
            if (lsbWatchers.SelectedItem != null)
            {
                setupSelectedProject(((WatcherEntry)lsbWatchers.SelectedItem).Watcher);
            }
            else
            {
                setupSelectedProject(null);
            }
        }

        /// <summary>
        /// Adds a standard folder watcher
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The watcher starts from default settings. Its list entry appears through
            // folderManager_WatcherAdded when the manager raises WatcherAdded.
            MtsFolderWatcherSettings settings = new MtsFolderWatcherSettings();

            FolderManager.AddWatcher(settings);
        }

        /// <summary>
        /// Removes a folder watcher from the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (CurrentFolderWatcher != null)
            {
                // Removal happens only after a Yes answer. The list entry is dropped by
                // folderManager_WatcherRemoved when the manager raises WatcherRemoved.
                if (UserInterface.MessageBox.Show(Language.GetStatement("Message Box", "Valid Delete"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    FolderManager.RemoveWatcher(CurrentFolderWatcher);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnApply_Click(object sender, EventArgs e)
        {
            // The project's watcher settings are replaced with the manager's full set only when
            // every non-running panel applied successfully.
            if (applyFolderWatcherSettings())
            {
                IngestManager.ProjectSettings.Watchers = FolderManager.GetAllWatcherSettings();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FrmFolderWatcherManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A shutdown close via CloseWindow skips the prompt. Otherwise the user is asked only
            // if some watcher is running, and a No answer cancels the close with the manager still
            // loaded.
            if (!ClosePermit)
            {
                if (FolderManager.IsRunningExists())
                {
                    DialogResult result;
                    result = UserInterface.MessageBox.Show(Language.GetStatement("Message Box", "Valid Shutdown"), MessageBoxButtons.YesNo);
                    if (result == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }

            // Any close that isn't cancelled unloads the manager, which stops all watchers and
            // stores their settings in ProjectSettings.Watchers.
            UnloadManager();
        }

        /// <summary>
        /// Clears the singleton instance once the form has closed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FrmEditMarkers_Closed(object sender, FormClosedEventArgs e)
        {
            // This clears the singleton so that Instance returns null after the form has closed.
            _Instance = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnReset_Click(object sender, EventArgs e)
        {
            FrmResetFolderWatcherDir dialog = new FrmResetFolderWatcherDir(Language, FileRepository, UserInterface);

            // ShowDialog does not dispose the form when it closes, so the dialog is disposed
            // explicitly afterwards.
            dialog.ShowDialog();
            dialog.Dispose();
        }

        #endregion - Event Handlers -

        #region - Designer -

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing is true; the base call always runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the toolbar, list, splitter and panel container, and wires each button's Click,
        /// the list's SelectedIndexChanged, FormClosing and FormClosed. The initial enabled state
        /// of Start, Stop and Remove is set later by setupSelectedProject.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btnRemove = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.pnlWatchers = new MtsPanel();
            this.lsbWatchers = new ObmenoListBox();
            this.pnlPanelContainer = new MtsPanel();
            this.splitter1 = new Splitter();
            this.lblLine = new MtsLabel();
            this.btnWatcherStart = new ToolStripButton();
            this.btnWatcherStop = new ToolStripButton();
            this.btnWatchersStartAll = new ToolStripButton();
            this.btnWatchersStopAll = new ToolStripButton();
            this.btnAdd = new ToolStripButton();
            this.btnApply = new ToolStripButton();
            this.btnReset = new ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.pnlWatchers.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = SystemColors.Control;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.btnWatcherStart,
                this.btnWatcherStop,
                this.toolStripSeparator1,
                this.btnWatchersStartAll,
                this.btnWatchersStopAll,
                this.toolStripSeparator2,
                this.btnAdd,
                this.btnRemove,
                this.toolStripSeparator3,
                this.btnApply,
                this.btnReset});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(921, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // btnRemove
            // 
            this.btnRemove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRemove.Image = SyvoRix.Properties.Resources.remove;
            this.btnRemove.ImageScaling = ToolStripItemImageScaling.None;
            this.btnRemove.ImageTransparentColor = Color.Magenta;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(23, 22);
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            // 
            // pnlWatchers
            // 
            this.pnlWatchers.Controls.Add(this.lsbWatchers);
            this.pnlWatchers.Dock = DockStyle.Left;
            this.pnlWatchers.Location = new Point(0, 28);
            this.pnlWatchers.Name = "pnlWatchers";
            this.pnlWatchers.Size = new Size(223, 574);
            this.pnlWatchers.TabIndex = 1;
            // 
            // lsbWatchers
            // 
            this.lsbWatchers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lsbWatchers.Font = new Font("Tahoma", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.lsbWatchers.FormattingEnabled = true;
            this.lsbWatchers.IntegralHeight = false;
            this.lsbWatchers.ItemHeight = 18;
            this.lsbWatchers.Location = new Point(3, 3);
            this.lsbWatchers.Name = "lsbWatchers";
            this.lsbWatchers.Size = new Size(216, 567);
            this.lsbWatchers.TabIndex = 0;
            this.lsbWatchers.SelectedIndexChanged += new EventHandler(this.lsbWatchers_SelectedIndexChanged);
            // 
            // pnlPanelContainer
            // 
            this.pnlPanelContainer.Dock = DockStyle.Fill;
            this.pnlPanelContainer.Location = new Point(226, 28);
            this.pnlPanelContainer.Name = "pnlPanelContainer";
            this.pnlPanelContainer.Size = new Size(695, 574);
            this.pnlPanelContainer.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.Location = new Point(223, 28);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(3, 574);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // lblLine
            // 
            this.lblLine.BackColor = Color.FromArgb(100, 100, 100);
            this.lblLine.Dock = DockStyle.Top;
            this.lblLine.Location = new Point(0, 25);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new Size(921, 2);
            this.lblLine.TabIndex = 4;
            // 
            // btnWatcherStart
            // 
            this.btnWatcherStart.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnWatcherStart.Image = SyvoRix.Properties.Resources.watcher_start;
            this.btnWatcherStart.ImageScaling = ToolStripItemImageScaling.None;
            this.btnWatcherStart.ImageTransparentColor = Color.Magenta;
            this.btnWatcherStart.Name = "btnWatcherStart";
            this.btnWatcherStart.Size = new Size(23, 22);
            this.btnWatcherStart.Click += new EventHandler(this.btnWatcherStart_Click);
            // 
            // btnWatcherStop
            // 
            this.btnWatcherStop.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnWatcherStop.Image = SyvoRix.Properties.Resources.watcher_stop;
            this.btnWatcherStop.ImageScaling = ToolStripItemImageScaling.None;
            this.btnWatcherStop.ImageTransparentColor = Color.Magenta;
            this.btnWatcherStop.Name = "btnWatcherStop";
            this.btnWatcherStop.Size = new Size(23, 22);
            this.btnWatcherStop.Click += new EventHandler(this.btnWatcherStop_Click);
            // 
            // btnWatchersStartAll
            // 
            this.btnWatchersStartAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnWatchersStartAll.Image = SyvoRix.Properties.Resources.watcher_start_all;
            this.btnWatchersStartAll.ImageScaling = ToolStripItemImageScaling.None;
            this.btnWatchersStartAll.ImageTransparentColor = Color.Magenta;
            this.btnWatchersStartAll.Name = "btnWatchersStartAll";
            this.btnWatchersStartAll.Size = new Size(23, 22);
            this.btnWatchersStartAll.Click += new EventHandler(this.btnWatchersStartAll_Click);
            // 
            // btnWatchersStopAll
            // 
            this.btnWatchersStopAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnWatchersStopAll.Image = SyvoRix.Properties.Resources.watcher_stop_all;
            this.btnWatchersStopAll.ImageScaling = ToolStripItemImageScaling.None;
            this.btnWatchersStopAll.ImageTransparentColor = Color.Magenta;
            this.btnWatchersStopAll.Name = "btnWatchersStopAll";
            this.btnWatchersStopAll.Size = new Size(23, 22);
            this.btnWatchersStopAll.Click += new EventHandler(this.btnWatchersStopAll_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnAdd.Image = SyvoRix.Properties.Resources.add;
            this.btnAdd.ImageScaling = ToolStripItemImageScaling.None;
            this.btnAdd.ImageTransparentColor = Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(23, 22);
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnApply
            // 
            this.btnApply.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnApply.Image = SyvoRix.Properties.Resources.apply2;
            this.btnApply.ImageScaling = ToolStripItemImageScaling.None;
            this.btnApply.ImageTransparentColor = Color.Magenta;
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(23, 22);
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // btnReset
            // 
            this.btnReset.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnReset.Image = SyvoRix.Properties.Resources.history;
            this.btnReset.ImageTransparentColor = Color.Magenta;
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new Size(23, 22);
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            // 
            // FrmFolderWatcherManager
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(921, 752);
            this.Controls.Add(this.pnlPanelContainer);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlWatchers);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.toolStrip1);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.Name = "FrmFolderWatcherManager";
            this.Text = "FrmFolderWatcherManager";
            this.FormClosing += new FormClosingEventHandler(this.FrmFolderWatcherManager_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FrmEditMarkers_Closed);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlWatchers.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion - Designer -

        #region - WatcherEntry -

        /// <summary>
        /// The object stored in each list item. It pairs a watcher with the panel that edits it, so
        /// a list selection leads directly to the panel to show.
        /// </summary>
        private class WatcherEntry
        {
            public ObmenoFolderWatcher Watcher;
            public FrmMI2FolderWatcher2 Form;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public WatcherEntry(ObmenoFolderWatcher watcher, FrmMI2FolderWatcher2 panel)
            {
                Watcher = watcher;
                Form = panel;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                // The list shows this text, so an entry displays its watcher's current Name
                // whenever the list redraws it.
                return Watcher.Name;
            }
        }

        #endregion - WatcherEntry -
    }
}
