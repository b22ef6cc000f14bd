/*
 * Builds BatchRecorder instances for a given ingest encoder, sharing the language, report
 * repository and UI services it was given. The constructor only keeps the providers. Their Value
 * is read on every Create call.
 */
using System.Text;

namespace Ingest.Batch.BatchRecord
{
    public class DefaultBatchRecorderFactory:IBatchRecorderFactory
    {
        #region Atributes

        private Services.Provider<Engine.Utility.Language.IObmenoLanguageProvider> m_Language;
        private Services.Provider<MI2Database.IReportRepository> m_Reports;
        private Services.Provider<Services.UI.IUserInterfaceService> m_UIService;

        #endregion Atributes

       
        #region Methods

        public DefaultBatchRecorderFactory(	Services.Provider<Engine.Utility.Language.IObmenoLanguageProvider> lang, Services.Provider<MI2Database.IReportRepository> reportRep, Services.Provider<Services.UI.IUserInterfaceService> uiServ)
        {
            m_Language = lang;
            m_Reports = reportRep;
            m_UIService = uiServ;
        }

        public IBatchRecorder Create(Engine.Encoding.IIngestEncoder enc)
        {
            // Each call returns a new recorder wrapping the encoder the caller passed in.
            return new BatchRecorder(enc, m_Language.Value, m_Reports.Value, m_UIService.Value);
        }

        #endregion Methods
    }
}
