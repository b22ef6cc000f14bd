/*
 * Embeds each settings page, a form, as a child of the right-hand panel and lists the pages by
 * caption on the left. Changing the list selection swaps which page sits in the panel. Pages must
 * be added before the window loads for the first one to be shown on open. The OK and Cancel
 * handlers walk the pages in the order they were added and then close the window with the matching
 * dialog result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Elnenor.Forms;
using Elnenor.Forms.Controls;
using Engine.Security;
using Engine.Utility.Language;
using SyvoRix.Properties;

namespace Engine.Forms.Settings
{
    /// <summary>
    /// The settings window of one encoder: the pages added with AddSetting are listed by their
    /// captions on the left and the chosen page is shown on the right. OK saves every page,
    /// Cancel cancels every page.
    /// </summary>
    public class FrmMI2Settings : ObmenoForm
    {
        /// <summary>
        /// Holds the same pages as the list box, in the same order; the OK and Cancel handlers walk
        /// this list rather than the list box items.
        /// </summary>
        private readonly List<FrmMI2SettingsBase> _pages = new List<FrmMI2SettingsBase>();

        private MtsButton cmdOK;
        private MtsButton cmdCancel;
        private ObmenoListBox lbMenu;
        private MtsPanel pnlControls;

        public FrmMI2Settings(IObmenoLanguageProvider lang, IIngestManager mng, ISecurityController sec)
        {
            InitializeComponent();
            // With no language provider the buttons keep the texts set in InitializeComponent.
            if (lang != null)
            {
                this.cmdOK.Text = lang.GetStatement("General", "OK");
                this.cmdCancel.Text = lang.GetStatement("General", "Cancel");
            }
        }

        private void InitializeComponent()
        {
            this.cmdOK = new MtsButton();
            this.cmdCancel = new MtsButton();
            this.lbMenu = new ObmenoListBox();
            this.pnlControls = new MtsPanel();
            base.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdOK.Image = Resources.dialog_apply;
            this.cmdOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdOK.Location = new Point(624, 690);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(85, 25);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "OK";
            this.cmdOK.TextAlign = ContentAlignment.MiddleRight;
            this.cmdOK.Click += new EventHandler(this.btnOk_OnClick);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdCancel.Image = Resources.dialog_cancel;
            this.cmdCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdCancel.Location = new Point(715, 690);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(85, 25);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.TextAlign = ContentAlignment.MiddleRight;
            this.cmdCancel.Click += new EventHandler(this.btnCancel_OnClick);
            // 
            // lbMenu
            // 
            this.lbMenu.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbMenu.BorderStyle = BorderStyle.FixedSingle;
            this.lbMenu.DisplayMember = "Caption";
            this.lbMenu.IntegralHeight = false;
            this.lbMenu.Location = new Point(8, 12);
            this.lbMenu.Name = "lbMenu";
            this.lbMenu.Size = new Size(226, 668);
            this.lbMenu.TabIndex = 0;
            this.lbMenu.SelectedIndexChanged += new EventHandler(this.lbMenu_SelectedIndexChanged);
            // 
            // pnlControls
            // 
            this.pnlControls.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlControls.Location = new Point(240, 12);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Size = new Size(560, 668);
            this.pnlControls.TabIndex = 1;
            // 
            // FrmMI2Settings
            // 
            base.ClientSize = new Size(810, 720);
            base.ControlBox = false;
            base.Controls.Add(this.pnlControls);
            base.Controls.Add(this.cmdOK);
            base.Controls.Add(this.cmdCancel);
            base.Controls.Add(this.lbMenu);
            this.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 162);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmMI2Settings";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds a page; the pages are listed in the order they are added.
        /// </summary>
        public void AddSetting(FrmMI2SettingsBase page)
        {
            // A form has to be non-top-level to be added to the panel as a child control, and Fill
            // makes it take the panel's whole area.
            page.TopLevel = false;
            page.Dock = DockStyle.Fill;
            this._pages.Add(page);
            // The list box shows each page by its Caption property, as DisplayMember selects.
            this.lbMenu.Items.Add(page);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Selecting index 0 raises SelectedIndexChanged, which puts the first page in the
            // panel; with no pages the panel stays empty.
            if (this.lbMenu.Items.Count > 0)
            {
                this.lbMenu.SelectedIndex = 0;
            }
        }

        private void lbMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first leaves at most one page in the panel; Clear detaches the old page
            // without disposing it, so it still exists for Save or CancelChanges.
            this.pnlControls.Controls.Clear();
            var page = this.lbMenu.SelectedItem as FrmMI2SettingsBase;
            if (page != null)
            {
                this.pnlControls.Controls.Add(page);
                // An embedded form stays hidden until it is made visible.
                page.Visible = true;
            }
        }

        private void btnOk_OnClick(object sender, EventArgs e)
        {
            foreach (FrmMI2SettingsBase page in this._pages)
            {
                // Pages that do not implement IFrmMI2SettingsBase are skipped.
                var settingsPage = page as IFrmMI2SettingsBase;
                if (settingsPage != null)
                {
                    settingsPage.Save();
                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_OnClick(object sender, EventArgs e)
        {
            foreach (FrmMI2SettingsBase page in this._pages)
            {
                var settingsPage = page as IFrmMI2SettingsBase;
                if (settingsPage != null)
                {
                    settingsPage.CancelChanges();
                }
            }
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
