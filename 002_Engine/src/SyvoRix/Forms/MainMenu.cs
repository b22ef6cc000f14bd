/*
 * Builds the application's main menu strip from a fixed table of top-level menus and child items,
 * then keeps item state in step with the ingest manager. The constructor first fills m_Shortcuts
 * from the hotkey settings. It then creates each item with a Name used for path lookup and a Tag
 * that OnMenu_Click hands to CommandRouter as a command key. The manager-event handlers later find
 * items again through the dotted-path indexer and enable, disable or relabel them when encoders,
 * projects, mute state or hotkeys change. The recent-projects submenu is rebuilt from the
 * manager's list whenever that list changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Engine;
using Engine.Utility;
using Engine.Utility.Language;
using Engine.Encoding;
using Engine.Extensibility;

using IngestCoreLib;
using Ingest.Services;
using IngestCommands;
using Resources2;

namespace SyvoRix.Forms
{
    /// <summary>
    /// Wraps a MenuStrip supplied by the form. All later changes go through the items this class
    /// adds and the event handlers it registers in its constructor.
    /// </summary>
    public class MainMenu
    {
        private FrmMain m_frmMain;
        /// <summary>
        /// Strip whose top-level Items the indexer searches first. It is also exposed through Menu.
        /// </summary>
        private MenuStrip m_menu;
        /// <summary>
        /// Maps each menu key string to its shortcut and is filled once by CreateShortcuts. The
        /// constructor indexes it for nearly every item, so every key it reads must already be
        /// present. HotkeySettings_SettingsSaved walks its keys to refresh shortcuts.
        /// </summary>
        private Dictionary<String, Keys> m_Shortcuts;
        /// <summary>
        /// Supplies item captions through GetStatement. Most calls pass the same first argument and
        /// the item's tag as the second.
        /// </summary>
        private IObmenoLanguageProvider m_Lang;

        /// <summary>
        /// Source of encoder, project, mute, plugin and recent-project state, and the event source
        /// for every handler in the manager-events region.
        /// </summary>
        private IIngestManager m_Manager;

        /// <summary>
        /// Creates a new instance of the main menu.
        /// </summary>
        /// <param name="_frmMain">Main form the menu belongs to.</param>
        /// <param name="_menu">Main menu control.</param>
        public MainMenu(FrmMain _frmMain, MenuStrip _menu, IObmenoLanguageProvider lang, IIngestManager mng)
        {
            m_frmMain = _frmMain;
            m_menu = _menu;
            m_Lang = lang;
            m_Manager = mng;
            m_Shortcuts = new Dictionary<String, Keys>();

            // The EncoderEventArgs overload only forwards e.Encoder to the shared state update
            // below.
            m_Manager.OnCurrentEncoderChanged += m_IngestManager_OnCurrentEncoderChanged;
            m_Manager.OnEncoderAdded += m_IngestManager_OnEncoderAdded;
            // The added-handler recomputes enable state from the current encoder count rather than
            // from the event argument, so the same handler also serves removal.
            m_Manager.OnEncoderRemoved += m_IngestManager_OnEncoderAdded;

            // Keeps the mute item's caption in step after construction; the constructor picks the
            // starting caption from MuteAll itself.
            m_Manager.OnMuteChanged += new MI2Handler(m_IngestManager_OnMuteChanged);

            // Saving and opening both re-enable the same three items that the closed-handler
            // disables.
            m_Manager.OnProjectSaved += new MI2ProjectHandler(m_IngestManager_OnProjectSaved);            
            m_Manager.ProjectOpened += new MI2ProjectHandler(m_IngestManager_ProjectOpened);
            m_Manager.ProjectClosed += new MI2ProjectHandler(m_IngestManager_ProjectClosed);

            // Must run before any Add below, because each item passes m_Shortcuts[key] and a key
            // missing from the dictionary throws KeyNotFoundException here.
            CreateShortcuts();

            // Top-level menus use the MenuStrip overload of Add, which wires
            // OnMenu_DropDownOpening so encoder-dependent items are re-evaluated each time a menu
            // opens. Here Name and Tag are the same string. For child items they differ: the tag
            // is the key into m_Shortcuts and the language provider, and the Name is what the
            // indexer matches.
            var File = Add(m_menu, CryptoHelper.DecryptPayloadText(14598), CryptoHelper.DecryptPayloadText(14598), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(14598)), OnMenu_DropDownOpening);
            {
                Add(File, CryptoHelper.DecryptPayloadText(14610), CryptoHelper.DecryptPayloadText(18460), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18460)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18460)]);
                Add(File, CryptoHelper.DecryptPayloadText(14620), CryptoHelper.DecryptPayloadText(18480), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18480)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18480)]);
                // The single-argument Add appends a separator at the current end of the dropdown.
                Add(File);
                Add(File, CryptoHelper.DecryptPayloadText(14632), CryptoHelper.DecryptPayloadText(18526), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18526)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18526)]);
                Add(File, CryptoHelper.DecryptPayloadText(14644), CryptoHelper.DecryptPayloadText(18548), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18548)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18548)]);
                Add(File);

                // A null handler leaves this item without a click action; it only hosts the
                // recent-project entries.
                var recentMenuItem = Add(File, CryptoHelper.DecryptPayloadText(23350), CryptoHelper.DecryptPayloadText(23246), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(23246)), null);
                // Filled once now, then rebuilt on every change of the recent list. The lambda
                // captures this item, so each rebuild targets it.
                HandlerPopulateMRU(recentMenuItem);
                m_Manager.RecentProjects.CollectionChanged += list => HandlerPopulateMRU(recentMenuItem);

                Add(File);

                Add(File, CryptoHelper.DecryptPayloadText(14660), CryptoHelper.DecryptPayloadText(18598), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18598)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18598)]);
                Add(File, CryptoHelper.DecryptPayloadText(14674), CryptoHelper.DecryptPayloadText(18622), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18622)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18622)]);
            }
            var Edit = Add(m_menu, CryptoHelper.DecryptPayloadText(14686), CryptoHelper.DecryptPayloadText(14686), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(14686)), OnMenu_DropDownOpening);
            {
                Add(Edit, CryptoHelper.DecryptPayloadText(14746), CryptoHelper.DecryptPayloadText(19368), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19368)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19368)]);
                Add(Edit, CryptoHelper.DecryptPayloadText(14764), CryptoHelper.DecryptPayloadText(19396), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19396)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19396)]);
                Add(Edit);
                Add(Edit, CryptoHelper.DecryptPayloadText(14698), CryptoHelper.DecryptPayloadText(19452), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19452)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19452)]);
                Add(Edit, CryptoHelper.DecryptPayloadText(14720), CryptoHelper.DecryptPayloadText(19484), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19484)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19484)]);
                Add(Edit);
                Add(Edit, CryptoHelper.DecryptPayloadText(14786), CryptoHelper.DecryptPayloadText(19544), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19544)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19544)]);
            }
            var Encoder = Add(m_menu, CryptoHelper.DecryptPayloadText(14810), CryptoHelper.DecryptPayloadText(14810), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(14810)), OnMenu_DropDownOpening);
            {
                Add(Encoder, CryptoHelper.DecryptPayloadText(14828), CryptoHelper.DecryptPayloadText(18702), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18702)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18702)]);                
                // The false argument creates the item disabled. The six items created disabled in
                // this menu are exactly those that m_IngestManager_OnEncoderAdded enables once
                // Encoders is non-empty.
                Add(Encoder, CryptoHelper.DecryptPayloadText(15004), CryptoHelper.DecryptPayloadText(18742), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18742)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18742)], false);                
                Add(Encoder);
                Add(Encoder, CryptoHelper.DecryptPayloadText(14852), CryptoHelper.DecryptPayloadText(18810), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18810)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18810)], false);
                Add(Encoder, CryptoHelper.DecryptPayloadText(14872), CryptoHelper.DecryptPayloadText(18846), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18846)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18846)], false);
                Add(Encoder, CryptoHelper.DecryptPayloadText(14890), CryptoHelper.DecryptPayloadText(18880), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18880)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18880)], false);
                Add(Encoder, CryptoHelper.DecryptPayloadText(14910), CryptoHelper.DecryptPayloadText(18916), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18916)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18916)], false);
                Add(Encoder);
                // These two are created enabled, and no handler in this class changes them.
                Add(Encoder, CryptoHelper.DecryptPayloadText(14930), CryptoHelper.DecryptPayloadText(18982), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18982)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18982)], true);
                Add(Encoder, CryptoHelper.DecryptPayloadText(14966), CryptoHelper.DecryptPayloadText(19034), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19034)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19034)], true);
                Add(Encoder);
                // The caption is chosen from MuteAll between two statements, the same choice
                // m_IngestManager_OnMuteChanged repeats later. The shortcut lookup still uses the
                // item's tag, not either statement key.
                Add(Encoder, CryptoHelper.DecryptPayloadText(15026), CryptoHelper.DecryptPayloadText(15040), m_Manager.MuteAll ? m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(15118)) : m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(15082)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(15040)]);
                Add(Encoder, CryptoHelper.DecryptPayloadText(15152), CryptoHelper.DecryptPayloadText(19118), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19118)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19118)], false);
            }
            var DB = Add(m_menu, CryptoHelper.DecryptPayloadText(15164), CryptoHelper.DecryptPayloadText(15164), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(15164)), OnMenu_DropDownOpening);
            {
                // The eight items created disabled in this menu are the ones
                // m_IngestManager_OnCurrentEncoderChanged toggles by encoder state. The two
                // created with true are left alone.
                Add(DB, CryptoHelper.DecryptPayloadText(15182), CryptoHelper.DecryptPayloadText(18014), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18014)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18014)], false);
                Add(DB, CryptoHelper.DecryptPayloadText(15238), CryptoHelper.DecryptPayloadText(18056), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18056)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18056)], false);
                Add(DB, CryptoHelper.DecryptPayloadText(15208), CryptoHelper.DecryptPayloadText(18100), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18100)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18100)], false);
                Add(DB);
                Add(DB, CryptoHelper.DecryptPayloadText(15266), CryptoHelper.DecryptPayloadText(18168), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18168)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18168)], false);
                Add(DB, CryptoHelper.DecryptPayloadText(15280), CryptoHelper.DecryptPayloadText(18198), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18198)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18198)], false);
                Add(DB, CryptoHelper.DecryptPayloadText(15292), CryptoHelper.DecryptPayloadText(18226), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18226)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18226)], false);
                Add(DB, CryptoHelper.DecryptPayloadText(15306), CryptoHelper.DecryptPayloadText(18256), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18256)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18256)], false);
                Add(DB);
                Add(DB, CryptoHelper.DecryptPayloadText(15320), CryptoHelper.DecryptPayloadText(18308), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18308)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18308)], true);
                Add(DB, CryptoHelper.DecryptPayloadText(15350), CryptoHelper.DecryptPayloadText(18354), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18354)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18354)], true);
                Add(DB);
                Add(DB, CryptoHelper.DecryptPayloadText(15382), CryptoHelper.DecryptPayloadText(18424), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18424)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(18424)], false);
            }
            var playlist= Add(m_menu, CryptoHelper.DecryptPayloadText(15430), CryptoHelper.DecryptPayloadText(15430), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(15430)), OnMenu_DropDownOpening);
            {
                // Playlist items take the default Enabled of true; one of them is hidden or shown
                // after all menus are built.
                Add(playlist, CryptoHelper.DecryptPayloadText(15444), CryptoHelper.DecryptPayloadText(19146), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19146)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19146)]);
                Add(playlist, CryptoHelper.DecryptPayloadText(15462), CryptoHelper.DecryptPayloadText(19176), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19176)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19176)]);
                Add(playlist, CryptoHelper.DecryptPayloadText(15482), CryptoHelper.DecryptPayloadText(19208), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19208)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19208)]);
                Add(playlist, CryptoHelper.DecryptPayloadText(15508), CryptoHelper.DecryptPayloadText(19246), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19246)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19246)]);
                Add(playlist, CryptoHelper.DecryptPayloadText(15538), CryptoHelper.DecryptPayloadText(19288), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19288)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19288)]);
                Add(playlist, CryptoHelper.DecryptPayloadText(15564), CryptoHelper.DecryptPayloadText(19326), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(19326)), OnMenu_Click, m_Shortcuts[CryptoHelper.DecryptPayloadText(19326)]);
            }
            var ml= Add(m_menu, CryptoHelper.DecryptPayloadText(15632), CryptoHelper.DecryptPayloadText(15632), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(15632)), OnMenu_DropDownOpening);
            {
                // Adds one item per plugin that supports IToolPlugin, in the order the plugin
                // manager returns them; an empty list leaves this menu without children. The tag
                // is a fixed prefix plus the plugin Identity, so OnMenu_Click routes a distinct
                // command per plugin. The caption is the plugin Name rather than a translated
                // statement. These keys are not in m_Shortcuts, so hotkey refreshes never touch
                // them.
                List<PluginInfo> VotePlugins= m_Manager.PluginManager.GetSupportingPlugins(typeof(IToolPlugin));
                for(int i= 0;i < VotePlugins.Count;i++)
                    Add(ml, VotePlugins[i].Identity, CryptoHelper.DecryptPayloadText(23382)+VotePlugins[i].Identity, VotePlugins[i].Name, OnMenu_Click, System.Windows.Forms.Keys.None);
            }
            // Created last, so it is the final top-level item when the constructor ends. The
            // MenuStrip overload of Add relies on that position when later top-level menus are
            // inserted.
            var Help = Add(m_menu, CryptoHelper.DecryptPayloadText(15650), CryptoHelper.DecryptPayloadText(15650), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(15650)), OnMenu_DropDownOpening);
            {
                // Help items pass Keys.None directly instead of reading m_Shortcuts.
                Add(Help, CryptoHelper.DecryptPayloadText(15662), CryptoHelper.DecryptPayloadText(18644), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18644)), OnMenu_Click, Keys.None);
                Add(Help, CryptoHelper.DecryptPayloadText(15676), CryptoHelper.DecryptPayloadText(18668), m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(18668)), OnMenu_Click, Keys.None);
            }
            // Visible only when GetMainType returns 1. It is evaluated once here, so nothing in
            // this class updates it if that value changes later.
            this[CryptoHelper.DecryptPayloadText(19246)].Visible= (m_Manager.GetMainType() == 1);
            // Reapplies all shortcuts from m_Shortcuts keys whenever hotkey settings are saved.
            m_Manager.ApplicationSettings.HotkeySettings.SettingsSaved += HotkeySettings_SettingsSaved;
        }

        /// <summary>
        /// Gets a menu item bz its key. The key is a path to the menu item, each array seperated by a '.'.
        /// The key "File.Save" represents the menu File and below it the menu item Save.
        /// </summary>
        /// <param name="_key"></param>
        /// <returns></returns>
        public ToolStripMenuItem this[String _key]
        {
            // Splits the key on '.' and matches the first segment against the Names of top-level
            // items. Each further segment is matched against the Names in the previous item's
            // DropDownItems. Example: "A.B" finds the top-level item named A, then its child named
            // B. A key without a dot only ever returns a top-level item. A missing final segment
            // yields null from the collection's string indexer, while a missing earlier segment
            // leaves a null item that the next step dereferences. A null key returns null.
            get
            {
                if (_key == null) return null;
                String[] SplK = _key.Split('.');
                return GetMenuItem((ToolStripMenuItem)m_menu.Items[SplK[0]], SplK, 0);
            }
        }

        /// <summary>
        /// Retruns the contained menu strip.
        /// </summary>
        public MenuStrip Menu
        {
            // Returns the strip passed to the constructor, including every item added to it.
            get
            {
                return m_menu;
            }
        }

        /// <summary>
        /// Returns the shortcuts used in this menu.
        /// </summary>
        public Dictionary<String, Keys> Shortcuts
        {
            // Returns the live dictionary rather than a copy. Entries a caller adds or removes
            // change which items HotkeySettings_SettingsSaved refreshes.
            get
            {
                return m_Shortcuts;
            }
        }

        /// <summary>
        /// Recursion stops when _Index reaches the last segment and returns the item reached so
        /// far; each step descends one level by the next segment's Name. A three-segment key makes
        /// two recursive calls before returning.
        /// </summary>
        private ToolStripMenuItem GetMenuItem(ToolStripMenuItem _Item, String[] _Key, Int32 _Index)
        {
            if (_Index == _Key.Length - 1) return _Item;
            else return GetMenuItem((ToolStripMenuItem)_Item.DropDownItems[_Key[_Index + 1]], _Key, _Index + 1);
        }

        /// <summary>
        /// Adds a new item below a menu item.
        /// </summary>
        /// <param name="_root">Parent menu item.</param>
        /// <param name="_name">Name of the new item.</param>
        /// <param name="_tag">Tag of the new item. In the menu an item is addressed by its tag.</param>
        /// <param name="_text">The item's text.</param>
        /// <param name="_handler">The click event.</param>
        /// <param name="_shortcut">The item's shortcut keys.</param>
        /// <returns>Returns the new item.</returns>
        public ToolStripMenuItem Add(ToolStripMenuItem _root, String _name, String _tag, String _text, EventHandler _handler, Keys _shortcut)
        {
            // The item is appended at the end of the parent's DropDownItems, so call order fixes
            // the visual order. ShortcutKeys is set even when it is Keys.None.
            ToolStripMenuItem ToReturn = new ToolStripMenuItem();
            ToReturn.Name = _name;
            ToReturn.Text = _text;
            ToReturn.Tag = _tag;
            if (_handler != null) ToReturn.Click += _handler;
            ToReturn.ShortcutKeys = _shortcut;

            _root.DropDownItems.Add(ToReturn);

            return ToReturn;
        }
        /// <summary>
        /// Builds the item through the six-argument overload, then overrides Enabled, which is true
        /// on a new item.
        /// </summary>
        public ToolStripMenuItem Add(ToolStripMenuItem _root, String _name, String _tag, String _text, EventHandler _handler, Keys _shortcut, bool _enabled)
        {
            ToolStripMenuItem ToReturn = Add(_root, _name, _tag, _text, _handler, _shortcut);
            ToReturn.Enabled = _enabled;
            return ToReturn;
        }
        /// <summary>
        /// Adds a new item to the menu. The root level of the new item will be a MenuStrip.
        /// </summary>
        /// <param name="_menu"></param>
        /// <param name="_name">Name of the new item.</param>
        /// <param name="_tag">Tag of the new item. In the menu an item is addressed by its tag.</param>
        /// <param name="_text">The item's text.</param>
        /// <param name="_dropdownopening">The dropdown opening event.</param>
        /// <returns>Returns the new item.</returns>
        public ToolStripMenuItem Add(MenuStrip _menu, String _name, String _tag, String _text, EventHandler _dropdownopening)
        {
            // Top-level items get a DropDownOpening handler but no Click handler, so selecting
            // them never reaches OnMenu_Click.
            ToolStripMenuItem ToReturn = new ToolStripMenuItem();
            ToReturn.Name = _name;
            ToReturn.Text = _text;
            ToReturn.Tag = _tag;
            if (_dropdownopening != null) ToReturn.DropDownOpening += _dropdownopening;

            // The lookup goes through the indexer, which searches m_menu rather than the _menu
            // parameter. Until the item found by the key also used for the Help menu exists, new
            // menus are appended. Afterwards each new menu is inserted at Count - 1, just before
            // whatever item is currently last. During construction that item is added last, so
            // every earlier call appends.
            if (this[CryptoHelper.DecryptPayloadText(15650)] == null) _menu.Items.Add(ToReturn);
            else _menu.Items.Insert(_menu.Items.Count - 1, ToReturn);

            return ToReturn;
        }

        /// <summary>
        /// Add an item to a menu.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="_name">Name of the new item.</param>
        /// <param name="_tag">Tag of the new item. In the menu an item is addressed by its tag.</param>
        /// <param name="_text">The item's text.</param>
        /// <param name="_dropdownopening">The dropdown opening event.</param>
        /// <returns>Returns the new item.</returns>        
        public ToolStripMenuItem Add(ToolStripMenuItem parent, String _name, String _tag, String _text, EventHandler _dropdownopening)
        {
            // Nested submenu variant with no click handler or shortcut; the constructor uses it
            // for the recent-projects host item.
            ToolStripMenuItem TSMI = new ToolStripMenuItem();
            TSMI.Name = _name;
            TSMI.Text = _text;
            TSMI.Tag = _tag;
            if (_dropdownopening != null)
                TSMI.DropDownOpening += _dropdownopening;

            parent.DropDownItems.Add(TSMI);

            return TSMI;
        }
        public ToolStripSeparator Add(ToolStripMenuItem _root)
        {
            // Separators get no Name, so the indexer cannot address them.
            ToolStripSeparator TSS = new ToolStripSeparator();
            _root.DropDownItems.Add(TSS);
            return TSS;
        }

        /// <summary>
        /// sets the shortcuts to the menu arrays
        /// </summary>
        private void CreateShortcuts()
        {
            // Menus and items without a configurable hotkey map straight to Keys.None, while the
            // rest ask GetShortcutKeys, so the stored values reflect the hotkey settings at
            // construction time. Dictionary.Add throws ArgumentException if two calls produce the
            // same key, so every key string here must be distinct. A few keys added here are never
            // read by the constructor's Add calls, but HotkeySettings_SettingsSaved still tries to
            // resolve them.
            m_Shortcuts.Add("", Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(14598), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18460), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18460)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18480), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18480)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18526), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18526)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18548), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18548)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(23246), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18598), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18598)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18622), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18622)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(14686), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19368), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19396), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19452), GetShortcutKeys(CryptoHelper.DecryptPayloadText(19452)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19484), GetShortcutKeys(CryptoHelper.DecryptPayloadText(19484)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19544), GetShortcutKeys(CryptoHelper.DecryptPayloadText(19544)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(14810), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18702), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18702)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18742), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18742)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18810), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18810)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18846), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18846)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18880), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18880)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18916), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18916)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18982), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18982)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19034), GetShortcutKeys(CryptoHelper.DecryptPayloadText(19034)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(15040), GetShortcutKeys(CryptoHelper.DecryptPayloadText(15040)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19118), GetShortcutKeys(CryptoHelper.DecryptPayloadText(19118)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(15164), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18014), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18014)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18056), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18056)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18100), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18100)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18168), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18168)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18198), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18198)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18226), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18226)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18256), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18256)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18308), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18308)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18354), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18354)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(18424), GetShortcutKeys(CryptoHelper.DecryptPayloadText(18424)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(15430), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19146), GetShortcutKeys(CryptoHelper.DecryptPayloadText(19146)));
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19176), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19208), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19246), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19288), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(19326), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(23288), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(23318), Keys.None);
            m_Shortcuts.Add(CryptoHelper.DecryptPayloadText(15650), Keys.None);
        }

        /// <summary>
        /// Gets shortcut keys for menu item.
        /// </summary>
        /// <param name="menuCmd">The menu command.</param>
        /// <returns>The Keys enum for menu item.</returns>
        public static Keys GetShortcutKeys(string menuCmd)
        {
            // Static, so it reaches the manager through ServiceLocator instead of m_Manager. The
            // IIngestManager service must therefore be registered before a MainMenu is
            // constructed. A command with no configured hotkey yields Keys.None; otherwise KeyData
            // is cast directly to Keys.
            MI2Hotkey hotKey= ServiceLocator.GetService<IIngestManager>().ApplicationSettings.HotkeySettings.GetMenuCommand(menuCmd);
            if(hotKey != null)
                return (Keys)hotKey.KeyData;
            return Keys.None;
        }

        /// <summary>
        /// Refreshes the most recently used projects below the given menu item
        /// </summary>
        private void HandlerPopulateMRU(ToolStripMenuItem _menuItem)
        {
            // Clears first so repeated calls do not pile up entries, and an empty recent list
            // leaves the submenu empty. Each entry shows the path shortened by GetShortPath with a
            // limit of 60, while Tag keeps the full path. These entries use MruHotkeyHandler
            // instead of OnMenu_Click, so their tags never reach CommandRouter.
            _menuItem.DropDownItems.Clear();
            List<String> recentProjects = m_Manager.RecentProjects.ToList();
            for(int i = 0;i < recentProjects.Count;i++)
            {
                ToolStripMenuItem TSMI= new ToolStripMenuItem();
                TSMI.Text = ObmenoStringHelper.GetShortPath(recentProjects[i],60);
                TSMI.Tag = recentProjects[i];
                TSMI.Click += MruHotkeyHandler;
                _menuItem.DropDownItems.Add(TSMI);
            }
        }

        private void OnMenu_DropDownOpening(object sender, EventArgs e)
        {
            // Ignores which menu is opening and re-evaluates the encoder-dependent items from
            // CurrentEncoder, so their state is current whenever a menu is shown. A null current
            // encoder disables them all.
            m_IngestManager_OnCurrentEncoderChanged(m_Manager.CurrentEncoder);
        }

        /// <summary>
        /// if a click is triggered this routine executes the command belonging to the menu id
        /// </summary>
        /// <param name="sender">sender of click</param>
        /// <param name="e"></param>
        private void OnMenu_Click(System.Object sender, System.EventArgs e)
        {
            // Tag carries the command key given to Add, and an item without a tag does nothing.
            // Every item wired to this handler by the constructor has a non-null tag.
            ToolStripItem controlItem = sender as ToolStripItem;
            if(controlItem.Tag == null)
                return;
            CommandRouter.ExecuteCommand(controlItem.Tag.ToString());
        }

        #region Handle manager-events
        private void m_IngestManager_OnEncoderAdded(object sender, EncoderEventArgs e)
        {
            // All six items get the same value: enabled when at least one encoder exists, disabled
            // when Encoders is empty. For example, removing the last encoder makes Length 0 and
            // disables all six.
            this[CryptoHelper.DecryptPayloadText(18742)].Enabled = m_Manager.Encoders.Length != 0;
            this[CryptoHelper.DecryptPayloadText(18810)].Enabled= m_Manager.Encoders.Length != 0;
            this[CryptoHelper.DecryptPayloadText(18846)].Enabled= m_Manager.Encoders.Length != 0;
            this[CryptoHelper.DecryptPayloadText(18880)].Enabled= m_Manager.Encoders.Length != 0;
            this[CryptoHelper.DecryptPayloadText(18916)].Enabled= m_Manager.Encoders.Length != 0;
            this[CryptoHelper.DecryptPayloadText(19118)].Enabled = m_Manager.Encoders.Length != 0;
        }

        private void m_IngestManager_OnMuteChanged(object sender)
        {
            // Rebuilds the caption from MuteAll with the same two statements the constructor uses;
            // the sender argument is not read.
            this[CryptoHelper.DecryptPayloadText(15040)].Text= m_Manager.MuteAll ? m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(15118)) : m_Lang.GetStatement(CryptoHelper.DecryptPayloadText(15070), CryptoHelper.DecryptPayloadText(15082));
        }

        private void m_IngestManager_OnCurrentEncoderChanged(object sender, EncoderEventArgs e)
        {
            // Forwards the event's encoder; the overload below does all the work, including the
            // null case.
            m_IngestManager_OnCurrentEncoderChanged(e.Encoder);
        }

        private void m_IngestManager_OnCurrentEncoderChanged(IIngestEncoder encoder)
        {
            // With a current encoder, each state-checked item's Enabled depends only on
            // EncoderState. Without one, the same eight items are disabled.
            if(encoder != null)
            {
                // Worked cases: ES_Runned enables this block's second, third and fourth items and
                // disables the items tied to Prepared or Stopped. ES_Error enables only the first
                // two checked items. ES_Prepared or ES_Stopped enables the first item and the last
                // three checked items. Any other state disables all seven checked items.
                this[CryptoHelper.DecryptPayloadText(18168)].Enabled = (encoder.EncoderState == _MIEncoderState.ES_Prepared || encoder.EncoderState == _MIEncoderState.ES_Stopped || encoder.EncoderState == _MIEncoderState.ES_Error);
                this[CryptoHelper.DecryptPayloadText(18198)].Enabled = (encoder.EncoderState == _MIEncoderState.ES_Runned || encoder.EncoderState == _MIEncoderState.ES_Error);
                this[CryptoHelper.DecryptPayloadText(18226)].Enabled = (encoder.EncoderState == _MIEncoderState.ES_Runned);
                this[CryptoHelper.DecryptPayloadText(18256)].Enabled = (encoder.EncoderState == _MIEncoderState.ES_Runned);
                this[CryptoHelper.DecryptPayloadText(18014)].Enabled = (encoder.EncoderState == _MIEncoderState.ES_Prepared || encoder.EncoderState == _MIEncoderState.ES_Stopped);

                this[CryptoHelper.DecryptPayloadText(18100)].Enabled = (encoder.EncoderState == _MIEncoderState.ES_Prepared || encoder.EncoderState == _MIEncoderState.ES_Stopped);
                this[CryptoHelper.DecryptPayloadText(18056)].Enabled = (encoder.EncoderState == _MIEncoderState.ES_Prepared || encoder.EncoderState == _MIEncoderState.ES_Stopped);                
                // Enabled whenever any encoder is current, whatever its state.
                this[CryptoHelper.DecryptPayloadText(18424)].Enabled = true;          
                // The top-level menu caption becomes a fixed prefix, the encoder's Name and a
                // fixed suffix. This replaces the translated caption set at construction.
                this[CryptoHelper.DecryptPayloadText(15164)].Text = CryptoHelper.DecryptPayloadText(23402) + encoder.Name + CryptoHelper.DecryptPayloadText(22188);          
            }
            else
            {
                this[CryptoHelper.DecryptPayloadText(18168)].Enabled = false;
                this[CryptoHelper.DecryptPayloadText(18198)].Enabled = false;
                this[CryptoHelper.DecryptPayloadText(18226)].Enabled = false;
                this[CryptoHelper.DecryptPayloadText(18256)].Enabled = false;
                this[CryptoHelper.DecryptPayloadText(18014)].Enabled = false;
                this[CryptoHelper.DecryptPayloadText(18100)].Enabled = false;
                this[CryptoHelper.DecryptPayloadText(18056)].Enabled = false;                
                this[CryptoHelper.DecryptPayloadText(18424)].Enabled = false;    
                // Without an encoder the caption falls back to a fixed text rather than the
                // translated statement used at construction.
                this[CryptoHelper.DecryptPayloadText(15164)].Text = CryptoHelper.DecryptPayloadText(23410);
            }
        }
                
        private void m_IngestManager_ProjectClosed(ProjectSettings project)
        {
            // Disables the three items the open and save handlers enable. They start enabled,
            // since their Add calls pass no enabled flag. The project argument is not read.
            this[CryptoHelper.DecryptPayloadText(18460)].Enabled = false;
            this[CryptoHelper.DecryptPayloadText(18548)].Enabled = false;
            this[CryptoHelper.DecryptPayloadText(18598)].Enabled = false;
        }

        private void m_IngestManager_ProjectOpened(ProjectSettings project)
        {
            // Re-enables the three items disabled on close; the project argument is not read.
            this[CryptoHelper.DecryptPayloadText(18460)].Enabled = true;
            this[CryptoHelper.DecryptPayloadText(18548)].Enabled = true;
            this[CryptoHelper.DecryptPayloadText(18598)].Enabled = true;
        }

        private void m_IngestManager_OnProjectSaved(ProjectSettings project)
        {
            // Same effect as the open handler, so a save after a close re-enables these items as
            // well.
            this[CryptoHelper.DecryptPayloadText(18460)].Enabled = true;
            this[CryptoHelper.DecryptPayloadText(18548)].Enabled = true;
            this[CryptoHelper.DecryptPayloadText(18598)].Enabled = true;
        }

        private void HotkeySettings_SettingsSaved(object sender, EventArgs e)
        {
            // Reassigns each shortcut from the current settings rather than from the dictionary
            // values, which stay as loaded at construction. Keys that resolve to no menu item are
            // skipped.
            foreach(String Key in m_Shortcuts.Keys)
            {
                ToolStripMenuItem MenuItem = this[Key];
                if(MenuItem != null)
                {
                    MenuItem.ShortcutKeys = GetShortcutKeys(Key);
                }
            }
        }
        #endregion

        private void MruHotkeyHandler(object sender, EventArgs e)
        {
            // The sender is cast directly, so this handler suits only the recent-project entries
            // whose Tag holds a path string. The path is opened only when CloseProject returns
            // true; otherwise the current project stays open and the click has no further effect.
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            String path= (String)(item.Tag);
            if(m_Manager.CloseProject(true))
                m_Manager.OpenProject(path);
        }
    }
}
