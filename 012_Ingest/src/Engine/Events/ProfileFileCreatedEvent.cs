/*
 * An Info-type notice that a profile has written a file, holding the profile, the file's path and
 * whether that file was renamed; the constructor sets all three and they are read-only afterwards.
 */
using Engine.Encoding;
using System;

namespace Engine.Events
{
    public class ProfileFileCreatedEvent : EventBase
    {
        #region Properties

        public IIngestProfile Profile { get; private set; }

        public String FilePath { get; private set; } = null;

        public bool IsFileRenamed { get; private set; } = false;

        #endregion

        public ProfileFileCreatedEvent(IIngestProfile profile, String filePath, bool isFileRenamed)
        {
            base.EventType = ObmenoEventType.Info;
            this.Profile = profile;
            this.FilePath = filePath;
            this.IsFileRenamed = isFileRenamed;
        }
    }
}
