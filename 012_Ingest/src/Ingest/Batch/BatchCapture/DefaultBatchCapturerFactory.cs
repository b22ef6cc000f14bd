/*
 * Builds batch capturers bound to a given encoder. The language, report repository and UI service
 * providers are stored at construction. Each Create call reads their Value, so each
 * BatchCaptureWithStates receives whatever those providers return at that moment.
 */
using Engine.Utility.Language;
using MI2Database;
using System.Runtime.CompilerServices;
using Ingest.Services;
using Ingest.Services.UI;

namespace Ingest.Batch.BatchCapture
{
    public class DefaultBatchCapturerFactory : IBatchCapturerFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DefaultBatchCapturerFactory(Provider<IObmenoLanguageProvider> lang, Provider<IReportRepository> reportRep, Provider<IUserInterfaceService> uiServ)
        {
            m_Language = lang;
            m_Reports = reportRep;
            m_UIService = uiServ;
        }

        Provider<IObmenoLanguageProvider> m_Language;
        Provider<IReportRepository> m_Reports;
        Provider<IUserInterfaceService> m_UIService;

        #region IBatchCapturerFactory Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBatchCapturer Create(Engine.Encoding.IIngestEncoder enc)
        {
            return new BatchCaptureWithStates(enc, m_Language.Value, m_Reports.Value, m_UIService.Value);
        }

        #endregion
    }
}
