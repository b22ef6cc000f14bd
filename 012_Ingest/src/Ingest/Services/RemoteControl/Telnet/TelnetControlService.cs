using System;
using Engine;
using Engine.Settings;
using Engine.Encoding;
using Engine.Utility;
using Engine.Utility.Language;
using MI2Database;

namespace Ingest.Services.RemoteControl.Telnet
{
    /// <summary>
    /// Telnet command shell over MI2Commands. It does nothing while the ingest manager reports
    /// MainType.None, and it listens only when the settings are enabled.
    /// </summary>
    public class TelnetControlService : ITelnetControlService, IDisposable
    {
        #region Variables

        private IIngestManager m_IngestManager = null;

        /// <summary>
        /// The command shell
        /// </summary>
        private RemoteCommandShell<MI2Commands> commandShell = null;

        private MI2RemoteSettings m_Settings = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="sett">The sett.</param>
        public TelnetControlService(MI2RemoteSettings sett, IObmenoLanguageProvider lang, IReportRepository reportRep, IIngestManager mng)
        {
            m_IngestManager = mng;
            m_Settings = sett;

            // With an unknown main type the shell is never created, so every later member must
            // allow for a null commandShell.
            if (m_IngestManager.GetMainType() == (int)Engine.MainType.None)
            {
                return;
            }

            commandShell = new RemoteCommandShell<MI2Commands>(lang, reportRep, mng);
            commandShell.Initialize(new MI2Commands(mng), sett);
        }

        #endregion

        #region IIngestService implementation

        /// <summary>
        /// Gets or sets the invoker.
        /// </summary>
        /// <value> The invoker.</value>
        public System.Windows.Forms.Control Invoker
        {
            // Null when no shell exists; a value set in that state is dropped.
            get
            {
                return commandShell != null ? commandShell.Invoker : null;
            }
            set
            {
                if (commandShell != null)
                {
                    commandShell.Invoker = value;
                }
            }
        }

        /// <summary>
        /// Runs this instance.
        /// </summary>
        /// <returns></returns>
        public bool Run()
        {
            // Repeats the constructor's check, so commandShell is never null past this point.
            if (m_IngestManager.GetMainType() == (int)Engine.MainType.None)
            {
                return false;
            }

            // Disabled settings still return true: the service counts as running, but the shell is
            // not started.
            if (m_Settings.Enabled)
            {
                commandShell.Start();
            }

            return true;
        }

        #endregion

        #region IDisposable implementation

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Suicide is called only when the shell was created; it runs each time Dispose is
            // called.
            if(commandShell != null)
            {
                commandShell.Suicide();
            }
        }

        #endregion

    }
}
