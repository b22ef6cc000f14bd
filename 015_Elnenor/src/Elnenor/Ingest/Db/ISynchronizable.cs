/*
 * Write-only property through which callers hand an ISynchronizeInvoke to an implementing type.
 */
using System.ComponentModel;

namespace Elnenor.Ingest.Db
{
    public interface ISynchronizable
    {
        ISynchronizeInvoke Invoker { set; }
    }
}
