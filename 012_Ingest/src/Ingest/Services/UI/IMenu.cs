/*
 * Menu item list with insertion at an optional index, defaulting to -1, and removal by item or by
 * id.
 */
using System.Collections.Generic;

namespace Ingest.Services.UI
{
    public interface IMenu
    {
        IList<IMenuItem> Items { get; }

        void AddItem(IMenuItem item, int index = -1);
        void RemoveItem(IMenuItem item);
        void RemoveItem(string id);
    }

}
