/*
 * Builds a Windows Forms editor at run time from the property tree of an IMIConfigurable and
 * writes each user edit back into that tree. LoadSettings clears the old view, starts a
 * configuration session on the object and calls LoadProperty, which picks a tabbed or flat layout
 * and then recurses through CreateControl, CreateGroup, ApplayGroupLayout and CreateProperty to
 * make group boxes, tab pages, layout panels and widgets. Each widget keeps its IMIProperty in
 * Tag, and its event handler stores the new value and calls UpdateProperty. Depending on the
 * property's update policy, UpdateProperty rebuilds one group, reloads the whole tree, or only
 * refreshes the summary list on the right. CommitChanges or CancelChanges then ends the session
 * that LoadSettings opened.
 */
using IngestCoreLib;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Engine.Controls.TimeCodeInput;
using Engine.Forms.Settings;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;
using System.ComponentModel;

namespace Engine.Controls
{
    /// <summary>
    /// A user control with two areas: an anchored, scrollable configuration panel filled at run
    /// time, and a group box docked on the right that holds a two-column summary list. The shared
    /// fields below carry state between the builder methods and the event handlers.
    /// </summary>
    public class CtrlDynamicCompressionSettings : MtsUserControl
    {
		/// <summary>
		/// The object being edited. It is null before the first LoadSettings and after Release.
		/// Every builder and the summary read its Properties array, whose first element is taken to
		/// be the top-level group.
		/// </summary>
		private IMIConfigurable _compressioReference = null;
		/// <summary>
		/// Maps each group that was built to its TabPage or GroupBox, so UpdateProperty can find
		/// the view and rebuild only that group. LoadSettings creates a new map, and Release clears
		/// it.
		/// </summary>
		private Dictionary<IMIPropertyGroup, Control> _tabPageDictionary;
		/// <summary>
		/// True from StartConfiguration in LoadSettings until CommitChanges or CancelChanges.
		/// Because both methods reset it, CompleteConfiguration runs at most once per session.
		/// </summary>
		private bool _isConfiguring = false;
		/// <summary>
		/// In tabbed mode this is the first top-level group met by CreateControl. Child groups
		/// whose Owner is this group become tab pages instead of group boxes.
		/// </summary>
		private IMIPropertyGroup _screenGroupProp;
		/// <summary>
		/// Set by LoadProperty. It stays true only when the first top-level group has no direct
		/// IMIProperty children, so that it holds only groups.
		/// </summary>
		private bool _isTabbed = false;
		/// <summary>
		/// The tab control that holds the tab pages in tabbed mode. CreateControl creates it when
		/// it is null, and LoadProperty and Release drop it.
		/// </summary>
		private TabControl _tabControlView;
		private IObmenoLanguageProvider _languageProvider;


		/// <summary>
		/// Backing field for ShowSummary. The constructor sets it to true.
		/// </summary>
		private bool _showSummary;

        /// <summary>
        /// When false, LoadSettings hides the summary box and SetSummaryView returns at once. Set
        /// it before LoadSettings, because LoadSettings reads it only on entry.
        /// </summary>
        public bool ShowSummary
        {
            get { return _showSummary; }
            set { _showSummary = value; }
        }
				/// <summary>
				/// Tag of the tab selected just before a full reload. LoadProperty uses it to
				/// select that tab again, and null means no tab is selected again.
				/// </summary>
				private string _currentTabName = null;

        private System.ComponentModel.IContainer components = null;
        private MtsPanel _configurationPanel;
        private MtsGroupBox _mtsGroupBox1;
        /// <summary>
        /// Summary list view with a property column and a value column, filled by SetSummaryView.
        /// </summary>
        private ObmenoListView number_segments;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;

		/// <summary>
		/// The language provider is fetched before InitializeComponent because every label and
		/// summary row later reads its text from it.
		/// </summary>
		public CtrlDynamicCompressionSettings()
        {
			_languageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();

            InitializeComponent();

			ShowSummary = true;
        }

        /// <summary>
        /// Starts an editing session for conf and builds its UI. If conf is null, the control is
        /// left empty and no session starts.
        /// </summary>
        public void LoadSettings(IMIConfigurable conf)
        {
            if (!ShowSummary)
            {
                _mtsGroupBox1.Visible = false;
                // Widens the configuration panel to the right edge, minus 4 pixels. For example, a
                // control width of 395 and a panel Left of 2 give a panel width of 389.
                _configurationPanel.Width = this.Width - _configurationPanel.Left - 4;
            }

            // Clears the widgets and the group map from any earlier load. Release only drops the
            // object reference and does not call CompleteConfiguration, so an earlier session is
            // ended through CommitChanges or CancelChanges.
            Release();

            _compressioReference = conf;

            if (_compressioReference == null) return;

            _tabPageDictionary = new Dictionary<IMIPropertyGroup, Control>();

            // The flag is set and the session is started before the widgets are built, so every
            // edit made through a widget falls inside the session.
            _isConfiguring = true;
            _compressioReference.StartConfiguration();

            LoadProperty();
        }

        /// <summary>
        /// Ends the session and keeps the edits by passing true. A second call does nothing,
        /// because the flag is already false.
        /// </summary>
        public void CommitChanges()
        {
            if (_isConfiguring && _compressioReference != null) _compressioReference.CompleteConfiguration(true);
            _isConfiguring = false;
        }

        /// <summary>
        /// Ends the session and discards the edits by passing false. Like CommitChanges, it does
        /// nothing once the flag is false.
        /// </summary>
        public void CancelChanges()
        {
            if (_isConfiguring && _compressioReference != null) _compressioReference.CompleteConfiguration(false);
            _isConfiguring = false;
        }

        /// <summary>
        /// Empties the configuration panel and forgets the edited object, the screen group, the tab
        /// control and the group map. It does not change _isConfiguring.
        /// </summary>
        public void Release()
        {
            if (_compressioReference != null)
            {
                _compressioReference = null;
            }

            MtsDynamicUIHelper.ClearPanel(_configurationPanel);
            _screenGroupProp = null;
            _tabControlView = null;
            if (_tabPageDictionary != null) _tabPageDictionary.Clear();

        }

