using Engine.Extensibility;
using Engine.Settings;
using Engine.Events;
using Engine.Utility.Language;

using MI2Database;

using Ingest.Batch.BatchRecord;
using Ingest.Batch.BatchCapture;
using Ingest.Scheduler;
using Ingest.Services;
using Ingest.Services.Indexer;
using Ingest.Services.SafeCopy;
using Ingest.Services.SequentialFill;
using Ingest.Services.UI;

namespace Engine.Encoding
{
	/// <summary>
	/// Default ingest encoder factory.
	/// </summary>
	public class DefaultIngestEncoderFactory : IIngestEncoderFactory
	{
		private IIngestEncoderEvents		m_Events;
		private IObmenoLanguageProvider		m_Language;
		private IIngestProfileFactory		m_ProfileFactory;
		private ICaptureSchedulerFactory	m_SchedulerFactory;
		private IBatchCapturerFactory		m_BatchCaptureFactory;
		private IBatchRecorderFactory		m_BatchRecorderFactory;
		private IEventHub					m_EventHub;
		private Provider<IIngestManager>	m_IngestManager;
		private Provider<IReportRepository>	m_Reports;
		private Provider<IFileRepository>	m_Files;
		
		private Provider<IUserInterfaceService> m_UIService;

		/// <summary>
		/// Gets the ingest encoder events singleton.
		/// </summary>
		public IIngestEncoderEvents Events	{ get { return m_Events; } }


		/// <summary>
		/// Default ingest encoder factory.
		/// </summary>
		/// <param name="lang"></param>
		/// <param name="profFactory"></param>
		/// <param name="schedulerFactory"></param>
		/// <param name="batchCaptureFactory"></param>
		/// <param name="batchRecorderFactory"></param>
		/// <param name="evHub"></param>
		/// <param name="mng"></param>
		/// <param name="reportRep"></param>
		/// <param name="fileRep"></param>
		public DefaultIngestEncoderFactory(
			IObmenoLanguageProvider lang, 
			IIngestProfileFactory profFactory,
			ICaptureSchedulerFactory schedulerFactory,
			IBatchCapturerFactory batchCaptureFactory, 
			IBatchRecorderFactory batchRecorderFactory, 
			IEventHub evHub,
			Provider<IIngestManager> mng,  
			Provider<IReportRepository> reportRep, 
			Provider<IFileRepository> fileRep, Provider<IUserInterfaceService> uiServ
			)
		{
			// The constructor only stores the dependencies. Each Provider is resolved to its Value
			// in Create, which lets these services be built after the factory exists.
			m_Language			= lang;
			m_ProfileFactory	= profFactory;
			m_SchedulerFactory	= schedulerFactory;
			m_BatchCaptureFactory = batchCaptureFactory;
			m_BatchRecorderFactory = batchRecorderFactory;
			m_EventHub			= evHub;
			m_IngestManager		= mng;
			m_Reports			= reportRep;
			m_Files				= fileRep;
			m_UIService			= uiServ;

			// Every factory shares the same process-wide IngestEncoderEvents singleton, not an
			// instance of its own.
			m_Events			= IngestEncoderEvents.Instance;
		}

		/// <summary>
		/// Creates a new IIngestEncoder instance.
		/// </summary>
		/// <returns></returns>
		public IIngestEncoder Create()
		{
			// Each call resolves the Provider values again and returns a new encoder, so encoders
			// created by this factory never share encoder state.
			return new IngestEncoder(
				m_Language, 
				m_IngestManager.Value, 
				m_ProfileFactory, 
				m_SchedulerFactory,
				m_BatchCaptureFactory,
				m_BatchRecorderFactory,
				m_Reports.Value,
				m_Files.Value,
				m_UIService.Value,
				m_EventHub);
		}

		/// <summary>
		/// Creates a new IIngestEncoder instance based on a given setting group.
		/// </summary>
		/// <param name="sett"></param>
		/// <returns></returns>
		public IIngestEncoder Create(MI2EncoderSettings sett)
		{
			return new IngestEncoder(
				sett, 
				m_Language, 
				m_IngestManager.Value, 
				m_ProfileFactory, 
				m_SchedulerFactory,
				m_BatchCaptureFactory,
				m_BatchRecorderFactory,
				m_Reports.Value,
				m_Files.Value,
				m_UIService.Value,
				m_EventHub);
		}
	}
}
