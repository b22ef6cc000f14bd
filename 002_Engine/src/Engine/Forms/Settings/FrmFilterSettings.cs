/*
 * Edits the overlay items held in a profile's overlay filter settings, showing one type-specific
 * editor control for the selected item. A profile or settings object comes in through Profile,
 * FilterSett or Settings; LoadSettings copies its items into the list box, and Save writes the
 * list box order back into the same settings object. Changing the selection commits the open
 * editor's changes to its item before the editor is replaced, so Save, the file export and adding
 * an item all change or clear the selection first. Items can also be appended from a file or
 * exported to one, and added items get a generated name when theirs is empty or clashes, ignoring
 * case.
 */
using StringResources = Resources2;

namespace Engine.Forms.Settings
{
    public class FrmFilterSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase
    {
        private System.ComponentModel.IContainer components;

        private Elnenor.Forms.Controls.MtsGroupBox grpMain;

        private Elnenor.Forms.Controls.MtsGroupBox grpOverlayItems;

        private Elnenor.Forms.Controls.MtsButton btnRemove;

        private Elnenor.Forms.Controls.ObmenoListBox lstOverlayItems;

        private Elnenor.Forms.Controls.MtsButton btnAdd;

        /// <summary>
        /// Holds at most one control, the editor for the selected item, always at index 0.
        /// </summary>
        private System.Windows.Forms.GroupBox grpItemSettings;

        /// <summary>
        /// Built on the first click of btnAdd and reused afterwards.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip addMenu;

        /// <summary>
        /// True while SelectedIndexChanged removes and reinserts an item, so the nested event
        /// raised by that does nothing.
        /// </summary>
        private bool m_UpdatingList = false;

        private Engine.Encoding.IIngestProfile m_Profile = null;

        private System.Windows.Forms.Button btnLoad;

        private System.Windows.Forms.Button btnSave;

        /// <summary>
        /// The overlay settings being edited; LoadSettings reads from it and Save writes into it.
        /// </summary>
        private Engine.Settings.OverlayFilterSettings m_Settings = null;

        /// <summary>
        /// Passed to string.Format with the running number as argument 0 by GetNewItemName.
        /// </summary>
        private string m_NewItemNameFormat;

        private string m_TextItemCaption;

        private string m_ImageItemCaption;

        private string m_ImageSequenceItemCaption;

        private Engine.Utility.Language.IObmenoLanguageProvider m_Language;

        private Ingest.Services.UI.IUserInterfaceService m_UiService;

