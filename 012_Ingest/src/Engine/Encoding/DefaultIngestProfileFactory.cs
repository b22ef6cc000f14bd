/*
 * Builds IngestProfile objects for an owning encoder and passes each one the dependencies this
 * factory received in its constructor. The constructor only stores them, and Create does all the
 * work. Some dependencies are held directly and handed on as they are. Others are wrapped in
 * Provider and are either read through Value in Create or passed on still wrapped.
 */
using Engine.Extensibility;
using MI2Database;
using Engine.Utility.Language;

using Ingest.Services;
using Ingest.Services.Indexer;
using Ingest.Services.SafeCopy;
using Ingest.Services.SequentialFill;
using Ingest.Services.UI;
using Ingest.Encoding.Formats;

namespace Engine.Encoding
{
	/// <summary>
	/// Default ingest profile factory.
	/// </summary>
	public class DefaultIngestProfileFactory : IIngestProfileFactory
	{
		private IObmenoLanguageProvider	m_Language;
		private IReportRepository		m_Reports;
		private IFileRepository			m_Files;
		private Provider<IIngestManager> m_IngestManager;
		/// <summary>
		/// Held as a provider and read only inside Create. DefaultIngestEncoderFactory takes an
		/// IIngestProfileFactory in turn, so the two factories refer to each other.
		/// </summary>
		private Provider<IIngestEncoderFactory> m_EncoderFactory;
		private Engine.Events.IEventHub m_EventHub;

		/// <summary>
		/// These three providers and m_UIService are handed to IngestProfile still wrapped, and
		/// their Value is not read here.
		/// </summary>
		private Provider<IMtsIndexManager>	   m_IndexManager;
		private Provider<IMtsSafeCopyManager>		m_SafeCopy;
		private Provider<ISequentialFillService>	m_SequentialFill;

		private Provider<IUserInterfaceService>	m_UIService;

		private IFileFormatHelperFactory m_FileFormatFactory;
		
		/// <summary>
		/// Default ingest profile factory constructor.
		/// </summary>
		/// <param name="lang"></param>
		/// <param name="reportRep"></param>
		/// <param name="fileRep"></param>
		/// <param name="mng"></param>
		/// <param name="encFactory"></param>
		/// <param name="evHub"></param>
		/// <param name="indexMng"></param>
		/// <param name="safeCopy"></param>
		/// <param name="seqFill"></param>
		public DefaultIngestProfileFactory(IObmenoLanguageProvider lang, IReportRepository reportRep, IFileRepository fileRep, Provider<IIngestManager> mng, Provider<IIngestEncoderFactory> encFactory, Engine.Events.IEventHub evHub, 
			Provider<IMtsIndexManager> indexMng, Provider<IMtsSafeCopyManager> safeCopy, Provider<ISequentialFillService> seqFill, Provider<IUserInterfaceService> uiServ
			, IFileFormatHelperFactory formatFactory
			)
		{
			m_Language		= lang;
			m_Reports		= reportRep;
			m_Files			= fileRep;
			m_IngestManager	= mng;
			m_EncoderFactory = encFactory;
			m_EventHub		= evHub;

			m_IndexManager	= indexMng;
			m_SafeCopy		= safeCopy;
			m_SequentialFill = seqFill;

			m_UIService		= uiServ;

			m_FileFormatFactory = formatFactory;
		}

		/// <summary>
		/// Creates a new IIngestProfile instance.
		/// </summary>
		/// <returns></returns>
		public IIngestProfile Create(IIngestEncoder ownerEncoder)
		{
			// m_IngestManager and m_EncoderFactory are read through Value on every call, and the
			// other providers pass through unresolved. Every profile created here shares the same
			// repositories, event hub and format factory instances.
			return new IngestProfile(ownerEncoder, m_Language, m_Reports, m_Files, m_IngestManager.Value, m_EncoderFactory.Value, m_EventHub, m_IndexManager, m_SafeCopy, m_SequentialFill,
				m_UIService, m_FileFormatFactory);
		}
	}
}
