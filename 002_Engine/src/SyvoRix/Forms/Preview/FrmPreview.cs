/*
 * Shows live previews of ingest encoders inside an embedded form that is not a top-level window.
 * The toolbar holds one checkbox per encoder, plus pickers for layout, size style and aspect
 * ratio. Checking a box creates a FrmEncoderPreview child in the container panel, records it in
 * htChecks and registers it with a LayoutManager, which sends bounds back through
 * OnUpdateClientBounds. Add, remove and edit events from the ingest manager are marshalled onto
 * the UI thread, and the factory's preview-changed event keeps each box in step with its encoder's
 * Preview flag. Picker choices go to every open preview and into the application settings, and
 * those settings also seed new previews.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Engine;
using Engine.Encoding;
using Engine.Tools;
using Engine.Utility.Language;

using Elnenor.Forms.Controls;
using Ingest.Services.UI;


namespace SyvoRix.Forms.Preview
{
    public class FrmPreview : FrmBase
    {
        private MtsPanel PnlPreviewBar;
        private MtsPanel PnlContainer;
        private MtsComboBox CbLayout;
        /// <summary>
        /// Maps each encoder checkbox to its FrmEncoderPreview. The map holds an entry only while
        /// that box's preview exists, so RemovePreview and Suicide depend on it being exact.
        /// </summary>
        private Hashtable htChecks;
        private MtsButton BtnLandscape;
        private ComboBox CbSizeStyle;
        private ComboBox CbAR;
        private Button BtnSnapshot;
        /// <summary>
        /// Arranges the child previews inside PnlContainer. It reports each client's rectangle
        /// through OnUpdateClientBounds and reports layout switches through OnLayoutChanged.
        /// </summary>
        private LayoutManager layoutManager;
        private IObmenoLanguageProvider m_LangProv;
        private IIngestManager m_IngestManager;
        private IUserInterfaceService m_UIService;
        private IIngestEncoderFactory m_EncFactory;


        #region Constructor, destructor...

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmPreview(FrmMain _frmMain, IObmenoLanguageProvider lang, IIngestManager mng, IIngestEncoderFactory encFactory, IUserInterfaceService uiServ) : base(_frmMain)
        {
            // Repaints the whole client area on every resize, so the hand-drawn border of the
            // container never keeps stale edges.
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            m_LangProv = lang;
            m_IngestManager = mng;
            m_EncFactory = encFactory;
            m_UIService = uiServ;

            // Builds the controls first, because UpdateTexts and the combo index assignments below
            // work on them.
            initialization();

            UpdateTexts();

            m_IngestManager.OnCurrentEncoderChanged += new EventHandler<EncoderEventArgs>(this.OnCurrentEncoderChanged);
            m_IngestManager.OnEncoderRemoved += new EventHandler<EncoderEventArgs>(this.OnEncoderRemoved);
            m_IngestManager.OnEncoderAdded += new EventHandler<EncoderEventArgs>(this.OnEncoderAdded);
            m_IngestManager.OnEncoderEdited += new EventHandler<EncoderEventArgs>(this.OnEncoderEdited);

            m_EncFactory.Events.OnPreviewChanged += new EventHandler<EncoderEventArgs>(this.OnPreviewChanged); 


            // These are created after the manager events are subscribed but before the combo
            // indices are set. Setting an index raises OnLayout, OnSizeStyle or OnAR, and all
            // three read layoutManager.
            htChecks = new Hashtable();
            layoutManager = new LayoutManager();
            layoutManager.OnUpdateClientBounds += new LayoutManager.LayoutManagerHandler(this.OnUpdateClientBounds);
            layoutManager.OnLayoutChanged += new EventHandler(this.OnLayoutChanged);

            // Assigning the saved index raises OnLayout, which casts it back to LayoutType and
            // writes the same value to the settings again.
            CbLayout.SelectedIndex = (int)m_IngestManager.ApplicationSettings.ElnenorIngest.PreviewLayoutType;
            CbSizeStyle.SelectedIndex = m_IngestManager.ApplicationSettings.ElnenorIngest.SizeStyle;
            CbAR.SelectedIndex = m_IngestManager.ApplicationSettings.ElnenorIngest.PreviewARType;

            // Only the toolbar's visibility follows the setting. Previews can still be created for
            // checked encoders when the toolbar is hidden.
            PnlPreviewBar.Visible = m_IngestManager.ApplicationSettings.General.ShowPreviewToolbar;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Suicide()
        {
            // A new delegate for the same method and instance compares equal to the one added in
            // the constructor, so each -= removes that subscription.
            m_IngestManager.OnCurrentEncoderChanged -= new EventHandler<EncoderEventArgs>(this.OnCurrentEncoderChanged);
            m_IngestManager.OnEncoderRemoved -= new EventHandler<EncoderEventArgs>(this.OnEncoderRemoved);
            m_IngestManager.OnEncoderAdded -= new EventHandler<EncoderEventArgs>(this.OnEncoderAdded);
            m_IngestManager.OnEncoderEdited -= new EventHandler<EncoderEventArgs>(this.OnEncoderEdited);
            m_EncFactory.Events.OnPreviewChanged -= new EventHandler<EncoderEventArgs>(this.OnPreviewChanged);
           
            // Each child preview tears itself down before the map is emptied. Each child also
            // holds its own references to the services.
            foreach (FrmEncoderPreview frm in htChecks.Values)
            {
                frm.Suicide();
            }

            htChecks.Clear();

            base.Suicide();
        }

        #endregion

        #region Initialization...

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initialization()
        {
            this.PnlPreviewBar = new Elnenor.Forms.Controls.MtsPanel();
            this.CbAR = new Elnenor.Forms.Controls.MtsComboBox();
            this.BtnLandscape = new Elnenor.Forms.Controls.MtsButton();
            this.CbLayout = new Elnenor.Forms.Controls.MtsComboBox();
            this.CbSizeStyle = new Elnenor.Forms.Controls.MtsComboBox();
            this.PnlContainer = new Elnenor.Forms.Controls.MtsPanel();
            this.BtnSnapshot = new Elnenor.Forms.Controls.MtsButton();
            this.PnlPreviewBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // PnlPreviewBar
            // 
            this.PnlPreviewBar.Controls.Add(this.BtnSnapshot);
            // The buttons and combos have fixed locations and a right anchor. The encoder
            // checkboxes added later dock to the left of the same bar.
            this.PnlPreviewBar.Controls.Add(this.CbAR);
            this.PnlPreviewBar.Controls.Add(this.BtnLandscape);
            this.PnlPreviewBar.Controls.Add(this.CbLayout);
            this.PnlPreviewBar.Controls.Add(this.CbSizeStyle);
            this.PnlPreviewBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlPreviewBar.Location = new System.Drawing.Point(0, 0);
            this.PnlPreviewBar.Name = "PnlPreviewBar";
            this.PnlPreviewBar.Padding = new System.Windows.Forms.Padding(8, 2, 2, 0);
            this.PnlPreviewBar.Size = new System.Drawing.Size(428, 26);
            this.PnlPreviewBar.TabIndex = 0;
            // 
            // CbAR
            // 
            this.CbAR.Dock = System.Windows.Forms.DockStyle.None;
            this.CbAR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CbAR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // The selected index is cast straight to MtsAspectRatioType, so the item order must
            // match that enum. UpdateTexts localizes only the first item.
            this.CbAR.Items.AddRange(new object[] {
            "AR",
            "User",
            "4:3",
            "16:9"});
            this.CbAR.Location = new System.Drawing.Point(190, 2);
            this.CbAR.Name = "CbAR";
            this.CbAR.Size = new System.Drawing.Size(90, 23);
            this.CbAR.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.CbAR.TabIndex = 3;
            this.CbAR.SelectedIndexChanged += new System.EventHandler(this.OnAR);
            // 
            // BtnLandscape
            // 
            this.BtnLandscape.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnLandscape.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.BtnLandscape.Location = new System.Drawing.Point(155, 2);
            this.BtnLandscape.Name = "BtnLandscape";
            this.BtnLandscape.Size = new System.Drawing.Size(30, 23);
            this.BtnLandscape.TabIndex = 1;
            this.BtnLandscape.Text = "Mx";
            this.BtnLandscape.Click += new System.EventHandler(this.OnLandscape);
            // 
            // CbLayout
            // 
            this.CbLayout.Dock = System.Windows.Forms.DockStyle.None;
            this.CbLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CbLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // OnLayout casts the selected index straight to LayoutType, so this item order must
            // stay aligned with the enum's numeric values.
            this.CbLayout.Items.AddRange(new object[] {
            "Windowed",
            "Horizontal",
            "Vertical",
            "Fullscreen"});
            this.CbLayout.Location = new System.Drawing.Point(285, 2);
            this.CbLayout.Name = "CbLayout";
            this.CbLayout.Size = new System.Drawing.Size(75, 23);
            this.CbLayout.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.CbLayout.TabIndex = 0;
            this.CbLayout.SelectedValueChanged += new System.EventHandler(this.OnLayout);
            // 
            // CbSizeStyle
            // 
            this.CbSizeStyle.Dock = System.Windows.Forms.DockStyle.None;
            this.CbSizeStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CbSizeStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // The index is cast to VSize in OnSizeStyle and CreatePreview, and it is stored as a
            // plain int in the settings.
            this.CbSizeStyle.Items.AddRange(new object[] {
            "1x1",
            "2x2",
            "3x3",
            "4x4"});
            this.CbSizeStyle.Location = new System.Drawing.Point(365, 2);
            this.CbSizeStyle.Name = "CbSizeStyle";
            this.CbSizeStyle.Size = new System.Drawing.Size(60, 23);
            this.CbSizeStyle.TabIndex = 2;
            this.CbSizeStyle.SelectedIndexChanged += new System.EventHandler(this.OnSizeStyle);
            // 
            // PnlContainer
            // 
            this.PnlContainer.AutoScroll = true;
            this.PnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlContainer.Location = new System.Drawing.Point(0, 24);
            this.PnlContainer.Name = "PnlContainer";
            this.PnlContainer.Size = new System.Drawing.Size(428, 421);
            this.PnlContainer.Padding = new System.Windows.Forms.Padding(2);
            this.PnlContainer.TabIndex = 0;
            this.PnlContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintPreview);
            this.PnlContainer.SizeChanged += new System.EventHandler(this.OnSizeChanged);
            // 
            // BtnSnapshot
            // 
            this.BtnSnapshot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSnapshot.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.BtnSnapshot.Image = Properties.Resources.save_frame;
            this.BtnSnapshot.Location = new System.Drawing.Point(120, 2);
            this.BtnSnapshot.Name = "BtnSnapshot";
            this.BtnSnapshot.Size = new System.Drawing.Size(30, 23);
            this.BtnSnapshot.TabIndex = 4;
            this.BtnSnapshot.Click += new System.EventHandler(this.OnSnapshot);
            // 
            // FrmPreview
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(428, 445);
            // The fill panel is added before the top bar. Docking lays out controls in reverse
            // z-order, so the bar claims its 26-pixel strip first and the container fills the
            // rest.
            this.Controls.Add(this.PnlContainer);
            this.Controls.Add(this.PnlPreviewBar);
            this.Name = "FrmPreview";
            this.ShowInTaskbar = false;
            // A form that is not top-level can be hosted as a child control inside the main
            // window.
            this.TopLevel = false;
            this.Resize += new System.EventHandler(this.OnResize);
            this.PnlPreviewBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private void OnSizeChanged(object sender, EventArgs e)
        {
            // The border painted in OnPaintPreview depends on the panel's current size, so the
            // whole panel is invalidated when it changes.
            PnlContainer.Invalidate();
        }

        private void OnPaintPreview(object sender, PaintEventArgs e)
        {
            // Draws a dark frame around the panel, then a lighter line on its last row and on row
            // 1. The pen is reused for both colours and disposed at the end.
            Pen p = new Pen(Color.FromArgb(25, 25, 25));
            e.Graphics.DrawRectangle(p, 0, 0, PnlContainer.Width - 1, PnlContainer.Height - 2);
            
            p.Color = Color.FromArgb(52, 52, 52);
            e.Graphics.DrawLine(p, 0, PnlContainer.Height - 1, this.Width - 1, PnlContainer.Height - 1);
            e.Graphics.DrawLine(p, 0, 1, this.Width - 1, 1);
            
            p.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCurrentEncoderChanged(object sender, EncoderEventArgs e)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEncoderRemoved(object sender, EncoderEventArgs e)
        {
            // Invoke runs the change on the thread that owns this form's handle and waits for it
            // to finish. The manager may raise its events from another thread, and controls may
            // only be changed on their own thread.
            Invoke(new Action<IIngestEncoder>(RemoveEncoder), new object[] { e.Encoder });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEncoderAdded(object sender, EncoderEventArgs e)
        {
            Invoke(new Action<IIngestEncoder>(AddEncoder), new object[] { e.Encoder });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEncoderEdited(object sender, EncoderEventArgs e)
        {
            Invoke(new Action<IIngestEncoder>(EditEncoder), new object[] { e.Encoder });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateTexts()
        {
            IObmenoLanguageProvider l = m_LangProv;
            // With no language provider, the built-in item texts and the empty tooltips stay as
            // they are.
            if (l == null) return;
            string key = "FrmPreview";

            /* Layout combo box */
            this.CbLayout.Items[0] = l.GetStatement(key, "TA_1");
            // Items are replaced by index, so each combo must already hold the four items added in
            // initialization. Replacing items in place keeps their positions, and the enum casts
            // rely on those positions.
            this.CbLayout.Items[1] = l.GetStatement(key, "TA_2");
            this.CbLayout.Items[2] = l.GetStatement(key, "TA_3");
            this.CbLayout.Items[3] = l.GetStatement(key, "TA_4");
            
            /* Size style combo box */
            this.CbSizeStyle.Items[0] = l.GetStatement(key, "TA_6");
            this.CbSizeStyle.Items[1] = l.GetStatement(key, "TA_7");
            this.CbSizeStyle.Items[2] = l.GetStatement(key, "TA_8");
            this.CbSizeStyle.Items[3] = l.GetStatement(key, "TA_9");

            // AR type combo box
            this.CbAR.Items[0] = l.GetStatement(key, "TA_11");
           
            // TA_12 is the tooltip for the non-maximized state of the button. SetPreviewMaximized
            // switches between this key and TA_13.
            m_UIService.ToolTipProvider.SetToolTip(this.BtnLandscape, m_LangProv.GetStatement(key, "TA_12"));
            m_UIService.ToolTipProvider.SetToolTip(this.BtnSnapshot, m_LangProv.GetStatement(key, "TA_5"));
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClosing(CancelEventArgs e)
        {

            // A maximized preview form refuses to close. base.OnClosing still runs, so Closing
            // handlers see the cancelled flag.
            if (this.WindowState == FormWindowState.Maximized)
            {
                e.Cancel = true;
            }

            

            base.OnClosing(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddEncoder(IIngestEncoder _encoder)
        {
            
            ObmenoCheckBox c = new ObmenoCheckBox();
            // Checked is set before CheckedChanged is subscribed at the end of this method. That
            // stops OnCheckChanged from firing here, so the preview is created only once, by the
            // explicit call below.
            c.Checked = _encoder.Preview;
            c.FlatStyle = FlatStyle.Standard;
            c.Tag = _encoder;
            c.Dock = DockStyle.Left;
            c.AutoSize = true;
            c.Text = _encoder.Name;
            PnlPreviewBar.SuspendLayout();
            this.PnlPreviewBar.Controls.Add(c);
            // This moves the new box to the front of the z-order, which decides where it lands
            // among the boxes docked to the left.
            c.BringToFront();
            PnlPreviewBar.ResumeLayout();

            // An encoder that is already in preview mode gets its preview window at once. Only
            // after that does the box start reacting to user clicks.
            if (c.Checked)
            {
                CreatePreview(c, _encoder);
            }

            // events...
            c.CheckedChanged += new EventHandler(OnCheckChanged);
           
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveEncoder(IIngestEncoder _encoder)
        {
            // get the enc...
            CheckBox c = GetCheckBoxByEncoder(_encoder);
            // The box is found by encoder ID, so an encoder that never got a box is ignored.
            if (c == null) return;
            // The preview is removed while the box is still in the map, because RemovePreview
            // looks up the child form by this box.
            if (c.Checked) RemovePreview(c);

            PnlPreviewBar.SuspendLayout();
            this.PnlPreviewBar.Controls.Remove(c);
            PnlPreviewBar.ResumeLayout();
            c.CheckedChanged -= new EventHandler(OnCheckChanged);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreatePreview(CheckBox e, IIngestEncoder m)
        {
            // The child gets the same services as this form. It is not top-level, so it can live
            // inside PnlContainer.
            FrmEncoderPreview f = new FrmEncoderPreview(m_FrmMain, m_LangProv, m_IngestManager, m_EncFactory, m_UIService);
            f.TopLevel = false;
            // New previews take their size style and aspect ratio from the settings, which
            // OnSizeStyle and OnAR keep equal to the combos.
            f.SizeStyle = (VSize)m_IngestManager.ApplicationSettings.ElnenorIngest.SizeStyle;
            f.ARType = (MtsAspectRatioType)m_IngestManager.ApplicationSettings.ElnenorIngest.PreviewARType;
            this.PnlContainer.Controls.Add(f);
            f.BringToFront();
            f.Encoder = m;
            // Hashtable.Add throws on a duplicate key, so a box must not already have a preview
            // when this is called.
            htChecks.Add(e, f);
            layoutManager.AddClient(f);
            // This applies the current layout's border rules to every client, including the one
            // just added.
            UpdateBorderState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemovePreview(CheckBox e)
        {
            // The box must have an entry in the map. For a missing key the Hashtable indexer
            // returns null, and the calls below would then fail.
            FrmEncoderPreview m = (FrmEncoderPreview)htChecks[e];
            // The encoder is detached before the form leaves the container. The layout manager
            // then drops it, and Suicide ends its life.
            m.Encoder = null;
            PnlContainer.SuspendLayout();
            this.PnlContainer.Controls.Remove(m);

            PnlContainer.ResumeLayout();
            htChecks.Remove(e);
            layoutManager.RemoveClient(m);
            m.Suicide();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditEncoder(IIngestEncoder e)
        {
            // get the cb...
            CheckBox c = GetCheckBoxByEncoder(e);
            if (c == null) return;

            // Only the label follows an edit. The open preview and the Preview state are left as
            // they are.
            c.Text = e.Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateEncoder(IIngestEncoder e)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private CheckBox GetCheckBoxByEncoder(IIngestEncoder e)
        {
            // This is a linear scan of the toolbar, which also holds the fixed buttons and combos.
            // Only checkboxes tagged with an encoder are compared.
            for (int i = 0; i < PnlPreviewBar.Controls.Count; ++i)
            {
                if (PnlPreviewBar.Controls[i] is CheckBox)
                {
                    CheckBox c = (CheckBox)PnlPreviewBar.Controls[i];
                    if (c.Tag == null || !(c.Tag is IIngestEncoder)) continue;
                    IIngestEncoder m = (IIngestEncoder)c.Tag;
                    // The match is by ID, not by reference. An encoder object taken from event
                    // arguments therefore finds its box even if it is a different instance, and
                    // the first box with that ID is returned.
                    if (m.ID != e.ID) continue;
                    return c;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateBorderState()
        {
            // In the free layout the previews get sizable tool-window borders, so the user can
            // move and resize them. In the tiled and best-fit layouts the manager sets their
            // bounds, so borders go away and maximized previews are restored to normal. Any other
            // LayoutType leaves the borders unchanged.
            if (layoutManager.Layout == LayoutType.Free)
            {
                for (int i = 0; i < layoutManager.Clients.Count; ++i)
                {
                    ((FrmEncoderPreview)layoutManager.Clients[i]).FormBorderStyle = FormBorderStyle.SizableToolWindow;
                }
            }
            else if (layoutManager.Layout == LayoutType.HorizontalTile)
            {
                for (int i = 0; i < layoutManager.Clients.Count; ++i)
                {
                    FrmEncoderPreview f = (FrmEncoderPreview)layoutManager.Clients[i];
                    f.FormBorderStyle = FormBorderStyle.None;
                    if (f.WindowState == FormWindowState.Maximized)
                    {
                        f.WindowState = FormWindowState.Normal;
                    }
                }
            }
            else if (layoutManager.Layout == LayoutType.VerticalTile)
            {
                for (int i = 0; i < layoutManager.Clients.Count; ++i)
                {
                    FrmEncoderPreview f = (FrmEncoderPreview)layoutManager.Clients[i];
                    f.FormBorderStyle = FormBorderStyle.None;
                    if (f.WindowState == FormWindowState.Maximized)
                    {
                        f.WindowState = FormWindowState.Normal;
                    }
                }
            }
            else if (layoutManager.Layout == LayoutType.BestFit)
            {
                for (int i = 0; i < layoutManager.Clients.Count; ++i)
                {
                    FrmEncoderPreview f = (FrmEncoderPreview)layoutManager.Clients[i];
                    f.FormBorderStyle = FormBorderStyle.None;
                    if (f.WindowState == FormWindowState.Maximized)
                    {
                        f.WindowState = FormWindowState.Normal;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetPreviewMaximized(bool _16_9)
        {
            // Each preview resets its panel for the given flag. The landscape button then shows
            // MxR with tooltip TA_13 when the flag is true, and Mx with TA_12 when it is false.
            for (int i = 0; i < layoutManager.Clients.Count; ++i)
            {
                ((FrmEncoderPreview)layoutManager.Clients[i]).ResetPreviewPanel(_16_9);
            }

            m_UIService.ToolTipProvider.SetToolTip(this.BtnLandscape, m_LangProv.GetStatement("FrmPreview", _16_9 ? "TA_13" : "TA_12"));
            this.BtnLandscape.Text = _16_9 ? "MxR" : "Mx";
            // This reassigns the layout from the current combo selection so the manager arranges
            // the resized panels again. The null event argument is never read.
            OnLayout(this, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCheckChanged(object sender, EventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            IIngestEncoder m = (IIngestEncoder)c.Tag;
            // The encoder's Preview flag follows the box first, and then the preview window is
            // created or destroyed to match.
            m.Preview = c.Checked;
            if (m.Preview)
            {
                CreatePreview(c, m);
            }
            else
            {
                RemovePreview(c);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnResize(object sender, EventArgs e)
        {
            // Sizes below 20 pixels in either direction, such as a collapsed window, are ignored.
            // The layout area keeps its last usable value.
            if (Width < 20 || Height < 20) return;
            // The area starts at (0, 0) because the clients are children of PnlContainer and use
            // its coordinates.
            this.layoutManager.LayoutArea = new Rectangle(0, 0, PnlContainer.ClientSize.Width, PnlContainer.ClientSize.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdateClientBounds(object sender, Rectangle region)
        {
            FrmEncoderPreview c = (FrmEncoderPreview)sender;
            // No other code in this form sets Visible on a preview. A child appears only once the
            // layout manager first reports bounds for it.
            c.Bounds = region;
            c.Visible = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLayout(object sender, EventArgs e)
        {
            // Assigning Layout also raises OnLayoutChanged, which runs UpdateBorderState. The
            // choice is then saved in the settings.
            this.layoutManager.Layout = (LayoutType)CbLayout.SelectedIndex;
            this.m_IngestManager.ApplicationSettings.ElnenorIngest.PreviewLayoutType = layoutManager.Layout;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLayoutChanged(object sender, EventArgs e)
        {
            // Border styles must follow every layout switch, whether the user started it or
            // SetPreviewMaximized reapplied it.
            this.UpdateBorderState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPreviewChanged(object sender, EncoderEventArgs e)
        {
            CheckBox f = GetCheckBoxByEncoder(e.Encoder);
            if (f == null) return;
            // Checked is set only when it differs. That breaks the loop between this handler and
            // OnCheckChanged, which writes Preview back to the encoder. When an outside change
            // does flip the box, OnCheckChanged creates or removes the preview to match.
            if (f.Checked != e.Encoder.Preview)
            {
                f.Checked = e.Encoder.Preview;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLandscape(object sender, EventArgs e)
        {
            // The button only asks the command router to activate the main form. Its text and
            // tooltip are switched in SetPreviewMaximized.
            IngestCommands.CommandRouter.ActivateMainForm();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSizeStyle(object sender, EventArgs e)
        {
            // The selected index is pushed to every open preview and saved, so previews created
            // later start with the same size style.
            for (int i = 0; i < layoutManager.Clients.Count; ++i)
            {
                ((FrmEncoderPreview)layoutManager.Clients[i]).SizeStyle = (VSize)CbSizeStyle.SelectedIndex;
            }

            m_IngestManager.ApplicationSettings.ElnenorIngest.SizeStyle = CbSizeStyle.SelectedIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAR(object sender, EventArgs e)
        {
            // Works the same way as OnSizeStyle: every open preview gets the aspect ratio cast
            // from the index, and the saved value seeds new previews.
            for (int i = 0; i < layoutManager.Clients.Count; ++i)
            {
                ((FrmEncoderPreview)layoutManager.Clients[i]).ARType = (MtsAspectRatioType)CbAR.SelectedIndex;
            }
            m_IngestManager.ApplicationSettings.ElnenorIngest.PreviewARType = CbAR.SelectedIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSnapshot(object sender, EventArgs e)
        {
            // The snapshot is taken from the manager's current encoder, whichever preview box is
            // checked. With no current encoder the click does nothing.
            if (m_IngestManager.CurrentEncoder != null)
            {
                m_IngestManager.CurrentEncoder.TakeSnapshot();
            }
        }
    }
}
