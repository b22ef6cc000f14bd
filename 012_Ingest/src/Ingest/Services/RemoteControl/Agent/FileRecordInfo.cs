/*
 * Records one recorded file: the encoder that produced it, its name, size, duration and recording
 * time. None of the properties has an XML attribute, so each one serializes as a child element
 * named after the property.
 */
using System;

namespace Ingest.Services.RemoteControl.Agent
{
    public class FileRecordInfo
    {
        private string strEncName;

        public string EncoderName
        {
            get { return strEncName; }
            set { strEncName = value; }
        }
        private string strFileName;

        public string FileName
        {
            get { return strFileName; }
            set { strFileName = value; }
        }
        private long longFileSize;

        public long FileSize
        {
            get { return longFileSize; }
            set { longFileSize = value; }
        }
        private long longMediaDuration;

        /// <summary>
        /// Stored as a raw long; this class does not fix its unit.
        /// </summary>
        public long MediaDuration
        {
            get { return longMediaDuration; }
            set { longMediaDuration = value; }
        }
        private DateTime dateRecord;

        public DateTime RecordDate
        {
            get { return dateRecord; }
            set { dateRecord = value; }
        }
    }
}