        /// <summary>
        /// Builds or rebuilds the whole configuration view from _compressioReference. LoadSettings
        /// calls it directly, and UpdateProperty calls it through BeginInvoke for a full reload.
        /// </summary>
        private void LoadProperty()
        {
            // no current way of handling null config
            if (_compressioReference == null) return;

            #region Tab Controller

            // The layout is assumed to be tabbed until a plain property shows up among the first
            // group's children.
            _isTabbed = true;
            
            // Reset _screenGroupProp; the first group found while creating controls becomes it
            _screenGroupProp = null;

            // The top-level Properties are read as object[], and element 0 is taken as the main
            // group. For example, children [groupA, groupB] keep tabbed mode, while [groupA,
            // propX] switch to a flat layout.
            var groups = _compressioReference.Properties as object[];
            IMIPropertyGroup mainGroupProp = groups[0] as IMIPropertyGroup;

            foreach (var subGroup in mainGroupProp.Properties as object[])
            {
                if (subGroup as IMIProperty != null)
                {
                    _isTabbed = false;
                    break;
                }
            }

            // Layout is suspended so the panel is not measured again for each control added during
            // the rebuild.
            _configurationPanel.SuspendLayout();

            // A reload from UpdateProperty does not pass through Release, so the old tab pages are
            // removed from index 0 one at a time and disposed. The view is then set to null so
            // CreateControl makes a new tab control.
            if (_isTabbed && _tabControlView != null)
            {
                //Clear tab control
                while (_tabControlView.TabPages.Count > 0)
                {
                    TabPage tabPage = _tabControlView.TabPages[0];
                    _tabControlView.TabPages.RemoveAt(0);
                    MtsDynamicUIHelper.DisposeControl(tabPage);
                }
                _tabControlView = null;
            }
            // Create configuration panel
            CreateControl(_configurationPanel, groups);

            // In tabbed mode the screen group's view holds no widget container, so it is docked to
            // fill and the tab control is placed in it.
            if (_isTabbed && _screenGroupProp != null)
            {
                Control viewPanel = _tabPageDictionary[_screenGroupProp];
                viewPanel.Dock = DockStyle.Fill;
                viewPanel.Controls.Add(_tabControlView);
            }
            // Add update summary view
            SetSummaryView();
            //Select last tab
            if (_tabControlView!=null && _tabControlView.TabPages.Count>0 && _currentTabName!=null)
            {
                // Compares each tab's Tag, which CreateGroup set to the group name, with the saved
                // name, and selects the first match. If nothing matches, the default selection
                // stays.
                for (int i=0; i<_tabControlView.TabPages.Count; i++)
                {
                    string tabName = (string)_tabControlView.TabPages[i].Tag;
                    if (tabName==_currentTabName)
                    {
                        _tabControlView.SelectedIndex = i;
                        break;
                    }
                }
            }
            // Resumes layout only after the summary and the tab selection are set, so layout runs
            // once.
            _configurationPanel.ResumeLayout();
            #endregion
       }

        /// <summary>
        /// Clears the target, makes sure a tab control exists in tabbed mode, and then builds a
        /// view for each group in props. Entries that are not groups are skipped at this level.
        /// </summary>
        private void CreateControl(Control predecessor, object[] props)
        {
            MtsDynamicUIHelper.ClearPanel(predecessor);
            // Set a tab control if needed
            if (_isTabbed)
            {
                if (_tabControlView == null)
                {
                    _tabControlView = new MtsTabControl();
                    _tabControlView.Dock = DockStyle.Fill;
                }
            }
            //Handle Grouping
            foreach (var prop in props)
            {
                var groupProp = prop as IMIPropertyGroup;
                if (groupProp != null)
                {
                    // Only the first group becomes the screen group, because LoadProperty resets
                    // the field to null before each build.
                    if(_isTabbed && _screenGroupProp == null)
                    {
                        _screenGroupProp = groupProp;
                    }
                    CreateGroup(groupProp, predecessor);
                }
            }
        }

        /// <summary>
        /// Creates a property group
        /// </summary>
        private void CreateGroup(IMIPropertyGroup groupProp, Control predecessor)
        {
            // A null, hidden or empty group gets no view and no entry in the map, so
            // UpdateProperty cannot rebuild it later.
            if (groupProp == null) return;

            if (!groupProp.IsVisible)
                return;

            var props = groupProp.Properties as object[];
            if (props == null || props.Length == 0)
                return;

            Control view = null;
            // Direct child groups of the screen group become tab pages. Every other group, the
            // screen group included, becomes a group box.
            if (_isTabbed && groupProp.Owner == _screenGroupProp)
            {
                TabPage tab = new TabPage();
                tab.Name = groupProp.Name;
                tab.Text = _languageProvider.TryGetStatement("ProfileSettings", groupProp.Name, true);
                tab.AutoScroll = true;
                // The group name is stored in Tag so UpdateProperty can save the selected tab and
                // LoadProperty can select it again after a reload.
                tab.Tag = groupProp.Name; // Remember tab name
                view = tab;
            }
            else
            {
                GroupBox group = new MtsGroupBox();
                group.AutoSize = true;
                group.MinimumSize = new System.Drawing.Size(5, 10);
                group.Margin = new Padding(0, 5, 0, 0);
                group.Padding = new Padding(5, 0, 5, 5);
                group.Name = groupProp.Name;
                group.Text = _languageProvider.TryGetStatement("ProfileSettings", groupProp.Name, true);
                group.Dock = DockStyle.Top;
                view = group;
                // A disabled group box also disables every widget inside it, whatever the IsEnable
                // value of each property.
                group.Enabled = groupProp.IsEnable;
            }

            // A group created again in one build replaces its earlier view in the map. The map is
            // cleared only by Release.
            _tabPageDictionary[groupProp] = view;

            // The view is filled before it is attached to its parent, so the group's widgets are
            // built while the view is still off-screen.
            ApplayGroupLayout(groupProp, view);

            // Add tab or group
            if (view as TabPage != null)
            {
                // Tab pages go straight into the tab control, so their Row and Column values are
                // not used.
                _tabControlView.TabPages.Add(view as TabPage);
                return;
            }

            // Inside a grid, a nested group is placed at its own Column and Row with its spans. In
            // any other parent it is only appended.
            if(predecessor is TableLayoutPanel)
            {
                var layout = (predecessor as TableLayoutPanel);
                layout.Controls.Add(view, groupProp.Column, groupProp.Row);
                layout.SetColumnSpan(view, groupProp.ColumnSpan);
                layout.SetRowSpan(view, groupProp.RowSpan);

                return;
            }
            predecessor.Controls.Add(view);

        }

