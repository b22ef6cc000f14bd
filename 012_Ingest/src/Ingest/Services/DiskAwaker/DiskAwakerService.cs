/*
 * Runs an external disk awaker tool once when the service starts, and then on a repeating
 * System.Timers.Timer if the settings ask for it. Run checks Enabled, launches the tool and then
 * sets up the timer. UpdateSettings replaces the settings and sets up the timer again. The timer
 * is created on first need and reused after that. Before each launch, the current settings are
 * written as XML into the tool's folder. Any exception from that write or from the launch is
 * discarded.
 */
using System.Diagnostics;
using System.IO;
using System.Timers;
using Engine;
using Engine.Utility;
using MI2Database;

using Engine.Utility.Language;


namespace Ingest.Services.DiskAwaker
{
     /// <summary>
     /// Service that runs the disk awaker tool at start and optionally periodically
     /// </summary>
     public class DiskAwakerService: IDiskAwakerService, IRunnableService
     {
          private DiskWakeUpSettings m_Settings;
          private IObmenoLanguageProvider m_Language;
          private IReportRepository m_Reports;

          private System.Timers.Timer m_Timer = null;

          public DiskAwakerService(DiskWakeUpSettings sett, IObmenoLanguageProvider lang, IReportRepository reportRep)
          {
               // A null argument is replaced by default settings, so Run and updatePeriodicTimer
               // can read m_Settings without a null check.
               m_Settings = sett == null ? new DiskWakeUpSettings() : sett;
               m_Language = lang;
               m_Reports = reportRep;
          }

        public bool Run()
        {
            if (m_Settings.Enabled)
            {
				runAwakerTool();
				updatePeriodicTimer();
			}
            // Returns true whether or not the tool was launched.
            return true;
		}

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, so timed launches run off
		/// the caller's thread.
		/// </summary>
		private void m_Timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			runAwakerTool();
		}

        /// <summary>
        /// Only halts the timer; a process that was already launched is neither waited on nor
        /// ended.
        /// </summary>
        public void Stop()
        {
			if (m_Timer != null)
				m_Timer.Stop();
        }

        /// <summary>
        /// Updates disk wake-up settings
        /// </summary>
        /// <param name="sett">Settings</param>
        public void UpdateSettings(DiskWakeUpSettings sett)
        {
               m_Settings = sett;
               updatePeriodicTimer();
		}

		/// <summary>
		/// The timer runs only when Enabled, WakeUpPeriodically and a positive period all hold. For
		/// example, a period of 0 stops a running timer but keeps the object so it can be reused
		/// later.
		/// </summary>
		private void updatePeriodicTimer()
		{
			if (m_Settings.Enabled && m_Settings.WakeUpPeriodically && m_Settings.WakeUpPeriodInMinutes > 0)
			{
				// The handler is attached only once, when the timer is created, so repeated calls
				// do not stack duplicate handlers.
				if (m_Timer == null)
				{
					m_Timer = new System.Timers.Timer();
					m_Timer.Elapsed += new ElapsedEventHandler(m_Timer_Elapsed);
				}
				// Minutes to milliseconds, e.g. 30 gives 1,800,000.
				m_Timer.Interval = m_Settings.WakeUpPeriodInMinutes * 60 * 1000;
				if (!m_Timer.Enabled)
					m_Timer.Start();
			}
			else if (m_Timer != null && m_Timer.Enabled)
			{
				m_Timer.Stop();
			}
		}

		private void runAwakerTool()
		{
			// Logged before every launch, from both Run and the timer.
			m_Reports.Information(
				m_Language.GetStatement(LanguageTerm.LogicalFunction, "disk awaker"),
				m_Language.GetStatement(LanguageTerm.Error, "running awaker tool"));
			// Any exception, such as a missing executable or a failed XML write, is swallowed, so
			// Run and the timer keep working.
			try
			{
				ProcessStartInfo psi = new ProcessStartInfo();
				psi.CreateNoWindow = true;
				psi.ErrorDialog = true;
				psi.UseShellExecute = false;
				// Resolved against the process's current directory. The tool reads the drives to
				// wake from DiskWakeUpConfig.xml in its working folder, written here from the
				// current settings.
				psi.FileName = Path.GetFullPath(@"utils\awaker.exe");
				psi.WorkingDirectory = Path.GetDirectoryName(psi.FileName);
				// The config is written before Process.Start so that each launch reads the
				// settings as they are at that moment.
				ObmenoSerializationHelper.SerializeToXML_File(Path.Combine(psi.WorkingDirectory, "DiskWakeUpConfig.xml"), m_Settings, false);
				// The started process is neither kept nor awaited.
				Process.Start(psi);
			}
			catch { }
		}
    }
}
