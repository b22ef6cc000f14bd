/*
 * Edits the metadata attached to the ingest profiles of the ingest manager's current encoder. The
 * manager's current encoder goes into CurrentEncoder, which fills the profile combo box; each
 * selection change goes through OnSelectedIndexChanged to SetCurrentProfile, which binds that
 * profile's MLMetadata to ctrlMetadataList. Pending edits in the list are flushed with
 * ApplyChanges before every switch of profile or encoder, so they land in the profile they were
 * made for. Fields are added either from a project file loaded through LoadProject or from the
 * custom fields of the project settings, chosen in FrmFieldList. Handlers subscribed in the
 * constructor are removed again only in Suicide.
 */
using System;
using System.Windows.Forms;
using Engine;
using Engine.Utility.Language;
using Engine.Encoding;
using Engine.Metadata;
using MLIntegration;
using MLIntegration.Controls;
using MLIntegration.Forms;

namespace SyvoRix.Forms.Metadata
{
    public partial class FrmMetadata : FrmBase
    {
        #region Internal Fields

        /// <summary>
        /// Set only after a project file opens; it is closed once its fields are read but kept so
        /// its RootField can serve field picking and column building.
        /// </summary>
        private MLProject m_Project;
        /// <summary>
        /// Profile whose metadata ctrlMetadataList currently edits; null means no profile is bound
        /// and ApplyChanges does nothing.
        /// </summary>
        private IIngestProfile m_Profile;
        /// <summary>
        /// Built on the first click of the add button and reused afterwards, so its item texts are
        /// those current at that first click.
        /// </summary>
        private ContextMenuStrip m_ContextMenu;
        /// <summary>
        /// Last field picked in FrmFieldList; it is preselected the next time a project field is
        /// added.
        /// </summary>
        private MLField m_SelectedField;

        /// <summary>
        /// Resource defaults, replaced by UpdateLang when a language provider is given.
        /// </summary>
        private string _ToolTipAddField = Properties.Resources.StrAddField;
        private string _ToolTipAddFields = Properties.Resources.StrAddFields;
        private string _ToolTipAddCustomField = Properties.Resources.StrAddCustomField;

        #endregion


        #region Private Fields

        private IObmenoLanguageProvider m_Lang;
        private IIngestManager m_IngestMan;
        private IIngestEncoderFactory m_EncoderFactory;
        private Ingest.Services.UI.IUserInterfaceService m_UserInterfaceService;
        #endregion


        #region Public Properties

        /// <summary>
        /// Encoder whose profiles are listed; set from the ingest manager's events.
        /// </summary>
        public IIngestEncoder CurrentEncoder
        {
            get
            {
                return m_CurrentEncoder;
            }
            private set
            {
                // Reassigning the same encoder keeps the current profile binding and any unapplied
                // edits untouched.
                if (value == m_CurrentEncoder)
                {
                    return;
                }
                // Flushes list edits into the old profile, then clears m_Profile so the
                // ApplyChanges inside SetCurrentProfile cannot write them a second time.
                ApplyChanges();
                m_Profile = null;
                m_CurrentEncoder = value;
                cmbProfile.Items.Clear();
                try
                {
                    // With the list just cleared this sets index -1; the explicit handler call
                    // then unbinds the metadata list even if no change event is raised, and any
                    // exception here is ignored.
                    cmbProfile.SelectedIndex = cmbProfile.Items.Count - 1;
                    OnSelectedIndexChanged(cmbProfile, EventArgs.Empty);
                }
                catch
                {
                    ;
                }
                if (value != null)
                {
                    IIngestProfile[] profiles = value.Profiles;
                    cmbProfile.Items.Clear();
                    cmbProfile.Items.AddRange(profiles);
                    if (cmbProfile.Items.Count > 0)
                    {
                        // Setting index 0 raises SelectedIndexChanged, which binds the first
                        // profile; with no profiles the list stays unbound.
                        cmbProfile.SelectedIndex = 0;
                    }
                }
            }
        }

        #endregion


