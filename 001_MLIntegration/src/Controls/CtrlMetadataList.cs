/*
 * Shows an MLMetadata set as tabs. Every non-list item goes into one shared "Misc" tab holding a
 * CtrlRegularMetadata grid, and each list-type field gets its own tab holding a CtrlListMetadata.
 * Assigning Metadata moves the subscriptions to the set's add, remove, update and clear events,
 * rebuilds every tab from the set's items and picks the active window. From then on the handlers
 * keep the tabs in step with the set and publish added, removed or updated events on the event hub
 * whenever the set has a profile. The active window follows the selected tab and is what
 * RemoveSelectedItems acts on, while ApplyChanges asks every tab to commit its edits.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Engine.Events;
using Engine.Utility;
using Ingest.Events;
using Ingest.Services;
using Elnenor.Forms.Controls;

namespace MLIntegration.Controls
{
    public class CtrlMetadataList : MtsUserControl
    {
        private IContainer components;
        private ObmenoDataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private MLGridValueColumn mlGridValueColumn1;
        private MtsTabControl m_tabcMetadata;

        /// <summary>
        /// The set being shown. Its events are subscribed only while it is held here, and
        /// setMetadata swaps the subscriptions whenever it changes.
        /// </summary>
        private MLMetadata m_Metadata = null;
        private bool m_HasChanges = false;
        /// <summary>
        /// True only while loadMetadata walks the set. During that time addMetadata builds windows
        /// without adding items back into the set, and new list tabs are not selected.
        /// </summary>
        private bool m_LoadingMetadata = false;

        /// <summary>
        /// The window behind the selected tab, or the Misc window right after it is created;
        /// RemoveSelectedItems works on it.
        /// </summary>
        private IMetadataItemList m_ActiveWindow = null;
        /// <summary>
        /// The Misc grid for non-list items. It is created on the first such item and set back to
        /// null by clearWindows.
        /// </summary>
        private IMetadataItemList m_RegularItemsWindow = null;
        /// <summary>
        /// Looked up once at construction and used by the item handlers to publish metadata events.
        /// </summary>
        private IEventHub m_EventHub = null;

        

        #region Properties and Constructors

        /// <summary>
        /// The MLMetadata handled by the control.
        /// </summary>
        public MLMetadata Metadata
        {
            get { return m_Metadata; }
            set { setMetadata(value); }
        }

        /// <summary>
        /// constructor.
        /// </summary>
        public CtrlMetadataList()
        {
            InitializeComponent();
            m_EventHub = ServiceLocator.GetService<IEventHub>();
        }

        public void Release()
        {
            try
            {
                // Going through the setter drops the event subscriptions on the current set and
                // empties the tabs; any exception is ignored.
                Metadata = null;
            }
            catch (Exception) { }
        } 

        #endregion

        #region Public methods

        /// <summary>
        /// Adds a profile field to the metadata.
        /// </summary>
        /// <param name="field">The field to be added to the metadata.</param>
        public void AddMetadata(MLField field)
        {
            MLMetadataItem metaItem = new MLMetadataItem();
            metaItem.Field = field;
            // The set's ItemAdded handler publishes the event for an item it accepts.
            addMetadata(metaItem);
        }

        /// <summary>
        /// Adds one item to the set and to the windows. During loading it only builds the window,
        /// since the item is already in the set. A list item whose field GUID is already in the set
        /// is ignored, and a non-list item already present goes through AddOrUpdate instead. The
        /// active window is refreshed even when the call returns early or throws.
        /// </summary>
        private void addMetadata(MLMetadataItem metaItem)
        {
            if (m_Metadata == null)
                return;
            try
            {
                if (m_LoadingMetadata)
                {
                    addMetadataItem(metaItem);
                    return;
                }
                if (metaItem.Field.FieldType == CasFieldType.List)
                {
                    if (!m_Metadata.Contains(metaItem.Field.GUID))
                    {
                        m_Metadata.Add(metaItem);
                        // If a tab for this field exists already, addListMetadataItem reuses it,
                        // so the field never gets a second tab.
                        addListMetadataItem(metaItem);
                    }
                    return;
                }
                else if (!m_Metadata.Contains(metaItem.Field.GUID))
                {
                    m_Metadata.Add(metaItem);
                }
                else
                {
                    // Update the field value
                    m_Metadata.AddOrUpdate(metaItem);
                }

            }
            catch (Exception) { }
            finally
            {
                setActiveWindow();
            }
        }

        /// <summary>
        /// Remove the profile fields that are currently selected
        /// in the current window.
        /// </summary>
        public void RemoveSelectedItems()
        {
            if (m_Metadata == null || m_ActiveWindow == null)
                return;
            try
            {
                // A list tab shows a single item, so the whole item is removed from the set. Its
                // tab is not dropped here; only m_Metadata_ItemRemoved removes list tabs.
                if (m_ActiveWindow.IsListMetadata)
                {
                    CtrlListMetadata liWindow = (CtrlListMetadata)m_ActiveWindow;
                    if (m_Metadata.Contains(liWindow.MetadataItem))
                        m_Metadata.Remove(liWindow.MetadataItem);
                }
                else
                {
                    // The Misc grid removes its selected rows by removing their items from the
                    // set.
                    m_ActiveWindow.RemoveSelecteds();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Applies any changes made in one of the windows.
        /// Call this before closing the dialog, by clicking OK.
        /// </summary>
        public void ApplyChanges()
        {
            m_HasChanges = false;
            // Each tab page's first control is cast to IMetadataItemList. A page with any other
            // first control makes the cast throw, and that is not caught here.
            for (int i = 0; i < m_tabcMetadata.TabPages.Count; ++i)
            {
                ((IMetadataItemList)m_tabcMetadata.TabPages[i].Controls[0]).ApplyChanges();
            }
        }

        #endregion
 
        #region Private methods

        /// <summary>
        /// Creates the Misc tab, appended after any list tabs already present, and makes it the
        /// active window. It receives the current set if one is held.
        /// </summary>
        private void createRegularMetadataWindow()
        {
            try
            {
                TabPage page = new TabPage("Misc");
                CtrlRegularMetadata ctrl = new CtrlRegularMetadata();
                ctrl.Dock = DockStyle.Fill;
                m_RegularItemsWindow = ctrl;
                page.Controls.Add(ctrl);
                m_tabcMetadata.TabPages.Add(page);
                m_ActiveWindow = ctrl;

                if (m_Metadata != null)
                {
                    m_RegularItemsWindow.Metadata = m_Metadata;
                }
            }
            catch (Exception) { }
        }

        private void setMetadata(MLMetadata metadata)
        {
            try
            {
                // Handlers are taken off the old set first, so that set no longer drives this
                // control's tabs.
                if (m_Metadata != null)
                {
                    m_Metadata.ItemAdded -= m_Metadata_ItemAdded;
                    m_Metadata.ItemRemoved -= m_Metadata_ItemRemoved;
                    m_Metadata.ItemUpdated -= m_Metadata_ItemUpdated;
                    m_Metadata.ItemsCleared -= m_Metadata_ItemsCleared;
                }

                m_Metadata = metadata;

                if (m_Metadata != null)
                {
                    m_Metadata.ItemAdded += m_Metadata_ItemAdded;
                    m_Metadata.ItemRemoved += m_Metadata_ItemRemoved;
                    m_Metadata.ItemUpdated += m_Metadata_ItemUpdated;
                    m_Metadata.ItemsCleared += m_Metadata_ItemsCleared;
                }

                // clearWindows inside loadMetadata drops this window again, and the next Misc
                // window gets the set when it is created.
                if (m_RegularItemsWindow != null)
                {
                    m_RegularItemsWindow.Metadata = m_Metadata;
                }

                loadMetadata();
                setActiveWindow();
                m_HasChanges = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Rebuilds all tabs from scratch in the set's item order. The Misc tab's place among the
        /// list tabs therefore depends on where the first non-list item sits; for example, items
        /// [list A, text B, list C] give the tabs A, Misc, C.
        /// </summary>
        private void loadMetadata()
        {
            try
            {
                // Clear all windows
                clearWindows();

                if (m_Metadata == null)
                    return;

                m_LoadingMetadata = true;
                for (int i = 0; i < m_Metadata.Count; ++i)
                {
                    MLMetadataItem itm = m_Metadata[i];
                    addMetadata(itm);
                }
                m_LoadingMetadata = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Each window is emptied before its page goes, and pages are removed from index 0 until
        /// none are left. Clearing the Misc reference makes the next non-list item create a fresh
        /// Misc tab.
        /// </summary>
        private void clearWindows()
        {
            try
            {
                for (int i = 0; i < m_tabcMetadata.TabPages.Count; ++i)
                {
                    ((IMetadataItemList)m_tabcMetadata.TabPages[i].Controls[0]).ClearWindow();
                }

                while (m_tabcMetadata.TabPages.Count > 0)
                {
                    IMetadataItemList lst = (IMetadataItemList)m_tabcMetadata.TabPages[0].Controls[0];
                    m_tabcMetadata.TabPages.RemoveAt(0);
                }
                m_RegularItemsWindow = null;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Only puts the item on screen and leaves the set untouched. List items go to their own
        /// tab, and everything else goes to the Misc grid.
        /// </summary>
        private void addMetadataItem(MLMetadataItem metaItem)
        {
            try
            {
                if (metaItem.Field.FieldType == CasFieldType.List)
                    addListMetadataItem(metaItem);
                else
                    addStandartItemToList(metaItem);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The Misc tab is created lazily, on the first non-list item.
        /// </summary>
        private void addStandartItemToList(MLMetadataItem metaItem)
        {
            m_HasChanges = true;
            if (m_RegularItemsWindow == null)
                createRegularMetadataWindow();
            m_RegularItemsWindow.AddMetadata(metaItem);
        }

        /// <summary>
        /// There is one tab per list field, found by field GUID. A new tab is titled with the field
        /// name and gets the set and the field before it is added. The item is then assigned to the
        /// tab, replacing any earlier one. While loading, the selected tab is left alone so a bulk
        /// load does not jump between tabs.
        /// </summary>
        private void addListMetadataItem(MLMetadataItem metaItem)
        {
            TabPage page = null;
            page = getListFieldPage(metaItem.Field);
            if (page == null)
            {
                page = new TabPage(metaItem.Field.Name);
                CtrlListMetadata ctrl = new CtrlListMetadata();
                ctrl.Dock = DockStyle.Fill;
                ctrl.Metadata = m_Metadata;
                ctrl.Field = metaItem.Field;
                page.Controls.Add(ctrl);
                m_tabcMetadata.TabPages.Add(page);
            }
            ((CtrlListMetadata)page.Controls[0]).MetadataItem = metaItem;
            if (!m_LoadingMetadata)
            {
                m_tabcMetadata.SelectedTab = page;
            }
        }

        /// <summary>
        /// The Misc grid is asked to remove every item, list or not, but it only drops a row whose
        /// tag is this item. A list item also loses its whole tab.
        /// </summary>
        private void removeItemFromWindows(MLMetadataItem item)
        {
            try
            {
                // Standart items window.
                if (m_RegularItemsWindow != null)
                {
                    m_RegularItemsWindow.RemoveMetadata(item);
                }
                // List window( if any ).
                if (item.Field.FieldType == CasFieldType.List)
                {
                    TabPage page = getListFieldPage(item.Field);
                    if (page != null)
                    {
                        m_tabcMetadata.TabPages.Remove(page);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Scans all pages in order for a list window whose field GUID matches. Returns null when
        /// none matches or when a page's first control is not an IMetadataItemList.
        /// </summary>
        private TabPage getListFieldPage(MLField field)
        {
            try
            {
                for (int i = 0; i < m_tabcMetadata.TabPages.Count; ++i)
                {
                    IMetadataItemList lst = (IMetadataItemList)m_tabcMetadata.TabPages[i].Controls[0];
                    if (lst.IsListMetadata && lst.Field.GUID == field.GUID)
                    {
                        return m_tabcMetadata.TabPages[i];
                    }
                }
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Only the Misc grid is refreshed; list tabs are not told about updates.
        /// </summary>
        private void updateItemInWindows(MLMetadataItem item)
        {
            if (m_RegularItemsWindow != null)
            {
                m_RegularItemsWindow.UpdateItem(item);
            }
        }

        /// <summary>
        /// Points m_ActiveWindow at the selected page's window. With no pages, or with an invalid
        /// SelectedIndex such as -1, the previous window stays.
        /// </summary>
        private void setActiveWindow()
        {
            if (m_tabcMetadata.TabPages.Count > 0)
            {
                try
                {
                    m_ActiveWindow = (IMetadataItemList)m_tabcMetadata.TabPages[m_tabcMetadata.SelectedIndex].Controls[0];
                }
                catch { }
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Windows are refreshed before the event goes out, and nothing is published for a set
        /// without a profile. The remove and add handlers below keep the same order.
        /// </summary>
        private void m_Metadata_ItemUpdated(object sender, MLMetadataItem item)
        {
            updateItemInWindows(item);
            if (m_Metadata.Profile != null)
            {
                m_EventHub.Publish(new MetadataUpdatedEvent(m_Metadata.Profile, item), InvokeOption.Default);
            }
        }

        private void m_Metadata_ItemRemoved(object sender, MLMetadataItem item)
        {
            removeItemFromWindows(item);
            if (m_Metadata.Profile != null)
            {
                m_EventHub.Publish(new MetadataRemovedEvent(m_Metadata.Profile, item), InvokeOption.Default);
            }
        }

        /// <summary>
        /// Shows the item through addMetadataItem, which does not add it to the set again.
        /// </summary>
        private void m_Metadata_ItemAdded(object sender, MLMetadataItem item)
        {
            addMetadataItem(item);
            if (m_Metadata.Profile != null)
            {
                m_EventHub.Publish(new MetadataAddedEvent(m_Metadata.Profile, item), InvokeOption.Default);
            }
        }

        /// <summary>
        /// Only the tabs are emptied; no event is published for a clear.
        /// </summary>
        private void m_Metadata_ItemsCleared(object sender, EventArgs e)
        {
            clearWindows();
        }

        /// <summary>
        /// Keeps m_ActiveWindow in step when the user switches tabs.
        /// </summary>
        private void m_tabcMetadata_Selected(object sender, TabControlEventArgs e)
        {
            setActiveWindow();
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Generated Code

        /// <summary>
        /// Builds the button-style tab control that fills this control and wires its Selected event
        /// so the active window stays current.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            dataGridViewTextBoxColumn1 = new ObmenoDataGridViewTextBoxColumn();
            mlGridValueColumn1 = new MLGridValueColumn();
            m_tabcMetadata = new MtsTabControl();
            SuspendLayout();
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewTextBoxColumn1.HeaderText = "Field";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.Width = 200;
            // 
            // mlGridValueColumn1
            // 
            mlGridValueColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            mlGridValueColumn1.HeaderText = "Value";
            mlGridValueColumn1.Name = "mlGridValueColumn1";
            mlGridValueColumn1.Resizable = DataGridViewTriState.True;
            // 
            // m_tabcMetadata
            // 
            m_tabcMetadata.Appearance = TabAppearance.Buttons;
            m_tabcMetadata.Dock = DockStyle.Fill;
            m_tabcMetadata.Location = new Point(0, 0);
            m_tabcMetadata.Name = "m_tabcMetadata";
            m_tabcMetadata.SelectedIndex = 0;
            m_tabcMetadata.Size = new Size(703, 235);
            m_tabcMetadata.TabIndex = 9;
            m_tabcMetadata.Selected += m_tabcMetadata_Selected;
            // 
            // CtrlMetadataList
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_tabcMetadata);
            Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            Name = "CtrlMetadataList";
            Size = new System.Drawing.Size(703, 235);
            ResumeLayout(false);
        }

        #endregion
    }
}
