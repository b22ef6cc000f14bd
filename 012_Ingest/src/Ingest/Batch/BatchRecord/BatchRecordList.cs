/*
 * A bindable list of batch entries that keeps a ValueChange subscription on each item it holds.
 * Any property change on an item becomes a ListChanged reset of that item's row. Moves are a
 * remove plus an insert, so the subscription is dropped and restored together with the item.
 */
using System.ComponentModel;

namespace Ingest.Batch.BatchRecord
{
    public class BatchRecordList:BindingList<BatchRecordItem>
    {
        public BatchRecordList():base()
        {
        }

        public bool MoveUp(int index)
        {
            if (index <= 0)
                return false;

            BatchRecordItem bri = this[index];
            RemoveItem(index);
            InsertItem(index - 1, bri);

            return true;
        }

        public bool MoveDown(int index)
        {
            // Example: with 3 items the last index is 2, so MoveDown(2) returns false and nothing
            // moves.
            if (index >= Items.Count - 1)
                return false;

            BatchRecordItem bri = this[index];
            RemoveItem(index);
            InsertItem(index + 1, bri);

            return true;
        }

        protected override void InsertItem(int index, BatchRecordItem item)
        {
            item.ValueChange += RecordItem_ValueChange;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].ValueChange -= RecordItem_ValueChange;
            base.RemoveItem(index);
        }

        void RecordItem_ValueChange(object sender, RecordItemChangedEventArgs e)
        {
            ResetItem(IndexOf((BatchRecordItem)sender));
        }
    }
}
