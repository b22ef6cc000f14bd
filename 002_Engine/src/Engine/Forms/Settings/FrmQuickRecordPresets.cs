/*
 * Settings page for the quick-record options: an enable checkbox and an ordered list of encoder
 * profiles. The constructor fills the controls from the given settings object through
 * LoadSettings. After that, the list changes only through the encoder-profile dialog that the add
 * button opens. Save or ApplyChanges writes the checkbox and list back into that same object and
 * raises its change notification. CancelChanges and Release drop the reference and clear the list,
 * after which Save does nothing.
 */
namespace Engine.Forms.Settings
{
    using System;
    using System.Collections.Generic;
    using Engine.Encoding;
    using Engine.Settings;
    using Engine.Utility.Language;
    using Ingest.Services.UI;
    using Elnenor.Forms;

    public partial class FrmQuickRecordPresets : FrmMI2SettingsBase, IFrmMI2SettingsBase, IApplicationSettingsPage
    {
        #region Declaration

        /// <summary>
        /// This and m_SimpleRecordOrg hold the same object passed to the constructor; loading and
        /// saving go through m_SimpleRecordOrg.
        /// </summary>
        private MtsSimpleRecordSettings m_SimpleRecord;
        private MtsSimpleRecordSettings m_SimpleRecordOrg;
        /// <summary>
        /// CheckedChanged and the add button set this to true, but the constructor resets it to
        /// false afterwards so that the initial load does not count.
        /// </summary>
        private bool m_LoadingCompleted;
        private IIngestManager m_Engine;
        private IObmenoLanguageProvider m_Lang;
        private IIngestEncoderFactory m_EncoderFactory;
        private IUserInterfaceService m_UIService;
        private bool m_IsSettingsChanged;

        #endregion

        public bool IsSettingsChanged
        {
            get { return this.m_IsSettingsChanged; }
        }

        public event EventHandler BeforeSaveSettings;

        #region Constructor

        public FrmQuickRecordPresets(
            MtsSimpleRecordSettings sett, 
            IIngestManager mng, 
            IObmenoLanguageProvider lang, 
            IIngestEncoderFactory encFactory, 
            IUserInterfaceService uiServ)
        {
            this.m_SimpleRecord = sett;
            this.m_SimpleRecordOrg = this.m_SimpleRecord;

            this.m_Engine = mng;
            this.m_Lang = lang;
            this.m_EncoderFactory = encFactory;
            this.m_UIService = uiServ;

            this.InitializeComponent();
            this.InitializeComponentLang();

            // Setting Checked here raises CheckedChanged only when the stored flag is true, which
            // enables the list and button; when it is false, the designer's disabled state stays.
            this.LoadSettings();

            // Clears the true that CheckedChanged may have set during LoadSettings.
            this.m_LoadingCompleted = false;
            this.lst_Profile.BackColor = this.BackColor;
        }

        #endregion

        #region Initialization

        private void InitializeComponentLang()
        {
            if (this.m_Lang == null)
            {
                return;
            }

            chk_EnableSimpleRecord.Text = this.m_Lang.GetStatement("Common", "EnableQuickRecord");
            btn_Add.Text = this.m_Lang.GetStatement("Common", "btn_Add");
        }

        #endregion

        public void Save()
        {
            // Release nulls this reference, so Save after Release or CancelChanges returns without
            // doing anything.
            if (this.m_SimpleRecord == null)
            {
                return;
            }

            this.SaveSettings();
            this.m_SimpleRecord.RaiseChanged();
        }

        public bool ApplyChanges()
        {
            this.Save();
            return true;
        }

        public void Release()
        {
            this.m_SimpleRecord = this.m_SimpleRecordOrg = null;

            this.lst_Profile.Items.Clear();    
        }

        #region IFrmMI2SettingsBase 멤버

        /// <summary>
        /// Must not run after Release, because m_SimpleRecordOrg is then null. The flag is stored
        /// as true only when at least one profile exists: if the box is checked and the list is
        /// empty, false is saved. Profiles is replaced by a new array in list order, and any item
        /// that is not an MI2EncoderProfileSettings makes the cast throw.
        /// </summary>
        public void SaveSettings()
        {
            this.m_SimpleRecordOrg.EnableSimpleRecord = 
                this.chk_EnableSimpleRecord.Checked && 
                this.lst_Profile.Items.Count > 0;

            this.m_SimpleRecordOrg.Profiles = new MI2EncoderProfileSettings[this.lst_Profile.Items.Count];

            for (int i = 0; i < this.lst_Profile.Items.Count; i++)
            {
                this.m_SimpleRecordOrg.Profiles[i] =
                    (MI2EncoderProfileSettings)this.lst_Profile.Items[i];
            }
        }

        /// <summary>
        /// Appends without clearing, so it expects an empty list box; a null Profiles array leaves
        /// the list empty.
        /// </summary>
        public void LoadSettings()
        {
            this.chk_EnableSimpleRecord.Checked = this.m_SimpleRecordOrg.EnableSimpleRecord;

            if (this.m_SimpleRecordOrg.Profiles != null)
            {
                for (var i = 0; i < this.m_SimpleRecordOrg.Profiles.Length; i++)
                {
                    this.lst_Profile.Items.Add(this.m_SimpleRecordOrg.Profiles[i]);
                }
            }
        }

        public void CancelChanges()
        {
            // Restores no values; it only drops the settings reference and clears the list.
            this.Release();
        }

        #endregion

        #region Event Handlers

        private void chk_EnableSimpleRecord_CheckedChanged(object sender, EventArgs e)
        {
            this.btn_Add.Enabled = this.lst_Profile.Enabled = this.chk_EnableSimpleRecord.Checked;
            this.lst_Profile.BackColor = this.BackColor;
            this.m_LoadingCompleted = true;
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            // The dialog receives this same list instance, and after it closes, whatever the list
            // holds replaces the list box contents in order, whatever the dialog result.
            var settings = new List<MI2EncoderProfileSettings>(this.lst_Profile.Items.Count);
            for (int i = 0; i < this.lst_Profile.Items.Count; i++)
            {
                settings.Add((MI2EncoderProfileSettings)(this.lst_Profile.Items[i]));
            }

            var frm = new Engine.Forms.FrmMI2EncoderProfile(settings, this.m_Engine, this.m_Lang, this.m_EncoderFactory, this.m_UIService);
            frm.ShowDialog(this);

            this.lst_Profile.Items.Clear();

            for (int i = 0; i < settings.Count; i++)
            {
                this.lst_Profile.Items.Add(settings[i]);
            }

            this.m_LoadingCompleted = true;
        }

        #endregion
    }
}