        /// <summary>
        /// Creates a child view within the group and adds a controller view
        /// </summary>
        private void ApplayGroupLayout(IMIPropertyGroup groupProp, Control currentView)
        {
            currentView.SuspendLayout();

            // Clearing first lets a rebuild replace the group's old widgets instead of adding to
            // them.
            MtsDynamicUIHelper.ClearPanel(currentView);
            
            Control widgetContainer = null;

            // A flow layout makes a top-down, non-wrapping panel. Every other layout value makes a
            // grid.
            if (groupProp.Layout == _MIGroupLayoutType.MILAYOUT_FLOW)
            {
                var panel = new MtsFlowLayoutPanel();
                panel.AutoSize = true;
                panel.MinimumSize = new System.Drawing.Size(10, 10);
                panel.FlowDirection = FlowDirection.TopDown;
                panel.WrapContents = false;
                widgetContainer = panel;
            }
            else
            {   //grid layout
                var panel = new MtsTableLayoutPanelEx();
                panel.Dock = DockStyle.Fill;
                panel.AutoScroll = true;
                panel.AutoSize = true;
                // The grid takes its size from the group. Each column gets an equal percentage
                // (three columns give 33.3% each), and each row is a fixed 25 pixels high.
                panel.ColumnCount = groupProp.ColumnCount;
                panel.RowCount = groupProp.RowCount;
                panel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
                widgetContainer = panel;

                for (int c = 0; c < panel.ColumnCount; c++)
                {
                    panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / panel.ColumnCount));
                }

