/*
 * A settings dialog that lists registered page extensions on the left and shows the selected
 * extension's page in the right-hand panel. Callers add extensions with AddSetting and then call
 * Reload, which translates the buttons and fills the list. Each page is created the first time it
 * is selected and cached against its extension. OK asks every created page to apply its changes
 * and closes only if all succeed. Cancel asks every created page to discard its changes, then
 * closes.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using Engine.Utility.Language;
using Engine.Security;
using Engine.Forms.Settings;
using SyvoRix.Properties;
using Engine;
using Ingest.Services;
using Ingest.Services.UI;
using Elnenor.Forms;
using Elnenor.Forms.Controls;

#endregion

namespace SyvoRix.Forms
{
    public class FrmExtensibleSettings : ObmenoForm
    {
        /// <summary>
        /// Maps each extension to its page. The value stays null until the page is first shown, so
        /// ApplyChanges and CancelChanges skip pages the user never opened.
        /// </summary>
        private Dictionary<IApplicationSettingsPageExtension, IApplicationSettingsPage> _pages;

        public FrmExtensibleSettings( IObmenoLanguageProvider lang, IIngestManager _encoderManager, ISecurityController sec)
        {
            _lang = lang;
            this._encoderManager = _encoderManager;
            _security = sec;

            _pages = new Dictionary<IApplicationSettingsPageExtension, IApplicationSettingsPage>();

            InitializeComponent();
        }

        /// <summary>
        /// Run this after the AddSetting calls. FillMenu appends without clearing the list, so
        /// calling Reload twice lists every extension twice.
        /// </summary>
        internal void Reload()
        {
            ApplyLanguage();
            FillMenu();
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FrmExtensibleSettings));
            this.cmdOK = new MtsButton();
            this.cmdCancel = new MtsButton();
            this.lbMenu = new ObmenoListBox();
            this.pnlControls = new MtsPanel();
            base.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.cmdOK.Cursor = Cursors.Default;
            this.cmdOK.Image = Resources.dialog_apply;
            this.cmdOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdOK.Location = new System.Drawing.Point(0x270, 0x266);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(0x55, 0x19);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "OK";
            this.cmdOK.TextAlign = ContentAlignment.MiddleRight;
            this.cmdOK.Click += new System.EventHandler(this.btnOk_OnClick);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.cmdCancel.Cursor = Cursors.Default;
            this.cmdCancel.Image = Resources.dialog_cancel;
            this.cmdCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdCancel.Location = new System.Drawing.Point(0x2cb, 0x266);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(0x55, 0x19);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.TextAlign = ContentAlignment.MiddleRight;
            this.cmdCancel.Click += new System.EventHandler(this.btnCancel_OnClick);
            // 
            // lbMenu
            // 
            this.lbMenu.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left));
            this.lbMenu.BorderStyle = BorderStyle.FixedSingle;
            this.lbMenu.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0xa2);
            this.lbMenu.IntegralHeight = false;
            this.lbMenu.ItemHeight = 0x10;
            this.lbMenu.Location = new System.Drawing.Point(8, 12);
            this.lbMenu.Name = "lbMenu";
            this.lbMenu.Size = new System.Drawing.Size(0xe2, 0x250);
            this.lbMenu.TabIndex = 0;
            this.lbMenu.SelectedIndexChanged += new System.EventHandler(this.lbMenu_SelectedIndexChanged);
            // 
            // pnlControls
            // 
            this.pnlControls.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pnlControls.Location = new System.Drawing.Point(240, 12);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Size = new System.Drawing.Size(560, 592);
            this.pnlControls.TabIndex = 1;
            // 
            // FrmExtensibleSettings
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            base.ClientSize = new System.Drawing.Size(810, 0x289);
            base.ControlBox = false;
            base.Controls.Add(this.pnlControls);
            base.Controls.Add(this.cmdOK);
            base.Controls.Add(this.cmdCancel);
            base.Controls.Add(this.lbMenu);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0xa2);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmExtensibleSettings";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";

            this.ResumeLayout(false);
        }

        private MtsButton cmdOK;

        private MtsButton cmdCancel;

        private ObmenoListBox lbMenu;

        private MtsPanel pnlControls;

        private IObmenoLanguageProvider _lang;

        private IIngestManager _encoderManager;

        private ISecurityController _security;

        private void ApplyLanguage()
        {
            if (_lang == null)
            {
                return;
            }
            this.cmdOK.Text = _lang.GetStatement("General", "OK");
            this.cmdCancel.Text = _lang.GetStatement("General", "Cancel");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.lbMenu.SelectedIndex = 0;
        }

        public void AddSetting(IApplicationSettingsPageExtension pageExt)
        {
            // Stores a null page so the page is built on demand. Dictionary.Add throws if the same
            // extension is added twice.
            this._pages.Add(pageExt, null);
        }

        #region SettingsPageItem

        /// <summary>
        /// Wraps an extension for the list box, which shows each item's ToString, so the
        /// extension's Text becomes the visible label.
        /// </summary>
        private class SettingsPageItem
        {
            public IApplicationSettingsPageExtension PageExtension;

            public SettingsPageItem(IApplicationSettingsPageExtension e)
            {
                PageExtension = e;
            }

            public override string ToString()
            {
                if (PageExtension != null)
                {
                    return PageExtension.Text;
                }
                else
                {
                    return base.ToString();
                }
            }
        }

        #endregion

        private void FillMenu()
        {
            foreach (IApplicationSettingsPageExtension pageExt in _pages.Keys)
            {
                var e = new SettingsPageItem(pageExt);
                this.lbMenu.Items.Add(e);
            }
        }

        private SettingsPageItem _currentItem;

        private void ShowPage(SettingsPageItem e)
        {
            if (e == null)
            {
                this.pnlControls.Controls.Clear();
                return;
            }

            IApplicationSettingsPage page = null;
            // Reusing the cached page keeps its unsaved edits when the user switches between
            // entries.
            if (this._pages[e.PageExtension] != null)
            {
                page = this._pages[e.PageExtension];
            }
            else
            {
                page = e.PageExtension.CreatePage();
                _pages[e.PageExtension] = page;

                var pageControl = (Control)page;
                pageControl.Dock = DockStyle.Fill;
            }

            // The security page needs either the "_MAIN_SETTINGS" check or the per-form check to
            // pass. If both fail, the previous item is reselected and this page is not shown. The
            // page has already been created and cached at this point, so OK still calls its
            // ApplyChanges.
            if (page is FrmMI2SecuritySettings)
            {
                var result = this._security.CheckOperation("_MAIN_SETTINGS");
                if (result != MISecurityResult.OK && this._security.CheckOperation(this, null, null, true) != MISecurityResult.OK)
                {
                    this.lbMenu.SelectedItem = _currentItem;
                    return;
                }
            }

            // Updated only once the page is allowed, so a refused selection can fall back to it.
            _currentItem = e;
            var control = (Control)page;
            var form = control as Form;
            if (form != null)
            {
                // A Form must stop being top-level before it can be hosted as a child control in
                // the panel.
                form.TopLevel = false;
            }

            control.Visible = true;
            control.Dock = DockStyle.Fill;
            // Removes the previous page from the panel but does not discard it: it stays in _pages
            // with its state.
            this.pnlControls.Controls.Clear();
            this.pnlControls.Controls.Add(control);
        }

        private bool ApplyChanges()
        {
            this.Cursor = Cursors.WaitCursor;

            bool result = true;

            foreach (IApplicationSettingsPage page in this._pages.Values)
            {
                if (page != null)
                {
                    try
                    {
                        // With &=, one false result makes the overall result false while later
                        // pages still apply. An exception instead shows its message and breaks the
                        // loop, so the remaining pages are not applied.
                        result &= page.ApplyChanges();
                    }
                    catch (Exception exc)
                    {
                        ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(exc.Message, MessageBoxIcon.Hand);
                        result = false;
                        break;
                    }
                }
            }

            this.Cursor = Cursors.Default;

            return result;
        }

        private void CancelChanges()
        {
            foreach (IApplicationSettingsPage page in this._pages.Values)
            {
                if (page != null)
                {
                    try
                    {
                        page.CancelChanges();
                    }
                    catch (Exception exc)
                    {
                        ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(exc.Message, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        private void btnOk_OnClick(object o, EventArgs e)
        {
            // If any page reports failure, the dialog stays open so the user can correct the
            // input.
            if (this.ApplyChanges())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btnCancel_OnClick(object o, EventArgs e)
        {
            CancelChanges();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void lbMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes made while the form is hidden are ignored.
            if (!this.Visible)
            {
                return;
            }

            if (this.lbMenu.SelectedItem != null)
            {
                this.ShowPage((SettingsPageItem)this.lbMenu.SelectedItem);
            }
            else
            {
                // With no selection, the panel is cleared.
                this.ShowPage(null);
            }
        }
    }
}
