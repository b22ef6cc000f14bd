/*
 * Menu entry with an ID, text, tooltip, icon and checked, enabled and visible flags, optionally
 * bound to an operation by name, holding sub-items and raising property-change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Elnenor.Ingest.Operations;

namespace Ingest.Services.UI
{
    public interface IMenuItem : INotifyPropertyChanged
    {
        string Id { get; }
        string Text { get; set; }
        string ToolTipText { get; set; }
        object Icon { get; set; }
        bool IsChecked { get; set; } 
        bool IsEnabled { get; set; }
        bool IsVisible { get; set; }
        bool IsGroup { get; }
        string OperationName { get; }
        IOperation Operation { get; }
        IList<IMenuItem> SubItems { get; }
        void AddItem(IMenuItem item);
        void RemoveItem(IMenuItem item);
    }
}
