/*
 * Turns menu and toolbar command strings of the form Group.Action into application actions, and
 * holds those actions as static helpers that other code may also call directly. ExecuteCommand
 * splits the string on dots, dispatches on the first two segments and returns whether the pair was
 * recognised. Most helpers look up IIngestManager, ISecurityController, IUserInterfaceService or
 * the language provider from ServiceLocator on every call. Encoder, project and options actions
 * first pass a named CheckOperation and silently do nothing unless it returns OK. Helpers that
 * start external programs or files show a localised error box when that fails, apart from
 * OpenUserGuide and OpenReleaseNotes.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using SyvoRix.Forms;
using SyvoRix.Forms.Preview;
using SyvoRix.UI;
using Ingest.Services;
using Engine;
using Engine.Controls;
using Engine.Forms;
using Engine.Settings;
using Engine.Forms.Settings;
using Engine.Encoding;
using Engine.Extensibility;
using Engine.Security;
using Engine.Utility;
using Microsoft.Win32;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Ingest.Batch.BatchCapture;
using Ingest.Batch.BatchRecord;
using Ingest.Services.FolderWatcher.UI;
using System.Diagnostics;
using System.IO;
using Elnenor.Ingest.Db;

namespace IngestCommands
{
    /// <summary>
    /// Has no fields. Each method resolves its services at the moment it runs rather than caching
    /// them, so calls can come in any order.
    /// </summary>
    static class CommandRouter
    {
        /// <summary>
        /// NoInlining on each method keeps every helper as its own call frame, so the JIT never
        /// folds it into its caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ExecuteCommand(string e)
        {
            // Fetched up front although only the Control.MuteAll branch uses it.
            IObmenoLanguageProvider m = ServiceLocator.GetService<IObmenoLanguageProvider>();
            // For example, "Control.StartAll" gives ["Control", "StartAll"], while
            // "File.Open.Extra" gives three parts, and the third is ignored by every branch below.
            string[] p = e.Split(new char[] { '.' });
            // A string with no dot, including the empty string, yields one element and is rejected
            // here. A null string throws at Split before reaching this check.
            if (p.Length == 1) 
                return false;

            // Comparisons are exact and case-sensitive, so "file.New" reaches the final else and
            // returns false.
            if (p[0] == "File")
            {
                // Return values of OpenProject, SaveProject and SaveProjectAs are discarded. Once
                // a pair matches, the method returns true even if the action was cancelled or
                // refused by its security check.
                if (p[1] == "New")
                    NewProject2();
                else if (p[1] == "Open")
                    OpenProject();
                else if (p[1] == "Save")
                    SaveProject();
                else if (p[1] == "SaveAs")
                    SaveProjectAs();
                else if (p[1] == "CloseProject")
                    CloseProject2(true);
                else if (p[1] == "Exit")
                    ServiceLocator.GetService<IIngestManager>().Mode = Modes.None;
                else return false;
            }
            else if (p[0] == "View")
            {
                // View actions go straight to the FrmMain singleton with no security check.
                if (p[1] == "Menu")
                    FrmMain.GetInstance().ToggleLeftPanel();
                else if (p[1] == "ToolBar")
                    FrmMain.GetInstance().ToggleToolbar();
                else if (p[1] == "StatusBar")
                    FrmMain.GetInstance().ToggleStatusBar();
                else if (p[1] == "FullScreen")
                    FrmMain.GetInstance().ToggleFullScreen();
                else if (p[1] == "Database")
                    FrmMain.GetInstance().ToggleBottomTab();
                else return false;
            }
            else if (p[0] == "Control")
            {
                // ModeCapture and ModePlayback turn the previews of all encoders on and off. The
                // other entries forward to helpers that act on every encoder.
                if (p[1] == "Start")
                    AddEncoder();
                else if (p[1] == "StartAll")
                    StartAllEncoders();
                else if (p[1] == "StopAll")
                    StopAllEncoders();
                else if (p[1] == "PauseAll")
                    PauseAllEncoders();
                else if (p[1] == "SplitAll")
                    SplitAllEncoders();
                else if (p[1] == "ModeCapture")
                    FrmMain.GetInstance().EnableAllPreviews();
                else if (p[1] == "ModePlayback")
                    FrmMain.GetInstance().DisableAllPreviews();
                else if (p[1] == "RemoveAll")
                    RemoveAllEncoders2(true);
                else if (p[1] == "MuteAll")
                {
                    // Toggles by reading and writing MuteAll back on the manager.
                    ServiceLocator.GetService<IIngestManager>().MuteAll = !ServiceLocator.GetService<IIngestManager>().MuteAll;
                    // Runs after the toggle, so the menu item, found by the key that
                    // DecryptPayloadText(15040) returns, gets the statement matching the new
                    // MuteAll value.
                    FrmMain.GetInstance().GetMenu()[Resources2.CryptoHelper.DecryptPayloadText(15040)].Text = ServiceLocator.GetService<IIngestManager>().MuteAll ? 
                        m.GetStatement("Toggle_statement", "Toggle_statement_statement") : 
                        m.GetStatement("Toggle_statement", "Toggle_statement_statement_statement");
                }
                else if (p[1] == "AudioLevel")
                    ServiceLocator.GetService<IUserInterfaceService>().ShowAudioDialog();
                else return false;
            }
            else if (p[0] == "Encoder")
            {
                // Apart from LiveStream and Embed, each helper in this group returns quietly when
                // CurrentEncoder is null.
                if (p[1] == "Properties")
                    EditEncoder();
                else if (p[1] == "Remove")
                    RemoveEncoder();
                else if (p[1] == "Profiles")
                    ShowProfilesEditor2();
                else if (p[1] == "Startup")
                    RunCurrentEncoder();
                else if (p[1] == "Shutdown")
                    StopCurrentEncoder();
                else if (p[1] == "PlayPause")
                    RunOrPauseCurrentEncoder();
                else if (p[1] == "Split")
                    SplitCurrentEncoder();
                else if (p[1] == "LiveStream")
                    FrmMain.GetInstance().EnablePreview();
                else if (p[1] == "Embed")
                    FrmMain.GetInstance().DisablePreview();
                else if (p[1] == "Settings")
                    ShowEncoderSettings();
                else if (p[1] == "TakeSnapshot")
                    TakeSnapshot();
                else return false;
            }
            else if (p[0] == "ToolsMenu")
            {
                // This mapping is the only link between each ToolsMenu command string and the
                // helper it runs. A menu that sends one of these strings gets exactly the helper
                // on the line after it.
                if (p[1] == "ApplicationOptions")
                    ShowApplicationOptions2();
                else if (p[1] == "Database")
                    FrmMain.GetInstance().ShowDatabaseWindow();
                else if (p[1] == "AlertsEditor")
                    LaunchCompanionApp();
                else if (p[1] == "FolderManager")
                    ShowFolderWatcher();
                else if (p[1] == "RunAlertScript")
                    RunRegisteredTool();
                else if (p[1] == "IntelAnalyzer")
                    ShowIntelAnalyzer();
                else if (p[1] == "AudioPreview")
                    OpenUserGuide();
                else if (p[1] == "LTCGenerator")
                    OpenReleaseNotes();
                else return false;
            }
            else if (p[0] == "PlugIn")
                ShowPlugin(p[1]);
            else if (p[0] == "About")
            {
                // "About.Mt" opens the about box modally.
                if (p[1] == "Mt")
                    new AboutDialog().ShowDialog();
                else if (p[1] == "ManualEn")
                {
                    // Any exception while viewing the manual is swallowed, and the command still
                    // reports true.
                    try
                    {
                        MtsFileHelper.View("Elnenor_Ingest_statement_en");
                    }
                    catch
                    {
                    }
                }
                else return false;
            }
            else return false;
            // Reached only when a branch matched. A PlugIn command always arrives here, even when
            // no plugin has that name.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RunCurrentEncoder()
        {
            // CurrentEncoder may be null; RunEncoder handles that.
            RunEncoder(ServiceLocator.GetService<IIngestManager>().CurrentEncoder);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RunEncoder(IIngestEncoder e)
        {
            // The null check comes before the security check, so no check is made when there is
            // nothing to run.
            if (e == null) 
                return;
            // The same operation key is used by StartAllEncoders and ResumeAllEncoders, so one
            // permission governs starting a single encoder and all of them.
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK)
                return;
            e.Run();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StopCurrentEncoder()
        {
            StopEncoder(ServiceLocator.GetService<IIngestManager>().CurrentEncoder);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StopEncoder(IIngestEncoder e)
        {
            if (e == null) 
                return;
            // Shares its operation key with StopAllEncoders.
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            e.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RunOrPauseCurrentEncoder()
        {
            RunOrPauseEncoder(ServiceLocator.GetService<IIngestManager>().CurrentEncoder);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RunOrPauseEncoder(IIngestEncoder e)
        {
            if (e == null) 
                return;
            // Shares its operation key with PauseAllEncoders, so the same permission covers both
            // directions of the toggle.
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            // Paused goes to Run and Runned goes to Pause. Any other state is left unchanged, so
            // this toggle never starts an encoder from another state.
            if (e.EncoderState == IngestCoreLib._MIEncoderState.ES_Paused)
                e.Run();
            else if (e.EncoderState == IngestCoreLib._MIEncoderState.ES_Runned)
                e.Pause();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SplitCurrentEncoder()
        {
            SplitEncoder(ServiceLocator.GetService<IIngestManager>().CurrentEncoder);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SplitEncoder(IIngestEncoder e)
        {
            if (e == null) 
                return;
            // Splitting has no security check, here or in SplitAllEncoders.
            e.Split();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StartAllEncoders()
        {
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            ServiceLocator.GetService<IIngestManager>().StartAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StopAllEncoders()
        {
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            ServiceLocator.GetService<IIngestManager>().StopAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PauseAllEncoders()
        {
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            ServiceLocator.GetService<IIngestManager>().PauseAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ResumeAllEncoders()
        {
            // Uses the same operation key as StartAllEncoders.
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            ServiceLocator.GetService<IIngestManager>().ResumeAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SplitAllEncoders()
        {
            ServiceLocator.GetService<IIngestManager>().SplitAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddEncoder()
        {
            // Adding an encoder has its own operation key.
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            ServiceLocator.GetService<IIngestManager>().AddEncoder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveEncoder(IIngestEncoder enc)
        {
            // enc is forwarded without a null check; what the manager does with null is outside
            // this method.
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            ServiceLocator.GetService<IIngestManager>().RemoveEncoder(enc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveEncoder()
        {
            // Null check before the security check, as in the other current-encoder helpers.
            if (ServiceLocator.GetService<IIngestManager>().CurrentEncoder == null) 
                return;
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            ServiceLocator.GetService<IIngestManager>().RemoveEncoder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveAllEncoders2(bool e)
        {
            // The flag is forwarded unchanged; ExecuteCommand passes true.
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            ServiceLocator.GetService<IIngestManager>().RemoveAllEncoders(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EditEncoder()
        {
            if (ServiceLocator.GetService<IIngestManager>().CurrentEncoder == null) 
                return;
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            ServiceLocator.GetService<IIngestManager>().EditEncoder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowProfilesEditor2()
        {
            // The encoder is read once before the security check, and that same reference goes to
            // the editor.
            IIngestEncoder e = ServiceLocator.GetService<IIngestManager>().CurrentEncoder;
            if (e == null) 
                return;
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            ServiceLocator.GetService<IUserInterfaceService>().ShowProfilesEditor(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowEncoderSettings()
        {
            // Unlike ShowProfilesEditor2, CurrentEncoder is read again after the security check.
            if (ServiceLocator.GetService<IIngestManager>().CurrentEncoder == null) 
                return;
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            IIngestEncoder e = ServiceLocator.GetService<IIngestManager>().CurrentEncoder;
            IObmenoLanguageProvider m = ServiceLocator.GetService<IObmenoLanguageProvider>();
            // The host dialog collects pages through AddSetting in a fixed order: encoder,
            // snapshot, preview, then black-and-freeze.
            FrmMI2Settings o = new FrmMI2Settings(m, ServiceLocator.GetService<IIngestManager>(), ServiceLocator.GetService<ISecurityController>());
            // The title is the localised statement formatted with the encoder's Name as argument
            // {0}.
            o.Text = string.Format(m.GetStatement("Producer_statement", "Producer_statement_status_statement_statement"), e.Name);
            FrmMI2EncoderSettings s = new FrmMI2EncoderSettings(e, m, ServiceLocator.GetService<IUserInterfaceService>());
            // Each page gets AutoScaleMode.None both before and after AddSetting. The second
            // assignment overwrites whatever value AddSetting may leave.
            s.AutoScaleMode = AutoScaleMode.None;
            s.Caption = m.GetStatement("Producer_statement", "Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement");
            o.AddSetting(s);
            s.AutoScaleMode = AutoScaleMode.None;
            FrmSnapshotSettings ab = new FrmSnapshotSettings(e);
            ab.AutoScaleMode = AutoScaleMode.None;
            ab.Caption = m.GetStatement("Producer_statement", "Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement");
            o.AddSetting(ab);
            ab.AutoScaleMode = AutoScaleMode.None;
            FrmEncoderPreviewSettings ac = new FrmEncoderPreviewSettings(e);
            ac.AutoScaleMode = AutoScaleMode.None;
            ac.Caption = m.GetStatement("Producer_Preview_statement", "Producer_statement_statement_Preview_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement");
            o.AddSetting(ac);
            ac.AutoScaleMode = AutoScaleMode.None;
            FrmBlackAndFreezeSettings ad = new FrmBlackAndFreezeSettings(e);
            ad.AutoScaleMode = AutoScaleMode.None;
            // A literal string rather than a language lookup, so this caption does not pass
            // through the language provider.
            ad.Caption = "Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement";
            o.AddSetting(ad);
            ad.AutoScaleMode = AutoScaleMode.None;
            // Size is set before ShowDialog, which blocks until the user closes the dialog.
            o.ClientSize = new System.Drawing.Size(810, 720);
            o.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowAudioPreview()
        {
            // Returns without a dialog when no encoder is selected.
            if (ServiceLocator.GetService<IIngestManager>().CurrentEncoder == null) 
                return;
            FrmAudioPreviewChannels e = new FrmAudioPreviewChannels(ServiceLocator.GetService<IIngestManager>().CurrentEncoder);
            e.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TakeSnapshot()
        {
            if (ServiceLocator.GetService<IIngestManager>().CurrentEncoder == null) 
                return;
            // Any exception from the snapshot is swallowed, and nothing is shown to the user.
            try
            {
                ServiceLocator.GetService<IIngestManager>().CurrentEncoder.TakeSnapshot();
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void NewProject2()
        {
            // Every project command here shares this SavingLoadingProjects operation key.
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "SavingLoadingProjects_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            ServiceLocator.GetService<IIngestManager>().NewProject();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenProject()
        {
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "SavingLoadingProjects_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return false;
            IIngestManager m = ServiceLocator.GetService<IIngestManager>();
            // A non-null Filename means a project is loaded. It must close first, and if
            // CloseProject(true) returns false the open is abandoned and false is returned.
            if (m.ProjectSettings.Filename != null && !m.CloseProject(true)) 
                return false;
            // A null result means no file was chosen and gives false without calling OpenProject.
            string o = DialogHelper.SelectFile("Producer_statement_statement_statement_statement_statement_statement", m.ApplicationSettings.General.DefaultProjectFolder);
            return o != null && m.OpenProject(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveProject()
        {
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "SavingLoadingProjects_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return false;
            IIngestManager e = ServiceLocator.GetService<IIngestManager>();
            // A never-saved project has no Filename, so it falls through to SaveProjectAs. That
            // repeats the security check and asks for a file name.
            if (e.ProjectSettings.Filename == null)
                return SaveProjectAs();
            return e.SaveProject(e.ProjectSettings.Filename);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveProjectAs()
        {
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "SavingLoadingProjects_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return false;
            IIngestManager e = ServiceLocator.GetService<IIngestManager>();
            // Suggests the default project folder and the "uprj" extension.
            string m = DialogHelper.NewFile("Producer_statement_statement_statement_statement_statement_statement", e.ApplicationSettings.General.DefaultProjectFolder, "uprj");
            // The && short-circuit skips SaveAsProject when no name was chosen.
            return m != null && e.SaveAsProject(m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloseProject2(bool e)
        {
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "SavingLoadingProjects_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            // The flag is forwarded as given; ExecuteCommand passes true.
            ServiceLocator.GetService<IIngestManager>().CloseProject(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ActivateMainForm()
        {
            // Does the same as View.FullScreen: it toggles full-screen mode on the main form.
            FrmMain.GetInstance().ToggleFullScreen();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowApplicationOptions2()
        {
            // Options have their own Toolsmenu operation key.
            if (ServiceLocator.GetService<ISecurityController>().CheckOperation(null, "Toolsmenu_statement_statement_statement_statement_statement", null, true) != MISecurityResult.OK) 
                return;
            ServiceLocator.GetService<IUserInterfaceService>().ShowApplicationOptions();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LaunchCompanionApp()
        {
            try
            {
                // Any running process with this name blocks a second launch and shows an
                // information box instead.
                Process[] pro = Process.GetProcessesByName("MI_AlertsEditor");
                if (pro != null && pro.Length > 0)
                {
                    ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(
                        ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Elnenor Ingest", "Alerteditor is running!"), 
                        MessageBoxIcon.Information
                    );
                }
                else
                {
                    // The executable path joins fixed parts with "_" under
                    // Application.StartupPath. Failures such as a missing file land in the catch
                    // below.
                    Process.Start(Path.Combine(Application.StartupPath, "MI" + "_" + "Elnenor_Ingest_Show_Me" + "_" + "Elnenor_Ingest_End_Elnenor_Ingest"));
                }
            }
            catch (Exception ex)
            {
                // The localised message is formatted with the exception text as argument {0}.
                ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(
                    string.Format(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Elnenor Ingest", "Elnenor_Ingest_File_Elnenor_Ingest_Producer_Elnenor_Ingest_Could_Elnenor_Ingest_Writer_Elnenor_Ingest_Elnenor_Ingest{0}"), ex.Message), 
                    MessageBoxIcon.Error
                );
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowFolderWatcher()
        {
            // Returns silently when the main type is List, compared as an int.
            if (ServiceLocator.GetService<IIngestManager>().GetMainType() == (int)Engine.MainType.List) 
                return;
            try
            {
                // An existing manager window is shown and focused instead of being created a
                // second time.
                if (FrmFolderWatcherManager.Instance != null)
                {
                    FrmFolderWatcherManager.Instance.Show();
                    FrmFolderWatcherManager.Instance.Focus();
                }
                else
                {
                    // A new manager gets six services. Failures in its constructor or Show are
                    // caught below and reported.
                    FrmFolderWatcherManager m = new FrmFolderWatcherManager(
                        ServiceLocator.GetService<IIngestManager>(), 
                        ServiceLocator.GetService<IObmenoLanguageProvider>(), 
                        ServiceLocator.GetService<MI2Database.IReportRepository>(), 
                        ServiceLocator.GetService<MI2Database.IFileRepository>(), 
                        ServiceLocator.GetService<IUserInterfaceService>(), 
                        ServiceLocator.GetService<IIngestEncoderFactory>()
                    );
                    m.Show();
                    m.Focus();
                }
            }
            catch (Exception e)
            {
                ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(
                    string.Format(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Elnenor Ingest", "Elnenor_Ingest_File_Elnenor_Ingest_Producer_Elnenor_Ingest_Could_Elnenor_Ingest_Writer_Elnenor_Ingest_Elnenor_Ingest{0}"), e.Message), 
                    MessageBoxIcon.Error
                );
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RunRegisteredTool(string[] e = null)
        {
            // Declared outside the try so the finally block can release whatever was opened.
            RegistryKey m = null;
            RegistryKey o = null;
            try
            {
                // Opens the 32-bit view of HKLM, so on 64-bit Windows SOFTWARE lookups resolve
                // under WOW6432Node.
                m = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                // Opened read-only; a missing key gives null rather than throwing.
                o = m.OpenSubKey(@"SOFTWARE\Elnenor Ingest\Elnenor Ingest\5.0", false);
                if (o == null)
                {
                    ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(
                        ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Elnenor Ingest", "Elnenor_Ingest_Write_Elnenor_Ingest_Producer_Elnenor_Ingest_Can_Elnenor_Ingest_Found_Elnenor_Ingest_Elnenor_Ingest"));
                    // Returning inside the try still runs the finally block, which disposes the
                    // base key.
                    return;
                }
                // The "as" cast gives null for a missing or non-string value. Path.Combine then
                // throws ArgumentNullException, which the catch reports with the generic error
                // message.
                string s = o.GetValue("Elnenor Ingest" + "_" + "Elnenor_Ingest_Directory") as string;
                s = Path.Combine(s, "MI" + "_" + "Elnenor_Ingest_Show_Me" + "_" + "Elnenor_Ingest_End_Elnenor_Ingest");
                if (!File.Exists(s))
                {
                    ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(
                        ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Elnenor Ingest", "Elnenor_Ingest_Write_Elnenor_Ingest_Producer_Elnenor_Ingest_Can_Elnenor_Ingest_Found_Elnenor_Ingest_Elnenor_Ingest"));
                    return;
                }
                // Stays null when no arguments are passed, so RunFile receives null.
                string p = null;
                if (e != null)
                {
                    p = "";
                    // Each argument is wrapped in quotes with inner quotes backslash-escaped, and
                    // no separator is added. For example, {"a", "b\"c"} becomes "a""b\"c", and a
                    // null element adds an empty "" pair, because concatenating null adds nothing.
                    foreach (string r in e)
                        p += "\"" + (r == null ? r : r.Replace("\"", "\\\"")) + "\"";
                }
                MtsFileHelper.RunFile(s, p);
            }
            catch (Exception ex)
            {
                ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(
                    string.Format(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Elnenor Ingest", "Elnenor_Ingest_File_Elnenor_Ingest_Producer_Elnenor_Ingest_Could_Elnenor_Ingest_Writer_Elnenor_Ingest_Elnenor_Ingest{0}"), ex.Message), 
                    MessageBoxIcon.Error
                );
            }
            finally
            {
                // Closes the subkey, then disposes the base key, whether the method returned
                // early, succeeded or failed.
                if (o != null) o.Close();
                if (m != null) m.Dispose();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StartFolderWatcher()
        {
            // When ShowFolderWatcher returns early in List mode and no manager exists, Instance
            // stays null and no automatic watchers are started.
            ShowFolderWatcher();
            if (FrmFolderWatcherManager.Instance != null)
                FrmFolderWatcherManager.Instance.StartAutos();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowPlugin(string e)
        {
            // The plugin name is the text after the dot in a "PlugIn.<name>" command.
            IPlugin m = ServiceLocator.GetService<IIngestManager>().PluginManager.GetPluginInstance(e);
            if (m == null) 
                return;
            IToolPlugin o = m as IToolPlugin;
            // A plugin that is not an IToolPlugin has nothing to show, so its instance is disposed
            // at once.
            if (o == null) 
                m.Dispose();
            else 
                o.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PlayFile(string e)
        {
            try
            {
                MIPlaybackSettings.PlaybackOption m = ServiceLocator.GetService<IIngestManager>().ApplicationSettings.PlaybackSettings.PlayerChoice;
                // The Ingest choice is handled exactly like the system default.
                if (m == MIPlaybackSettings.PlaybackOption.Ingest) 
                    m = MIPlaybackSettings.PlaybackOption.SistemDeafult;
                // The system default runs the file itself. UserSelected runs PlayerPath with the
                // file name in quotes, so clip one.mp4 becomes the argument "clip one.mp4". Any
                // other choice does nothing.
                if (m == MIPlaybackSettings.PlaybackOption.SistemDeafult)
                    MtsFileHelper.RunFile(e, null);
                else if (m == MIPlaybackSettings.PlaybackOption.UserSelected)
                    MtsFileHelper.RunFile(ServiceLocator.GetService<IIngestManager>().ApplicationSettings.PlaybackSettings.PlayerPath, "\"" + e + "\"");
            }
            catch (Exception s)
            {
                ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(
                    string.Format(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Elnenor Ingest", "Elnenor_Ingest_File_Elnenor_Ingest_Producer_Elnenor_Ingest_Could_Elnenor_Ingest_Writer_Elnenor_Ingest_Elnenor_Ingest{0}"), s.Message), 
                    MessageBoxIcon.Error
                );
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckFileExists(FileRecord e, bool m)
        {
            // A null record throws here; only the FileName path is tested.
            if (File.Exists(e.FileName)) 
                return true;
            // The record is marked lost whenever the file is missing, whether or not m asks for
            // the warning.
            ServiceLocator.GetService<MI2Database.IFileRepository>().MarkAsLost(e.RecordID);
            if (m) 
                ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(
                    string.Format(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Elnenor Ingest", "Elnenor_Ingest_File_Elnenor_Ingest_Producer_Elnenor_Ingest_Could_Elnenor_Ingest_Writer_Elnenor_Ingest_Elnenor_Ingest_Found_Elnenor_Ingest_Elnenor_Ingest{0}"), e.FileName), 
                    ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Elnenor Ingest", "Elnenor_Ingest_Write_Elnenor_Ingest_Producer_Elnenor_Ingest_Can_Elnenor_Ingest_Found_Elnenor_Ingest_Elnenor_Ingest"), 
                    MessageBoxIcon.Warning, 
                    MessageBoxButtons.OK
                );
            // Returns false for a missing file both with and without the warning.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowIntelAnalyzer()
        {
            // Shown modally, then disposed explicitly, because a form closed after ShowDialog is
            // hidden rather than disposed.
            FrmIntelAnalyzer e = new FrmIntelAnalyzer();
            e.ShowDialog();
            e.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenUserGuide()
        {
            // No try here, so an exception from RunFile propagates to the caller, and
            // ExecuteCommand does not catch it either.
            string e = Path.Combine(Application.StartupPath, "MI" + "_" + "Elnenor_Ingest_Play" + "_" + "Elnenor_Ingest_Elect" + "_" + "Elnenor_Ingest_End_Elnenor_Ingest");
            MtsFileHelper.RunFile(e, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenReleaseNotes()
        {
            // Same pattern as OpenUserGuide, with a different fixed file name under the startup
            // folder.
            string e = Path.Combine(Application.StartupPath, "MI" + "_" + "Elnenor_Ingest_Draw" + "_" + "Elnenor_Ingest_Habit" + "_" + "Elnenor_Ingest_End_Elnenor_Ingest");
            MtsFileHelper.RunFile(e, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExportBatchCapture(IBatchCapturer e)
        {
            // No default folder is given. A null result means no file was chosen, and nothing is
            // exported.
            string m = DialogHelper.NewFile("Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement", null, "Elnenor_Ingest_Pool_Elnenor_Ingest_Producer_Elnenor_Ingest_Low_Elnenor_Ingest_End_Elnenor_Ingest");
            if (m != null) 
                e.Export(m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ImportBatchCapture(IBatchCapturer e)
        {
            // Same title key as the export. A null result skips the import.
            string m = DialogHelper.SelectFile("Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement", null);
            if (m != null) 
                e.Import(m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExportBatchRecord(IBatchRecorder e)
        {
            // Same pattern as ExportBatchCapture, applied to a batch recorder.
            string m = DialogHelper.NewFile("Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement", null, "Elnenor_Ingest_Pool_Elnenor_Ingest_Producer_Elnenor_Ingest_Low_Elnenor_Ingest_End_Elnenor_Ingest");
            if (m != null) 
                e.Export(m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ImportBatchRecord(IBatchRecorder e)
        {
            // Same pattern as ImportBatchCapture; a null result leaves the recorder untouched.
            string m = DialogHelper.SelectFile("Producer_statement_statement_statement_statement_statement_statement_statement_statement_statement_statement", null);
            if (m != null) 
                e.Import(m);
        }
    }
}
