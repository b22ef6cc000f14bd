/*
 * A typed list of file records whose XML root is RecLs; the capacity constructor only presizes
 * storage.
 */
using System.Collections.Generic;

namespace Ingest.Services.RemoteControl.Agent
{
    [System.Xml.Serialization.XmlRoot("RecLs")]
    public class FileRecordList : List<FileRecordInfo>
    {
        public FileRecordList()
            : base()
        { }

        public FileRecordList(int capacity)
            : base(capacity)
        { }
    }
}