        public event System.EventHandler BeforeSaveSettings
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                // Reads the current delegate, builds the combined one and swaps it in only if the
                // field still holds what was read; if another thread changed it in between, the
                // loop retries with the new value.
                System.EventHandler e = this.beforeSaveSettings;
                System.EventHandler m;
                do
                {
                    m = e;
                    System.EventHandler o = (System.EventHandler)(object)System.Delegate.Combine((System.Delegate)m, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.beforeSaveSettings, o, m);
                }
                while ((object)e != (object)m);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                // Same compare-and-swap loop as add, using Delegate.Remove; removing a handler
                // that is not in the list leaves it as it was.
                System.EventHandler e = this.beforeSaveSettings;
                System.EventHandler m;
                do
                {
                    m = e;
                    System.EventHandler o = (System.EventHandler)(object)System.Delegate.Remove((System.Delegate)m, (System.Delegate)value);
                    e = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.beforeSaveSettings, o, m);
                }
                while ((object)e != (object)m);
            }
        }

        private System.EventHandler beforeSaveSettings;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FrmFilterSettings(Engine.Encoding.IIngestProfile _profile, Engine.Utility.Language.IObmenoLanguageProvider lang, Ingest.Services.UI.IUserInterfaceService uiServ)
            : base()
        {
            // Resource default for new item names; ApplyLanguage replaces it when a language
            // provider is given.
            this.m_NewItemNameFormat = StringResources.CryptoHelper.DecryptPayloadText(111970);
            this.m_Language = lang;
            this.m_UiService = uiServ;
            // Controls must exist before ApplyLanguage writes their captions and before the
            // Profile setter fills lstOverlayItems through LoadSettings.
            this.InitializeComponent();
            this.ApplyLanguage();
            // With a null profile the list stays empty until Profile, FilterSett or Settings is
            // set.
            if (null != _profile)
            {
                this.Profile = _profile;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (null != this.components))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public Engine.Encoding.IIngestProfile Profile
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Before switching, the list is written back into the previous profile's overlay
                // settings so its edits are kept.
                if (null != this.m_Profile)
                {
                    this.Save();
                }
                this.m_Profile = value;
                if (null != this.m_Profile)
                {
                    this.FilterSett = this.m_Profile.FilterSettings;
                }
            }
        }

        public Engine.Settings.FilterSettings FilterSett
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                Engine.Settings.FilterSettings settings = value;
                Engine.Settings.OverlayFilterSettings overlaySettings = null;
                // Takes the first entry whose Type equals the overlay type string and casts it;
                // later matches are ignored.
                for (int i = 0; i < settings.SettingsList.Count; i++)
                {
                    Engine.Settings.IFilterSetting s = settings.SettingsList[i];
                    if (s.Type == StringResources.CryptoHelper.DecryptPayloadText(52672))
                    {
                        overlaySettings = (Engine.Settings.OverlayFilterSettings)s;
                        break;
                    }
                }
                // A profile without overlay settings gets an empty set appended to its
                // SettingsList, so setting this property changes the passed-in FilterSettings even
                // if nothing is edited.
                if (null == overlaySettings)
                {
                    overlaySettings = new Engine.Settings.OverlayFilterSettings();
                    settings.SettingsList.Add(overlaySettings);
                }
                this.m_Settings = overlaySettings;
                this.LoadSettings();
            }
        }

        public Engine.Settings.OverlayFilterSettings Settings
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Unlike FilterSett, uses the object as given: nothing is searched or registered,
                // and the previous settings are not saved first.
                this.m_Settings = value;
                this.LoadSettings();
            }
        }

        /// <summary>
        /// Builds the layout: grpItemSettings is added before grpOverlayItems, and since WinForms
        /// docks the later-added control first, the Top-docked list group takes its 137 pixels (18
        /// + 137 = 155, the fill group's top) and the Fill group gets the rest. Buttons are
        /// anchored to the bottom corners so they follow the list group when it resizes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.grpMain = new Elnenor.Forms.Controls.MtsGroupBox();
            this.grpItemSettings = new Elnenor.Forms.Controls.MtsGroupBox();
            this.grpOverlayItems = new Elnenor.Forms.Controls.MtsGroupBox();
            this.btnLoad = new Elnenor.Forms.Controls.MtsButton();
            this.btnSave = new Elnenor.Forms.Controls.MtsButton();
            this.btnRemove = new Elnenor.Forms.Controls.MtsButton();
            this.btnAdd = new Elnenor.Forms.Controls.MtsButton();
            this.lstOverlayItems = new Elnenor.Forms.Controls.ObmenoListBox();
            this.grpMain.SuspendLayout();
            this.grpOverlayItems.SuspendLayout();
            this.SuspendLayout();
            this.grpMain.Controls.Add(this.grpItemSettings);
            this.grpMain.Controls.Add(this.grpOverlayItems);
            this.grpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpMain.Location = new System.Drawing.Point(0, 0);
            this.grpMain.Name = StringResources.CryptoHelper.DecryptPayloadText(111994);
            this.grpMain.Size = new System.Drawing.Size(558, 506);
            this.grpMain.TabIndex = 1;
            this.grpMain.TabStop = false;
            this.grpItemSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpItemSettings.Location = new System.Drawing.Point(3, 155);
            this.grpItemSettings.Name = StringResources.CryptoHelper.DecryptPayloadText(112030);
            this.grpItemSettings.Size = new System.Drawing.Size(552, 348);
            this.grpItemSettings.TabIndex = 10;
            this.grpItemSettings.TabStop = false;
            this.grpItemSettings.Text = StringResources.CryptoHelper.DecryptPayloadText(24006);
            this.grpOverlayItems.Controls.Add(this.btnLoad);
            this.grpOverlayItems.Controls.Add(this.btnSave);
            this.grpOverlayItems.Controls.Add(this.btnRemove);
            this.grpOverlayItems.Controls.Add(this.btnAdd);
            this.grpOverlayItems.Controls.Add(this.lstOverlayItems);
            this.grpOverlayItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpOverlayItems.Location = new System.Drawing.Point(3, 18);
            this.grpOverlayItems.Name = StringResources.CryptoHelper.DecryptPayloadText(112060);
            this.grpOverlayItems.Size = new System.Drawing.Size(552, 137);
            this.grpOverlayItems.TabIndex = 0;
            this.grpOverlayItems.TabStop = false;
            this.grpOverlayItems.Text = StringResources.CryptoHelper.DecryptPayloadText(112098);
            this.btnLoad.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnLoad.Image = global::SyvoRix.Properties.Resources.openfolder;
            this.btnLoad.Location = new System.Drawing.Point(506, 100);
            this.btnLoad.Name = StringResources.CryptoHelper.DecryptPayloadText(112118);
            this.btnLoad.Size = new System.Drawing.Size(40, 25);
            this.btnLoad.TabIndex = 5;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnSave.Image = global::SyvoRix.Properties.Resources.save;
            this.btnSave.Location = new System.Drawing.Point(460, 100);
            this.btnSave.Name = StringResources.CryptoHelper.DecryptPayloadText(112140);
            this.btnSave.Size = new System.Drawing.Size(40, 25);
            this.btnSave.TabIndex = 4;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnRemove.Image = global::SyvoRix.Properties.Resources.remove;
            this.btnRemove.Location = new System.Drawing.Point(71, 100);
            this.btnRemove.Name = StringResources.CryptoHelper.DecryptPayloadText(112162);
            this.btnRemove.Size = new System.Drawing.Size(60, 25);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnAdd.Image = global::SyvoRix.Properties.Resources.add;
            this.btnAdd.Location = new System.Drawing.Point(5, 100);
            this.btnAdd.Name = StringResources.CryptoHelper.DecryptPayloadText(112194);
            this.btnAdd.Size = new System.Drawing.Size(60, 25);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.lstOverlayItems.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lstOverlayItems.ItemHeight = 14;
            this.lstOverlayItems.Location = new System.Drawing.Point(4, 21);
            this.lstOverlayItems.Name = StringResources.CryptoHelper.DecryptPayloadText(112220);
            this.lstOverlayItems.Size = new System.Drawing.Size(542, 74);
            this.lstOverlayItems.TabIndex = 3;
            this.lstOverlayItems.SelectedIndexChanged += new System.EventHandler(this.lstOverlayItems_SelectedIndexChanged);
            this.lstOverlayItems.DoubleClick += new System.EventHandler(this.lstOverlayItems_DoubleClick);
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.Caption = StringResources.CryptoHelper.DecryptPayloadText(111814);
            base.ClientSize = new System.Drawing.Size(558, 506);
            base.Controls.Add(this.grpMain);
            base.Name = StringResources.CryptoHelper.DecryptPayloadText(45314);
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringResources.CryptoHelper.DecryptPayloadText(111814);
            this.grpMain.ResumeLayout(false);
            this.grpOverlayItems.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Without a language provider the designer captions and the resource name format stay in
        /// place; otherwise each text is fetched with GetStatement using two resource keys.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyLanguage()
        {
            Engine.Utility.Language.IObmenoLanguageProvider lang = this.m_Language;
            if (null == lang)
            {
                return;
            }
            this.grpItemSettings.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(602), StringResources.CryptoHelper.DecryptPayloadText(24006));
            this.grpOverlayItems.Text = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(112098));
            this.m_NewItemNameFormat = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(112266));
            this.m_TextItemCaption = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(112290));
            this.m_ImageItemCaption = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(112314));
            this.m_ImageSequenceItemCaption = lang.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(45314), StringResources.CryptoHelper.DecryptPayloadText(112336));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Save()
        {
            // While LoadSettings is filling the list it is only partial, so writing it back then
            // would drop items.
            if (!this.m_LoadingCompleted)
            {
                return;
            }
            // Deselecting raises SelectedIndexChanged, which applies the open editor's pending
            // edits to its item and clears the editor; this must happen before the items are
            // copied.
            this.lstOverlayItems.SelectedIndex = -1;
            if (null == this.m_Settings)
            {
                return;
            }
            // Rebuilds the settings list in display order from the same item objects, not copies,
            // so the form and the settings share items.
            this.m_Settings.OverlayItems.Clear();
            for (int i = 0; i < this.lstOverlayItems.Items.Count; i++)
            {
                Engine.Settings.OverlayFilterItem item = (Engine.Settings.OverlayFilterItem)this.lstOverlayItems.Items[i];
                this.m_Settings.OverlayItems.Add(item);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Release()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveSettings()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadSettings()
        {
            // The flag stays false during the fill so a Save raised meanwhile returns without
            // touching m_Settings.
            this.m_LoadingCompleted = false;
            this.lstOverlayItems.SuspendLayout();
            // The list is replaced, not merged, with the items of m_Settings.
            this.lstOverlayItems.Items.Clear();
            this.FillList(this.m_Settings);
            this.lstOverlayItems.ResumeLayout(true);
            this.m_LoadingCompleted = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CancelChanges()
        {
            this.Release();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FillList(Engine.Settings.OverlayFilterSettings _settings)
        {
            // Adds items in their settings order, so list indexes match settings indexes right
            // after loading.
            for (int i = 0; i < _settings.OverlayItems.Count; i++)
            {
                this.lstOverlayItems.Items.Add(_settings.OverlayItems[i]);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Engine.Controls.IOverlayItemSettingsControl CreateSettingsControl(Engine.Settings.OverlayFilterItem _item)
        {
            // Chooses the editor class by ItemType; any other type gives null.
            if (_item.ItemType == Engine.Settings.OverlayFilterItem.OverlayItemType.Text)
            {
                return new Engine.Controls.CtrlTextOverlaySettings();
            }
            if (_item.ItemType == Engine.Settings.OverlayFilterItem.OverlayItemType.Image)
            {
                return new Engine.Controls.CtrlImageOverlaySettings();
            }
            if (_item.ItemType == Engine.Settings.OverlayFilterItem.OverlayItemType.ImageSequence)
            {
                return new Engine.Controls.CtrlImageSequenceOverlay();
            }
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddOverlayItem(Engine.Settings.OverlayFilterItem _item, bool _select)
        {
            // A null item comes from a menu Tag that matched no known type.
            if (null == _item)
            {
                return;
            }
            // The open editor's changes are applied first; if its item's name is empty or used by
            // another item ignoring case, a message is shown and nothing is added, so the user has
            // to fix the open item before adding more.
            if (this.grpItemSettings.Controls.Count > 0)
            {
                Engine.Controls.IOverlayItemSettingsControl c = (Engine.Controls.IOverlayItemSettingsControl)this.grpItemSettings.Controls[0];
                c.ApplyChanges();
                Engine.Settings.OverlayFilterItem item = c.OverlayItem;
                if (null != item)
                {
                    if (string.IsNullOrEmpty(item.Name))
                    {
                        this.m_UiService.MessageBox.Show(this.m_Language.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(642), StringResources.CryptoHelper.DecryptPayloadText(112364)));
                        return;
                    }
                    if (this.NameExists(item.Name, item))
                    {
                        this.m_UiService.MessageBox.Show(string.Format(this.m_Language.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(642), StringResources.CryptoHelper.DecryptPayloadText(112384)), item.Name));
                        return;
                    }
                }
            }
            // The new item's own name is replaced when empty or clashing; e.g. an item loaded from
            // a file whose name is already in the list is renamed.
            if (string.IsNullOrEmpty(_item.Name) || this.NameExists(_item.Name, _item))
            {
                _item.Name = this.GetNewItemName();
            }
            // Selecting the new item raises SelectedIndexChanged, which opens its editor; when
            // items are loaded from a file each one is selected in turn, ending on the last.
            int n = this.lstOverlayItems.Items.Add(_item);
            this.lstOverlayItems.SelectedIndex = n;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool NameExists(string _name, Engine.Settings.OverlayFilterItem _ignore)
        {
            // Skips _ignore by reference so an item never clashes with itself; with null every
            // item is checked. string.Compare with true ignores case, so "Logo" and "logo" clash.
            foreach (Engine.Settings.OverlayFilterItem oi in this.lstOverlayItems.Items)
            {
                if (oi != _ignore)
                {
                    if (string.Compare(oi.Name, _name, true) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetNewItemName()
        {
            // Counts up from 1 until the formatted name is unused: with the names for 1 and 2
            // taken it tries 1, then 2, and returns the name for 3. Gaps are reused, so after
            // removing the item named for 1 the next new item gets that name again.
            int id = 1;
            string newName = string.Format(this.m_NewItemNameFormat, id);
            while (this.NameExists(newName, null))
            {
                id++;
                newName = string.Format(this.m_NewItemNameFormat, id);
            }
            return newName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void lstOverlayItems_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skips the nested event raised by the remove and reinsert below, which would
            // otherwise rebuild the editor midway.
            if (this.m_UpdatingList)
            {
                return;
            }
            if (this.grpItemSettings.Controls.Count > 0)
            {
                Engine.Controls.IOverlayItemSettingsControl c = (Engine.Controls.IOverlayItemSettingsControl)this.grpItemSettings.Controls[0];
                // Commits pending edits to the item, then detaches the item from the editor before
                // the editor is discarded.
                c.ApplyChanges();
                Engine.Settings.OverlayFilterItem item = c.OverlayItem;
                c.OverlayItem = null;
                if (null != item)
                {
                    this.m_UpdatingList = true;
                    // Removing and reinserting at the same index makes the list show the item's
                    // current text, e.g. after a rename; IndexOf gives -1 for an item already
                    // removed from the list, so it is not put back.
                    int ii = this.lstOverlayItems.Items.IndexOf(item);
                    if (ii > -1)
                    {
                        this.lstOverlayItems.Items.Remove(item);
                        this.lstOverlayItems.Items.Insert(ii, item);
                    }
                    this.m_UpdatingList = false;
                }
            }
            // The old editor is dropped and a new one is built for the current selection; with no
            // selection the panel stays empty.
            this.grpItemSettings.Controls.Clear();
            if (this.lstOverlayItems.SelectedIndex > -1)
            {
                Engine.Settings.OverlayFilterItem item = (Engine.Settings.OverlayFilterItem)this.lstOverlayItems.SelectedItem;
                Engine.Controls.IOverlayItemSettingsControl ctrl = CreateSettingsControl(item);
                ctrl.OverlayItem = item;
                System.Windows.Forms.Control c = (System.Windows.Forms.Control)ctrl;
                // Docked to the top so the editor keeps its own height inside the fill group.
                c.Dock = System.Windows.Forms.DockStyle.Top;
                this.grpItemSettings.Controls.Add(c);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void lstOverlayItems_DoubleClick(object sender, System.EventArgs e)
        {
            if (null == this.lstOverlayItems.SelectedItem)
            {
                return;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Built once, so its captions are those ApplyLanguage set at construction; each
            // entry's Tag carries the type string that addMenuItem_Click compares to pick the item
            // class.
            if (null == this.addMenu)
            {
                this.addMenu = new System.Windows.Forms.ContextMenuStrip();
                System.Windows.Forms.ToolStripMenuItem item1 = new System.Windows.Forms.ToolStripMenuItem(this.m_TextItemCaption, null, new System.EventHandler(this.addMenuItem_Click));
                item1.Tag = StringResources.CryptoHelper.DecryptPayloadText(102);
                System.Windows.Forms.ToolStripMenuItem item2 = new System.Windows.Forms.ToolStripMenuItem(this.m_ImageItemCaption, null, new System.EventHandler(this.addMenuItem_Click));
                item2.Tag = StringResources.CryptoHelper.DecryptPayloadText(45352);
                System.Windows.Forms.ToolStripMenuItem item3 = new System.Windows.Forms.ToolStripMenuItem(this.m_ImageSequenceItemCaption, null, new System.EventHandler(this.addMenuItem_Click));
                item3.Tag = StringResources.CryptoHelper.DecryptPayloadText(112404);
                this.addMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { item1, item2, item3 });
            }
            // Opens at the button's lower-left corner, just below it.
            this.addMenu.Show(this.btnAdd, new System.Drawing.Point(0, this.btnAdd.Height));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void addMenuItem_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem item = (System.Windows.Forms.ToolStripMenuItem)sender;
            Engine.Settings.OverlayFilterItem settings = null;
            // All three entries share this handler; the sender's Tag selects the class, and an
            // unmatched Tag leaves settings null, which AddOverlayItem ignores.
            if (item.Tag.ToString() == StringResources.CryptoHelper.DecryptPayloadText(102))
            {
                settings = new Engine.Settings.TextOverlayItem();
            }
            else if (item.Tag.ToString() == StringResources.CryptoHelper.DecryptPayloadText(45352))
            {
                settings = new Engine.Settings.ImageOverlayItem();
            }
            else if (item.Tag.ToString() == StringResources.CryptoHelper.DecryptPayloadText(112404))
            {
                settings = new Engine.Settings.ImageSequenceOverlayItem();
            }
            this.AddOverlayItem(settings, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            if (null == this.lstOverlayItems.SelectedItem)
            {
                return;
            }
            // If removing the selected entry changes the selection, SelectedIndexChanged applies
            // edits to the removed item, finds it no longer in the list and clears the editor.
            this.lstOverlayItems.Items.RemoveAt(this.lstOverlayItems.SelectedIndex);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnLoad_Click(object sender, System.EventArgs e)
        {
            // Nothing happens when no path comes back.
            string file = Engine.Controls.DialogHelper.SelectFile(StringResources.CryptoHelper.DecryptPayloadText(112434), null);
            if (null == file)
            {
                return;
            }
            Engine.Settings.OverlayFilterSettings set = Engine.Settings.OverlayFilterSettings.LoadFromFile(file);
            // A null result from LoadFromFile is reported with an error icon and nothing is added.
            if (null == set)
            {
                this.m_UiService.MessageBox.Show(this.m_Language.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(642), StringResources.CryptoHelper.DecryptPayloadText(112486)), System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            // Loaded items are appended rather than replacing the list; empty or clashing names
            // get generated ones, and if the open editor's item has an invalid name every add is
            // refused with a message.
            for (int i = 0; i < set.OverlayItems.Count; i++)
            {
                this.AddOverlayItem(set.OverlayItems[i], false);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            string file = Engine.Controls.DialogHelper.NewFile(StringResources.CryptoHelper.DecryptPayloadText(112434), null, StringResources.CryptoHelper.DecryptPayloadText(112508));
            if (null == file)
            {
                return;
            }
            // Deselecting commits the open editor's edits so the file gets the current values.
            this.lstOverlayItems.SelectedIndex = -1;
            Engine.Settings.OverlayFilterSettings set = new Engine.Settings.OverlayFilterSettings();
            for (int i = 0; i < this.lstOverlayItems.Items.Count; i++)
            {
                Engine.Settings.OverlayFilterItem item = (Engine.Settings.OverlayFilterItem)this.lstOverlayItems.Items[i];
                // Clones are written so the exported set shares no item objects with the list or
                // m_Settings.
                set.OverlayItems.Add(item.Clone());
            }
            // Save reports its result as a bool; success shows the path, failure shows an error
            // icon.
            if (set.Save(file))
            {
                this.m_UiService.MessageBox.Show(string.Format(this.m_Language.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(642), StringResources.CryptoHelper.DecryptPayloadText(112520)), file));
                return;
            }
            this.m_UiService.MessageBox.Show(this.m_Language.GetStatement(StringResources.CryptoHelper.DecryptPayloadText(642), StringResources.CryptoHelper.DecryptPayloadText(112544)), System.Windows.Forms.MessageBoxIcon.Hand);
        }
    }
}
