/*
 * Holds one batch-recording entry: in and out timecodes, a source file path and a recorder status.
 * Every property setter raises ValueChange with the event type for that property. The constructor
 * with arguments fills the fields directly, so it raises no events. GetCSV and FromCSV turn an
 * entry into one semicolon-separated line, and back, in the order in, out, path.
 */
using System;
using System.Xml.Serialization;
using Engine.Utility;

namespace Ingest.Batch.BatchRecord
{
    public class BatchRecordItem
    {
        #region Attributes

        #region Private

        private TimeCode m_FileIn;
		private TimeCode m_FileOut;
		private string m_SourceFilePath;
        private RecorderItemState m_Status;
        private string m_StatusTex;

        #endregion Private

        #region Public

        /// <summary>
        /// Raised after the field is stored, so handlers read the new value. It fires on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public event EventHandler<RecordItemChangedEventArgs> ValueChange;

        public TimeCode FileIn
        {
            get { return m_FileIn; }
            set 
            { 
                m_FileIn = value;

                if(ValueChange != null)
                    ValueChange(this, new RecordItemChangedEventArgs(RecordItemChangedEventArgs.EventTypes.InChanged));  
            }
        }

        public TimeCode FileOut
        {
            get { return m_FileOut; }
            set 
            { 
                m_FileOut = value;

                if(ValueChange != null)
                    ValueChange(this, new RecordItemChangedEventArgs(RecordItemChangedEventArgs.EventTypes.OutChanged));
            }
        }

        public string SourceFilePath
        {
            get { return m_SourceFilePath; }
            set 
            { 
                m_SourceFilePath = value;

                if(ValueChange != null)
                    ValueChange(this, new RecordItemChangedEventArgs(RecordItemChangedEventArgs.EventTypes.FilenameChanged));
            }
        }

        public RecorderItemState Status
        {
            get { return m_Status; }

            set 
            { 
                m_Status = value;
                if(ValueChange != null)
                    ValueChange(this, new RecordItemChangedEventArgs(RecordItemChangedEventArgs.EventTypes.StatusChanged));

                // Setting Status raises two events: StatusChanged first, then StatusTextChanged
                // from the StatusText setter. NONE clears the text to null instead of showing
                // "None".
                if(m_Status == RecorderItemState.None)
                    StatusText = null;
                else
                    StatusText = m_Status.ToString();
            }
        }

        /// <summary>
        /// Excluded from XML serialization because it is derived from Status. The private setter
        /// means only the Status setter changes it.
        /// </summary>
        [XmlIgnore()]
        public string StatusText
        {
            get { return m_StatusTex; }
            private set
            {
                m_StatusTex = value;
                if (ValueChange != null)
                    ValueChange(this, new RecordItemChangedEventArgs(RecordItemChangedEventArgs.EventTypes.StatusTextChanged));
            }
        }
        #endregion Public

        #endregion Attributes

        #region Methods

        public BatchRecordItem()
        {

        }

        /// <summary>
        /// Sets the fields without going through the setters, so no ValueChange fires and Status
        /// stays at its default.
        /// </summary>
        public BatchRecordItem(string filePath, TimeCode fIn, TimeCode fOut)
        {
            m_SourceFilePath = filePath;
            m_FileIn = fIn;
            m_FileOut = fOut;
        }

        /// <summary>
        /// The field order matches what FromCSV reads back: in, out, path.
        /// </summary>
        public string GetCSV()
        {
            return m_FileIn.ToString() + ";" + m_FileOut.ToString() + ";" + m_SourceFilePath;
        }

        public static BatchRecordItem FromCSV(string csvLine)
        {
            if (string.IsNullOrEmpty(csvLine))
                return null;

            // Only the first three fields are used. A line with fewer than three fields throws
            // IndexOutOfRangeException on the indexing below.
            string[] newLine = csvLine.Split(new char[] { ';' });
            
            // The timecodes are trimmed before TimeCode's explicit conversion from string. The
            // path is kept untrimmed.
            TimeCode tcIn = (TimeCode)newLine[0].Trim();
            TimeCode tcOut= (TimeCode)newLine[1].Trim();
            string filePath = newLine[2];

            return new BatchRecordItem(filePath, tcIn, tcOut);
        }

        #endregion Methods
    }
}
