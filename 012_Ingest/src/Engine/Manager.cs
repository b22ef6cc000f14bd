using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Engine.Collections;
using Engine.Counters;
using Engine.Encoding;
using Engine.Events;
using Engine.Extensibility;
using Engine.Metadata;
using Engine.Resource;
using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using IngestCoreLib;
using MI2Database;
using MLIntegration;

namespace Engine
{
    /// <summary>
    /// Provides Manager services for the layers of the application.
    /// </summary>
    public class Manager : IIngestManager
    {
        #region INTERNAL VARIABLES

        // Resource
        private Engine.Resource.MI2ResourceManager m_Resource;     // storage for Resource.

        private MISources m_MISources;     // storage for Sources.

        // configuration
        private List<IIngestEncoder> m_MI2Encoders;      // storage for Encoders array.
        private IIngestEncoder m_TempEncoder;            // storage for TempEncoder.
        private IIngestEncoder m_CurrentEncoder;         // storage for CurrentEncoder.

        private ProjectSettings m_ProjectSettings;       // storage for ProjectSettings.

        private ApplicationSettings m_ApplicationSettings;    // storage for ApplicationSettings.

        private MI2Counters m_Counters;                  // storage for Counters.

        private Modes m_Mode;                            // storage for Mode.
        private bool m_bMuteAll;                         // storage for a state of the Mute Everything option.
        private Control m_Invoker;                       // storage for Invoker.
        private Function<int> m_ControlMethod;           // storage for the connected object's Control method if any.
        private Function<bool, string> m_AdvancedControlMethod;  // storage for the connected object's advanced Control method if any.
        private List<string> m_OutputDeviceNames;        // storage for OutputDeviceNames.

        private static long m_AcceptableTCDifference = 2000L;  // Acceptable difference in miliseconds for Timcodes of all encoders

        private ObmenoMRUList m_RecentProjects = new ObmenoMRUList();  // single instance of recent projects list
        private Boolean m_AppSettingsRead= false;

        // inject dependencies:
        protected IObmenoLanguageProvider m_Language;
        protected IReportRepository m_Reports;
        protected IFileRepository m_Files;
        protected IUserInterfaceService m_UIService;
        protected IIngestEncoderFactory m_EncoderFactory;
        protected IEventHub m_EventHub;

        #endregion

        // Constructor

        /// <summary>
        /// Initializes a new Manager instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Manager(IObmenoLanguageProvider lang, IReportRepository reportRep, IFileRepository fileRep, IUserInterfaceService uiServ, IIngestEncoderFactory encFactory, IEventHub evHub)
        {
            m_Language = lang;
            m_Reports = reportRep;
            m_Files = fileRep;
            m_UIService = uiServ;
            m_EncoderFactory = encFactory;
            m_EventHub = evHub;

            // The counters and the encoder list must exist before Initialize and before any
            // factory event can arrive.
            m_Counters = new MI2Counters(reportRep);

            m_MI2Encoders = new List<IIngestEncoder>();

            // The factory's encoder events are forwarded through the manager's own events. This
            // way the UI subscribes only to the manager.
            m_EncoderFactory.Events.OnProfileAdded += Encoder_OnProfileAdded;
            m_EncoderFactory.Events.OnProfileRemoved += Encoder_OnProfileRemoved;
            m_EncoderFactory.Events.OnSourceRemoved += Encoder_OnSourceRemoved;
            m_EncoderFactory.Events.OnSourceAdded += Encoder_OnSourceAdded;
            m_EncoderFactory.Events.OnSourceParameterUpdate += Encoder_OnSourceParameterUpdate;

            // The result of Initialize is ignored. A run with no COM plugins still gets an
            // instance, with an empty recent-projects list that is not read from or kept in its file.
            Initialize();
        }

        /// <summary>
        /// Releases unmanaged resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Suicide()
        {
            // The encoders are released before the shared source pool they were connected to. The
            // counters are released last.
            for (int i = 0; i < m_MI2Encoders.Count; i++)
            {
                m_MI2Encoders[i].Suicide();
            }

            m_MISources.Dispose();
            // This releases the COM wrapper for the source pool after it is disposed.
            ObmenoCOMHelper.RemoveAllComReferences(m_MISources);

            m_Counters.Suicide();
        }

        /// <summary>
        /// Prepares the first project when the application is started.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PrepareInitialProject()
        {
            // On first run there is no settings file. A default project is created, and the
            // settings are written so that later starts take the other path. The false result
            // marks this first-run case.
            if (!File.Exists(ModuleSettings.ApplicationSettingsFile))
            {   // application settings file not exist - create default project
                CreateDefaultProject();
                ApplicationSettings.Save(ModuleSettings.ApplicationSettingsFile);
                return false;
            }
            readApplicationSettings(); // read used project from settings. If the project is specified - load this one.
            // The start-up option decides between the last project, a chosen file and (EmptyProject)
            // an empty project.
            if (ApplicationSettings.General.InitialProjectOp == MI2ApplicationGeneralSettings.ObmenoInitialProjectOption.LastProject)
            {
                LoadLastProject();
            }
            else if (ApplicationSettings.General.InitialProjectOp == MI2ApplicationGeneralSettings.ObmenoInitialProjectOption.SelectedProject)
            {
                LoadProjectOrCreateDefault(ApplicationSettings.General.InitialProjectPath);
            }
            else
            {
                CreateDefaultProject();
            }
            return true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void readApplicationSettings()
        {
            // This guard makes the output MRU list and the mute state load from the settings only
            // once. It applies however many callers reach this method.
            if (!m_AppSettingsRead)
            {
                m_AppSettingsRead = true;
                MI2OutputSettings.MRUList.LoadFromList(ApplicationSettings.OutputMRUList);
                // This assignment goes through the property, so the encoders are muted and the
                // mute listeners are told.
                MuteAll = ApplicationSettings.General.Mute;  
            }      
        }
        
        #region Manager implementation

        /// <summary>
        /// Initializes the Manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean Initialize()
        {
            #region Load output names

            m_OutputDeviceNames = new List<string>();
            m_OutputDeviceNames.Add(DefaultLanguageData.Output_Name_BMDuo2);
            m_OutputDeviceNames.Add(DefaultLanguageData.Output_Name_DuoHD);
            m_OutputDeviceNames.Add(DefaultLanguageData.Output_Name_UltraStudioHD);
            m_OutputDeviceNames.Add(DefaultLanguageData.Output_Name_UltraStudioShuttle);

            #endregion

            #region Load input names and encoders

            m_MISources = new MISourcesStandIn();
            m_MISources.LoadDefaultSystemDevices();

            ArrayList encoders = new ArrayList();
            Plugins encInfo;
            IMIEncoder currentPlugin;
            for (int i = 0; i < ModuleSettings.Plugins.Length; i++)
            {
                currentPlugin = null;
                encInfo = ModuleSettings.Plugins[i];
                // Only unmanaged (COM) plugins are created. Managed entries are skipped, and so is
                // any plugin whose creation returns null.
                if (!encInfo.Managed)
                {   // only COM encoders now will be used
                    currentPlugin = Plugins.Create(encInfo.ProgramID);
                }
                if (currentPlugin != null)
                {
                    encoders.Add(currentPlugin);
                }
            }
            // Without any encoder plugin, set-up stops here, before the recent-projects list is
            // loaded from its file.
            if (encoders.Count == 0)
            {
                return false;
            }

            // facultative to check if all encoders are able to create an common source pool => for all must be true
            for (int i = 0; i < encoders.Count; i++)
            {
                // Each plugin instance is only used to join the common source pool. It is then
                // disposed, and its COM references are released at once.
                IMIEncoder encoder = (IMIEncoder)encoders[i];
                encoder.SetCommonSourcePool(m_MISources, true);
                encoder.Dispose();
                ObmenoCOMHelper.RemoveAllComReferences(encoder);
            }
            #endregion

            // recent projects
            m_RecentProjectsFile = Path.Combine(ModuleSettings.AppDataFolder, ModuleSettings.RecentProjectsFileName);
            m_RecentProjects = new ObmenoMRUList();
            // The recent-projects list keeps at most 10 entries.
            m_RecentProjects.MaxRecords = 10;
            m_RecentProjects.LoadFromFile(m_RecentProjectsFile);

            // Every change to the recent list is written straight back to its file.
            m_RecentProjects.CollectionChanged += new Action<ObmenoMRUList>(RecentProjects_CollectionChanged);

            return true;
        }

        public event System.EventHandler<EncoderEventArgs> OnEncoderAdded;

        public event System.EventHandler<EncoderEventArgs> OnEncoderRemoved;

        public event System.EventHandler<EncoderEventArgs> OnEncoderEdited;

        public event System.EventHandler<EncoderEventArgs> OnCurrentEncoderChanged;

        public event System.EventHandler<SourceEventArgs> OnSourceAdded;

        public event System.EventHandler<SourceEventArgs> OnSourceRemoved;

        public event System.EventHandler<ParameterEventArgs> OnSourceParameterUpdate;

        public event System.EventHandler ApplicationSettingsChanged;

        public event MI2Handler OnModeChange;

        public event MI2Handler OnMuteChanged;

        public event MI2ProjectHandler ProjectClosed;

        public event MI2ProjectHandler OnProjectSaved;

        public event MI2ProjectHandler ProjectOpened;

        private bool m_isLoadingProject;

        /// <summary>
        /// Get if the manager is loading a project.
        /// </summary>
        public bool IsLoadingProject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_isLoadingProject;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                m_isLoadingProject = value;
            }
        }