        #region Initializer

        public FrmMetadata(FrmMain _frmMain, IObmenoLanguageProvider lang, IIngestManager mng, IIngestEncoderFactory encFactory, Ingest.Services.UI.IUserInterfaceService uiServ)
            : base(_frmMain)
        {
            m_Lang = lang;
            m_IngestMan = mng;
            m_EncoderFactory = encFactory;
            m_UserInterfaceService = uiServ;

            InitializeComponent();
            // English tooltips first, so the buttons still have text when UpdateLang returns early
            // for lack of a provider.
            MI2Controls.MI2TooltipService.SetToolTip(btnAddMetadata, "Add metadata");
            MI2Controls.MI2TooltipService.SetToolTip(btnRemoveMetadata, "Remove selected metadata");
            MI2Controls.MI2TooltipService.SetToolTip(btnSaveMetadata, "Save selected metadata");
            MI2Controls.MI2TooltipService.SetToolTip(btnLoadMetadata, "Open project file");
            MI2Controls.MI2TooltipService.SetToolTip(btnCustomFields, "Open custom fields manager");
            UpdateLang();

            // Hides and narrows the inherited tool strip.
            m_tsMain.Visible = false;
            m_tsMain.MinimumSize = new System.Drawing.Size(1, 1);
            m_tsMain.Width = 1;

            // Each subscription here is matched by a removal in Suicide; without it the factory
            // and manager keep calling into this form.
            m_EncoderFactory.Events.OnProfileAdded += new ProfileHandler(OnProfileAdded);
            m_EncoderFactory.Events.OnProfileRemoved += new ProfileHandler(OnProfileRemoved);
            m_IngestMan.OnCurrentEncoderChanged += new EventHandler<EncoderEventArgs>(m_IngestMan_OnCurrentEncoderChanged);
            m_IngestMan.OnEncoderRemoved += new EventHandler<EncoderEventArgs>(m_IngestMan_OnEncoderRemoved);
            // Loads the profiles of whichever encoder is already current.
            CurrentEncoder = m_IngestMan.CurrentEncoder;
            m_tsMain.Visible = false;
            m_tsMain.Width = 5;
        }

        /// <summary>
        /// Swaps visible texts and the menu strings for localized ones; without a provider the
        /// built-in texts stay.
        /// </summary>
        void UpdateLang()
        {
            if (m_Lang == null)
                return;
            MI2Controls.MI2TooltipService.SetToolTip(btnAddMetadata, m_Lang.GetStatement("functions", "addmetadatatooltip"));
            MI2Controls.MI2TooltipService.SetToolTip(btnRemoveMetadata, m_Lang.GetStatement("functions", "removemetadatatooltip"));
            MI2Controls.MI2TooltipService.SetToolTip(btnSaveMetadata, m_Lang.GetStatement("functions", "savemetadatatooltip"));
            MI2Controls.MI2TooltipService.SetToolTip(btnLoadMetadata, m_Lang.GetStatement("functions", "loadmetadatatooltip"));
            MI2Controls.MI2TooltipService.SetToolTip(btnCustomFields, m_Lang.GetStatement("functions", "customfieldstooltip"));

            lblProfile.Text = m_Lang.GetStatement("frmmetadata", "profile");
            lblRemote.Text = m_Lang.GetStatement("functions", "remote");
            btnLoadMetadata.Text = m_Lang.GetStatement("buttons", "load");
            btnCustomFields.Text = m_Lang.GetStatement("functions", "customfields");
            _ToolTipAddField = m_Lang.GetStatement("functions", "addfield");
            _ToolTipAddCustomField = m_Lang.GetStatement("functions", "addcustomfield");
            // Uses the same statement as the custom fields button; it becomes the FrmFieldList
            // title when custom fields are added.
            _ToolTipAddFields = m_Lang.GetStatement("functions", "customfields");
        }
        #endregion



        #region Main Public Methods

