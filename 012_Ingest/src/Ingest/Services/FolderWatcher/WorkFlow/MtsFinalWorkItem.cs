/*
 * Adds only an AddDbRecord flag to the shared work-item base. The constructor sets it to true, so
 * every new instance starts with the flag on until a caller clears it.
 */
using Engine;
using MI2Database;
using Engine.Utility;
using Engine.Settings;
using Engine.Utility.Language;

namespace Ingest.Services.FolderWatcher.WorkFlow
{
    internal abstract class MtsFinalWorkItem : MtsFolderWatcherWorkItem
    {
        #region Fields

        bool m_AddDbRecord;

        #endregion

        #region Properties

        public bool AddDbRecord
        {
            get { return m_AddDbRecord; }
            set { m_AddDbRecord = value; }
        }

        #endregion

        #region Constructors

        public MtsFinalWorkItem(ObmenoFolderWatcher wtc, MtsWorkItemPlace place, IObmenoLanguageProvider lang,IReportRepository reportRep)
            : base(wtc, place, lang,reportRep)
        {
            m_AddDbRecord = true;
        }

        #endregion
    }
}
