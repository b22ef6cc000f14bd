/*
 * Copies one job's temporary file to its requested destination on a dedicated thread, including a
 * source that is still being written, and then finalises the copy in the file database. SetJob
 * stores the job and picks the part size and whether copying is incremental, Start launches
 * copierThread, and Stop and Dispose ask it to exit through m_ExitThread. copierThread waits for
 * the source, copies it in rounds that resume from the destination's length, and on a final result
 * (missing, done or postponed) starts onFileCopyFinished asynchronously. That method applies patch
 * files, renames the target, updates records, sub-files and the temp item, and moves State through
 * Completed back to Idle; StateChanged and DataTransferred report progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Engine;
using Engine.Utility;
using Engine.Utility.Language;
using Microsoft.Win32.SafeHandles;
using Elnenor.Ingest.Db;
using MI2Database;
using static Engine.Utility.MtsFileHelper;
using static IngestCoreLib._MIFormat;

namespace Ingest.Services.SafeCopy
{
    /// <summary>
    /// Dosya kopyalama işini üstlenir.
    /// </summary>
    internal class ObmenoSafeCopyWorker
    {
        /// <summary>
        /// Compared with the temp item's FileFormat in onFileCopyFinished; files of this format
        /// skip patch-file handling and only get their leading 6144 bytes rewritten from the
        /// source.
        /// </summary>
        private const IngestCoreLib._MIFormat MI_Petrol = IngestCoreLib._MIFormat.Format_Petrol;

        /// <summary>
        /// Owner olan nesneyi bilgilendirmek için event.
        /// </summary>
        public event Action<ObmenoSafeCopyWorker, MtsSafeCopyWorkerState> StateChanged;

        /// <summary>
        /// Kopyalanan dosyanın verisi yazıldığında bilgilendirmek için.
        /// </summary>
        public event SafeCopyWorkerDataTransferredEventHandler DataTransferred;

        /// <summary>
        /// Üzerinde çalışılan iş.
        /// </summary>
        private ObmenoSafeCopyJob m_Job;

        /// <summary>
        /// Dosya kopyalama işini durdurmak istediğimizde true oluyor.
        /// </summary>
        private bool m_ExitThread;

        /// <summary>
        /// Üzerinde çalıştığımız thread.
        /// </summary>
        private Thread m_Thread;

        /// <summary>
        /// Thread başlatmak için lock için sync nesnesi.
        /// </summary>
        private object m_SyncObj;

        /// <summary>
        /// Bu workerin suan ki durumu.
        /// </summary>
        /// <value>The state.</value>
        public MtsSafeCopyWorkerState State
        {
            get { return m_State; }
            // The setter raises StateChanged synchronously on the assigning thread; SetJob, Start,
            // Stop, Dispose and the Completed step of onFileCopyFinished assign it while holding
            // m_SyncObj, so those handlers run under that lock, and only the final Idle is raised
            // outside it.
            private set
            {
                m_State = value;

                StateChanged?.Invoke(this, value);
            }
        }

        /// <summary>
        /// Hazırlanmış bir thread çalışmaya hazır mı veya çalışıyor mu gibi bilgilere
        /// erişmek için.
        /// </summary>
        /// <value>The state of the worker.</value>
        private MtsSafeCopyWorkerState m_State;

        /// <summary>
        /// Kopyalanacak parçanın bittiği konum.
        /// </summary>
        private long m_BaseFilePos;

        /// <summary>
        /// Aktif kayıtta her seferde kopyalanan parça boyutu.
        /// </summary>
        private long m_PartSize;

        /// <summary>
        /// kaynak dosyanın FileInfo bilgisi
        /// </summary>
        private FileInfo m_SourceFileInfo;

        /// <summary>
        /// Bu geçici bilgiyi tutan job nesnesi.
        /// </summary>
        /// <value>The current job.</value>
        public ObmenoSafeCopyJob CurrentJob { get { return m_Job; } }

        /// <summary>
        /// Kaynak dosya.
        /// </summary>
        private FileStream m_SourceFile;

        /// <summary>
        /// Hedef dosya.
        /// </summary>
        private FileStream m_TargetFile;

        /// <summary>
        /// Kaynak dosyaya hala yazılıyor mu?
        /// </summary>
        private bool m_ActiveRecord;

        /// <summary>
        /// Mesaj metinlerini almak için.
        /// </summary>
        private IObmenoLanguageProvider m_Language;

        /// <summary>
        /// Hata durumlarında mesaj kaydı olarak kaydetmek için.
        /// </summary>
        private IReportRepository m_Reports;

        /// <summary>
        /// Dosya durumlarını update etmek için.
        /// </summary>
        private IFileRepository m_Files;

        /// <summary>
        /// Uygulama ayarlarına erişmek için.
        /// </summary>
        private IIngestManager m_IngestManager;

        /// <summary>
        /// Its Value is read only after a successful copy, when video index creation is enabled and
        /// the temp item asks for an index.
        /// </summary>
        private readonly Provider<Indexer.IMtsIndexManager> m_Indexer;

        /// <summary>
        /// Dependencies are stored as given; the worker starts Idle with the default part size,
        /// which SetJob overwrites for each job.
        /// </summary>
        public ObmenoSafeCopyWorker(IObmenoLanguageProvider lang, IReportRepository reportRep, IFileRepository fileRep, IIngestManager mng, Provider<Indexer.IMtsIndexManager> indexMng)
        {
            m_Language = lang;
            m_Reports = reportRep;
            m_Files = fileRep;
            m_IngestManager = mng;
            m_Indexer = indexMng;
            m_SyncObj = new object();
            m_State = MtsSafeCopyWorkerState.Idle;
            // 10 * 1048576 = 10,485,760 bytes per incremental round.
            m_PartSize = 10 * 1048576;
        }

        /// <summary>
        /// Geçici dosyayı bu workere atıyoruz.
        /// </summary>
        /// <param name="job">The job.</param>
        public void SetJob(ObmenoSafeCopyJob job)
        {
            // Holding m_SyncObj keeps SetJob from interleaving with Start, Stop, Dispose or
            // onFileCopyFinished, which all check or change State under the same lock; a call
            // while not Idle is silently ignored.
            lock (m_SyncObj)
            {
                //Idle değil ise başka bir iş üzerinde çalışıyor.
                if (State != MtsSafeCopyWorkerState.Idle) return;

                //Thread basladiginda bu bilgilere erişiyor.
                m_Job = job;
                // Result is cleared to None so an outcome left from an earlier run of this job is
                // not read as this run's result.
                m_Job.Result = MtsSafeCopyResult.None;

                //Profile varsa plan içindedir.
                if (m_Job.Profile != null)
                {
                    //Dosyaya hala yazılıyor mu öğrenip kopyalamayı buna göre parça parça yaptıracağız.
                    m_ActiveRecord = FileIsOpenInWriteMode(m_Job.TempFileItem.TempFileName);

                    // m_ActiveRecord, set just above from whether the temp file is open for
                    // writing, decides incremental copying; SafeCopyPartSize is taken in
                    // megabytes, so 5 gives 5 * 1048576 = 5,242,880 bytes per round.
                    m_PartSize = m_Job.Profile.Output.Settings.SafeCopyPartSize * 1048576;
                }
                else
                {
                    // Without a profile the source is treated as complete and copied in a single
                    // pass; the default part size is restored because the previous job may have
                    // set another one.
                    m_ActiveRecord = false;
                    m_PartSize = 10 * 1048576;
                }

                // Ready is the only state Start acts on.
                State = MtsSafeCopyWorkerState.Ready;
            }
        }

        /// <summary>
        /// Bu workerı çalıştırmak için.
        /// </summary>
        public void Start()
        {
            // Start does nothing unless SetJob has moved the worker to Ready, so a second call, or
            // a call without a job, starts no second thread.
            lock (m_SyncObj)
            {
                //Ready değilse biri halletmiş dosyayı zaten.
                if (m_State != MtsSafeCopyWorkerState.Ready) return;

                // copierThread reads m_Job, m_ActiveRecord and m_PartSize as SetJob left them.
                m_Thread = new Thread(copierThread);
                m_Thread.Start();
                // Running is set after the thread starts, but since Stop and Dispose take the same
                // lock they cannot observe the state in between.
                State = MtsSafeCopyWorkerState.Running;
            }
        }

        /// <summary>
        /// Kullanıcı bu dosya kopyalamadan vazgeçti.
        /// </summary>
        public void Stop()
        {
            // Only a Running worker can be stopped; in any other state the call does nothing.
            lock (m_SyncObj)
            {
                //Dosyayı kopyalamıyorsak durduramayız zaten.
                if (m_State != MtsSafeCopyWorkerState.Running) return;

                //Bırakıldı.
                m_Job.Result = MtsSafeCopyResult.Stopped;
                // copierThread polls this flag between steps, so it leaves at its next check
                // rather than at once; a copy cut short this way does not run onFileCopyFinished,
                // so State stays Stopped.
                m_ExitThread = true;

                // Stopped is announced immediately, before the thread has actually ended.
                State = MtsSafeCopyWorkerState.Stopped;
            }
        }

        /// <summary>
        /// Dosya kopyalama işi bittikten sonra bu worker ile
        /// son görüşmemiz bu.
        /// </summary>
        public void Dispose()
        {
            // Dispose holds the lock for the whole wait, so SetJob, Start, Stop and
            // onFileCopyFinished block until it finishes.
            lock (m_SyncObj)
            {
                // Setting the flag first makes copierThread leave at its next check so the wait
                // below can end.
                m_ExitThread = true;

                //Dosya kopyalama tam bu durumda bitiyor olabilir yeniden kontrol etmek gerekiyor.
                while (m_Thread != null && m_Thread.IsAlive)
                {
                    // Polls every 50 ms until the copier thread has ended.
                    System.Threading.Thread.Sleep(50);
                }

                if (m_Thread != null && m_Thread.IsAlive)
                {
                    m_Thread.Abort();
                }

                // Dropping the reference makes a later Dispose skip the wait.
                m_Thread = null;

                //Acik kalmis digerleri
                if (m_SourceFile != null)
                {
                    // copierThread itself never closes these streams, so when it exits on the stop
                    // flag they are still open and are closed here.
                    m_SourceFile.Close();
                    m_SourceFile = null;
                }

                if (m_TargetFile != null)
                {
                    m_TargetFile.Close();
                    m_TargetFile = null;
                }

                // Disposed is the last state announced; the handler list is cleared just after,
                // outside the lock.
                State = MtsSafeCopyWorkerState.Disposed;
            }

            //Bu noktadan sonra state değişimi olmaz.
            StateChanged = null;
        }
        /// <summary>
        /// SafeCopy'de thread içinde dosya kopyalıyoruz (bitirmek için süreç takip edilerek)
        /// </summary>
        private void copierThread()
        {
            // Per-run state: folderCounter paces incremental rounds, sourceFilePos is the next
            // byte to copy in both files, and sourceFileLength is the source length seen at the
            // previous check.
            int folderCounter = 0;
            // Each read and write moves at most 1,048,576 bytes.
            byte[] buffer = new byte[1048576]; //1MB buffer
            long sourceFilePos = 0;
            // m_BaseFilePos and m_SourceFileInfo are fields that survive from the previous job, so
            // they are reset here.
            m_BaseFilePos = 0;
            m_SourceFileInfo = null;
            long sourceFileLength = 0;
            // Set when a target write throws, so the next round reopens the target and resumes
            // from its real length.
            bool fileOpenFails = false;

            //Canlı bilgisi için son alive zamanı not edilir.
            m_LastAliveTime = DateTime.Now;
            // Phase one waits for the temporary source file to exist, polling every 250 ms and
            // refreshing LastAliveTime so an outside watcher can see the thread is still active.
            try
            {
                //Kaynak dosyanın oluşmasını bekliyoruz.
                int maxTryCountForLookNonExistFile = 0;

                while (true)
                {
                    // A stop during the wait ends the thread without setting a result or calling
                    // onFileCopyFinished.
                    if (m_ExitThread) return;

                    //Zaman aşımı işi hala çalışıyor mu, garanti etmek için.
                    m_LastAliveTime = DateTime.Now;

                    //Kaynak dosya varsa atla, kopyalayacağız.
                    if (File.Exists(m_Job.TempFileItem.TempFileName)) break;

                    bool jobEnd = false;
                    // With a profile the limit is 60000 / 250 = 240 polls, about one minute.
                    if (m_Job.Profile != null)
                        jobEnd = maxTryCountForLookNonExistFile >= (60000 / 250); // 1 dakika = 240 
                    else
                    {
                        // Without a profile, an active record allows 80 polls (about 20 seconds),
                        // and a finished one gives up at the first missing check.
                        if (m_ActiveRecord)
                            jobEnd = maxTryCountForLookNonExistFile >= 80;
                        else
                            jobEnd = true;
                    }

                    //Kaynak dosya süre içinde oluşmadıysa işi bitiriyoruz.
                    if (jobEnd)
                    {
                        // The result is set before onFileCopyFinished starts, because that method
                        // decides every step from m_Job.Result.
                        m_Job.Result = Ingest.Services.SafeCopy.MtsSafeCopyResult.SourceFileNotFound;
                        Function endHandler = new Function(onFileCopyFinished);
                        // BeginInvoke runs onFileCopyFinished on another thread, so this thread
                        // returns without waiting for finalisation or for m_SyncObj.
                        endHandler.BeginInvoke(null, null);
                        return;
                    }

                    System.Threading.Thread.Sleep(250);

                    maxTryCountForLookNonExistFile++;
                }
            }
            catch (Exception ex1)
            {
                // An exception in phase one is logged with the requested file name, and the code
                // then goes on to the copy phase anyway.
                m_Reports.Error(m_Language.GetStatement("MTSTR7YRZMC", "ObmenoSafeCopyWorker.CopierThread"),
                    string.Format(m_Language.GetStatement("SafeCopyMessage", "Couldn't complete process for {0} : {1}"),
                        m_Job.TempFileItem.RequestedFileName, ex1.Message));
            }

            // file oluştuktan sonra biraz daha bekle
            Thread.Sleep(500);
            // Two half-second pauses give the writer time to put data in a just-created file, with
            // a stop check between them.
            if (m_ExitThread) return;
            Thread.Sleep(500);


            // Counts errors seen after the record has ended or been postponed; more than 10 ends
            // the job as Postponed.
            int last100TryError = 0;
            // Number of 100 ms ticks between incremental rounds, held between 1 and 10 below, so a
            // round is attempted every 0.1 to 1 second.
            int kopyalamaWaitTime = 10;


            // Phase two: each iteration sleeps 100 ms, may copy one round, and then checks whether
            // the whole source has been copied.
            while (true)
            {
                try
                {
                    m_LastAliveTime = DateTime.Now;

                    Thread.Sleep(100);
                    if (m_ExitThread) break;

                    //Kopyalama parçacıklar halinde yapılıyor.
                    if (m_ActiveRecord)
                    {
                        folderCounter++;

                        // While recording, only every kopyalamaWaitTime-th tick does any work;
                        // with the initial value 10 that is about once a second.
                        if (folderCounter < kopyalamaWaitTime) continue;

                        //Sayi tekrar basa sariliyor.
                        folderCounter = 0;
                    }

                    //Kaynak dosyada bilgileri lazım. 
                    if (m_SourceFileInfo == null)
                    {
                        // The source FileInfo is created once per run; while recording it is
                        // refreshed each round so Length tracks the growing file.
                        m_SourceFileInfo = new FileInfo(m_Job.TempFileItem.TempFileName);
                        //hedef dosya varsa kaldığı yerden devam edilir.
                        //pc reset yediginde tamamlanmamis transferi hatasiz devam ettirmek icin lazim
                        if (File.Exists(m_Job.TempFileItem.RequestedFileName))
                        {
                            FileInfo inf = new FileInfo(m_Job.TempFileItem.RequestedFileName);
                            // Resumes an interrupted copy: if the destination already holds 30 MB,
                            // copying starts at byte 31,457,280 in both files.
                            sourceFilePos = inf.Length;
                        }
                        else
                        {
                            sourceFilePos = 0;
                        }
                        sourceFileLength = m_SourceFileInfo.Length;
                        // m_BaseFilePos starts at the resume point and marks where the current
                        // round stops.
                        m_BaseFilePos = sourceFilePos;
                    }

                    if (m_ActiveRecord)
                        m_SourceFileInfo.Refresh();

                    if (m_ExitThread) break;

                    //Aktif kayıtta kopyalanmamış kısım parça boyutunu geçtiğinde kopyalıyoruz.
                    if (!m_ActiveRecord || (m_SourceFileInfo.Length - m_BaseFilePos) > m_PartSize)
                    {
                        // Opening the source with ReadWrite sharing lets the recorder keep writing
                        // it; both streams then stay open across rounds.
                        if (m_SourceFile == null)
                        {
                            //Kaynağa yazan uygulama ile paylaşımlı açabilmek için ReadWrite paylaşımı kullanıyoruz.
                            m_SourceFile = new FileStream(m_Job.TempFileItem.TempFileName, FileMode.Open,
                                FileAccess.Read, FileShare.ReadWrite);
                        }

                        //Hedef dosya.
                        if (m_TargetFile == null)
                        {
                            // OpenOrCreate keeps existing destination bytes so a resumed copy
                            // continues after them.
                            m_TargetFile = new FileStream(m_Job.TempFileItem.RequestedFileName,
                                FileMode.OpenOrCreate, FileAccess.ReadWrite,
                                //Diğer thread lar tarafından okunabilir.
                                FileShare.Read);
                        }
                        // After a failed write the target's length is uncertain, so it is reopened
                        // and sourceFilePos is reset to its length; both streams are then sought
                        // to that offset.
                        if (fileOpenFails)
                        {
                            m_TargetFile.Dispose();
                            m_TargetFile = null;

                            m_TargetFile = new FileStream(m_Job.TempFileItem.RequestedFileName,
                                FileMode.OpenOrCreate, FileAccess.ReadWrite,
                                //Diğer thread lar tarafından okunabilir.
                                FileShare.Read);

                            sourceFilePos = m_TargetFile.Length;
                            fileOpenFails = false;
                        }

                        if (m_ExitThread) break;
                        //Kaldığımız yerden devam ediyoruz.
                        m_SourceFile.Seek(sourceFilePos, SeekOrigin.Begin);
                        // Both streams use the same offset because the destination is a
                        // byte-for-byte copy of the source.
                        m_TargetFile.Seek(sourceFilePos, SeekOrigin.Begin);

                        // Without recording, the round end is the current source length, so the
                        // rest of the file is copied at once.
                        if (m_ActiveRecord)
                        {
                            // A recording round copies exactly one more part. With a 10 MB part,
                            // base 0 and a 25 MB source: 25 - 0 > 10, so base becomes 10 MB and
                            // bytes 0 to 10 MB are copied; the next round moves base to 20 MB.
                            m_BaseFilePos += m_PartSize;

                            //Sütunları rahat okumak için değişkenler.
                            long baseFilePosWithPartSize = m_BaseFilePos + m_PartSize;

                            // If a further part already fits below the source length, the source
                            // is outpacing the copy and the interval shortens by one tick;
                            // otherwise it lengthens. In the example, 10 + 10 = 20 < 25 shortens
                            // it, while at base 20 MB, 30 > 25 lengthens it.
                            if ((baseFilePosWithPartSize) < m_SourceFileInfo.Length)
                            {
                                //Kaynak hızlı büyüyor, daha sık kopyalıyoruz.
                                kopyalamaWaitTime--;
                            }
                            else
                            {
                                //Kaynak yavaş büyüyor, daha seyrek kopyalıyoruz.
                                kopyalamaWaitTime++;
                            }

                            // The clamp keeps the interval between one tick (100 ms) and ten ticks
                            // (1 s).
                            if (kopyalamaWaitTime < 1)
                            {
                                kopyalamaWaitTime = 1;
                            }
                            else if (kopyalamaWaitTime > 10)
                            {
                                kopyalamaWaitTime = 10;
                            }
                        }
                        else
                        {
                            //Dosyanın tamamını kopyalıyoruz.
                            m_BaseFilePos = m_SourceFileInfo.Length;
                        }


                        // Copies whole buffers until sourceFilePos reaches m_BaseFilePos or a read
                        // returns nothing, so when the gap is not a multiple of 1 MB the last read
                        // carries sourceFilePos past the round end.
                        while (sourceFilePos < m_BaseFilePos)
                        {
                            // LastAliveTime is refreshed per megabyte so a long round is not
                            // mistaken for a stall.
                            m_LastAliveTime = DateTime.Now;

                            int count = m_SourceFile.Read(buffer, 0, buffer.Length);

                            // Leaving here skips the flush and leaves the streams open for Dispose
                            // to close.
                            if (m_ExitThread) return;

                            // A zero read means the source holds no more data yet, so the round
                            // ends early.
                            if (count <= 0)
                                break;

                            try
                            {
                                m_TargetFile.Write(buffer, 0, count);
                                // Handlers get the shared buffer while it still holds this chunk;
                                // the next Read overwrites it.
                                OnDataTransferred(buffer, count, m_BaseFilePos);
                            }
                            catch
                            {
                                // The flag is set before rethrowing so that the outer catch's
                                // retry reopens the target.
                                fileOpenFails = true;
                                throw;
                            }

                            if (m_ExitThread) return;

                            // The offset advances only after the write succeeded.
                            sourceFilePos += count;

                            System.Threading.Thread.Sleep(1);
                        }
                        // Pushes this round's buffered bytes out to the destination file.
                        m_TargetFile.Flush();
                    }

                    if (m_ExitThread) break;

                    // While recording, an unchanged Length since the last check means the source
                    // has stopped growing for now; recording mode ends only once the job reports
                    // FileEnded, after which the next iteration copies the remainder in one pass.
                    if (m_ActiveRecord && m_SourceFileInfo.Length == sourceFileLength)
                    {
                        m_SourceFileInfo.Refresh();

                        if (m_Job.FileEnded)
                            m_ActiveRecord = false;
                        continue;
                    }

                    // Remembered so the next iteration can tell whether the source grew.
                    sourceFileLength = m_SourceFileInfo.Length;

                    //Kopyalama bitti mi
                    if (m_SourceFileInfo.Length == sourceFilePos)
                    {
                        // Done when the copy offset equals the current source length; the result
                        // is set before the asynchronous completion call and the loop ends.
                        m_Job.Result = MtsSafeCopyResult.Succeeded;
                        Function endHandler = new Function(onFileCopyFinished);
                        endHandler.BeginInvoke(null, null);
                        break;
                    }


                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception ex)
                {
                    // A stop request ends the loop without setting a result, like the checks
                    // inside the try block.
                    if (m_ExitThread) break;

                    // Short pauses with stop checks before retrying; an IOException adds one more
                    // second.
                    Thread.Sleep(50);
                    if (m_ExitThread) break;
                    Thread.Sleep(50);
                    if (m_ExitThread) break;

                    if (ex is IOException)
                    {
                        Thread.Sleep(1000);
                    }

                    // Errors count only once the temp item is Postponed or the job reports
                    // FileEnded, so errors during a live recording are retried without limit.
                    if (m_Job.TempFileItem.Status == ObmenoTempFileOpStatus.Postponed || m_Job.FileEnded)
                    {
                        last100TryError++;
                    }

                    // Kayıt bittikten sonra 10 denemeden fazla hata alırsak işi erteliyoruz.
                    if (last100TryError > 10)
                    {
                        // After the 11th counted error the job ends as Postponed, which makes
                        // onFileCopyFinished skip every finalisation step except closing streams
                        // and creating the second-copy record.
                        m_Job.Result = MtsSafeCopyResult.Postponed;
                        Function endHandler = new Function(onFileCopyFinished);
                        endHandler.BeginInvoke(null, null);
                        break;
                    }
                }
            }  // while
        }


        /// <summary>
        /// For a second copy, clones the original file record's data into a new record pointing at
        /// this destination, then rebinds the job and temp item to it; errors are only logged,
        /// leaving the job on the original record.
        /// </summary>
        private void createFileRecordForSecondCopy()
        {
            try
            {
                FileRecord fr = m_Files.FileByID(m_Job.TempFileItem.FileRecordID);
                if (fr != null)
                {
                    FileRecordData data = fr.GetRecordData().Clone();
                    // RecordID is zeroed in the clone before it goes to AddNewRecord, whose
                    // returned record supplies the new ID.
                    data.RecordID = 0;
                    data.FileName = m_Job.TempFileItem.RequestedFileName;
                    // FolderLength counts the directory plus its separator, i.e. where the file
                    // name starts: "D:\out\a.mxf" gives 6 + 1 = 7.
                    data.FolderLength = (short)(Path.GetDirectoryName(m_Job.TempFileItem.RequestedFileName).Length + 1);
                    FileRecord newFr = m_Files.AddNewRecord(data);
                    if (newFr != null)
                    {
                        m_Job.RelatedFileRecord = newFr;
                        m_Job.TempFileItem.FileRecordID = newFr.RecordID;
                        // The temp item is saved with the new record ID so the later steps use the
                        // second record.
                        m_Files.TempFileUpdate(m_Job.TempFileItem);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Reports.Error(m_Language.GetStatement("MTSTR7YRZMC", "ObmenoSafeCopyWorker.CopierThread"), "Couldn't create file record file. : " + ex.Message);
            }
        }

        /// <summary>
        /// Finalises a job once copierThread ends with a result, running on its own thread under
        /// m_SyncObj. Postponed skips finalisation; Succeeded applies patch data, renames and
        /// indexes; the other results still update the temp item. State then goes Completed and
        /// Idle.
        /// </summary>
        private void onFileCopyFinished()
        {
            lock (m_SyncObj)
            {
                // The source is closed first because later steps reopen or delete it.
                if (m_SourceFile != null)
                    m_SourceFile.Close();
                m_SourceFile = null;
                

                // The second-copy record is created before the result check, so it happens even
                // for Postponed jobs.
                if(m_Job.IsSecondCopy)
                {
                    createFileRecordForSecondCopy();
                }

                try
                {
                    //postponed işlem olduğunda dosya yazma işlemini tamamlamıyoruz.
                    if (m_Job.Result != MtsSafeCopyResult.Postponed)
                    {
                        // Finalisation needs either an existing file record or a job without a
                        // profile, for which a record is created below; a profiled job without a
                        // record skips all of it.
                        if (m_Job.TempFileItem.FileRecordID != 0 || m_Job.Profile == null)
                        {
                            // Marks a destination that already had a record; only these get the
                            // sub-file moves after success.
                            bool filenewFileItem = (m_Job.TempFileItem.FileRecordID != 0);

                            if (filenewFileItem)
                            {
                                // A second copy already got its path from
                                // createFileRecordForSecondCopy, so only the original record's
                                // path is updated here, along with the in-memory record when the
                                // job holds one.
                                if (!m_Job.IsSecondCopy)
                                {
                                    m_Files.FileUpdatePath(m_Job.TempFileItem.FileRecordID, m_Job.TempFileItem.RequestedFileName);

                                    if (m_Job.RelatedFileRecord != null)
                                    {
                                        m_Job.RelatedFileRecord.FileName = m_Job.TempFileItem.RequestedFileName;
                                        m_Job.RelatedFileRecord.FireUpdated();
                                    }
                                }
                            }
                            else
                            {
                                //Bundan sonraki işlemlerde kullanacağımız bir nesne.
                                FileInfo destinationInfo = new FileInfo(m_Job.TempFileItem.RequestedFileName);
                                // A record is created only when the destination exists; its
                                // extension is cut to at most four characters after the dot
                                // (".mxf" gives "mxf", ".jpeg2" gives "jpeg"), and the folder
                                // length is the full path length minus the name length.
                                if (destinationInfo.Exists)
                                {
                                    FileRecordData fileRecordData =
                                        new FileRecordData(
                                            1,
                                            m_Job.TempFileItem.EncoderName, 0, m_Job.TempFileItem.RequestedFileName,
                                            destinationInfo.Exists ? destinationInfo.Length : 0,
                                            destinationInfo.Extension.Substring(1, Math.Min(destinationInfo.Extension.Length - 1, 4)),
                                            (short)(m_Job.TempFileItem.RequestedFileName.Length - destinationInfo.Name.Length),
                                            0,
                                            1,
                                            1, false,
                                            false, "");

                                    // IsProtected is also set explicitly after construction.
                                    fileRecordData.IsProtected = false;

                                    FileRecord newFr = m_Files.AddNewRecord(fileRecordData);

                                    if (newFr != null)
                                    {
                                        // The new ID is stored on the temp item and saved with it
                                        // by TempFileUpdate further down.
                                        m_Job.RelatedFileRecord = newFr;
                                        m_Job.TempFileItem.FileRecordID = newFr.RecordID;
                                    }
                                }
                            }

                            //MI formatlarına bir dönüşüm yapılıyor.
                            if (m_Job.Result == MtsSafeCopyResult.Succeeded)
                            {
                                // Looked up here so the sub-file step has the record even when no
                                // earlier step loaded it.
                                if (m_Job.RelatedFileRecord == null)
                                    m_Job.RelatedFileRecord = m_Files.FileByID(m_Job.TempFileItem.FileRecordID);
                                IngestCoreLib._MIFormat fileFormat = (IngestCoreLib._MIFormat)m_Job.TempFileItem.FileFormat;
                                // Other formats may have a patch file beside the temp file: ".mis"
                                // is tried first, then ".mipinfo".
                                if (fileFormat != MI_Petrol)
                                {
                                    string tempIndexFileName = m_Job.TempFileItem.TempFileName + ".mis";
                                    // Each ".mis" entry is an Int64 offset, an Int32 length and
                                    // that many bytes, which are written into the destination at
                                    // that offset.
                                    if (File.Exists(tempIndexFileName))
                                    {
                                        FileStream indexFile = null;
                                        try
                                        {
                                            indexFile = new FileStream(tempIndexFileName,
                                                FileMode.Open, FileAccess.Read);
                                            // The target is reopened only if the copy left it
                                            // closed; FileShare.Read lets readers in while
                                            // patching.
                                            if (m_TargetFile == null)
                                                m_TargetFile = File.Open(m_Job.TempFileItem.RequestedFileName,
                                                    FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
                                            BinaryReader br = new BinaryReader(indexFile);
                                            // The 128 KB buffer is replaced when an entry is
                                            // longer, e.g. a 200,000-byte entry gets a buffer of
                                            // that size.
                                            byte[] buff = new byte[1024 * 128];
                                            // The loop runs until the index stream's position
                                            // reaches its end, so at least one entry is read; an
                                            // empty index makes the first read throw, which the
                                            // catch below turns into ErrorOccured.
                                            do
                                            {
                                                //Seek
                                                long pos = br.ReadInt64();
                                                //Byte length
                                                int read = br.ReadInt32();
                                                //BufferOverflow
                                                if (read > buff.Length)
                                                    buff = new byte[read];
                                                br.Read(buff, 0, read);
                                                m_TargetFile.Seek(pos, SeekOrigin.Begin);
                                                m_TargetFile.Write(buff, 0, read);
                                                // A stop request during patching turns the result
                                                // into Stopped, which also skips the cleanup below
                                                // and all success steps.
                                                if (m_ExitThread)
                                                {
                                                    m_Job.Result = MtsSafeCopyResult.Stopped;
                                                    break;
                                                }
                                            } while (indexFile.Position != indexFile.Length);

                                            if (indexFile != null)
                                            {
                                                indexFile.Close();
                                                indexFile.Dispose();
                                                indexFile = null;
                                            }

                                            //Başka bekleyen iş yoksa geçici dosyaları siliyoruz.
                                            if (m_Job.Result == MtsSafeCopyResult.Succeeded)
                                            {
                                                // Temp files are deleted only when at most one
                                                // pending job uses this temp file, so other jobs
                                                // pending on it keep it.
                                                int pendingJobCount = m_Files.TempFileGetPendingJobCountFor(m_Job.TempFileItem.TempFileName);
                                                if (pendingJobCount <= 1)
                                                {
                                                    // Up to five attempts 500 ms apart to delete the
                                                    // patch file, ending early on a stop request.
                                                    for (int deleteTry = 0; deleteTry < 5; deleteTry++)
                                                    {
                                                        if (ObmenoFileHelper.DeleteFile(tempIndexFileName) || m_ExitThread)
                                                            break;
                                                        System.Threading.Thread.Sleep(500);
                                                    }

                                                    // The temp file is kept when the job asks to
                                                    // preserve it; a failed delete is logged only if the
                                                    // file is still there afterwards.
                                                    if (!m_Job.PreserveSafeCopyTempFile && File.Exists(m_Job.TempFileItem.TempFileName)
                                                        && !ObmenoFileHelper.DeleteFile(m_Job.TempFileItem.TempFileName)
                                                        && File.Exists(m_Job.TempFileItem.TempFileName))
                                                    {
                                                        m_Reports.Error(m_Language.GetStatement("MTSTR7YRZMC", "ObmenoSafeCopyWorker.CopierThread"),
                                                            string.Format(m_Language.GetStatement("SafeCopyMessage", "Could not delete {0}"),
                                                                m_Job.TempFileItem.TempFileName));
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Any patching error is logged with the temp file name
                                            // and marks the job ErrorOccured, which blocks the
                                            // rename, the success status and indexing.
                                            m_Reports.Error(m_Language.GetStatement("MTSTR7YRZMC", "ObmenoSafeCopyWorker.CopierThread"),
                                                string.Format(m_Language.GetStatement("SafeCopyMessage", "Could not create {0} : {1}"),
                                                    m_Job.TempFileItem.TempFileName, ex.Message));
                                            m_Job.Result = MtsSafeCopyResult.ErrorOccured;
                                        }
                                        // The target is closed here whatever the outcome.
                                        if (m_TargetFile != null)
                                            m_TargetFile.Close();
                                        m_TargetFile = null;
                                        if (indexFile != null)
                                            indexFile.Dispose();
                                    }
                                    else
                                    {
                                        // ".mipinfo" entries are two Int64 values, offset and
                                        // length, and the bytes are re-read from the temp file at
                                        // that offset instead of from the index; an entry with
                                        // offset -1 ends the list and carries the final file
                                        // length.
                                        tempIndexFileName = m_Job.TempFileItem.TempFileName +
                                                            ".mipinfo";
                                        if (File.Exists(tempIndexFileName))
                                        {
                                            // Kaynak dosya hala yazılıyorsa kapanmasını bir süre bekliyoruz.
                                            int alreadyTryingForFileClose = 0;
                                            // Waits up to 50 × 200 ms = 10 s for the writer to
                                            // close the source so the re-read ranges are final;
                                            // after that it proceeds anyway.
                                            while (MtsFileHelper.FileIsOpenInWriteMode(m_Job.TempFileItem
                                                       .TempFileName) && alreadyTryingForFileClose < 50)
                                            {
                                                if (m_ExitThread) break;
                                                System.Threading.Thread.Sleep(200);
                                                alreadyTryingForFileClose++;
                                            }
                                            FileStream indexFile = null;

                                            // Destination size before patching, compared with the
                                            // end position afterwards.
                                            long oldFileSize =
                                                new FileInfo(m_Job.TempFileItem.RequestedFileName)
                                                    .Length;
                                            long fileEndPosition = 0;
                                            try
                                            {
                                                indexFile = new FileStream(tempIndexFileName,
                                                    FileMode.Open,
                                                    FileAccess.Read);
                                                if (m_TargetFile == null)
                                                    m_TargetFile = File.Open(
                                                        m_Job.TempFileItem.RequestedFileName,
                                                        FileMode.Open, FileAccess.ReadWrite,
                                                        FileShare.Read);
                                                BinaryReader br = new BinaryReader(indexFile);
                                                byte[] buff = new byte[1024 * 128];
                                                do
                                                {
                                                    //Seek
                                                    long pos = br.ReadInt64();
                                                    //Byte length
                                                    long read = br.ReadInt64();
                                                    // The length is narrowed to int for the buffer and
                                                    // stream calls.
                                                    int readInt = (int)read;
                                                    if (pos == -1)
                                                    {
                                                        fileEndPosition = read;
                                                        break;
                                                    }

                                                    //BufferOverflow
                                                    if (readInt > buff.Length)
                                                        buff = new byte[readInt];
                                                    // The source was closed at the start of this method,
                                                    // so it is reopened here with File.Open's default
                                                    // sharing.
                                                    if (m_SourceFile == null)
                                                        m_SourceFile = File.Open(
                                                            m_Job.TempFileItem.TempFileName,
                                                            FileMode.Open, FileAccess.Read);
                                                    m_SourceFile.Seek(pos, SeekOrigin.Begin);
                                                    m_SourceFile.Read(buff, 0, readInt);
                                                    m_TargetFile.Seek(pos, SeekOrigin.Begin);
                                                    m_TargetFile.Write(buff, 0, readInt);
                                                    if (m_ExitThread)
                                                    {
                                                        m_Job.Result = MtsSafeCopyResult.Stopped;
                                                        break;
                                                    }
                                                } while (indexFile.Position != indexFile.Length);

                                                if (indexFile != null)
                                                {
                                                    indexFile.Close();
                                                    indexFile.Dispose();
                                                    indexFile = null;
                                                }

                                                if (m_SourceFile != null)
                                                    m_SourceFile.Close();
                                                m_SourceFile = null;

                                                //Başka bekleyen iş yoksa geçici dosyaları siliyoruz.
                                                if (m_Job.Result == MtsSafeCopyResult.Succeeded)
                                                {
                                                    int pendingJobCount = m_Files.TempFileGetPendingJobCountFor(m_Job.TempFileItem.TempFileName);
                                                    if (pendingJobCount <= 1)
                                                    {
                                                        for (int deleteTry = 0; deleteTry < 5; deleteTry++)
                                                        {
                                                            if (ObmenoFileHelper.DeleteFile(tempIndexFileName) || m_ExitThread)
                                                                break;
                                                            System.Threading.Thread.Sleep(500);
                                                        }

                                                        if (!m_Job.PreserveSafeCopyTempFile && File.Exists(m_Job.TempFileItem.TempFileName)
                                                            && !ObmenoFileHelper.DeleteFile(m_Job.TempFileItem.TempFileName)
                                                            && File.Exists(m_Job.TempFileItem.TempFileName))
                                                        {
                                                            m_Reports.Error(m_Language.GetStatement("MTSTR7YRZMC", "ObmenoSafeCopyWorker.CopierThread"),
                                                                string.Format(m_Language.GetStatement("SafeCopyMessage", "Could not delete {0}"),
                                                                    m_Job.TempFileItem.TempFileName));
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                m_Reports.Error(m_Language.GetStatement("MTSTR7YRZMC", "ObmenoSafeCopyWorker.CopierThread"),
                                                    string.Format(m_Language.GetStatement("SafeCopyMessage", "Could not create {0} : {1}"),
                                                        m_Job.TempFileItem.TempFileName, ex.Message));
                                                m_Job.Result = MtsSafeCopyResult.ErrorOccured;
                                            }

                                            // When the end entry lies beyond the destination's
                                            // size before patching, ObmenoFileHelper.SetEndOfFile
                                            // is called on the still-open target; a false result
                                            // or exception is only logged and the result stays
                                            // unchanged.
                                            if (oldFileSize < fileEndPosition)
                                            {
                                                try
                                                {
                                                    if (ObmenoFileHelper.SetEndOfFile(m_TargetFile) == false)
                                                    {
                                                        //İzlenebilmesi için kayıt düşüyoruz.
                                                        m_Reports.Error(m_Language.GetStatement("MTSTR7YRZMC", "ObmenoSafeCopyWorker.CopierThread"),
                                                            "Could not reduce " +
                                                            m_Job.TempFileItem.RequestedFileName +
                                                            " size: SetEndOfFile");
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    m_Reports.Error(m_Language.GetStatement("MTSTR7YRZMC", "ObmenoSafeCopyWorker.CopierThread"),
                                                        "Could not reduce " +
                                                        m_Job.TempFileItem.RequestedFileName +
                                                        " size: " +
                                                        ex.Message);
                                                }
                                            }

                                            if (m_TargetFile != null)
                                                m_TargetFile.Close();
                                            m_TargetFile = null;
                                            if (m_SourceFile != null)
                                                m_SourceFile.Close();
                                            m_SourceFile = null;
                                            if (indexFile != null)
                                                indexFile.Dispose();
                                        }
                                    }
                                }
                                else
                                {
                                    // MI_Petrol files get no patch step: the first 6144 bytes of
                                    // the source, or the whole source if shorter, are written
                                    // again to the destination.
                                    byte[] petrolFileHeader = new byte[6144];
                                    try
                                    {
                                        m_SourceFile = File.Open(m_Job.TempFileItem.TempFileName,
                                            FileMode.Open,
                                            FileAccess.Read);
                                        if (m_TargetFile == null)
                                            m_TargetFile = File.Open(m_Job.TempFileItem.RequestedFileName,
                                                FileMode.Open, FileAccess.Write, FileShare.Read);
                                        // A 4000-byte source gives readByte 4000; any source of
                                        // 6144 bytes or more gives 6144.
                                        int readByte = (int)((m_SourceFile.Length < petrolFileHeader.Length)
                                            ? m_SourceFile.Length
                                            : petrolFileHeader.Length);
                                        m_SourceFile.Read(petrolFileHeader, 0, readByte);
                                        // Written at the target's current position, which is 0
                                        // when the stream was opened just above.
                                        m_TargetFile.Write(petrolFileHeader, 0, readByte);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_Reports.Error(m_Language.GetStatement("MTSTR7YRZMC", "ObmenoSafeCopyWorker.CopierThread"),
                                            string.Format(m_Language.GetStatement("SafeCopyMessage", "Could not create {0} : {1}"),
                                                m_Job.TempFileItem.TempFileName, ex.Message));
                                        m_Job.Result = MtsSafeCopyResult.ErrorOccured;
                                    }

                                    if (m_SourceFile != null)
                                        m_SourceFile.Close();
                                    m_SourceFile = null;
                                    if (m_TargetFile != null)
                                        m_TargetFile.Close();
                                    m_TargetFile = null;
                                }
                            }

                            // Every branch leaves the target closed before the rename.
                            if (m_TargetFile != null)
                                m_TargetFile.Close();
                            m_TargetFile = null;

                            // Geçici dosya adı istenen addan farklıysa hedef dosyayı geçici dosyanın adına taşıyoruz.
                            if (m_Job.Result == MtsSafeCopyResult.Succeeded)
                            {
                                // When the temp file's name does not start with the requested
                                // name, the destination is renamed to the temp file's name minus
                                // AddedGuid, in the requested folder: requested "D:\out\clip.mxf",
                                // temp "C:\tmp\rec_ab12.mxf" and AddedGuid "_ab12" give
                                // "D:\out\rec.mxf".
                                string requestedFileNameForFileItem = Path.GetFileNameWithoutExtension(m_Job.TempFileItem.RequestedFileName);
                                string tempFileItemTempFileName = Path.GetFileNameWithoutExtension(m_Job.TempFileItem.TempFileName);

                                if (!tempFileItemTempFileName.StartsWith(requestedFileNameForFileItem))
                                {
                                    // Eklenen guid parçasını addan çıkarıyoruz.
                                    string fileNameForGuid = Path.GetFileName(m_Job.TempFileItem.TempFileName);
                                    if (!string.IsNullOrEmpty(m_Job.AddedGuid))
                                    {
                                        // Replace removes every occurrence of AddedGuid from the
                                        // name.
                                        fileNameForGuid = fileNameForGuid.Replace(m_Job.AddedGuid, "");
                                    }

                                    string requestedFileNameForFileItemDirectory = Path.Combine(Path.GetDirectoryName(m_Job.TempFileItem.RequestedFileName), fileNameForGuid);

                                    // Only a successful move updates RequestedFileName and,
                                    // outside second copies, the record path; on failure the
                                    // destination keeps its old name.
                                    if (ObmenoFileHelper.MoveFile(m_Job.TempFileItem.RequestedFileName,
                                        requestedFileNameForFileItemDirectory))
                                    {
                                        m_Job.TempFileItem.RequestedFileName = requestedFileNameForFileItemDirectory;

                                        if (!m_Job.IsSecondCopy)
                                        {
                                            m_Files.FileUpdatePath(m_Job.TempFileItem.FileRecordID,
                                            m_Job.TempFileItem.RequestedFileName);

                                            if (m_Job.RelatedFileRecord != null)
                                            {
                                                m_Job.RelatedFileRecord.FileName = m_Job.TempFileItem.RequestedFileName;
                                                m_Job.RelatedFileRecord.FireUpdated();
                                            }
                                        }
                                    }
                                }
                            }

                            // IsFinished is 1 for Succeeded, SourceFileNotFound and Cancelled, and
                            // 0 for any other result such as ErrorOccured or Stopped.
                            m_Job.TempFileItem.IsFinished = m_Job.Result == MtsSafeCopyResult.Succeeded
                                                        || m_Job.Result == MtsSafeCopyResult.SourceFileNotFound
                                                        || m_Job.Result == MtsSafeCopyResult.Cancelled ? 1 : 0;
                            // Only Succeeded and SourceFileNotFound change Status; other results
                            // keep the status already stored.
                            if (m_Job.Result == MtsSafeCopyResult.Succeeded)
                            {
                                m_Job.TempFileItem.Status = ObmenoTempFileOpStatus.Succeded;
                            }
                            else if (m_Job.Result == MtsSafeCopyResult.SourceFileNotFound)
                            {
                                m_Job.TempFileItem.Status = ObmenoTempFileOpStatus.Failed;
                            }

                            // Persists the finished flag, status, record ID and final name in one
                            // update.
                            m_Files.TempFileUpdate(m_Job.TempFileItem);

                            // Success-only follow-ups; the index request uses the final name after
                            // any rename.
                            if (m_Job.Result == MtsSafeCopyResult.Succeeded)
                            {
                                // Video indexleme işleri.
                                if (m_IngestManager.ApplicationSettings.IndexSettings.EnableVideoIndexCreation && m_Job.TempFileItem.CreateIndex)
                                    m_Indexer.Value.Add(m_Job.TempFileItem.FileRecordID, m_Job.TempFileItem.RequestedFileName);

                                //Related file record for metadata operations.
                                if (filenewFileItem)
                                {
                                    if (m_Job.RelatedFileRecord == null)
                                        m_Job.RelatedFileRecord = m_Files.FileByID(m_Job.TempFileItem.FileRecordID);
                                    //SubFile bilgileri temp dosya oluşurken oluşturulup eklenmiş durumda. Fakat dosya transferi sonunda
                                    //dosya adı veya dosya konumunda değişiklik oluyor. Bundan dolayı dosyayı güncellemem gerekiyor.
                                    List<SubFileRecord> subFiles = m_Files.SubFileGetAll(m_Job.TempFileItem.FileRecordID);
                                    if (subFiles == null)
                                        subFiles = new List<SubFileRecord>();
                                    // The database list is extended with the record's metadata
                                    // file as type 5 and index file as type 6 when set; these
                                    // added entries have ID 0, so they are inserted rather than
                                    // updated below.
                                    if (!string.IsNullOrWhiteSpace(m_Job.RelatedFileRecord.MetadataFile))
                                    {
                                        subFiles.Add(new SubFileRecord()
                                        {
                                            FilePath = m_Job.RelatedFileRecord.MetadataFile,
                                            FileType = 5,
                                            RecordID = m_Job.RelatedFileRecord.RecordID,
                                            CreationDate = m_Job.RelatedFileRecord.RecordDate
                                        });
                                    }

                                    if (!string.IsNullOrWhiteSpace(m_Job.RelatedFileRecord.IndexFile))
                                    {
                                        subFiles.Add(new SubFileRecord()
                                        {
                                            FilePath = m_Job.RelatedFileRecord.IndexFile,
                                            FileType = 6,
                                            RecordID = m_Job.RelatedFileRecord.RecordID,
                                            CreationDate = m_Job.RelatedFileRecord.RecordDate
                                        });
                                    }
                                    // Each sub-file that exists is moved into the destination's
                                    // folder; failures are logged per file and the loop continues.
                                    if (subFiles.Count > 0)
                                    {
                                        for (int i = 0; i < subFiles.Count; i++)
                                        {
                                            SubFileRecord subFile = subFiles[i];
                                            try
                                            {
                                                if (!File.Exists(subFile.FilePath))
                                                    continue;
                                                string requestedPath = Path.GetDirectoryName(m_Job.TempFileItem.RequestedFileName);
                                                // Metadata, Index and Thumbnail files are named
                                                // after the destination plus their own extension, so
                                                // "clip.mxf" with "x.xml" becomes "clip.mxf.xml";
                                                // other types keep their own file name.
                                                if (subFile.FileType == (int)OutputFileType.Metadata || subFile.FileType == (int)OutputFileType.Index || subFile.FileType == (int)OutputFileType.Thumbnail)
                                                {
                                                    string fileExtension = Path.GetExtension(subFile.FilePath);
                                                    requestedPath = Path.Combine(requestedPath, Path.GetFileName(m_Job.TempFileItem.RequestedFileName)) + fileExtension;
                                                }
                                                else
                                                {
                                                    requestedPath = Path.Combine(requestedPath, Path.GetFileName(subFile.FilePath));
                                                }

                                                // File.Move throws when the target path already
                                                // exists, which the catch below logs for that file.
                                                File.Move(subFile.FilePath, requestedPath);
                                                subFile.FilePath = requestedPath;

                                                // Existing rows (ID above 0) get their path updated;
                                                // new entries, such as the metadata and index files
                                                // added above, are inserted.
                                                if (subFile.ID > 0)
                                                    m_Files.SubFileUpdateFilePath(subFile.ID, requestedPath);
                                                else
                                                    m_Files.SubFileAdd(subFile);
                                            }
                                            catch (Exception ex)
                                            {
                                                m_Reports.Error(m_Language.GetStatement("MTSTR7YRZMC", "ObmenoSafeCopyWorker.CopierThread"),
                                                    string.Format(m_Language.GetStatement("SafeCopyMessage", "Could not update sub file path {0} : {1}"), subFile.FilePath, ex.Message));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Ensures the destination stream is closed even when a step above throws.
                    if (m_TargetFile != null)
                        m_TargetFile.Close();
                    m_TargetFile = null;
                }

                //Son durum.
                State = MtsSafeCopyWorkerState.Completed;
            }

            // Idle is set after the lock is released, so listeners see Completed and then Idle,
            // and the worker can take a new job through SetJob.
            State = MtsSafeCopyWorkerState.Idle;
        }

        /// <summary>
        /// LastAliveTime.
        /// </summary>
        /// <value>The last alive time.</value>
        public DateTime LastAliveTime { get { return m_LastAliveTime; } }
        /// <summary>
        /// Written by the copier thread on every poll and chunk; reading it shows how long ago the
        /// thread last reported activity.
        /// </summary>
        private DateTime m_LastAliveTime;

        /// <summary>
        /// Raises DataTransferred synchronously on the copier thread; the offset passed is
        /// m_BaseFilePos, the end of the current round rather than the chunk's start, so every
        /// chunk of the 10 to 20 MB round reports 20,971,520.
        /// </summary>
        private void OnDataTransferred(byte[] data, int dataLength, long fileOffset)
        {
            if (DataTransferred != null)
            {
                DataTransferred(this, data, dataLength, fileOffset);
            }
        }


    }
}