                for (int r = 0; r < panel.RowCount; r++)
                {
                    panel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25));
                }
            }

            widgetContainer.SuspendLayout();

            // The offset is 20 pixels from the top inside a group box, which leaves room for the
            // caption, and 10 pixels inside a tab page.
            widgetContainer.Location = new System.Drawing.Point(5, currentView is GroupBox ? 20 : 10);

            // For the screen group in tabbed mode the container is not attached, because the
            // screen group's children are tab pages that go into the tab control.
            if (!_isTabbed || groupProp != _screenGroupProp)
            {
                currentView.Controls.Add(widgetContainer);
            }
            var widgets = groupProp.Properties as object[];
            if (widgets != null)
            {
                for (int i = 0; i < widgets.Length; i++)
                {
                    var prop = widgets[i];
                    if (prop != null)
                    {
                        if (prop as IMIPropertyGroup != null)
                        {
                            if (!_isTabbed || groupProp != _screenGroupProp)
                            {
                                // Nested groups are built recursively into the container, so a
                                // grid places them by their own Row and Column.
                                CreateGroup(prop as IMIPropertyGroup, widgetContainer);
                            }
                            else
                            {
                                CreateGroup(prop as IMIPropertyGroup, currentView);
                            }
                        }
                        else
                        if (prop as IMIProperty != null)
                        {
                            // Create widget
                            CreateProperty(widgetContainer, prop as IMIProperty);
                        }
                    }
                }
            }

            // Layout is resumed before the grid adjusts its children and before the size is read
            // below.
            widgetContainer.ResumeLayout();

            if (groupProp.Layout == _MIGroupLayoutType.MILAYOUT_TABLE)
            {
                var adjussPanel = (MtsTableLayoutPanelEx)widgetContainer;
                adjussPanel.AdjustChilds();
            }


            // Workaround fix, widgets does not seems to update the location completely and bottom does not 
            // always represent the actual lowest point
            if (widgetContainer.Controls.Count > 0)
            {
                // Sets the container height to the bottom of its last child plus 5, keeping the
                // width. For example, a last child bottom of 120 gives a height of 125. Only the
                // last control in the collection is measured.
                var size = widgetContainer.Size;
                var bottom = widgetContainer.Controls[widgetContainer.Controls.Count - 1].Bottom;
                widgetContainer.Size = new System.Drawing.Size(size.Width, bottom + 5);
            }

            currentView.ResumeLayout();
        }

        /// <summary>
        /// Create widget with label
        /// </summary>
        private void CreateProperty(Control container, IMIProperty prop)
        {
            // Hidden properties get no widget and no label. A visual template with no case in the
            // switch also leaves widget null and adds nothing.
            if (!prop.IsVisible) return;

            Control widget = null;

            switch (prop.VisualTemplate)
            {
                case _MIPropertyVisualTemplate.PROP_NUMERIC_UP_DOWN: widget = CreateNumericUpDown(prop); break;
                case _MIPropertyVisualTemplate.PROP_TIME_CODE: widget = CreateTimecode(prop); break;
                case _MIPropertyVisualTemplate.PROP_BUTTON: widget = CreateButton(prop); break;
                case _MIPropertyVisualTemplate.PROP_CHECK_BOX: widget = CreateCheckbox(prop); break;
                case _MIPropertyVisualTemplate.PROP_COMBO_BOX: widget = CreateCombobox(prop); break;
                case _MIPropertyVisualTemplate.PROP_SLIDER: widget = CreateTrackbar(prop); break;
                case _MIPropertyVisualTemplate.PROP_LIST_BOX: widget = CreateListbox(prop); break;
                case _MIPropertyVisualTemplate.PROP_TEXT_BOX: widget = CreateTextBox(prop); break;
                // An enabled text block becomes a multiline text box with a label. A disabled one
                // becomes plain label text with no separate caption.
                case _MIPropertyVisualTemplate.PROP_TEXT_BLOCK:
                    {
                        if (prop.IsEnable)
                        {
                            widget = CreateMultiTextBox(prop);
                        }
                        else
                        {
                            widget = CreateReadOnlyText(prop);
                        }
                        break;
                    }
            }

            if (widget == null) return;

            // Text blocks are left out because their editable form is only made when the property
            // is enabled, and their read-only form is a label.
            if (prop.VisualTemplate != _MIPropertyVisualTemplate.PROP_TEXT_BLOCK)
            {
                widget.Enabled = prop.IsEnable;
            }


            // Is predecessor direct pane (flow layout)
            var isDirectPane = container is FlowLayoutPanel;

            // Create label for widget
            Control label = null;
            // Buttons and check boxes show the property's caption themselves, so they get no
            // separate label.
            if (prop.VisualTemplate != _MIPropertyVisualTemplate.PROP_BUTTON &&
                prop.VisualTemplate != _MIPropertyVisualTemplate.PROP_CHECK_BOX)
            {
                // Disabled text areas are shown as plain text without a label
                if (prop.VisualTemplate != _MIPropertyVisualTemplate.PROP_TEXT_BLOCK)
                {
                    label = CreateLabel(prop);
                }
                else if (prop.IsEnable)
                {
                    label = CreateLabel(prop);
                }
            }

            // In a flow panel the label and the widget are added as siblings, and the widget's
            // 5-pixel top margin separates it from the label.
            if (isDirectPane)
            {
                widget.Margin = new Padding(0, 5, 0, 0);
                container.Controls.Add(label);
                container.Controls.Add(widget);
                return;
            }

            // Create wrap panel for label and widget
            if (label != null)
            {
                // Outside a flow panel, a wrap panel stacks the label above the widget so both fit
                // in one grid cell. The widget is placed 5 pixels below the label's bottom.
                Control wrapPane = new MtsPanel();
                wrapPane.Controls.Add(label);
                widget.Top = label.Bottom + 5;

                wrapPane.Controls.Add(widget);

                // For a list box the label is docked to the top and the list fills the rest.
                // BringToFront makes the fill dock come last in the docking order, so it takes
                // only the space the label leaves.
                if (widget as ListBox != null)
                {
                    (label as Label).AutoSize = false;
                    label.Dock = DockStyle.Top;
                    widget.Dock = DockStyle.Fill;
                    widget.BringToFront();
                }

                widget = wrapPane;
            }



            // Any container other than a flow panel is cast to a TableLayoutPanel, and the widget
            // is placed at the property's Column and Row with its spans.
            var layout = (TableLayoutPanel)container;
            layout.Controls.Add(widget, prop.Column, prop.Row);
            layout.SetColumnSpan(widget, prop.ColumnSpan);
            layout.SetRowSpan(widget, prop.RowSpan);
        }

        /// <summary>
        /// Makes the caption label for a widget, using the property name as the lookup key.
        /// </summary>
        private Control CreateLabel(IMIProperty prop)
        {
            var label = new MtsLabel();
            label.AutoSize = true;
            label.Margin = new Padding(0, 5, 0, 0);
            label.Text = _languageProvider.TryGetStatement("ProfileSettings", prop.Name, true);
			label.AutoSize = true;
			return label;
        }

        /// <summary>
        /// Shows the looked-up text for the property name. When the lookup returns null, it shows
        /// prop.Value as text.
        /// </summary>
        private Control CreateReadOnlyText(IMIProperty prop)
        {
            var label = new MtsLabel();
            label.AutoSize = true;
            label.Margin = new Padding(0, 5, 0, 0);
            string t = _languageProvider.TryGetStatement("ProfileSettings", prop.Name, false);
            label.Text = t == null ? prop.Value.ToString() : t;
            return label;
        }


        /// <summary>
        /// The property is stored in Tag so UIWidget_Button_Click can pick the dialog or action
        /// from its Name.
        /// </summary>
        private Control CreateButton(IMIProperty prop)
        {
            var btn = new MtsButton();
            btn.Name = prop.Name;
            btn.Width = 150;
            btn.AutoSize = true;
            btn.Padding = new Padding(0);
            btn.Text = _languageProvider.TryGetStatement("ProfileSettings", prop.Name, true);
            btn.Click += new EventHandler(UIWidget_Button_Click);
            btn.Tag = prop;
            return btn;
        }

        /// <summary>
        /// The property value is read with Convert.ToBoolean, but the change handler writes back
        /// the integer 1 or 0.
        /// </summary>
        private Control CreateCheckbox(IMIProperty prop)
        {
            var cb = new ObmenoCheckBox();
            cb.Name = prop.Name;
            cb.AutoSize = true;
            cb.ThreeState = false;
            cb.Checked = Convert.ToBoolean(prop.Value);
            cb.Text = _languageProvider.TryGetStatement("ProfileSettings", prop.Name, true);
            cb.CheckedChanged += new EventHandler(UIWidget_Checkbox_CheckedChanged);
            cb.Tag = prop;
            return cb;
        }

        /// <summary>
        /// DropDownList allows only values from the list. The items and the initial selection are
        /// set before the handler is attached, so filling the box does not write the value back.
        /// </summary>
        private Control CreateCombobox(IMIProperty prop)
        {
            var cb = new MtsComboBox();
            cb.Width = 250;
            cb.Name = prop.Name;
            cb.Tag = prop;
            cb.DropDownStyle = ComboBoxStyle.DropDownList;

            var plv = prop as IMIListOnlyPropertyValue;
            var enumerator = plv.List as object[];
            if (enumerator != null)
            {
                foreach (var val in enumerator as object[])
                {
                    cb.Items.Add(val);
                }

                if (prop.Value != null)
                {
                    cb.SelectedItem = prop.Value;
                }
            }

            cb.SelectedIndexChanged += new EventHandler(UIWidget_Combobox_SelectedIndexChanged);

            return cb;
        }

        /// <summary>
        /// As with the combo box, the items and the selection are set before SelectedIndexChanged
        /// is attached, so they do not cause a write-back or an update.
        /// </summary>
        private Control CreateListbox(IMIProperty prop)
        {
            var lb = new ObmenoListBox();
            lb.Width = 150;
            lb.IntegralHeight = false;
            lb.Name = prop.Name;
            lb.Tag = prop;

            var plv = prop as IMIListOnlyPropertyValue;
            if (plv != null)
            {
                var enumerator = plv.List as object[];
                if (enumerator != null)
                {
                    foreach (var val in enumerator)
                    {
                        lb.Items.Add(val);
                    }
                    if (prop.Value != null)
                    {
                        lb.SelectedItem = prop.Value;
                    }
                }
            }
            
            lb.SelectedIndexChanged += new EventHandler(UIWidget_Listbox_SelectedIndexChanged);

            return lb;
        }

        /// <summary>
        /// Bounds come from IMIBoundedPropertyValue when the property provides them, and otherwise
        /// they are 1 to 10000. Value is set after the bounds, because NumericUpDown rejects values
        /// outside Minimum to Maximum, and before ValueChanged is attached.
        /// </summary>
        private Control CreateNumericUpDown(IMIProperty prop)
        {
            var nud = new MtsNumericUpDown();
            nud.Width = 60;
            nud.Name = prop.Name;
            nud.Tag = prop;

            var ex = prop as IMIBoundedPropertyValue;
            if (ex != null)
            {
                nud.Maximum = Convert.ToDecimal(ex.MaxValue);
                nud.Minimum = Convert.ToDecimal(ex.MinValue);
                nud.Increment = Convert.ToDecimal(ex.StepSize);
            }
            else
            {
                nud.Maximum = 10000;
                nud.Minimum = 1;
            }
            nud.Value = Convert.ToDecimal(prop.Value);

            // A double or float value is shown with two decimal places. Any other type keeps the
            // default of no decimals.
            var typ = prop.Value.GetType();
            if ((typ == typeof(double)) || (typ == typeof(float)))
            {
                nud.DecimalPlaces = 2;
            }

            nud.ValueChanged += new EventHandler(UIWidget_NumericUpDown_ValueChanged);

            return nud;
        }

        /// <summary>
        /// Turns frame-rate numerator and denominator strings into a rate. For example, "30000" and
        /// "1001" give about 29.97. If either string is empty, the result is 100.0.
        /// </summary>
        private double m_fTCPerSecond(string rateNum, string rateDen)
        {
            if (rateNum == "")
                return 100.0;

            if (rateDen == "")
                return 100.0;

            return (int.Parse(rateNum) / (double)int.Parse(rateDen));
        }

        /// <summary>
        /// Reads the timecode, the frame-rate numerator and denominator, and the drop-frame flag
        /// from the property's string value. The rate is then computed from the numerator and
        /// denominator, replacing the 100.0 set first.
        /// </summary>
        private Control CreateTimecode(IMIProperty prop)
        {
            TimecodeInput input = new TimecodeInput();
            input.Framerate = 100.0;
            input.Value = MI2EncoderCompressionSettings.GetTCFromString((prop.Value).ToString());
            input.FrameRateNum = MI2EncoderCompressionSettings.GetFrameRateNumFromString((prop.Value).ToString());
            input.FrameRateDen = MI2EncoderCompressionSettings.GetFrameRateDenFromString((prop.Value).ToString());
            input.IsDropFrame = MI2EncoderCompressionSettings.GetDropFrameFromString((prop.Value).ToString());

            input.Framerate = m_fTCPerSecond(input.FrameRateNum, input.FrameRateDen);

            input.Tag = prop;
            input.BorderStyle = BorderStyle.Fixed3D;
            input.Height = 22;
            input.Width = 125;

            input.OnTimecodeChanged += new TimeCodeChangeHandler(UIWidget_Timecode_OnTimecodeChanged);

            return input;
        }

        /// <summary>
        /// Returns a panel that holds a trackbar and a read-only text box showing its value. The
        /// text box must stay the second control added, because the value handler finds it as
        /// Controls[1].
        /// </summary>
        private Control CreateTrackbar(IMIProperty prop)
        {
            var f = (IMIBoundedPropertyValue)prop;

            MtsTrackBar trackbar = new MtsTrackBar();
            trackbar.Tag = prop;
            trackbar.AutoSize = false;
            trackbar.Width = 150;
            trackbar.Height = 30;
            trackbar.TickFrequency = 1;

            ObmenoTextBox txtValue = new ObmenoTextBox();
            txtValue.Width = 30;
            txtValue.ReadOnly = true;
            txtValue.Name = "txtValue";

            if (prop.DefaultValue is double)
            {
                // Trackbar has minimum and maximum values of ints
                // therefore doubles are scaled by the inverse step size instead
                int mult = (int)(1 / Convert.ToDouble(f.StepSize));
                // For example, a StepSize of 0.25 gives a multiplier of 4, so bounds of 0.5 and 3
                // become 2 and 12, and a value of 1.75 becomes 7. A step of 2 gives 0 after
                // truncation, which is raised to 1.
                if (mult < 1) mult = 1;

                // The bounds are scaled before being rounded to int, so fractional bounds keep
                // their place on the scale.
                trackbar.Minimum = (int)Math.Round(Convert.ToDouble(f.MinValue) * mult);
                trackbar.Maximum = (int)Math.Round(Convert.ToDouble(f.MaxValue) * mult);
                trackbar.TickFrequency = 1;
                trackbar.Value = (int)Math.Round(Convert.ToDouble(prop.Value) * mult);
                txtValue.Text = Convert.ToDouble(prop.Value).ToString("0.00");
            }
            else
            {
                // Integer properties use the bounds as they are, and the step size becomes the
                // tick frequency.
                trackbar.Minimum = Convert.ToInt32(f.MinValue);
                trackbar.Maximum = Convert.ToInt32(f.MaxValue);
                trackbar.TickFrequency = Convert.ToInt32(f.StepSize);
                trackbar.Value = Convert.ToInt32(prop.Value);
                txtValue.Text = trackbar.Value.ToString();
            }

            trackbar.ValueChanged += new EventHandler(UIWidget_Trackbar_ValueChanged);

            MtsPanel pnlTrackbar = new MtsPanel();
            pnlTrackbar.Width = 201;
            pnlTrackbar.Height = trackbar.Height;
            trackbar.Location = new System.Drawing.Point(0, 0);
            pnlTrackbar.Controls.Add(trackbar);
            // The value box sits 1 pixel to the right of the trackbar, inside the 201-pixel panel.
            txtValue.Location = new System.Drawing.Point(trackbar.Right + 1, 0);
            pnlTrackbar.Controls.Add(txtValue);

            return pnlTrackbar;
        }

        /// <summary>
        /// The value is written back on LostFocus, not on each keystroke, so UpdateProperty runs
        /// once per edit rather than once per character.
        /// </summary>
        private Control CreateTextBox(IMIProperty prop)
        {
            var ta = new ObmenoTextBox();
            ta.Tag = prop;
            ta.Width = 150;
            ta.Text = prop.Value == null ? null : prop.Value.ToString();
            ta.LostFocus += new EventHandler(UIWidget_TextBox_TextChanged);

            return ta;
        }

        private Control CreateMultiTextBox(IMIProperty prop)
        {
            var ta = new ObmenoTextBox();
            ta.Tag = prop;
            ta.Width = 300;
            ta.Text = prop.Value == null ? null : prop.Value.ToString();
            ta.Multiline = true;
            // The box is two font lines high plus 5 pixels. For example, a FontHeight of 13 gives
            // 31.
            ta.Height = (this.FontHeight * 2) + 5;
            ta.LostFocus += new EventHandler(UIWidget_TextBox_TextChanged);

            return ta;
        }

        /// <summary>
        /// Reacts to a changed property according to its UpdatePolicy. It rebuilds the owner group,
        /// reloads the whole view, or, for a fixed set of names, only refreshes the summary.
        /// </summary>
        private void UpdateProperty(IMIProperty prop)
        {
            if (prop.UpdatePolicy == _MIPropertyUpdatePolicy.PROP_UPDATE_GROUP ||
                prop.UpdatePolicy == _MIPropertyUpdatePolicy.PROP_RECREATE_GROUP)
            {
                var group = prop.Owner;

                // BeginInvoke lets the current event handler finish before ApplayGroupLayout
                // clears the group view that holds the widget that raised the event.
                this.BeginInvoke(new Action<IMIPropertyGroup, Control>(ApplayGroupLayout), new object[] { group, _tabPageDictionary[group] });

                // Only these three groups supply values to the summary, so only changes inside
                // them refresh it right away.
                if(group != null && 
                    (group.Name == "VideoEncoderSettings" || 
                    group.Name == "AudioSettings" ||
                    group.Name == "ProcessorPipelineSettings")
                    )
                {
                    SetSummaryView();
                }
            }
            else if (prop.UpdatePolicy == _MIPropertyUpdatePolicy.PROP_UPDATE_ALL ||
                    prop.UpdatePolicy == _MIPropertyUpdatePolicy.PROP_RECREATE_ALL)
            {
				// The selected tab's name is saved before the reload, because LoadProperty
				// disposes all tab pages and selects this one again by name.
				if (_tabControlView != null && _tabControlView.Visible && _tabControlView.SelectedTab != null && _tabControlView.SelectedTab.Tag != null)
				{
					_currentTabName = (string)(_tabControlView.SelectedTab.Tag);
				}
				else
				{
					_currentTabName = null;
				}

                // The full reload is also deferred, because LoadProperty disposes the widget whose
                // handler is running at this point.
                this.BeginInvoke(new Action(LoadProperty));
            }
            else
            if (prop.Name == "CreateNamedSegments_DoCreateNamedSegments" ||
                prop.Name == "CreateNamedSegments_AutomaticNamingChannelByChannel" ||
                prop.Name == "CreateNamedSegments_AutomaticNamingAffectAllSegments" ||
                prop.Name == "VideoSourceFrameSizeBitsPerLineAlignment" ||
                prop.Name == "VideoSourceInterlacingFieldDisplayOrder")
            {
                SetSummaryView();
            }
        }

        /// <summary>
        /// Fills the summary list from the current property tree.
        /// </summary>
        private void SetSummaryView()
        {
            if (!ShowSummary)
            {
                return;
            }

			_mtsGroupBox1.Text = _languageProvider.GetStatement("ProfileSettings", "Summary");
			
			var props = _compressioReference.Properties as object[];
            var miGroup = props[0] as IMIPropertyGroup;

            // When the first top-level group is the pipeline group itself, the top-level array is
            // searched as it is. Only the profile section is shown in that case.
            bool isReadOnly = miGroup.Name == "ProcessorPipelineSettings";

            if (!isReadOnly)
            {
                // In every other case the summary searches the children of the first top-level
                // group.
                props = (props[0] as IMIPropertyGroup).Properties as object[];
            }

            string videoCodec = null;
            string pixelAspectString = null;
            string containerFormat = null;
            string profileName = null;
            // Values default to 0, null or 25.0. These stay only when the matching group is
            // missing, and a missing property inside a present group gives 0 or null.
            int stride = 0, field = 0, frameWidth = 0, affectAllSegments = 0, channelByChannel = 0, pixelRatio = 0, anamorphicScaling = 0;
            string uuid = null;
            double frameRate = 25.0;

            for (int i = 0; i < props.Length; i++)
            {
                var gp = props[i] as IMIPropertyGroup;
                if (gp != null)
                {
                    if (gp.Name == "VideoEncoderSettings")
                    {
                        stride = GetIntProperty(gp, "VideoSourceFrameSizeBitsPerLineAlignment");
                        field = GetIntProperty(gp, "VideoSourceInterlacingFieldDisplayOrder");
                        object s = GetProperty(gp, "VideoEncoderCodecStandard");
                        videoCodec = (s == null) ? null : s.ToString();
                        s = GetProperty(gp, "FrameRateValue");
                        // A present FrameRateValue must be a boxed double, because the cast
                        // unboxes and does not convert other numeric types.
                        frameRate = (s == null) ? 0.0 : (double)s;
                        s = GetProperty(gp, "VideoSourcePixelAspectRatio");
                        pixelAspectString = (s == null) ? null : s.ToString();
                        pixelRatio = GetIntProperty(gp, "VideoSourcePixelAspectRatioType");
                        // The anamorphic scaling type is read only when the aspect ratio text is
                        // exactly "Anamorphic", and its summary row below follows the same test.
                        if (pixelAspectString == "Anamorphic")
                        {
                            anamorphicScaling = GetIntProperty(gp, "VideoPixelAspectRatioAnamorphicScalingType");
                        }
                    }
                    else if (gp.Name == "AudioSettings")
                    {
                        // The container format is taken from the audio group's "Name" property and
                        // must be a string or null for the cast.
                        containerFormat = (string)GetProperty(gp, "Name");
                    }
                    else if (gp.Name == "ProcessorPipelineSettings")
                    {
                        // Convert.ToInt32 turns a missing property (null) into 0.
                        frameWidth = System.Convert.ToInt32(GetProperty(gp, "ProfilePipelineFrameWidth"));
                        object p = GetProperty(gp, "Name");
                        profileName = (p == null) ? null : p.ToString();
                        p = GetProperty(gp, "UUID");
                        uuid = (p == null) ? null : p.ToString();
                        affectAllSegments = GetIntProperty(gp, "CreateNamedSegments_AutomaticNamingAffectAllSegments");
                        channelByChannel = GetIntProperty(gp, "CreateNamedSegments_AutomaticNamingChannelByChannel");
                    }
                }
            }

            // The list is rebuilt from scratch on each call. Heading rows are brown and have an
            // empty value, and the rows with two empty cells act as separators.
            number_segments.Items.Clear();
            // The container and video sections are added only when the tree is not the pipeline
            // group alone. The profile section follows in both cases.
            if (!isReadOnly)
            {
                number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.GetStatement("ProfileSettings", "Containter"), "" }));
                number_segments.Items[number_segments.Items.Count - 1].ForeColor = System.Drawing.Color.Brown;

                number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "ContainerFormat", true), containerFormat }));

                number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { "", "" }));

                number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {  _languageProvider.GetStatement("ProfileSettings","VidCodec"), ""}));
                number_segments.Items[number_segments.Items.Count-1].ForeColor = System.Drawing.Color.Brown;

                number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "VideoEncoderCodecStandardSelection", true), videoCodec }));
                number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "VideoSourceFrameSizeBitsPerLineAlignment", true), stride.ToString() }));
                number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "VideoSourceInterlacingFieldDisplayOrder", true), field.ToString() }));
                number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "FrameRateValue", true), frameRate.ToString("0.00") }));
                number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "VideoSourcePixelAspectRatio", true), pixelAspectString }));
                number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "VideoSourcePixelAspectRatioType", true), pixelRatio.ToString() }));
                if (pixelAspectString == "Anamorphic")
                {
                    number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "VideoPixelAspectRatioAnamorphicScalingType", true), anamorphicScaling.ToString() }));
                }
                number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { "", "" }));
            }

            number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.GetStatement("ProfileSettings", "Profile"), "" }));
            number_segments.Items[number_segments.Items.Count - 1].ForeColor = System.Drawing.Color.Brown;

            number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "Name", true), profileName }));
            number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "ProfilePipelineFrameWidth", true), frameWidth.ToString() }));
            number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "UUID", true), uuid }));
            number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "CreateNamedSegments_AutomaticNamingAffectAllSegments", true), affectAllSegments.ToString() }));
            number_segments.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { _languageProvider.TryGetStatement("ProfileSettings", "CreateNamedSegments_AutomaticNamingChannelByChannel", true), channelByChannel.ToString() }));
        }

        /// <summary>
        /// Looks only at the direct children of gp and returns the Value of the first IMIProperty
        /// with that name. Nested groups are not searched, and null is returned both for a missing
        /// property and for a null value.
        /// </summary>
        private object GetProperty(IMIPropertyGroup gp, string name)
        {
            foreach (var child in gp.Properties as object[])
            {
                var prop = child as IMIProperty;
                if (prop != null && prop.Name == name )
                {
                    return prop.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 0 for a missing property or a null value, and otherwise the value converted with
        /// Convert.ToInt32.
        /// </summary>
        private int GetIntProperty(IMIPropertyGroup gp, string name)
        {
            var p = GetProperty(gp, name);
            if (p != null)
                return Convert.ToInt32(p);
            return 0;
        }

        private void UIWidget_TextBox_TextChanged(object sender, EventArgs e)
        {
            var prop = (sender as ObmenoTextBox).Tag as IMIProperty;
            // The text is stored as a string whatever type the property held before.
            prop.Value = (sender as ObmenoTextBox).Text;

            UpdateProperty(prop);            
        }

        private void UIWidget_NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            var prop = (sender as MtsNumericUpDown).Tag as IMIProperty;

            // The decimal from the control is converted to the property's current value type, so
            // an int property stays an int. The value must already be non-null for GetType.
            prop.Value = Convert.ChangeType((sender as MtsNumericUpDown).Value, prop.Value.GetType());

            UpdateProperty(prop);
        }

        private void UIWidget_Timecode_OnTimecodeChanged(Engine.Controls.TimeCodeInput.TimecodeInput sender, long value)
        {
            IMIProperty Prop = (IMIProperty)sender.Tag;
            // Writes the timecode text, then DropFrame or NonDropFrame, then the numerator and
            // denominator, separated by spaces. This is the layout the parsing helpers in
            // CreateTimecode read back.
            Prop.Value = MI2EncoderCompressionSettings.GetTCString(sender.Value) + 
                " " + 
                (sender.IsDropFrame ? "DropFrame" : "NonDropFrame") +
                " " +
                sender.FrameRateNum + " " + sender.FrameRateDen;
            UpdateProperty(Prop);
        }

        private void UIWidget_Checkbox_CheckedChanged(object sender, EventArgs e)
        {
            var prop = (sender as ObmenoCheckBox).Tag as IMIProperty;
            // Checked states are stored as the integers 1 and 0, which GetIntProperty and
            // Convert.ToBoolean both read back.
            prop.Value = (sender as ObmenoCheckBox).Checked ? 1 : 0;

            UpdateProperty(prop);
        }

        private void UIWidget_Combobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var prop = (sender as MtsComboBox).Tag as IMIProperty;
            // The selected list object is stored as it is, so the combo box writes back one of the
            // objects from the property's own List.
            prop.Value = (sender as MtsComboBox).SelectedItem;

            UpdateProperty(prop);
        }

        private void UIWidget_Listbox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var prop = (sender as ObmenoListBox).Tag as IMIProperty;
            prop.Value = (sender as ObmenoListBox).SelectedItem;

            UpdateProperty(prop);
        }

        private void UIWidget_Trackbar_ValueChanged(object sender, EventArgs e)
        {
            MtsTrackBar trackbar = (MtsTrackBar)sender;
            // The trackbar's parent is the panel made by CreateTrackbar, where Controls[1] is the
            // value text box.
            Panel p = (Panel)trackbar.Parent;
            IMIProperty prop = trackbar.Tag as IMIProperty;

            if (prop.DefaultValue is double)
            {
                IMIBoundedPropertyValue ex = (IMIBoundedPropertyValue)prop;
                int mult = (int)(1 / Convert.ToDouble(ex.StepSize));
                if (mult < 1) mult = 1;
                // The multiplier is computed again the same way as in CreateTrackbar, so a
                // trackbar value of 7 with a step of 0.25 gives 1.75.
                prop.Value = trackbar.Value * 1.0 / mult;
                string fstr = "0.00";
                ((ObmenoTextBox)p.Controls[1]).Text = Convert.ToDouble(prop.Value).ToString(fstr);
            }
            else
            {
                prop.Value = trackbar.Value;
                ((ObmenoTextBox)p.Controls[1]).Text = prop.Value.ToString();
            }


            UpdateProperty(prop);
        }

        /// <summary>
        /// Handles three kinds of button: the channel mix dialog, the stream mix dialog, and a
        /// generic action property.
        /// </summary>
        private void UIWidget_Button_Click(object sender, EventArgs e)
        {
            IMIProperty prop = ((sender as Button)).Tag as IMIProperty;

            if (prop.Name == "ChannelMixSettings")
            {
                // The mix settings are parsed from the property string and edited in a modal
                // dialog, and the property is written back only on OK. This branch does not call
                // UpdateProperty.
                var mixSettings1 = MI2AudioMixerSettings.FromString(prop.Value.ToString());
                FrmAudioChannelMixSettings ctrlAudio1 = new FrmAudioChannelMixSettings(mixSettings1, _languageProvider);
                var res1 = ctrlAudio1.ShowDialog();
                if (res1 == System.Windows.Forms.DialogResult.OK)
                {
                    prop.Value = mixSettings1.ToSettingsString();
                }
                ctrlAudio1.Dispose();
            }
            else if (prop.Name == "ChannelStreamMixSettings")
            {
                var mixString2 = prop.Value.ToString();
                var mixSettings2 = MI2AudioStreamMixerSettings.FromString(mixString2);
                // If either the source channel count or the target stream count is zero, a message
                // is shown and no dialog opens.
                if (mixSettings2.SourceChannelCount == 0 || mixSettings2.TargetStreamCount == 0)
                {
                    ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(_languageProvider.GetStatement("common", "SelectCodecBeforeMixingStreams"));
                }
                else
                {
                    if (mixSettings2.TargetStreamCount == 0)
                        mixSettings2.TargetStreamCount = mixSettings2.SourceChannelCount;

                    FrmAudioStreamMixer ctrlAudio2 = new FrmAudioStreamMixer(mixSettings2, _languageProvider);
                    var res2 = ctrlAudio2.ShowDialog();
                    if (res2 == System.Windows.Forms.DialogResult.OK)
                    {
                        prop.Value = mixSettings2.ToSettingsString();
                    }
                    // In this branch UpdateProperty runs after the dialog whether or not the user
                    // pressed OK.
                    UpdateProperty(prop);
                }
            }
            else
            {
                // Any other button must carry an IMIActionPropertyValue in Tag. The form is
                // disabled while Execute runs so it takes no input, and is then enabled again
                // before the update.
                var a = ((sender as MtsButton)).Tag as IMIActionPropertyValue;
                FindForm().Enabled = false;
                a.Execute();
                FindForm().Enabled = true;
                UpdateProperty(prop);
            }
        }

        /// <summary>
        /// Disposes the designer components. The dynamically built child controls are disposed by
        /// base.Dispose along with the control's other children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the configuration panel is anchored on all sides at (2,1), and the
        /// 228-pixel summary box is docked right. The summary holds the list view filling it, with
        /// hidden headers and columns of 140 and 75 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this._configurationPanel = new MtsPanel();
            this._mtsGroupBox1 = new MtsGroupBox();
            this.number_segments = new ObmenoListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this._mtsGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _configurationPanel
            // 
            this._configurationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._configurationPanel.AutoScroll = true;
            this._configurationPanel.Location = new System.Drawing.Point(2, 1);
            this._configurationPanel.Name = "_configurationPanel";
            this._configurationPanel.Size = new System.Drawing.Size(159, 347);
            this._configurationPanel.TabIndex = 0;
            // 
            // _mtsGroupBox1
            // 
            this._mtsGroupBox1.Controls.Add(this.number_segments);
            this._mtsGroupBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this._mtsGroupBox1.Location = new System.Drawing.Point(167, 0);
            this._mtsGroupBox1.Name = "_mtsGroupBox1";
            this._mtsGroupBox1.Size = new System.Drawing.Size(228, 349);
            this._mtsGroupBox1.TabIndex = 1;
            this._mtsGroupBox1.TabStop = false;
            // 
            // number_segments
            // 
            this.number_segments.BackColor = System.Drawing.SystemColors.Control;
            this.number_segments.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.number_segments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.number_segments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.number_segments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.number_segments.Location = new System.Drawing.Point(3, 16);
            this.number_segments.Name = "number_segments";
            this.number_segments.Size = new System.Drawing.Size(222, 330);
            this.number_segments.TabIndex = 0;
            this.number_segments.UseCompatibleStateImageBehavior = false;
            this.number_segments.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Property";
            this.columnHeader1.Width = 140;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            this.columnHeader2.Width = 75;
            // 
            // CtrlDynamicCompressionSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this._mtsGroupBox1);
            this.Controls.Add(this._configurationPanel);
            this.Name = "CtrlDynamicCompressionSettings";
            this.Size = new System.Drawing.Size(395, 349);
            this._mtsGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
       }
    }
