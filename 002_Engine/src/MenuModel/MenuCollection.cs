/*
 * Keeps menu items in a private list and exposes them as a read-only view that reflects later
 * AddItem and RemoveItem calls.
 */
using System.Collections.Generic;
using System.Linq;
using Ingest.Services.UI;

namespace MenuModel
{
    internal class MenuCollection : IMenu
    {
        private List<IMenuItem> _items;
        public IList<IMenuItem> Items { get; private set; }

        public MenuCollection()
        {
            _items = new List<IMenuItem>();
            Items = _items.AsReadOnly();
        }

        /// <summary>
        /// Any negative index appends, and a non-negative index inserts, so 0 puts the item first.
        /// An index above the count makes List.Insert throw ArgumentOutOfRangeException.
        /// </summary>
        public void AddItem(IMenuItem item, int index = -1)
        {
            if (index > -1)
                _items.Insert(index, item);
            else
                _items.Add(item);
        }

        public void RemoveItem(IMenuItem item)
        {
            _items.Remove(item);
        }

        /// <summary>
        /// Removes only the first item with that id; an unknown id does nothing.
        /// </summary>
        public void RemoveItem(string itemId)
        {
            var item = _items.FirstOrDefault(i => i.Id == itemId);

            if (item != null)
                RemoveItem(item);
        }
    }
}
