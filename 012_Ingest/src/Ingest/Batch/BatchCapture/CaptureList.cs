/*
 * Holds the batch's CaptureItems as a BindingList so that a bound view updates when items change.
 * Each inserted item is subscribed to ValueChange, and any change resets that item's row, found by
 * reference search. GetNextCaptureItem picks the next item to capture. Sorting through
 * CaptureItem.CompareTo is allowed by TrySort only when every item is in Split mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Engine.Utility;

namespace Ingest.Batch.BatchCapture
{
    public class CaptureList : BindingList<CaptureItem>
    {
        public CaptureList()
        {

        }

        protected override void InsertItem(int index, CaptureItem item)
        {
            item.ValueChange += new EventHandler<CaptureItemEventArgs>(CaptureItem_ValueChange);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
        }

        void CaptureItem_ValueChange(object sender, CaptureItemEventArgs e)
        {
            int index = GetIndex(sender as CaptureItem);
            this.ResetItem(index);
        }

        public int GetIndex(CaptureItem _item)
        {
            for(int i = 0; i < this.Count; i++)
            {
                if(this[i] == _item)
                    return i;
            }
            return -1;
        }

        public CaptureItem GetNextCaptureItem()
        {
            // Returns the first item in list order that is included, has Out set, has In different
            // from Out, and has no Status of "Success", "Skipped" or "Failed"; returns null if
            // none qualifies. For example, for [excluded, Failed, ready] it returns the third
            // item. Any other Status text does not block an item.
            for (int i = 0; i < this.Count; i++)
            {
                CaptureItem item = this[i];
                if (!item.Include) continue;//User don't want this one

                if ((item.Out == TimeCode.Empty)) continue;//Doesn't work with this program
                if (item.In == item.Out) continue;//Doesn't work with this program
                if (item.Status == "Success") continue;
                if (item.Status == "Skipped") continue;
                if (item.Status == "Failed") continue;

                return item;
            }
            return null;
        }

        public bool IsSortable
        {
            get
            {
                // An empty list counts as sortable.
                foreach (CaptureItem item in Items)
                    if (!item.Split) return false;
                return true;
            }
        }

        public bool TrySort()
        {
            if (IsSortable)
            {
                ForceSort();
                return true;
            }
            return false;
        }

        public void ForceSort()
        {
            CaptureItem[] capItems = new CaptureItem[this.Count];
            this.CopyTo(capItems, 0);
            Array.Sort(capItems);
            // With change events off, Clear and the refill raise nothing, and ResetBindings then
            // sends a single reset.
            this.RaiseListChangedEvents = false;
            this.Clear();
            // Adds through Items, bypassing InsertItem, so each item keeps its one existing
            // ValueChange subscription.
            for (int i = 0; i < capItems.Length; i++)
                this.Items.Add(capItems[i]);
            this.RaiseListChangedEvents = true;
            this.ResetBindings();
        }
    }
}
