using System;

namespace Engine.Events
{
    /// <summary>
    /// Published by the transfer service when a file, or one of its sub-files, could not be
    /// transferred; the e-mail alerter reports it.
    /// </summary>
    public class FileTransferFailedEvent : EventBase
    {
        public string SourceFilePath { get; set; }
        public string SubFilePath { get; set; }
        public string DestinationPath { get; set; }
        public Exception Exception { get; set; }
        public string Message { get; set; }

        public FileTransferFailedEvent()
        {
            base.EventType = ObmenoEventType.Error;
        }
    }
}
