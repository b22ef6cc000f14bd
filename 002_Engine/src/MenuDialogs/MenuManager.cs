/*
 * Builds the WinForms main menu from the menu model and routes clicks to operations. BindMenuStrip
 * walks the model's top-level items, and AddItemToToolBar recursively wraps each one in a
 * CasMenuCommand under the strip or its parent. Leaf items run their Operation when clicked. When
 * the system-load-completed event arrives, group texts are localized on the model, and the bound
 * controls pick up the change through their Text listener.
 */
using Engine.Events;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MenuDialogs
{
    internal class MenuManager : IMenuManager
    {
        private MenuModel.MenuCollection _mainMenu;
        public IMenu MainMenu
        {
            get { return _mainMenu; }
        }

        public IMenu ContextMenu
        {
            get { return null; }
        }

        private MenuStrip mainMenuStrip;
        
        public MenuManager()
        {
            _mainMenu = new MenuModel.MenuCollection();

            // The handler is invoked on a thread-pool thread.
            ServiceLocator.GetService<IEventHub>().Subscribe<SystemLoadCompletedEvent>(Host_ClassicToolBarLoaded, InvokeOption.ThreadPool);
        }
        
        /// <summary>
        /// Items are read once, here, so only the items already in the model get controls.
        /// </summary>
        public void BindMenuStrip(MenuStrip mainMenu)
        {
            mainMenuStrip = mainMenu;

            for (int i = 0; i < _mainMenu.Items.Count; i++)
            {
                AddItemToToolBar(_mainMenu.Items[i],null);
            }
        }

        private void AddItemToToolBar(IMenuItem item, ToolStripMenuItem menu)
        {
            // An item whose text is an em dash becomes a separator in the parent drop-down, with
            // no control and no children.
            if (item.Text == "—")
            {
                menu.DropDownItems.Add(new ToolStripSeparator());
                return;
            }

            CasMenuCommand menuItem = new CasMenuCommand(item);
            // Group items get no click handler; they only open their sub-items.
            if (!item.IsGroup)
                menuItem.Click += new EventHandler(CAS_Command_Click);

            if (menu == null)
            {
                mainMenuStrip.Items.Add(menuItem);
            }
            else
            {
                menu.DropDownItems.Add(menuItem);
            }

            // Children attach to the new control. For example, a group with three sub-items yields
            // three entries in its drop-down.
            if (item.IsGroup)
            {
                if (item.SubItems != null)
                {
                    for (int i = 0; i < item.SubItems.Count; i++)
                    {
                        AddItemToToolBar(item.SubItems[i], menuItem);
                    }
                }
            }
        }

        private void CAS_Command_Click(object sender, EventArgs e)
        {
            // The cast holds because this handler is attached only to CasMenuCommand instances in
            // AddItemToToolBar.
            CasMenuCommand cmdMenu = (CasMenuCommand)sender;
            var menu = cmdMenu.MenuItem;

            if (menu != null && menu.Operation != null)
            {
                menu.Operation.Run();
            }
        }

        private void Host_ClassicToolBarLoaded(SystemLoadCompletedEvent e)
        {
            ChangeLanguage(_mainMenu.Items);
        }

        /// <summary>
        /// Only group items are localized, by MENU_TEXT and the item id. An empty or null lookup
        /// keeps the old text. Recursion enters groups' sub-items, so nested groups are reached,
        /// but leaf items keep their text.
        /// </summary>
        private void ChangeLanguage(IList<IMenuItem> items)
        {
            var languageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();

            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];

                if (item.IsGroup)
                {
                    var str = languageProvider.GetStatement("MENU_TEXT", item.Id);
                    if (!string.IsNullOrEmpty(str))
                        item.Text = str;

                    if (item.SubItems != null)
                        ChangeLanguage(item.SubItems);
                }
            }
        }
    }
}
