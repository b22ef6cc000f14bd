/*
 * A plain settable row for a file tied to a record through RecordID. Only CreationDate gets a
 * value on construction, the local current time; every other property keeps its type default.
 */
using System;

namespace Elnenor.Ingest.Db
{
   public class SubFileRecord
    {
        
        public long ID { set; get; }
        public long RecordID { set; get; } 
        public DateTime CreationDate { set; get; } 
        public Int64 FileType { set; get; } 
        public string FilePath { set; get; }
        public Int64 FileSize { set; get; }
        public bool IsLost { set; get; }
        public bool IsDeleted { set; get; }
        public DateTime? DeletionDate { set; get; }


        public SubFileRecord()
        {
            CreationDate = DateTime.Now;
        }
    }
}