        /// <summary>
        /// Gets and sets the Invoker control.
        /// </summary>
        public Control Invoker
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Invoker;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Invoker = value;
                // setup encoders
                IIngestEncoder[] encoders = Encoders;
                // The new invoker is pushed only to encoders that already exist and have a
                // scheduler.
                for (int i = 0; i < encoders.Length; i++)
                {
                    if (encoders[i].Scheduler != null)
                    {
                        encoders[i].Scheduler.Invoker = m_Invoker;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the property wrapper for Plugin manager.
        /// </summary>
        public IPluginHost PluginManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ServiceLocator.GetService<IPluginHost>();
            }
        }

        /// <summary>
        /// Gets or sets an outside control delegate method that returns an integer number.
        /// This method can be assigned to Manager in an outer module (plugin) that will control the module by the pulling control technique.
        /// </summary>
        public Function<int> ControlMethod
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_ControlMethod;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                m_ControlMethod = value;
            }
        }

        /// <summary>
        /// Gets or sets an outside control delegate method that returns a bool value with the output string.
        /// This method can be assigned to Manager in an outer module (plugin) that will control the module by the advanced pulling control technique.
        /// </summary>
        public Function<bool, string> AdvancedControlMethod
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_AdvancedControlMethod;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_AdvancedControlMethod = value;
            }
        }

        /// <summary>
        /// Gets and sets an instance of the resource management.
        /// </summary>
        public MI2ResourceManager Resource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Resource;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Resource = value;
            }
        }

        /// <summary>
        /// Gets a wrapper for Encoders.
        /// </summary>
        public IIngestEncoder[] Encoders
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This returns a copy, so callers can loop over it while encoders are being added
                // or removed.
                return m_MI2Encoders.ToArray();
            }
        }

        /// <summary>
        /// Gets a number of the created encoders.
        /// </summary>
        public int EncoderCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_MI2Encoders.Count;
            }
        }

        /// <summary>
        /// Gets a wrapper for Sources.
        /// </summary>
        public MISources Sources
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_MISources;
            }
        }

        /// <summary>
        /// Gets a list of output names.
        /// </summary>
        public List<string> OutputDeviceNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_OutputDeviceNames;
            }
        }

        /// <summary>
        /// Gets and sets a reference to the current encoder.
        /// </summary>
        public IIngestEncoder CurrentEncoder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_CurrentEncoder;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setting the same encoder again does nothing, so no change event is raised.
                if (value == m_CurrentEncoder) return;

                m_CurrentEncoder = value;

                if (OnCurrentEncoderChanged != null)
                {
                    // The audio is rerouted so that the new current encoder becomes the audible
                    // one.
                    OnCurrentEncoderChanged(this, new EncoderEventArgs(m_CurrentEncoder));
                    SetAudio();
                }
            }
        }

        /// <summary>
        /// Gets and sets a property wrapper for current project's settings.
        /// </summary>
        public ProjectSettings ProjectSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_ProjectSettings;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_ProjectSettings = value;
            }
        }

        /// <summary>
        /// Gets and sets a property wrapper for the application settings.
        /// </summary>
        public ApplicationSettings ApplicationSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_ApplicationSettings;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_ApplicationSettings = value;
            }
        }

        /// <summary>
        /// Gets a wrapper for MI2 Counters.
        /// </summary>
        public MI2Counters Counters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Counters;
            }
        }

        /// <summary>
        /// Gets and sets a property wrapper for the application mode.
        /// </summary>
        public Modes Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Mode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Mode = value;

                if (null != OnModeChange)
                {
                    OnModeChange(null);
                }
            }
        }

        /// <summary>
        /// Gets the list of recently used projects
        /// </summary>
        public ObmenoMRUList RecentProjects
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_RecentProjects;
            }
        }

        /// <summary>
        /// Gets a list of available video input sources.
        /// </summary>
        /// <returns>An array filled with data for available video input sources.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public _MISource[] GetVideoSources()
        {
            // The count is a ushort, so at most 65535 sources are listed. The list is filled by
            // index from the source pool.
            ushort count = Sources.VideoSourceCount;
            List<_MISource> sources = new List<_MISource>(count);
            for (ushort i = 0; i < count; i++)
            {
                _MISource source = new _MISource();
                Sources.GetVideoSource(i, ref source);
                sources.Add(source);
            }
            return sources.ToArray();
        }

        /// <summary>
        /// Gets a list of available audio input sources.
        /// </summary>
        /// <returns>An array filled with data for available audio input sources.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public _MISource[] GetAudioSources()
        {
            ushort count = Sources.AudioSourceCount;
            List<_MISource> sources = new List<_MISource>(count);
            for (ushort i = 0; i < count; i++)
            {
                _MISource source = new _MISource();
                Sources.GetAudioSource(i, ref source);
                sources.Add(source);
            }
            return sources.ToArray();
        }

        /// <summary>
        /// Finds the source.
        /// </summary>        
        /// <param name="sett">The source info.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public _MISource? FindSource(MI2EncoderSourceSettings sett)
        {
            _MISource[] sources;
            // A value of 1 selects the video sources, and any other value the audio sources. The
            // first case-insensitive display-name match is returned, or null when none matches.
            if (sett.VideoSource == 1)
            {
                sources = GetVideoSources();
            }
            else
            {
                sources = GetAudioSources();
            }

            if (sources.Length == 0)
            {
                return null;
            }

            for (int i = 0; i < sources.Length; i++)
            {
                if (String.Compare(sources[i].DisplayName, sett.DisplayName, true) == 0)
                {
                    return sources[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a list of available video output sources.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<_MISource> GetOutputSources()
        {
            _MISource[] sources = GetVideoSources();
            List<_MISource> outputs = new List<_MISource>(sources.Length);
            _MISource source;
            for (int i = 0; i < sources.Length; i++)
            {
                source = sources[i];
                // Inherited sources, and sources whose references are all in use, cannot be
                // offered as outputs.
                if (source.Inherited == 1)
                {
                    continue;
                }
                if (source.MaxReference == source.ReferenceCount)
                {
                    continue;
                }
                for (int j = 0; j < m_OutputDeviceNames.Count; j++)
                {
                    // A source counts as an output when its friendly name contains one of the
                    // known output device names, ignoring case. Its name is then shortened, and it
                    // is added once.
                    if (source.FriendlyName.IndexOf(m_OutputDeviceNames[j], StringComparison.InvariantCultureIgnoreCase) > -1)
                    {
                        source.FriendlyName = EncoderHelper.GetOutputSourceName(source.FriendlyName);
                        outputs.Add(source);
                        break;
                    }
                }
            }
            return outputs;
        }

        /// <summary>
        /// Gets an output count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetOutputSourceCount()
        {
            List<_MISource> outputs = GetOutputSources();
            return outputs.Count;
        }


        /// <summary>
        /// Creates an encoder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IIngestEncoder CreateEncoder()
        {
            // The newly created encoder is kept as the temporary encoder. The ID-based queries
            // below answer only for this encoder until the next Create.
            m_TempEncoder = m_EncoderFactory.Create();           
            return m_TempEncoder;
        }

        /// <summary>
        /// Creates an encoder.
        /// </summary>
        /// <param name="_settings">Encoder settings which the encoder is created with.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IIngestEncoder CreateEncoder(MI2EncoderSettings _settings)
        {
            m_TempEncoder = m_EncoderFactory.Create(_settings);             
            return m_TempEncoder;
        }

        /// <summary>
        /// Checks the license and then opens the Add Encoder dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEncoder()
        {
            if (!CheckAddEncoder())
            {
                return;
            }

            // The dialog returns null when the user cancels, and then nothing is added.
            IIngestEncoder encoder = m_UIService.ShowAddEncoder();

            if (encoder == null) return;

            AddEncoder(encoder);

            #region default presets
            // if default presets are defined add it to created encoder

            if (ApplicationSettings.DefaultPresets.Preset1.Active && File.Exists(ApplicationSettings.DefaultPresets.Preset1.Filename))
                encoder.AddProfile(ApplicationSettings.DefaultPresets.Preset1.Filename);

            // Each active default preset is added as a profile, but only if its file still exists.
            // Missing preset files are skipped without a message.
            if (ApplicationSettings.DefaultPresets.Preset2.Active && File.Exists(ApplicationSettings.DefaultPresets.Preset2.Filename))
                encoder.AddProfile(ApplicationSettings.DefaultPresets.Preset2.Filename);

            if (ApplicationSettings.DefaultPresets.Preset3.Active && File.Exists(ApplicationSettings.DefaultPresets.Preset3.Filename))
                encoder.AddProfile(ApplicationSettings.DefaultPresets.Preset3.Filename);

            #endregion

            // The newly added encoder is made current, and this also reapplies the audio routing.
            CurrentEncoder = encoder;
        }

        /// <summary>
        /// Renames the encoder in accordance with the MI2Engine's implementation.
        /// </summary>
        /// <param name="_encoder">The encoder being renamed.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenameEncoder(IIngestEncoder _encoder)
        {
            StringCollection encodersID = new StringCollection();   //init
            string name = _encoder.Name;
            int index = 1;          // We are starting with the number ONE not ZERO!
            for (int i = 0, count = (m_MI2Encoders.Count); i < count; i++)
            {
                // The encoder being renamed is excluded from the comparison. An edit that keeps
                // the same name then does not count as a duplicate of itself.
                if (m_MI2Encoders[i].ID != _encoder.ID)
                {
                    encodersID.Add(m_MI2Encoders[i].Name);
                }
            }
            // A null name is not trimmed. It is assigned back as it is, because neither branch
            // below matches it.
            if (name != null)
            {
                name = name.Trim();
            }

            string defaultEncoderNameFormat = null;	// store default-encoder-name format 
            // A blank name (after trimming) is replaced by the UI's default name format, numbered
            // from 1 upward.
            if (name == "")
            {
                defaultEncoderNameFormat = m_UIService.DefaultEncoderNameFormat;
            }
	        else if (encodersID.Contains(name))
	        {
                // A name already used by another encoder gets a two-digit suffix in parentheses.
                // Numbering starts at 2, so the unchanged name stands as the first instance.
                defaultEncoderNameFormat = name + " (" + "{0:" + "D2" + "})";
		        index = 2;	// set first duplicate number as two because we have to following format: - encoder??, encoder??(01), encoder(02), encoder(03), etc.
	        }

            // The index is increased until the formatted name is unused. Example: if the formatted
            // names for 2 and 3 are both taken, 4 is used.
            if (defaultEncoderNameFormat != null)
            {
                // find our last - unique number
                for (; encodersID.Contains(string.Format(defaultEncoderNameFormat, index)); index++)
                {
                    ;
                }                				

                // handle the user - entered name
                name = string.Format(defaultEncoderNameFormat, index);
            }	

            _encoder.Name = name;
        }

        /// <summary>
        /// Adds an encoder.
        /// </summary>
        /// <param name="_encoder">An encoder to add.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IIngestEncoder AddEncoder(IIngestEncoder _encoder)
        {
            // The license or limit check runs again here, so encoders added from code or project
            // loading are also gated.
            if (!CheckAddEncoder())
            {
                return null;
            }

            // A null encoder is not added, and null is returned to the caller.
            if (_encoder != null)
            {
                RenameEncoder(_encoder);
                m_MI2Encoders.Add(_encoder);

                m_Reports.Information(_encoder.Name, m_Language.GetStatement(TransID.General, TransID.Added));

                if (OnEncoderAdded != null)
                {
                    OnEncoderAdded(this, new EncoderEventArgs(_encoder));
                }

                // The first encoder added to an empty set becomes current. Later additions leave
                // the selection alone.
                if (m_CurrentEncoder == null)
                {
                    CurrentEncoder = _encoder;
                }
            }
            return _encoder;
        }

        /// <summary>
        /// Removes the specified encoder.
        /// </summary>
        /// <param name="_encoder">The encoder being removed.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RemoveEncoder(IIngestEncoder _encoder)
        {
            // The encoder is stopped before it leaves the list, so it does not stay capturing
            // after it is no longer managed.
            _encoder.Stop();

            m_MI2Encoders.Remove(_encoder);

            if (OnEncoderRemoved != null)
            {
                OnEncoderRemoved(this, new EncoderEventArgs(_encoder));
            }

            m_Reports.Information(_encoder.Name, m_Language.GetStatement(TransID.General, TransID.Removed));

            // The current encoder is compared by ID. Clearing it goes through the property, so
            // listeners are notified and the audio is updated.
            if (m_CurrentEncoder != null && m_CurrentEncoder.ID == _encoder.ID)
            {
                CurrentEncoder = null;
            }

            // Release MI2 encoder
            _encoder.Suicide();
            _encoder = null;

            return true;
        }

        /// <summary>
        /// Shows the dialog for confirmation of removing the current encoder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveEncoder()
        {
            if (m_UIService.MessageBox.Show(m_Language.GetStatement(TransID.General, TransID.QueryRemoveEnc), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                RemoveEncoder(m_CurrentEncoder);
            }
        }

        /// <summary>
        /// Removes all the encoders. Dialog window (if enabled) informs the user that this action will destroy the current project.
        /// </summary>
        /// <param name="_showConfirmDialog">A value indicating whether a dialog should or shouldn't be displayed.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAllEncoders(bool _showConfirmDialog)
        {
            // The question is only shown when prompts are enabled and the caller asks for it.
            // Answering No leaves every encoder in place.
            if (!m_ApplicationSettings.General.DontPrompt
                &&  _showConfirmDialog
                &&  m_UIService.MessageBox.Show(m_Language.GetStatement(TransID.General, TransID.QueryRemoveAllEnc), MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            // The first element is removed until the list is empty, because each call shrinks the
            // list. DoEvents lets the UI handle every removal event before the next one.
            while (m_MI2Encoders.Count > 0)
            {
                RemoveEncoder(m_MI2Encoders[0]);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Removes all the encoders. Dialog window (if enabled) informs the user that this action will destroy the current project.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAllEncoders()
        {
            RemoveAllEncoders(false);
        }

        /// <summary>
        /// Turns off sound for all encoders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SoundOff()
        {
            foreach (IIngestEncoder encoder in m_MI2Encoders)
            {
                encoder.Mute = true;
            }
        }

        /// <summary>
        /// Sets all the sound volume for all encoders depending on the mute flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAudio()
        {
            foreach (IIngestEncoder encoder in m_MI2Encoders)
            {
                // Only the current encoder is audible, unless everything is muted. With no current
                // encoder, all encoders are muted.
                if (m_bMuteAll)
                {
                    encoder.Mute = true;    
                }
                else if (m_CurrentEncoder != null)
                {                    
                    if (encoder.ID == m_CurrentEncoder.ID)
                    {
                        encoder.Mute = false;                       
                    }
                    else
                    {
                        encoder.Mute = true;                        
                    }
                }
                else
                {
                    encoder.Mute = true;  
                }
            }
        }

        /// <summary>
        /// Starts all encoders - does not puts any action resp. does not guarantee any capture 
        /// beginning due to encoder error and it does not take account of errors
        /// </summary>
        /// <see cref="IIngestEncoder.Run"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean StartAll()
        {
            IList<IIngestEncoder> suitableEncoders;

            suitableEncoders = getSuitableEncodersForRun();

            if (suitableEncoders.Count == 0)
            {   // no encoders for this action
                return false;
            }
            // A single encoder needs no common time, so it is run directly and the timecode lookup
            // is skipped.
            if (suitableEncoders.Count == 1)
            {   // only one encoder - start without specified time
                suitableEncoders[0].Run();
                return true;
            }
            // Timed start is only tried when the sync option is on and every plugin implements the
            // timed-operations interface. Otherwise the encoders are started one by one on local
            // time.
            if (ApplicationSettings.EncodeCardSettings.SyncEncoderActions &&
                isAllEncodersSupportTimedOperations(suitableEncoders))
            {   // all encoders support timed start - try to set up timed operation
                _MIEncoderTimeSourcesFlags sourceType = this.getBestTCSourceForAllEncoders(suitableEncoders);
                _MITime tc = this.getNearestTCForAllEncoders(suitableEncoders, sourceType);

                for (int i = 0; i < suitableEncoders.Count; i++)
                {
                    // An encoder that offers no time source cannot take a scheduled start. It is
                    // started immediately and a warning is logged, so it may begin slightly apart
                    // from the others.
                    int supSource = (int)((IMIEncoderTimedOperations)suitableEncoders[i].EncoderPlugin).AvailableTimeSources;

                    if (supSource == 0)
                    {   // this encoder doesn't have any supported source for TCSync - use Run method
                        suitableEncoders[i].Run();
                        m_Reports.Warning(suitableEncoders[i].Name, m_Language.GetStatement(TransID.General, TransID.SyncStartNotAvailable));
                    }
                    else
                    {
                        suitableEncoders[i].RunAt(sourceType, tc);
                    }
                }
                return true;
            }

            // if we are here local encoder time is used - start encoders sequencial
            for (int i = 0; i < suitableEncoders.Count; i++)
            {
                suitableEncoders[i].Run();
                // The short pause spaces out the sequential starts, so each one is issued 10 ms
                // after the previous.
                Thread.Sleep(10);
            }
            bool status = true;
            // The result is true only if every encoder already reports capturing straight after
            // the starts. One that is still starting makes the result false, even if it begins
            // capturing later.
            for (int i = 0; i < suitableEncoders.Count; i++)
            {
                if (suitableEncoders[i].EncoderState != _MIEncoderState.ES_Runned)
                {
                    status = false;
                    break;
                }
            }
            return status;
        }
        /// <summary>
        /// Starts synchronously all encoders - does not puts any action resp. does not guarantee any capture 
        /// beginning due to encoder error and it does not take account of errors
        /// </summary>
        /// <param name="tcType">The time code source type.</param>
        /// <param name="tcValue">The time at which to perform the action.</param>
        /// <see cref="IIngestEncoder.Run"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean StartAllSync(_MIEncoderTimeSourcesFlags tcType, _MITime tcValue)
        {
            IList<IIngestEncoder> suitableEncoders;

            suitableEncoders = getSuitableEncodersForRun();

            if (suitableEncoders.Count == 0)
            {   // no encoders for this action
                return false;
            }
            // The caller supplies the time source and time. No capability check is made here, and
            // each encoder's RunAt gets the same values.
            for (int i = 0; i < suitableEncoders.Count; i++)
            {
                suitableEncoders[i].RunAt(tcType, tcValue);
            }
            return true;
        }

        /// <summary>
        /// Stops all the encoders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopAll()
        {
            IList<IIngestEncoder> suitableEncoders;

            suitableEncoders = getSuitableEncodersForStop();

            if (suitableEncoders.Count == 0)
            {   // no encoders for this action
                return;
            }
            if (suitableEncoders.Count == 1)
            {   // only one encoder - stop without specified time
                suitableEncoders[0].Stop();
                return;
            }
            if (ApplicationSettings.EncodeCardSettings.SyncEncoderActions
                 && isAllEncodersSupportTimedOperations(suitableEncoders))
            {   // all encoders support timed operations - try to set up timed operation
                _MIEncoderTimeSourcesFlags sourceType = getBestTCSourceForAllEncoders(suitableEncoders);
                _MITime tc = getNearestTCForAllEncoders(suitableEncoders, sourceType);

                for (int i = 0; i < suitableEncoders.Count; i++)
                {
                    int supSource = (int)((IMIEncoderTimedOperations)suitableEncoders[i].EncoderPlugin).AvailableTimeSources;

                    if (supSource == 0)
                    {   // this encoder doesn't have any supported source for TCSync - use Stop method
                        suitableEncoders[i].Stop();
                        m_Reports.Warning(suitableEncoders[i].Name, DefaultLanguageData.TC_Sync_Not_Available);
                    }
                    else
                    {
                        suitableEncoders[i].StopAt(sourceType, tc);
                    }
                }
                return;
            }
            for (int i = 0; i < suitableEncoders.Count; i++)
            {
                suitableEncoders[i].Stop();
            }
        }
        /// <summary>
        /// Stops synchronously all the encoders.
        /// </summary>
        /// <param name="tcType">The time code source type.</param>
        /// <param name="tcValue">The time at which to perform the action.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean StopAllSync(_MIEncoderTimeSourcesFlags tcType, _MITime tcValue)
        {
            IList<IIngestEncoder> suitableEncoders;

            suitableEncoders = getSuitableEncodersForStop();

            if (suitableEncoders.Count == 0)
            {   // no encoders for this action
                return false;
            }
            for (int i = 0; i < suitableEncoders.Count; i++)
            {
                suitableEncoders[i].StopAt(tcType, tcValue);
            }
            return true;
        }

        /// <summary>
        /// Pauses all the encoders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PauseAll()
        {
            IList<IIngestEncoder> suitableEncoders;

            suitableEncoders = getSuitableEncodersForPause();

            if (suitableEncoders.Count == 0)
            {   // no encoders for this action
                return;
            }
            if (suitableEncoders.Count == 1)
            {   // only one encoder - pause without specified time
                suitableEncoders[0].Pause();
                return;
            }
            if (ApplicationSettings.EncodeCardSettings.SyncEncoderActions
                 && isAllEncodersSupportTimedOperations(suitableEncoders))
            {   // all encoders support timed operations - try to set up timed operation
                _MIEncoderTimeSourcesFlags sourceType = getBestTCSourceForAllEncoders(suitableEncoders);
                _MITime tc = getNearestTCForAllEncoders(suitableEncoders, sourceType);

                for (int i = 0; i < suitableEncoders.Count; i++)
                {
                    int supSource = (int)((IMIEncoderTimedOperations)suitableEncoders[i].EncoderPlugin).AvailableTimeSources;

                    if (supSource == 0)
                    {   // this encoder doesn't have any supported source for TCSync - use Pause method
                        suitableEncoders[i].Pause();
                        m_Reports.Warning(suitableEncoders[i].Name, m_Language.GetStatement(TransID.General, TransID.PauseNotAvaliable));
                    }
                    else
                    {
                        suitableEncoders[i].PauseAt(sourceType, tc);
                    }
                }
                return;
            }
            for (int i = 0; i < suitableEncoders.Count; i++)
            {
                suitableEncoders[i].Pause();
            }
        }
        /// <summary>
        /// Pauses synchronously all the encoders.
        /// </summary>
        /// <param name="tcType">The time code source type.</param>
        /// <param name="tcValue">The time at which to perform the action.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean PauseAllSync(_MIEncoderTimeSourcesFlags tcType, _MITime tcValue)
        {
            IList<IIngestEncoder> suitableEncoders;

            suitableEncoders = getSuitableEncodersForPause();

            if (suitableEncoders.Count == 0)
            {   // no encoders for this action
                return false;
            }
            for (int i = 0; i < suitableEncoders.Count; i++)
            {
                suitableEncoders[i].PauseAt(tcType, tcValue);
            }
            return true;
        }

        /// <summary>
        /// Resumes all the encoders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResumeAll()
        {
            IList<IIngestEncoder> suitableEncoders;

            suitableEncoders = getSuitableEncodersForResume();

            if (suitableEncoders.Count == 0)
            {   // no encoders for this action
                return;
            }
            if (suitableEncoders.Count == 1)
            {   // only one encoder - resume without specified time
                // Resume is done with Run, and only for an encoder that is still paused when this
                // line is reached.
                if (suitableEncoders[0].EncoderState == _MIEncoderState.ES_Paused)
                {
                    suitableEncoders[0].Run();
                }
                return;
            }
            if (ApplicationSettings.EncodeCardSettings.SyncEncoderActions
                 && isAllEncodersSupportTimedOperations(suitableEncoders))
            {   // all encoders support timed operations - try to set up timed operation
                _MIEncoderTimeSourcesFlags sourceType = getBestTCSourceForAllEncoders(suitableEncoders);
                _MITime tc = getNearestTCForAllEncoders(suitableEncoders, sourceType);

                for (int i = 0; i < suitableEncoders.Count; i++)
                {
                    // The state is checked again per encoder, because it may have changed since
                    // the list was built. Only paused encoders are resumed.
                    if (suitableEncoders[i].EncoderState == _MIEncoderState.ES_Paused)
                    {
                        int supSource = (int)((IMIEncoderTimedOperations)suitableEncoders[i].EncoderPlugin).AvailableTimeSources;

                        if (supSource == 0)
                        {   // this encoder doesn't have any supported source for TCSync - use Run method
                            suitableEncoders[i].Run();
                            m_Reports.Warning(suitableEncoders[i].Name, m_Language.GetStatement(TransID.General, TransID.ResumeNotAvaliable));
                        }
                        else
                        {
                            suitableEncoders[i].RunAt(sourceType, tc);
                        }
                    }
                }
                return;
            }
            for (int i = 0; i < suitableEncoders.Count; i++)
            {
                if (suitableEncoders[i].EncoderState == _MIEncoderState.ES_Paused)
                {
                    suitableEncoders[i].Run();
                }
            }
        }

        /// <summary>
        /// Splits all the encoders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SplitAll()
        {
            IList<IIngestEncoder> suitableEncoders;

            suitableEncoders = getSuitableEncodersForSplit();

            if (suitableEncoders.Count == 0)
            {   // no encoders for this action
                return;
            }
            if (suitableEncoders.Count == 1)
            {   // only one encoder - split without specified time
                suitableEncoders[0].Split();
                return;
            }
            if (ApplicationSettings.EncodeCardSettings.SyncEncoderActions
                 && isAllEncodersSupportTimedOperations(suitableEncoders))
            {   // all encoders support timed operations - try to set up timed operation
                _MIEncoderTimeSourcesFlags sourceType = getBestTCSourceForAllEncoders(suitableEncoders);
                _MITime tc = getNearestTCForAllEncoders(suitableEncoders, sourceType);

                for (int i = 0; i < suitableEncoders.Count; i++)
                {
                    int supSource = (int)((IMIEncoderTimedOperations)suitableEncoders[i].EncoderPlugin).AvailableTimeSources;

                    if (supSource == 0)
                    {   // this encoder doesn't have any supported source for TCSync - use Split method
                        suitableEncoders[i].Split();
                        m_Reports.Warning(suitableEncoders[i].Name, m_Language.GetStatement(TransID.General, TransID.SplitNotAvailable));
                    }
                    else
                    {
                        suitableEncoders[i].SplitAt(sourceType, tc);
                    }
                }
                return;
            }
            for (int i = 0; i < suitableEncoders.Count; i++)
            {
                suitableEncoders[i].Split();
                // This spaces the unsynchronised splits 10 ms apart, as for the sequential start.
                Thread.Sleep(10);
            }
        }
        /// <summary>
        /// Splits synchronously all the encoders.
        /// </summary>
        /// <param name="tcType">The time code source type.</param>
        /// <param name="tcValue">The time at which to perform the action.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean SplitAllSync(_MIEncoderTimeSourcesFlags tcType, _MITime tcValue)
        {
            IList<IIngestEncoder> suitableEncoders;

            suitableEncoders = getSuitableEncodersForSplit();

            if (suitableEncoders.Count == 0)
            {   // no encoders for this action
                return false;
            }
            for (int i = 0; i < suitableEncoders.Count; i++)
            {
                suitableEncoders[i].SplitAt(tcType, tcValue);
            }
            return true;
        }

        /// <summary>
        /// Edits an encoder according encoder's location.
        /// </summary>
        /// <param name="_encoder">The encoder being edited.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EditEncoder(IIngestEncoder _encoder)
        {
            if (m_UIService.EditEncoder(_encoder))
            {
                RenameEncoder(_encoder);

                if (OnEncoderEdited != null)
                {
                    OnEncoderEdited(this, new EncoderEventArgs(_encoder));
                }
            }
        }

        /// <summary>
        /// Edits the current encoder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EditEncoder()
        {
            EditEncoder(m_CurrentEncoder);
        }

        /// <summary>
        /// Gets list of encoders ready to run.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IIngestEncoder> getSuitableEncodersForRun()
        {
            _MIEncoderState state;
            List<IIngestEncoder> encList = new List<IIngestEncoder>(m_MI2Encoders.Count);

            for (int i = 0; i < m_MI2Encoders.Count; i++)
            {
                state = m_MI2Encoders[i].EncoderState;

                // An encoder may start from waiting-for-space, freshly created (OK) or paused
                // states. Capturing or failed encoders are left out.
                if (state == _MIEncoderState.ES_Prepared     // pripraven k nahravani po uvolneni mista
                    || state == _MIEncoderState.ES_Stopped               // prave vytvoren - ilogicke - nelze detekovat chybu v HW
                    || state == _MIEncoderState.ES_Paused)          // pozastaveno na komendu z hadaci konzole
                {
                    // An encoder is only started when it has a video size or at least one audio
                    // channel. An encoder with neither would capture nothing.
                    if (m_MI2Encoders[i].VideoDimension.Width != 0 || m_MI2Encoders[i].GetAudioChannelCount() != 0)
                    {
                        encList.Add(m_MI2Encoders[i]);
                    }
                }
            }
            return encList;
        }

        /// <summary>
        /// Gets list of encoders prepared to be stoped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IIngestEncoder> getSuitableEncodersForStop()
        {
            _MIEncoderState state;
            List<IIngestEncoder> encList = new List<IIngestEncoder>(m_MI2Encoders.Count);

            for (int i = 0; i < m_MI2Encoders.Count; i++)
            {
                state = m_MI2Encoders[i].EncoderState;

                // Both capturing and paused encoders can be stopped. Split and pause accept only
                // capturing ones, and resume accepts only paused ones.
                if (state == _MIEncoderState.ES_Runned        // nahravani
                    || state == _MIEncoderState.ES_Paused)          // pozastaveno na komendu z hadaci konzole
                {
                    encList.Add(m_MI2Encoders[i]);
                }
            }
            return encList;
        }

        /// <summary>
        /// Gets list of encoders prepared to be splitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IIngestEncoder> getSuitableEncodersForSplit()
        {
            _MIEncoderState state;
            List<IIngestEncoder> encList = new List<IIngestEncoder>(m_MI2Encoders.Count);

            for (int i = 0; i < m_MI2Encoders.Count; i++)
            {
                state = m_MI2Encoders[i].EncoderState;

                if (state == _MIEncoderState.ES_Runned)     // nahravani
                {
                    encList.Add(m_MI2Encoders[i]);
                }
            }
            return encList;
        }

        /// <summary>
        /// Gets list of encoders prepared to be paused.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IIngestEncoder> getSuitableEncodersForPause()
        {
            _MIEncoderState state;
            List<IIngestEncoder> encList = new List<IIngestEncoder>(m_MI2Encoders.Count);

            for (int i = 0; i < m_MI2Encoders.Count; i++)
            {
                state = m_MI2Encoders[i].EncoderState;

                if (state == _MIEncoderState.ES_Runned)        // nahravani
                {
                    encList.Add(m_MI2Encoders[i]);
                }
            }
            return encList;
        }

        /// <summary>
        /// Gets list of encoders prepared to be resumed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IIngestEncoder> getSuitableEncodersForResume()
        {
            _MIEncoderState state;
            List<IIngestEncoder> encList = new List<IIngestEncoder>(m_MI2Encoders.Count);

            for (int i = 0; i < m_MI2Encoders.Count; i++)
            {
                state = m_MI2Encoders[i].EncoderState;

                if (state == _MIEncoderState.ES_Paused)        // pozastaveno na komendu z hadaci konzole
                {
                    encList.Add(m_MI2Encoders[i]);
                }
            }
            return encList;
        }

        /// <summary>
        /// Checks whether all encoders support timed operations.
        /// </summary>
        /// <param name="encList">List of encoders to be evaluated</param>
        /// <returns>True if all encoders support timed operations</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean isAllEncodersSupportTimedOperations(IList<IIngestEncoder> encList)
        {
            for (int i = 0; i < encList.Count; i++)
            {
                if (!(encList[i].EncoderPlugin is IMIEncoderTimedOperations))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Evaluates source of timecodes for all encoders.
        /// </summary>
        /// <param name="encList">List of encoders to be evaluated</param>
        /// <returns>A flag that informs us what source of timecodes is available.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private _MIEncoderTimeSourcesFlags getBestTCSourceForAllEncoders(IList<IIngestEncoder> encList)
        {
            // test if we can use counterTC or videoframenum for all encoders 
            bool isAvailableCounterTC = true;
            bool isAvailableVideoFrameNumTC = true;
            // Encoders that report no time source are left out of the vote. Each remaining encoder
            // can only clear a flag, so a source survives only if every encoder with time sources
            // offers it.
            for (int i = 0; i < encList.Count; i++)
            {
                int availableSources = (int)((IMIEncoderTimedOperations)encList[i].EncoderPlugin).AvailableTimeSources;

                if (availableSources == 0)
                {
                    continue;
                }
                // The plugin reports its time sources as an int bit mask. The cast lets single
                // flags be tested with a bitwise AND.
                _MIEncoderTimeSourcesFlags enc_flg = (_MIEncoderTimeSourcesFlags)availableSources;
                isAvailableCounterTC = isAvailableCounterTC && ((enc_flg & _MIEncoderTimeSourcesFlags.TC_Embedded) == _MIEncoderTimeSourcesFlags.TC_Embedded);
                isAvailableVideoFrameNumTC = isAvailableVideoFrameNumTC && ((enc_flg & _MIEncoderTimeSourcesFlags.TC_External) == _MIEncoderTimeSourcesFlags.TC_External);
            }
            // test if time codes on all encoders are nearly to each other 
            List<_MITime> tcNearest = new List<_MITime>(encList.Count);
            if (isAvailableCounterTC)
            {
                for (int i = 0; i < encList.Count; i++)
                {
                    int availableSources = (int)((IMIEncoderTimedOperations)encList[i].EncoderPlugin).AvailableTimeSources;

                    if (availableSources == 0)
                    {
                        continue;
                    }

                    _MITime tc = ((IMIEncoderTimedOperations)encList[i].EncoderPlugin).GetLastSampleTime(_MIEncoderTimeSourcesFlags.TC_Embedded);

                    // A negative frame count means this encoder has no usable sample time for this
                    // source yet. That drops the whole source and moves on to the next candidate.
                    if (tc.Frames < 0)
                    {
                        isAvailableCounterTC = false;
                        break;
                    }
                    tcNearest.Add(tc);
                }
                if (isAvailableCounterTC && tcNearest.Count > 0)
                {
                    // The samples are sorted so that the first and last entries are the earliest
                    // and latest. Their difference is the spread across all encoders.
                    tcNearest.Sort(TCExtensions.Compare);
                    // The spread is the latest minus the earliest sample time in milliseconds.
                    // With the limit of 2000, a spread of exactly 2000 ms still passes (Diff <
                    // 2001). Example: samples at 10:00:01.500 and 10:00:03.400 differ by 1900 ms,
                    // so the counter timecode is chosen.
                    Int64 Diff = tcNearest[tcNearest.Count - 1].TotalMiliseconds(100d) - tcNearest[0].TotalMiliseconds(100d);
                    if (Diff < (m_AcceptableTCDifference + 1))
                    {
                        return _MIEncoderTimeSourcesFlags.TC_Embedded;
                    }
                }
            }
            // This is reached when the counter timecode is not offered by all encoders, has no
            // sample, or is too far apart. The frame-number source gets the same checks from a
            // cleared list.
            if (isAvailableVideoFrameNumTC)
            {
                tcNearest.Clear();
                for (int i = 0; i < encList.Count; i++)
                {
                    int availableSources = (int)((IMIEncoderTimedOperations)encList[i].EncoderPlugin).AvailableTimeSources;

                    if (availableSources == 0)
                    {
                        continue;
                    }

                    _MITime tc = ((IMIEncoderTimedOperations)encList[i].EncoderPlugin).GetLastSampleTime(_MIEncoderTimeSourcesFlags.TC_External);

                    if (tc.Frames < 0)
                    {
                        isAvailableVideoFrameNumTC = false;
                        break;
                    }
                    tcNearest.Add(tc);
                }
                if (isAvailableVideoFrameNumTC && tcNearest.Count > 0)
                {
                    tcNearest.Sort(TCExtensions.Compare);
                    Int64 Diff = tcNearest[tcNearest.Count - 1].TotalMiliseconds(100d) - tcNearest[0].TotalMiliseconds(100d);
                    if (Diff < (m_AcceptableTCDifference + 1))
                    {
                        return _MIEncoderTimeSourcesFlags.TC_External;
                    }
                }
            }
            // no standard way to determine time from TimedOperations 
            return _MIEncoderTimeSourcesFlags.TC_SystemClock;
        }

        /// <summary>
        /// Evaluates a tc for synchroniozed action.
        /// </summary>
        /// <param name="encList">List of encoders to be evaluated</param>
        /// <param name="tcType">The time code source type.</param>
        /// <returns>The nearest tc from all encoders.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private _MITime getNearestTCForAllEncoders(IList<IIngestEncoder> encList, _MIEncoderTimeSourcesFlags tcType)
        {
            // This starts from a default time, and any real sample later than it replaces it. With
            // an empty list, this default is returned unchanged.
            _MITime tcNearest = new _MITime();
            if (encList.Count == 0)
            {
                return tcNearest;
            }
            for (int i = 0; i < encList.Count; i++)
            {
                IIngestEncoder encoder = encList[i];
                int availableSources = (int)((IMIEncoderTimedOperations)encoder.EncoderPlugin).AvailableTimeSources;

                if (availableSources == 0)
                {
                    continue;
                }

                _MITime tc = ((IMIEncoderTimedOperations)encoder.EncoderPlugin).GetLastSampleTime(tcType);

                // Both times are compared in frames at the rate of the sample just read. This
                // keeps the latest time seen across encoders, so the scheduled action is not in
                // the past for any of them. Encoders with no time source are skipped.
                if (tc.TotalFrames((double)tc.FrameRateNum / (double)tc.FrameRateDen) > tcNearest.TotalFrames((double)tc.FrameRateNum / (double)tc.FrameRateDen))
                {
                    tcNearest = tc;
                }
            }

            // The configured delay moves the chosen time into the future, so every encoder can be
            // armed before it is reached. It is converted using the first encoder's source frame
            // rate.
            return tcNearest.AddMiliseconds(ApplicationSettings.EncodeCardSettings.SyncEncoderActionsDelay, encList[0].SourceFrameRate);
        }

        /// <summary>
        /// Simulates the settings in the engine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Simulate()
        {
            foreach (IIngestEncoder encoder in Encoders)
            {
                m_Reports.Information(encoder.Name, m_Language.GetStatement(TransID.General, TransID.Added));

                if (OnEncoderAdded != null)
                {
                    OnEncoderAdded(this, new EncoderEventArgs(encoder));
                }

                // Windows need to be updated before next engine's event
                Application.DoEvents();
            }

            // The project events are replayed only when a project exists, so newly attached UI
            // picks up the current state.
            if (ProjectSettings != null)
            {
                SimulateProject();
            }

            if (m_CurrentEncoder != null && OnCurrentEncoderChanged != null)
            {
                OnCurrentEncoderChanged(this, new EncoderEventArgs(m_CurrentEncoder));
            }

            if (null != OnMuteChanged)
            {
                OnMuteChanged(m_bMuteAll);
            }
        }

        /// <summary>
        /// Simulates only removing encoders from the UI.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SimulateRemoving()
        {
            foreach (IIngestEncoder encoder in Encoders)
            {
                if (OnEncoderRemoved != null)
                {
                    OnEncoderRemoved(this, new EncoderEventArgs(encoder));
                }

                Application.DoEvents();
            }
        }

        /// <summary>
        /// Gets or sets the value of the global audio flags.
        /// </summary>
        public bool MuteAll
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_bMuteAll;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The flag is also written into the application settings when they exist. It is
                // then stored the next time the settings are saved.
                m_bMuteAll = value;

                if (m_ApplicationSettings != null)
                {
                    m_ApplicationSettings.General.Mute = value;
                }

                SetAudio();

                if (null != OnMuteChanged)
                {
                    OnMuteChanged(m_bMuteAll);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Encoder_OnProfileAdded(IIngestEncoder _encoder, IIngestProfile _profile)
        {
            if (OnEncoderEdited != null)
            {                
                OnEncoderEdited(this, new EncoderEventArgs(_encoder));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Encoder_OnProfileRemoved(IIngestEncoder _encoder, IIngestProfile _profile)
        {
            if (OnEncoderEdited != null)
            {                
                OnEncoderEdited(this, new EncoderEventArgs(_encoder));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Encoder_OnSourceParameterUpdate(object _sender, ParameterEventArgs _e)
        {
            if (OnSourceParameterUpdate != null)
            {
                OnSourceParameterUpdate(_sender, _e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Encoder_OnSourceAdded(object _sender, SourceEventArgs _e)
        {
            if (OnSourceAdded != null)
            {
                OnSourceAdded(_sender, _e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Encoder_OnSourceRemoved(object _sender, SourceEventArgs _e)
        {
            if (OnSourceRemoved != null)
            {
                OnSourceRemoved(_sender, _e);
            }
        }

        /// <summary>
        /// Indicates whether the source is plugged to the encoder.
        /// </summary>
        /// <param name="_encoderID">The encoder ID.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPlugged(Guid _encoderID)
        {
            // These queries serve only the encoder last made by CreateEncoder. Any other ID, or no
            // temporary encoder, throws an exception.
            if (m_TempEncoder != null && _encoderID == m_TempEncoder.ID)
            {
                return m_TempEncoder.IsPlugged;
            }
            throw new Exception(m_Language.GetStatement(TransID.General, TransID.Problems_Enc_Creation));
        }

        /// <summary>
        /// Gets a video dimension.
        /// </summary>
        /// <param name="_encoderID">The encoder ID.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Size GetVideoDimension(Guid _encoderID)
        {
            if (m_TempEncoder != null && _encoderID == m_TempEncoder.ID)
            {
                return m_TempEncoder.VideoDimension;
            }
            throw new Exception(m_Language.GetStatement(TransID.General, TransID.Problems_Enc_Creation));
        }

        /// <summary>
        /// Gets a value defined by key.
        /// </summary>
        /// <param name="_encoderID">The encoder ID.</param>
        /// <param name="_key">The key.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetKey(Guid _encoderID, String _key)
        {
            if (m_TempEncoder != null && _encoderID == m_TempEncoder.ID)
            {
                return m_TempEncoder[_key];
            }
            throw new Exception(m_Language.GetStatement(TransID.General, TransID.Problems_Enc_Creation));
        }

        /// <summary>
        /// Adds audio or video source
        /// </summary>
        /// <param name="_encoderID">The encoder ID.</param>
        /// <param name="_sourceID">The source ID. The source id is composed from the combination of type and index,
        /// use AUDIO_ID or VIDEO_ID to specify the video input source with the index.</param>
        /// <param name="_filename">The source file name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddSource(Guid _encoderID, UInt16 _sourceID, String _filename)
        {
            if (m_TempEncoder != null && _encoderID == m_TempEncoder.ID)
            {
                return m_TempEncoder.AddSource(_sourceID, _filename);
            }
            throw new Exception(m_Language.GetStatement(TransID.General, TransID.Problems_Enc_Creation));
        }

        /// <summary>
        /// Gets an already existing encoder.
        /// </summary>
        /// <param name="_encID">The encoder ID.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IIngestEncoder GetEncoder(Guid _encID)
        {
            // This returns null when no managed encoder has this ID.
            return m_MI2Encoders.Find(item => item.ID == _encID);
        }

        /// <summary>
        /// Suspends the Manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Suspend()
        {
            for (int i = 0; i < m_MI2Encoders.Count; i++)
            {
                m_MI2Encoders[i].Suspend();
            }
        }

        /// <summary>
        /// Resumes the Manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Resume()
        {
            for (int i = 0; i < m_MI2Encoders.Count; i++)
            {
                m_MI2Encoders[i].Resume();
            }
        }
        #endregion

        /// <summary>
        /// Indicates whether the encoder may be added or not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool CheckAddEncoder()
        {
            return CanAddEncoder();
        }
                
        /// <summary>
        /// Indicates whether the encoder may be added or not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool CanAddEncoder()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool AdvancedControl(int val)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool AdvancedControl2(int val)
        {
            return true;
        }

        /// <summary>
        /// Gets a type of the application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetMainType()
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual System.Collections.Generic.IDictionary<String, Object> GetInfo()
        {
            return null;
        }

        /// <summary>
        /// Broadcasts a signal that the application settings have changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnAppSettingsChanged()
        {
            if (ApplicationSettingsChanged != null)
            {
                ApplicationSettingsChanged(this, null);
            }
        }

        /// <summary>
        /// Simulates the project.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SimulateProject()
        {
            OnProjectOpened(ProjectSettings);
            if (null != OnProjectSaved)
            {
                OnProjectSaved(this.ProjectSettings);
            }
        }

        /// <summary>
        /// Opens the project.
        /// </summary>
        /// <param name="filePath">The project file path.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean OpenProject(String filePath)
        {
            ProjectSettings prj = null;
            // IsLoadingProject stays true for the whole load. The finally block resets it on every
            // exit path.
            IsLoadingProject = true;

            try
            {
                // load project
                try
                {
                    // A failure to read the file is reported to the user here, and leaves prj
                    // null.
                    prj = ProjectSettings.LoadProject(filePath);
                }
                catch (Exception ex)
                {
                    string str = String.Format(m_Language.GetStatement(TransID.General, TransID.CantOpenProjectEx), ex.Message);
                    m_Reports.Error(m_Language.GetStatement(TransID.ExceptionsAndErrors, TransID.Title), str);
                    m_UIService.MessageBox.Show(str, MessageBoxIcon.Error);
                }

                if (prj == null)
                {
                    IsLoadingProject = false;
                    return false;
                }

                // The metadata fields are prepared from the loaded file before the project becomes
                // current.
                prepareFieldsAndMetadata(prj);

                // Apply some parameters to the project
                this.ProjectSettings = prj;
                this.ProjectSettings.Filename = filePath;

                // create encoders
                foreach (MI2EncoderSettings encSetting in prj.Encoders)
                {
                    // The add check is made once per encoder. An override can stop part of a
                    // project's encoders from being created.
                    if (CanAddEncoder())
                    {
                        IIngestEncoder encoder = null;

                        try
                        {
                            encoder = m_EncoderFactory.Create(encSetting);
                        }
                        catch (Exception ex)
                        {
                            m_Reports.Error(m_Language.GetStatement(TransID.ExceptionsAndErrors, TransID.Title),
                                string.Format(m_Language.GetStatement(TransID.General, TransID.CantCreateEncoderEx),ex.Message));
                            // An encoder that fails to be created is logged and skipped, and the
                            // rest of the project still loads.
                            continue;
                        }

                        // An encoder without a plugin is released instead of added.
                        if (encoder.EncoderPlugin != null)
                        {
                            AddEncoder(encoder);

                            // profile filter update is required after encoder plugin initialization ... but plugin must be added to encoders list
                            IIngestProfile[] profiles = encoder.Profiles;
                            if (profiles != null && profiles.Length != 0)
                            {
                                for (int i = 0; i < profiles.Length; i++)
                                {
                                    profiles[i].UpdateFilters();                                
                                }
                            }
                           
                        }
                        else
                        {
                            encoder.Suicide();
                        }
                    }
                }

                // The project goes to the front of the settings list and of the recent-projects
                // list before listeners hear that it is open.
                AddProjectNameToList(filePath);
                RecentProjects.AddToList(filePath);
                
                // Broadcast this event
                OnProjectOpened(prj);
            }
            catch (Exception ex)
            {
                string str = String.Format(m_Language.GetStatement(TransID.General, TransID.CantOpenProjectEx), ex.Message);
                m_Reports.Error(m_Language.GetStatement(TransID.ExceptionsAndErrors, TransID.Title), str);
                m_UIService.MessageBox.Show(str, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                IsLoadingProject = false;
            }

            return true;
        }

        /// <summary>
        /// Opens a new project.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean NewProject()
        {
            CloseProject(true);
            return true;
        }

        /// <summary>
        /// Creates a default project.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean CreateDefaultProject()
        {
            // The settings are read first, so the mute state and MRU list are set even when no
            // project file is loaded.
            readApplicationSettings();

            ProjectSettings prj = new ProjectSettings();

            try
            {
                prj.FieldManager.CustomFields.Import(Path.Combine(ModuleSettings.AppDataFolder, ModuleSettings.CustomFieldsFileName));
            }
            catch { }

            // Apply some parameters to the project
            this.ProjectSettings = prj;
            
            // Broadcast this event
            OnProjectOpened(null);

            return true;
        }

        /// <summary>
        /// Loads the last project.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean LoadLastProject()
        {
            // With no last project recorded, a default project is created.
            if (this.ApplicationSettings.LastProjectFiles.Count == 0)
            {
                return CreateDefaultProject();
            }
            return LoadProjectOrCreateDefault(this.ApplicationSettings.LastProjectFiles[0]);
        }

        /// <summary>
        /// Loads the project or creates the new one.
        /// </summary>
        /// <param name="filePath">The prject file path.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean LoadProjectOrCreateDefault(String filePath)
        {
            // Opening is tried only for an existing, non-empty path. A missing file or a failed
            // open falls back to a default project.
            return (!string.IsNullOrEmpty(filePath) && File.Exists(filePath) && OpenProject(filePath))
                    || CreateDefaultProject();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void prepareFieldsAndMetadata(ProjectSettings proj)
        {
            Engine.Metadata.MLFieldsManager manager = proj.FieldManager;

            manager.PrepareListFields();

            for (int i = 0; i < proj.Encoders.Count; i++)
            {
                MI2EncoderSettings encSettings = proj.Encoders[i];
                for (int j = 0; j < encSettings.Profiles.Count; j++)
                {
                    if (encSettings.Profiles[j].Metadata != null)
                    {
                        manager.SetMetedataFields(encSettings.Profiles[j].Metadata);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the project.
        /// </summary>
        /// <param name="_showConfirmDialog">Indicates whether a confirm dialog should or shouldn't be displayed.</param>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean CloseProject(Boolean _showConfirmDialog)
        {
            // Unless prompts are disabled, any answer other than Yes cancels the close and keeps
            // the current project.
            if (!m_ApplicationSettings.General.DontPrompt
                && _showConfirmDialog
                && !m_ApplicationSettings.General.DontAskProjSaveQuestion
                && m_UIService.MessageBox.Show(m_Language.GetStatement(TransID.General, TransID.QuerySaveProject), MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return false;
            }

            // Stop any running encoders before removing is performed
            StopAll();

            // Delete encoders, without confirmation dialog
            RemoveAllEncoders(false);  
            
            // Reset current project container
            this.OnProjectClosed(null);

            // Closing always leaves a fresh default project open.
            return CreateDefaultProject();
        }

        /// <summary>
        /// Saves the project as the provided name.
        /// </summary>
        /// <param name="projectFilename">The project file name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveAsProject(String projectFilename)
        {
            // Save As uses the same path as a normal save, and afterwards the project takes the
            // new file name.
            return SaveProject(projectFilename);
        }

        /// <summary>
        /// Saves the project. The autoName supports project name creation.
        /// </summary>
        /// <param name="autoName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveProject(bool autoName)
        {
            // A project that was never saved has no file name. It is saved only when an automatic
            // name is allowed, and otherwise false is returned.
            if (ProjectSettings.Filename == null)
            {
                if (autoName)
                {
                    string folder = this.ApplicationSettings.General.DefaultProjectFolder;
                    string filename = null;

                    if (String.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                    {
                        folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    }
                    // Numbering starts at 1 and goes up until no file has that name. Example: if
                    // the names with 1 and 2 exist, the project is saved with 3. If the default
                    // folder is missing, the program folder is used.
                    int index = 0;
                    do
                    {
                        index++;
                        filename = Path.Combine(folder, ModuleSettings.ProjectFileName + index.ToString() + ModuleSettings.ProjectExt);
                    }
                    while (File.Exists(filename));
                    return SaveProject(filename);
                }
                else
                {
                    return false;
                }
            }

            return SaveProject(this.ProjectSettings.Filename);
        }
        /// <summary>
        /// Saves the currnt project.
        /// </summary>
        /// <param name="_projectFilename">The project file name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveProject(String _projectFilename)
        {
            // Gets or sets the Encoders settings
            this.ProjectSettings.Encoders.Clear();
            // The encoder list is rebuilt from the live encoders, so the file matches what is
            // running now.
            foreach (IIngestEncoder encoder in Encoders)
            {
                this.ProjectSettings.Encoders.Add(encoder.Settings);
            }

            // Processes the metadata fields.
            try
            {
                MLFieldsManager fieldsManag = this.ProjectSettings.FieldManager;
                ((List<MLField>)fieldsManag.UsedExternalFields).Clear();
                List<MI2EncoderSettings> encodersSettings = this.ProjectSettings.Encoders;
                // The external metadata fields are worked out again from every profile. A failure
                // here stops the save before anything is written.
                for (int i = 0; i < encodersSettings.Count; i++)
                {
                    MI2EncoderSettings encSetting = encodersSettings[i];
                    for (int j = 0; j < encSetting.Profiles.Count; j++)
                    {
                        fieldsManag.CheckUsedExternalFields(encSetting.Profiles[j].Metadata);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Reports.Error(m_Language.GetStatement(TransID.ExceptionsAndErrors, TransID.Title), 
                    String.Format(m_Language.GetStatement(TransID.General, TransID.Cant_Save_ProjectEx), ex.Message));
                return false;
            }

            // Saves the project file to xml document.
            try
            {
                // A failed write is shown to the user and returns false, so the file name and the
                // lists stay as they were.
                this.ProjectSettings.Save(_projectFilename);
            }
            catch (Exception ex)
            {
                m_UIService.MessageBox.Show(String.Format(m_Language.GetStatement(TransID.General, TransID.Cant_Save_ProjectEx), ex.Message), MessageBoxIcon.Error);
                return false;
            }

            // The file name changes only after a successful write.
            this.ProjectSettings.Filename = _projectFilename;

            AddProjectNameToList(_projectFilename);
            RecentProjects.AddToList(_projectFilename);

            // Broadcast this event
            if (OnProjectSaved != null)
            {
                OnProjectSaved(null);
            }

            // The application settings are saved with every project save, so the last-project list
            // and the mute state persist.
            this.ApplicationSettings.Save(ModuleSettings.ApplicationSettingsFile);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddProjectNameToList(string _filename)
        {
            // Check if the file name already exists and remove it
            for (int i = 0; i < this.ApplicationSettings.LastProjectFiles.Count; i++)
            {
                string item = this.ApplicationSettings.LastProjectFiles[i];

                // The comparison is exact and culture-based, with no case folding. Paths that
                // differ only in case are kept as separate entries.
                if (item.CompareTo(_filename) == 0)
                {
                    this.ApplicationSettings.LastProjectFiles.RemoveAt(i);
                    break;
                }
            }

            // Then add it at the beginning of the list
            this.ApplicationSettings.LastProjectFiles.Insert(0, _filename);
        }

        /// <summary>
        /// Broadcasts a signal thst the project has been opened.
        /// </summary>
        /// <param name="prj">The project being opened.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnProjectOpened(ProjectSettings prj)
        {
            // The delegate is copied before the null check and the call.
            MI2ProjectHandler handler = ProjectOpened;
            if (handler != null)
            {
                handler(prj);
            }
            // The event hub is notified after the direct handlers. This also happens when prj is
            // null, as it is for a default project.
            m_EventHub.Publish<ProjectEvent>(new ProjectEvent(true, prj));
        }

        /// <summary>
        /// Broadcasts a signal thst the project has been closed.
        /// </summary>
        /// <param name="prj">The project being closed.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnProjectClosed(ProjectSettings prj)
        {
            MI2ProjectHandler handler = ProjectClosed;
            if (handler != null)
            {
                handler(prj);
            }
            m_EventHub.Publish<ProjectEvent>(new ProjectEvent(false, prj));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RecentProjects_CollectionChanged(ObmenoMRUList sender)
        {
            m_RecentProjects.WriteToFile(m_RecentProjectsFile);
        }

        private string m_RecentProjectsFile;
    }
}
