/*
 * Contract for a view that lists the items of one metadata set for a field, and adds, removes,
 * updates, clears or applies its items.
 */
using System.Windows.Forms;

namespace MLIntegration.Controls
{
    interface IMetadataItemList
    {
        bool IsListMetadata { get; }
        MLMetadata Metadata { get; set; }
        MLField Field { get; set; }
        void ApplyChanges();
        void RemoveSelecteds();
        void ClearWindow();
        void AddMetadata(MLMetadataItem metaItem);
        void RemoveMetadata(MLMetadataItem metaItem);
        void UpdateItem(MLMetadataItem metaItem);
    }
}