        /// <summary>
        /// Drops the project and profile references, removes the event handlers and releases the
        /// metadata list before the base teardown.
        /// </summary>
        public override void Suicide()
        {
            m_Project = null;
            m_Profile = null;
            // Removal works with fresh delegate instances because delegates compare equal by
            // target and method.
            m_EncoderFactory.Events.OnProfileAdded -= new ProfileHandler(OnProfileAdded);
            m_EncoderFactory.Events.OnProfileRemoved -= new ProfileHandler(OnProfileRemoved);
            m_IngestMan.OnCurrentEncoderChanged -= new EventHandler<EncoderEventArgs>(m_IngestMan_OnCurrentEncoderChanged);
            m_IngestMan.OnEncoderRemoved -= new EventHandler<EncoderEventArgs>(m_IngestMan_OnEncoderRemoved);
            ctrlMetadataList.Release();
            base.Suicide();
        }




        #endregion

        #region Main Protected Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // One pixel is subtracted because DrawRectangle covers width plus one pixels, so Width
            // or Height would fall outside the client area.
            e.Graphics.DrawRectangle(System.Drawing.SystemPens.ControlText, 0, 0, this.Width - 1, this.Height - 1);
        }

        #endregion


        #region Private Methods
        /// <summary>
        /// Flushes edits into the previous profile before the switch, then binds the new one; a
        /// profile without metadata gets an empty MLMetadata so the list always edits an object
        /// owned by the profile.
        /// </summary>
        void SetCurrentProfile(IIngestProfile profile)
        {
            ApplyChanges();
            m_Profile = profile;
            if (m_Profile != null)
            {
                if (m_Profile.Metadata == null)
                {
                    m_Profile.Metadata = new MLMetadata();
                }
                ctrlMetadataList.Metadata = m_Profile.Metadata;
            }
            else
            {
                ctrlMetadataList.Metadata = null;
            }
        }
        /// <summary>
        /// Commits pending list edits into the bound profile's metadata; does nothing when no
        /// profile is bound.
        /// </summary>
        void ApplyChanges()
        {
            if (m_Profile != null)
            {
                ctrlMetadataList.ApplyChanges();
            }
        }
        /// <summary>
        /// Replaces m_Project only when Open succeeds, so a failed load keeps the previous project;
        /// a failed field read is reported but the project is still kept.
        /// </summary>
        void LoadProject(string file)
        {
            try
            {
                MLProject project = MLProject.LoadFromFile(file);
                if (project.Open())
                {
                    m_Project = project;
                    txtProject.Text = null;
                    txtProject.Text = m_Project.Name;
                    if (!m_Project.GetFields())
                    {
                        m_UserInterfaceService.MessageBox.Show(m_Lang.GetStatement("frmmetadata", "errorreadingfields"), MessageBoxIcon.Error);
                    }
                    m_Project.Close();
                }
                else
                {
                    m_UserInterfaceService.MessageBox.Show(m_Lang.GetStatement("frmmetadata", "errorreadingproject"), MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Only this branch passes the exception message through string.Format; the
                // failed-open branch shows the statement as it is.
                m_UserInterfaceService.MessageBox.Show(string.Format(m_Lang.GetStatement("frmmetadata", "errorreadingproject"), ex.Message), MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// A cancelled dialog leaves file null, so nothing is loaded.
        /// </summary>
        void BrowseAndLoadProject()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.RestoreDirectory = true;
                dlg.Multiselect = false;
                dlg.CheckFileExists = true;
                dlg.Filter = Properties.Resources.StrFilterForProject;
                string file = null;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    file = dlg.FileName;
                }
                dlg.Dispose();
                if (!string.IsNullOrEmpty(file))
                {
                    LoadProject(file);
                }
            }
        }


        #endregion


        #region Events

        /// <summary>
        /// Needs both an encoder and a selected profile; the menu opens just under the add button
        /// at (0, button height).
        /// </summary>
        void OnBtnAddMenu(object sender, EventArgs ex)
        {
            if (m_CurrentEncoder == null)
            {
                m_UserInterfaceService.MessageBox.Show(m_Lang.GetStatement("frmmetadata", "nocurrentprofile"));
                return;
            }
            if (m_Profile == null)
            {
                m_UserInterfaceService.MessageBox.Show(m_Lang.GetStatement("frmmetadata", "noselprofile"));
                return;
            }
            if (m_ContextMenu == null)
            {
                // Create a ContextMenuStrip control with a few ToolStripMenuItems.
                m_ContextMenu = new ContextMenuStrip();

                // Add ToolStripMenuItems to the ContextMenuStrip.
                ToolStripMenuItem tsiAddField = new ToolStripMenuItem(_ToolTipAddField, null, OnAddMetadataFromMenu);
                // Tags are the keys that OnAddMetadataFromMenu compares to choose the field
                // source.
                tsiAddField.Tag = "Add_Field";
                ToolStripMenuItem tsiAddCustomField = new ToolStripMenuItem(_ToolTipAddCustomField, null, OnAddMetadataFromMenu);
                tsiAddCustomField.Tag = "Add_CustomFields";
                m_ContextMenu.Items.AddRange(new ToolStripMenuItem[] { tsiAddField, tsiAddCustomField });
            }
            m_ContextMenu.Show(btnAddMetadata, new System.Drawing.Point(0, btnAddMetadata.Height));
        }
        void OnBtnRemoveClick(object sender, EventArgs ex)
        {
            // Without an encoder or profile there is no bound list, so the click does nothing.
            if ((m_CurrentEncoder == null) || (m_Profile == null))
            {
                return;
            }
            try
            {
                ctrlMetadataList.RemoveSelectedItems();
            }
            catch (Exception exc)
            {

                m_UserInterfaceService.MessageBox.Show(string.Format(m_Lang.GetStatement("main", "generalerroroccurred"), exc.Message), MessageBoxIcon.Error);
            }
        }
        void OnBtnSaveClick(object sender, EventArgs ex)
        {
            if ((m_CurrentEncoder == null) || (m_Profile == null))
            {
                return;
            }
            // Exports the bound profile's metadata through MetadataHelper.
            MetadataHelper.ExportMetadata(m_Profile, true, null);
        }
        void OnBtnLoadClick(object sender, EventArgs ex)
        {
            BrowseAndLoadProject();
        }
        void OnBtnCF_Click(object sender, EventArgs ex)
        {
            // When a project is loaded its root field is handed to the settings' field manager
            // before the modal custom field editor opens.
            Engine.Metadata.MLFieldsManager manager = m_IngestMan.ProjectSettings.FieldManager;
            if (m_Project != null)
            {
                manager.ProjectRootField = m_Project.RootField;
            }
            FrmCustomFields frmCF = new FrmCustomFields(manager, m_Lang);
            frmCF.ShowDialog();
            frmCF.Dispose();
        }
        /// <summary>
        /// Builds the root of the field tree shown in FrmFieldList from the menu item's tag, lets
        /// the user pick one field and adds it to the bound metadata list.
        /// </summary>
        void OnAddMetadataFromMenu(object sender, EventArgs ex)
        {
            try
            {
                ToolStripMenuItem tsi = (ToolStripMenuItem)sender;
                MLField RootField = null;
                bool IsCF = false;
                // Project fields need a loaded project; otherwise a notice is shown and nothing is
                // added.
                if (tsi.Tag.ToString() == "Add_Field")
                {
                    if (m_Project == null)
                    {
                        m_UserInterfaceService.MessageBox.Show(m_Lang.GetStatement("frmmetadata", "noselproject"), false);
                        return;
                    }
                    RootField = m_Project.RootField;
                }
                else if (tsi.Tag.ToString() == "Add_CustomFields")
                {
                    System.Collections.Generic.List<MLField> fieldsCF = m_IngestMan.ProjectSettings.FieldManager.CustomFields;
                    if ((fieldsCF != null) && (fieldsCF.Count > 0))
                    {
                        // Custom fields have no common parent, so a synthetic group named Custom
                        // wraps a new list holding the same field objects.
                        RootField = new MLField();
                        RootField.FieldType = CasFieldType.Group;
                        RootField.Name = "Custom";
                        RootField.ChildFields = new System.Collections.Generic.List<MLField>();
                        RootField.ChildFields.AddRange(fieldsCF);
                        IsCF = true;
                    }
                    else
                    {
                        m_UserInterfaceService.MessageBox.Show(m_Lang.GetStatement("frmmetadata", "nocustomfields"), false);
                        return;
                    }
                }
                // Reached only when the tag matches neither key.
                if (RootField == null)
                {
                    return;
                }
                FrmFieldList frm = new FrmFieldList(RootField);
                if (IsCF)
                {
                    frm.Text = _ToolTipAddFields;
                }
                else
                {
                    // Only the project tree preselects the last picked field; the custom group
                    // gets its own title instead.
                    frm.InitialField = m_SelectedField;
                }
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The pick is remembered even from the custom group.
                    MLField mlField = m_SelectedField = frm.SelectedField;
                    frm.Dispose();
                    // if we have no column settings and it is a defined field, construct the list columns for it
                    if (mlField.ID > 0)
                    {
                        if ((mlField.Columns == null) || (mlField.Columns.Count == 0))
                        {
                            if (!string.IsNullOrEmpty(mlField.ColumnListString))
                            {
                                if ((m_Project != null) && (m_Project.RootField != null))
                                {
                                    mlField.ConstructListColumns(m_Project.RootField, mlField.ColumnListString);
                                }
                            }
                        }
                    }
                    ctrlMetadataList.AddMetadata(mlField);
                }
            }
            catch (Exception exc)
            {
                m_UserInterfaceService.MessageBox.Show(string.Format(m_Lang.GetStatement("main", "generalerroroccurred"), exc.Message), MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Wired to the combo box; index -1 unbinds the list, any other index binds the selected
        /// profile.
        /// </summary>
        new void OnSelectedIndexChanged(object sender, EventArgs ex)
        {
            if (cmbProfile.SelectedIndex == -1)
            {
                SetCurrentProfile(null);
            }
            else
            {
                SetCurrentProfile((IIngestProfile)cmbProfile.SelectedItem);
            }
        }
        /// <summary>
        /// Ignores profiles of other encoders; clearing m_Profile first keeps the following rebind
        /// from flushing edits into the removed profile.
        /// </summary>
        void OnProfileRemoved(IIngestEncoder encoder, IIngestProfile profile)
        {
            if (encoder != m_CurrentEncoder)
            {
                return;
            }
            if (profile == m_Profile)
            {
                m_Profile = null;
            }
            cmbProfile.Items.Remove(profile);
            try
            {
                // Selects the last remaining profile: with A, B and C listed and B removed, index
                // 1 picks C; an empty list gives -1 and unbinds. The explicit call rebinds even
                // when no change event fires.
                cmbProfile.SelectedIndex = cmbProfile.Items.Count - 1;
                OnSelectedIndexChanged(cmbProfile, EventArgs.Empty);
            }
            catch
            {
                ;
            }
        }
        /// <summary>
        /// New profiles of the current encoder are appended without changing the selection.
        /// </summary>
        void OnProfileAdded(IIngestEncoder encoder, IIngestProfile profile)
        {
            if (encoder != m_CurrentEncoder)
            {
                return;
            }
            cmbProfile.Items.Add(profile);
        }

        /// <summary>
        /// Clears the encoder only when the removed one is shown here, which flushes edits and
        /// empties the profile list.
        /// </summary>
        void m_IngestMan_OnEncoderRemoved(object sender, EncoderEventArgs e)
        {
            if (m_CurrentEncoder == e.Encoder)
            {
                CurrentEncoder = null;
            }
        }

        /// <summary>
        /// The setter ignores a repeat of the encoder already shown.
        /// </summary>
        void m_IngestMan_OnCurrentEncoderChanged(object sender, EncoderEventArgs e)
        {
            CurrentEncoder = e.Encoder;
        }
        #endregion

    }
}
