using Engine;
using Ingest.Services;
using Engine.Encoding;
using MI2Database;
using Engine.Utility.Language;

namespace Ingest.Scheduler
{
    public class DefaultCaptureSchedulerFactory : ICaptureSchedulerFactory
    {
        /// <summary>
        /// Providers are resolved only inside Create, so the manager's main type is read at each
        /// call, not at construction.
        /// </summary>
        private Provider<IObmenoLanguageProvider> m_Language;
        private Provider<IReportRepository> m_Reports;
        private Provider<IIngestManager> m_IngestManager;

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultCaptureSchedulerFactory"/> class.
        /// </summary>
        public DefaultCaptureSchedulerFactory(Provider<IIngestManager> mngRep, Provider<IObmenoLanguageProvider> lang, Provider<IReportRepository> reportRep)
        {
            m_IngestManager = mngRep;
            m_Language = lang;
            m_Reports = reportRep;
        }
        #endregion

        #region ICaptureSchedulerFactory Members

        /// <summary>
        /// Returns null unless the ingest manager reports MainType.Ingest, so callers must handle
        /// a missing scheduler on stations not set up for live capture.
        /// </summary>
        public ICaptureScheduler Create(IIngestEncoder enc)
        {
            if (m_IngestManager.Value.GetMainType() == (int)Engine.MainType.Ingest)
                return new CaptureScheduler(enc, m_Language.Value, m_Reports.Value);
            else
                return null;
        }

        #endregion
    }
}
