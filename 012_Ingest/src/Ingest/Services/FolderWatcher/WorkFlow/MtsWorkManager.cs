/*
 * Holds an ordered chain of work-flow items and passes input only to the first one. Item events
 * are re-raised selectively: ItemStarted only from the item placed First, and ItemFinished only
 * from the item placed Last. Subscribers therefore see the chain's start and end rather than each
 * step's. Stop cancels every item and Dispose disposes them.
 */
using System.Collections.Generic;

namespace Ingest.Services.FolderWatcher.WorkFlow
{
     internal class MtsWorkManager
     {   
          List<IMtsWorkItem> m_WorkItems;
          IList<IMtsWorkItem> m_RoWorkItems;

          public event WorkItemStartHandler ItemStarted;
          public event WorkItemFinishtHandler ItemFinished;

          public IList<IMtsWorkItem> WorkItems { get { return m_RoWorkItems; } }

          public MtsWorkManager()
          {
               m_WorkItems = new List<IMtsWorkItem>();
               // The read-only view wraps m_WorkItems, so later adds and clears show through
               // WorkItems.
               m_RoWorkItems = m_WorkItems.AsReadOnly();
          }

          public void AddWorkItem(IMtsWorkItem item)
          {
               item.ItemStarted += Item_ItemStarted;
               item.ItemFinished += Item_ItemFinished;
               m_WorkItems.Add(item);
          }

          public void ClearWorkItems()
          {
               // Handlers are detached before clearing so removed items stop raising events here;
               // the items are not disposed.
               for (int i=0; i<m_WorkItems.Count; i++)
               {
                    m_WorkItems[i].ItemStarted -= Item_ItemStarted;
                    m_WorkItems[i].ItemFinished -= Item_ItemFinished;
               }
               m_WorkItems.Clear();
          }

          public MtsWorkItemResult DoWork(object prms)
          {
               // Requires at least one item; with an empty list the indexer throws
               // ArgumentOutOfRangeException.
               MtsWorkItemResult result = m_WorkItems[0].Work(prms);

               return result;
          }

          public void Stop()
          {
               for (int i=0; i<m_WorkItems.Count; i++)
               {
                    m_WorkItems[i].Cancel();
               }
          }

          public void Dispose()
          {
               for (int i=0; i<m_WorkItems.Count; i++)
               {
                    m_WorkItems[i].Dispose();
               }
          }

          private void Item_ItemStarted(IMtsWorkItem item, object prms)
          {
               if (item.WorkPlace == MtsWorkItemPlace.First && ItemStarted != null)
               {
                    ItemStarted(item, prms);
               }
          }
         
   		private void Item_ItemFinished(IMtsWorkItem item, object prms, MtsWorkItemResult result)
   		{
               if (item.WorkPlace == MtsWorkItemPlace.Last && ItemFinished != null)
                    ItemFinished(item, prms, result);
          }
     }
}
