/*
 * Edits and runs a single folder watcher inside a host control. The constructor fills the settings
 * controls from the watcher and subscribes to the watcher's state and start events, and UpdateForm
 * then enables or locks the form to match the running state. Starting applies validated settings,
 * clears the lists and starts the watcher. File events arrive off the UI thread and are re-posted
 * through the engine invoker. Each file moves from the queue list box to the running list view,
 * then to the finished list view, which holds at most 100 rows.
 */
using System;
using System.Windows.Forms;
using Engine.Encoding;
using Engine.Utility.Language;
using Ingest.Services.FolderWatcher;
using Ingest.Services.UI;
using Elnenor.Forms;

namespace Engine.Forms
{
	public partial class FrmMI2FolderWatcher2 : ObmenoForm
	{
		#region EVENTS

		internal event MtsFolderWatcherEventHandler SettingsApplied;

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Adds WS_VISIBLE to the window creation parameters, so the native window is created
		/// already visible without a separate Show call.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams result = base.CreateParams;
				result.Style |= 0x10000000; // WS_VISIBLE

				return result;
			}
		}

		#endregion

		#region FIELDS - ResxLoader

		string _fmST_01;
		string _fmST_02;
		string _fmST_06;

		string _fmST_03;
		string _fmST_04;
		string _fmST_10;
		string _fmST_09;

		#endregion

		#region FIELDS

		ObmenoFolderWatcher _watcher;

		IObmenoLanguageProvider _langPrv;
		IIngestManager _engine;
		IIngestEncoderFactory _encoderFactory;
		IUserInterfaceService _uiService;

		#endregion

		#region CONSTRUCTORS

		internal FrmMI2FolderWatcher2(ObmenoFolderWatcher wtc, IObmenoLanguageProvider lang, IIngestManager mng, IIngestEncoderFactory encFactory, IUserInterfaceService uiServ)
		{
			// Fallback texts used when no language provider is given; SetStatements overwrites
			// them otherwise.
			_fmST_01 = "FTP Folder Watcher";
			_fmST_02 = "FTP Folder Watcher ({0})";
			_fmST_06 = "Current File";

			_langPrv = lang;
			_engine = mng;
			_encoderFactory = encFactory;
			_uiService = uiServ;

			InitializeComponent();
			// A non-top-level form can be placed inside another control's Controls collection, as
			// this child form expects.
			TopLevel = false;

			// Must follow InitializeComponent, which is what creates the transcode settings
			// control.
			_transcodeSettings.Initialize(_engine, _langPrv, _encoderFactory, _uiService);
			SetStatements();

			// The start and stop buttons stay hidden, but their Enabled state is still kept
			// current and is used as a guard by the click handlers and StartWatcher.
			_buttonStartCanon2FolderWatcher.Visible = _buttonStopCanon2FolderWatcher.Visible = false;

			// Forces the native handle to exist before the watcher is attached and AddWatcher runs
			// UpdateForm.
			if (!IsHandleCreated)
			{
				CreateHandle();
			}

			AddWatcher(wtc);
		}

		#endregion

		#region METHODS

		public void StartWatcher()
		{
			// Goes through the click handler so its Enabled check applies: nothing happens while
			// the watcher is running.
			btnStart_Click(null, null);
		}

		void SetStatements()
		{
			// Without a provider the constructor fallbacks remain and the running, stopped,
			// succeeded and failed texts stay null, since they are only assigned below.
			if (_langPrv == null)
			{
				return;
			}

			_fmST_01 = _langPrv.GetStatement("fmST_01", "Source Files");
			_fmST_02 = _langPrv.GetStatement("fmST_02", "Extra Files");
			_fmST_06 = _langPrv.GetStatement("fmST_06", "Current File");

			_pageWatcherEntry.Text = _langPrv.GetStatement("fmST_tp003", "Entry");
			_pageLog.Text = _langPrv.GetStatement("fmST_tp008", "Log");
			_buttonApply.Text = _langPrv.GetStatement("fmST_bt006", "Apply");
			_pageWatcherSettings.Text = _langPrv.GetStatement("fmST_tp002", "Watcher");
			_pageTranscodeSettings.Text = _langPrv.GetStatement("fmST_tp009", "Transcode");
			_pageSourceFileSettings.Text = _langPrv.GetStatement("fmST_tp010", "Source Files");
			_pageExtraFileSettings.Text = _langPrv.GetStatement("fmST_tp014", "Extra Files");
			_pageFailedFileSettings.Text = _langPrv.GetStatement("fmST_tp011", "Failed Files");
			_pageOtherSettings.Text = _langPrv.GetStatement("fmST_tp015", "Other");
			_buttonStartCanon2FolderWatcher.Text = _langPrv.GetStatement("fmST_bt012", "Start");
			_buttonStopCanon2FolderWatcher.Text = _langPrv.GetStatement("fmST_bt013", "Stop");
			_lbFolderWatcherQueue.Text = _langPrv.GetStatement("fmST_lb007", "Queue");
			_lbFolderWatcherProgress.Text = _langPrv.GetStatement("fmST_lb006", "Progress");
			_lbFolderWatcherFinished.Text = _langPrv.GetStatement("fmST_lb008", "Finished");
			_buttonClearFinishedList.Text = _langPrv.GetStatement("fmST_bt014", "Clear list");
			_clmPath.Text = _langPrv.GetStatement("fmST_cHText008", "Path");
			_clmProgress.Text = _langPrv.GetStatement("fmST_cHText002", "Progress");
			_clmTask.Text = _langPrv.GetStatement("fmST_cHText010", "Task");
			_clmMessage.Text = _langPrv.GetStatement("fmST_cHText011", "Message");
			_clmStatus.Text = _langPrv.GetStatement("fmST_cHText008", "Status");
			_clmCreated.Text = _langPrv.GetStatement("fmST_cHText018", "Created");
			_clmMessage2.Text = _langPrv.GetStatement("fmST_cHText011", "Message");
			_fmST_03 = _langPrv.GetStatement("fmST_03", "Running");
			_fmST_04 = _langPrv.GetStatement("fmST_04", "Stopped");
			_fmST_10 = _langPrv.GetStatement("fmST_10", "Succeeded");
			_fmST_09 = _langPrv.GetStatement("fmST_09", "Failed");
		}

		void AddWatcher(ObmenoFolderWatcher e)
		{
			// Detaches from any previous watcher first, so a replaced watcher no longer drives
			// this form.
			if (_watcher != null)
			{
				_watcher.StateChanged -= watcher_StateChanged;
				_watcher.BeforeStart -= watcher_BeforeStart;
			}

			_watcher = e;

			AddSettings();

			if (_watcher != null)
			{
				_watcher.StateChanged += watcher_StateChanged;
				_watcher.BeforeStart += watcher_BeforeStart;
			}

			UpdateForm();

			// With no watcher the whole form is disabled, and the controls show the defaults
			// loaded by AddSettings.
			Enabled = _watcher != null;
		}

		void watcher_BeforeStart(object sender, EventArgs e)
		{
			// Removing and then re-adding leaves exactly one subscription per handler, even if
			// handlers from a previous run are still attached.
			SetTaskEvents(false);
			SetTaskEvents(true);
		}

		void UpdateForm()
		{
			#region InvokeRequired

			// Invoke blocks the calling thread until the UI thread has updated the form, unlike
			// the BeginInvoke calls in the file event handlers.
			if (_engine.Invoker.InvokeRequired)
			{
				Function inv1 = new Function(UpdateForm);
				_engine.Invoker.Invoke(inv1);

				return;
			}

			#endregion

			// A missing watcher counts as stopped.
			MI2FolderWatcherState state = _watcher != null ? _watcher.State : MI2FolderWatcherState.Stopped;
			string name = state == MI2FolderWatcherState.Running ? _fmST_03 : _fmST_04;

			_labelTitle.Text = String.Format(_fmST_02, name);
			this.Text = String.Format(_fmST_01, name);

			bool isRunning = state == MI2FolderWatcherState.Running;
			_buttonStartCanon2FolderWatcher.Enabled = _buttonApply.Enabled = !isRunning;
			_buttonStopCanon2FolderWatcher.Enabled = isRunning;

			#region Settings

			_watcherSettings.Enabled = !isRunning;
			_transcodeSettings.Enabled = !isRunning;
			_sourceFileSettings.Enabled = !isRunning;
			_extraFileSettings.Enabled = !isRunning;
			_failedFileSettings.Enabled = !isRunning;
			_otherSettings.Enabled = !isRunning;

			#endregion

			// On stop, file events are detached and the lists emptied. On start, the Entry tab is
			// brought forward to show progress.
			if (!isRunning)
			{
				SetTaskEvents(false);
				ClearForm();
			}
			else
			{
				pageTabControl.SelectedTab = _pageWatcherEntry;
			}
		}

		void AddSettings()
		{
			// A fresh default settings object gives the controls something to bind to when there
			// is no watcher.
			MtsFolderWatcherSettings s = _watcher != null ? _watcher.Settings : new MtsFolderWatcherSettings();

			_watcherSettings.Settings = s.General;
			_transcodeSettings.Settings = s.Transcode;
			_sourceFileSettings.Settings = s.SourceFiles;
			_extraFileSettings.Settings = s.ExtraFiles;
			_failedFileSettings.Settings = s.FailedFiles;

			_otherSettings.DirectCopySettings = s.DirectCopy;
			_otherSettings.AutoDeletionSettings = s.AutoDeletion;
		}

		bool CheckSettings()
		{
			// Controls are checked in tab order and the check stops at the first failure, so later
			// controls are not validated once one fails.
			if (_watcher == null)
			{
				return false;
			}

			if (!_watcherSettings.CheckSettings())
			{
				return false;
			}

			if (!_transcodeSettings.CheckSettings())
			{
				return false;
			}

			if (!_sourceFileSettings.CheckSettings())
			{
				return false;
			}

			if (!_extraFileSettings.CheckSettings())
			{
				return false;
			}

			if (!_failedFileSettings.CheckSettings())
			{
				return false;
			}

			if (!_otherSettings.CheckSettings())
			{
				return false;
			}

			return true;
		}

		public bool ApplySettings()
		{
			if (_watcher == null)
			{
				return false;
			}

			// While running, the settings controls are disabled and nothing is written, yet the
			// result still counts as success.
			if (_watcher.State == MI2FolderWatcherState.Running)
			{
				return true;
			}

			if (!CheckSettings())
			{
				_uiService.MessageBox.Show(String.Format(_langPrv.GetStatement("MsgErrorWatcherSettings", "Settings of watcher '{0}' are not valid! It can't be started!"), _watcher.Name));
				return false;
			}

			// Every control is validated before any applies its values, so a failed check leaves
			// all of them unapplied.
			_watcherSettings.ApplySettings();
			_transcodeSettings.ApplySettings();
			_sourceFileSettings.ApplySettings();
			_extraFileSettings.ApplySettings();
			_failedFileSettings.ApplySettings();
			_otherSettings.ApplySettings();

			// Subscribers are told only after all six controls have written their settings.
			if (SettingsApplied != null)
			{
				SettingsApplied(this, _watcher);
			}

			return true;
		}

		void ClearForm()
		{
			_eventList.Items.Clear();
			_fileListRunning.Items.Clear();
			_fileListDone.Items.Clear();

			// The count is read from the list box just emptied, so it is always zero here.
			_lbFolderWatcherQueueCount.Text = String.Format(_fmST_06, _eventList.Items.Count.ToString());
		}

		void SetTaskEvents(bool isSet)
		{
			if (_watcher == null)
			{
				return;
			}

			if (isSet)
			{
				_watcher.FileAdded += task_FileAdded;
				_watcher.FileStarted += task_FileStarted;
				_watcher.FileFinished += task_FileFinished;
			}
			else
			{
				_watcher.FileAdded -= task_FileAdded;
				_watcher.FileStarted -= task_FileStarted;
				_watcher.FileFinished -= task_FileFinished;
			}
		}

		// Start, stop canon2 folder watcher

		void Start()
		{
			if (_watcher != null)
			{
				if (!ApplySettings())
				{
					return;
				}

				// Clearing before Start ensures that events from the new run land in empty lists.
				ClearForm();
				pageTabControl.SelectedTab = _pageWatcherEntry;

				_watcher.Start();
			}
		}

		void Stop()
		{
			if (_watcher != null)
			{
				_watcher.Stop();

				ClearForm();
			}
		}

		// Async events

		void task_FileAdded(ObmenoFileItem e)
		{
			if (_watcher == null)
			{
				return;
			}

			#region InvokeRequired

			if (_engine.Invoker.InvokeRequired)
			{
				// Re-posts this same call to the UI thread without waiting. Items that arrive
				// after the watcher has stopped are dropped by the state check on the UI thread.
				_engine.Invoker.BeginInvoke(new Action<ObmenoFileItem>(task_FileAdded), e);
			}
			else if (_watcher != null && _watcher.State == MI2FolderWatcherState.Running)
			{
				_eventList.Items.Add(e);
				_lbFolderWatcherQueueCount.Text = String.Format(_fmST_06, _eventList.Items.Count.ToString());
			}

			#endregion
		}

		void task_FileStarted(ObmenoFileItem e)
		{
			if (_watcher == null)
			{
				return;
			}

			#region InvokeRequired

			if (_engine.Invoker.InvokeRequired)
			{
				_engine.Invoker.BeginInvoke(new Action<ObmenoFileItem>(task_FileStarted), e);
			}
			else
			{
				#region SetEvents
				
				// Item-level events are only needed while the file has a row in the running list,
				// and task_FileFinished detaches them again.
				e.OperationChanged += task_OperationChanged;
				e.MessageChanged += task_MessageChanged;
				e.ProgressChanged += task_ProgressChanged;

				#endregion

				_eventList.Items.Remove(e);

				// Cell order matches the running list columns: path, task, progress, message. The
				// Tag lets GetFileListEntryItem find the row by item reference.
				ListViewItem itm2 = new ListViewItem(new string[] { e.FullPath, e.Operation, e.Progress.ToString(), e.Message });
				itm2.Tag = e;
				_fileListRunning.Items.Add(itm2);

				_lbFolderWatcherQueueCount.Text = String.Format(_fmST_06, _eventList.Items.Count.ToString());
			}

			#endregion
		}

		void task_FileFinished(ObmenoFileItem e)
		{
			if (_watcher == null)
			{
				return;
			}

			#region InvokeRequired

			if (_engine.Invoker.InvokeRequired)
			{
				_engine.Invoker.BeginInvoke(new Action<ObmenoFileItem>(task_FileFinished), e);
			}
			else
			{
				#region SetEvents

				e.OperationChanged -= task_OperationChanged;
				e.MessageChanged -= task_MessageChanged;
				e.ProgressChanged -= task_ProgressChanged;

				#endregion

				// Cell order matches the finished list columns: status, path, message.
				ListViewItem itm1 = new ListViewItem(new string[] { e.IsSucceeded ? _fmST_10 : _fmST_09, e.FullPath, e.Message });
				itm1.Tag = e;
				// Keeps at most 100 finished rows: with 100 present, the oldest at index 0 is
				// removed, giving 99, and the add brings it back to 100.
				if (_fileListDone.Items.Count == 100)
				{
					_fileListDone.Items.RemoveAt(0);
				}
				_fileListDone.Items.Add(itm1);

				// The running row may already be gone if the lists were cleared by a stop, in
				// which case null is returned and nothing is removed.
				ListViewItem itm3 = GetFileListEntryItem(e);
				if (itm3 != null)
				{
					_fileListRunning.Items.Remove(itm3);
				}
			}

			#endregion
		}

		void task_ProgressChanged(ObmenoFileItem e, int m)
		{
			if (_watcher == null)
			{
				return;
			}

			#region InvokeRequired

			if (_engine.Invoker.InvokeRequired)
			{
				_engine.Invoker.BeginInvoke(new MtsFileItemProgressEventHandler(task_ProgressChanged), e, m);
			}
			else
			{
				ListViewItem itm1 = GetFileListEntryItem(e);
				if (itm1 != null)
				{
					// Index 2 is the Progress column of the running list.
					itm1.SubItems[2].Text = m.ToString();
				}
			}

			#endregion
		}

		void task_OperationChanged(ObmenoFileItem e)
		{
			if (_watcher == null)
			{
				return;
			}

			#region InvokeRequired

			if (_engine.Invoker.InvokeRequired)
			{
				_engine.Invoker.BeginInvoke(new Action<ObmenoFileItem>(task_OperationChanged), e);
			}
			else
			{
				ListViewItem itm1 = GetFileListEntryItem(e);
				if (itm1 != null)
				{
					// Index 1 is the Task column.
					itm1.SubItems[1].Text = e.Operation;
				}
			}

			#endregion
		}

		void task_MessageChanged(ObmenoFileItem e)
		{
			if (_watcher == null)
			{
				return;
			}

			#region InvokeRequired

			if (_engine.Invoker.InvokeRequired)
			{
				_engine.Invoker.BeginInvoke(new Action<ObmenoFileItem>(task_MessageChanged), e);
			}
			else
			{
				ListViewItem itm1 = GetFileListEntryItem(e);
				if (itm1 != null)
				{
					// Index 3 is the Message column.
					itm1.SubItems[3].Text = e.Message;
				}
			}

			#endregion
		}

		// Helpers

		ListViewItem GetFileListEntryItem(ObmenoFileItem e)
		{
			// Linear scan that matches rows by reference equality of Tag with the file item. It
			// returns null when no row holds that item.
			for (int i = 0; i < _fileListRunning.Items.Count; i++)
			{
				if (_fileListRunning.Items[i].Tag == e)
				{
					return _fileListRunning.Items[i];
				}
			}

			return null;
		}

		// UI events

		void btnStart_Click(object sender, EventArgs e)
		{
			// Also guards the programmatic call from StartWatcher.
			if(_buttonStartCanon2FolderWatcher.Enabled)
			Start();
		}

		void btnStop_Click(object sender, EventArgs e)
		{
			Stop();
		}

		void watcher_StateChanged(object sender, EventArgs e)
		{
			UpdateForm();
		}

		void FrmCanon2TskFolder2_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (_watcher != null)
			{
				// Answering No cancels the close and leaves the watcher running. Otherwise, or
				// when already stopped, the watcher is stopped and disposed, so its lifetime ends
				// with this form.
				if (_watcher.State != MI2FolderWatcherState.Stopped)
				{
					DialogResult result = _uiService.MessageBox.Show(_langPrv.GetStatement("MsgWatcherAreYouSureStop", "Do you really want to stop the watcher?"), MessageBoxButtons.YesNo);
					
					if(result == DialogResult.No)
					{
						e.Cancel = true;
						return;
					}
				}

				_watcher.Stop();
				_watcher.Dispose();
			}
		}

		void btnFailedList_Click(object sender, EventArgs e)
		{
			// Only the finished list is cleared; the queue and running lists are left as they are.
			_fileListDone.Items.Clear();
		}

		void _buttonApply_Click(object sender, EventArgs e)
		{
			if (_buttonApply.Enabled)
			{
				// The success message appears only when ApplySettings returns true. On validation
				// failure, ApplySettings has already shown its own error.
				if (ApplySettings())
				{
					_uiService.MessageBox.Show(_langPrv.GetStatement("MsgWatcherSettingsApplied", "Watcher settings applied successfully!"));
				}
			}
		}

		#endregion
	}
}
