/*
 * Builds and tracks the panels docked inside the main window. The constructor creates one form per
 * enabled panel, wraps each in a ChildManagerItem and passes it to AddItem. AddItem docks group 0
 * into the main form's TopTab and group 1 into its BottomTab, and records every item in one list.
 * Captions come from the language provider, with English fallbacks. The indexers and Items read
 * that list, either by group or by fixed Name. Suicide clears the main form reference, so AddItem
 * and EditItem must not be called after it.
 */
using System.Collections;
using System.Windows.Forms;
using Ingest.Services.UI;
using SyvoRix.Forms.BatchCapture;
using SyvoRix.Forms.Files;
using SyvoRix.Forms.Metadata;
using SyvoRix.Forms.Output;
using SyvoRix.Forms.Preview;
using SyvoRix.Forms.Report;
using SyvoRix.Forms.Scheduler;
using MI2Database;
using Engine;
using Engine.Encoding;
using Engine.Resource;
using Engine.Security;
using Engine.Utility.Language;

namespace SyvoRix.Forms
{
  public class ChildManager
  {
    private FrmMain m_oFrmMain;
    /// <summary>
    /// Holds every ChildManagerItem in the order it was added, across both groups; it is the only
    /// record the lookups read.
    /// </summary>
    private ArrayList m_arItems;
    private string m_strPreview;
    private string m_strReport;
    private string m_strFiles;
    private string m_strOutput;
    private string m_strBatchCapture;
    private string m_strScheduler;
    private string m_strStringMetadata;
    private string m_strStringBatchRecorder;
    private string m_strTapeRecorder;
    private IIngestManager m_oIngestManager;
    private IReportRepository m_oReportRep;
    private IFileRepository m_oFileRep;
    private IObmenoLanguageProvider m_oLangProvider;
    private IIngestEncoderFactory m_oEncoderFactory;
    private IUserInterfaceService m_oUIService;
    private ISecurityController m_oSecurityController;

    public ChildManager(FrmMain _frmMain,
      IObmenoLanguageProvider lang,
      IReportRepository reportRep,
      IFileRepository fileRep,
      IIngestEncoderFactory encFactory,
      IIngestManager mng,
      IUserInterfaceService uiServ,
      ISecurityController sec)
    {
      // These English captions are fallbacks only: m_ReloadLanguage below overwrites all of them
      // unless the language provider is null.
      m_strPreview = "Preview";
      m_strReport = "Report";
      m_strFiles = "Files";
      m_strOutput = "Output";
      m_strBatchCapture = "Batch Capture";
      m_strScheduler = "Scheduler";
      m_strStringMetadata = "Metadata";
      // The Recorder panel (the tape recorder) shows m_strTapeRecorder.
      m_strTapeRecorder = "Tape Recorder";
      m_strStringBatchRecorder = "Batch Recorder";
        // Dependencies are stored before m_ReloadLanguage runs and before any form is created,
        // because both read these fields and AddItem needs m_oFrmMain.
        this.m_oFrmMain = _frmMain;
      this.m_oLangProvider = lang;
      this.m_oReportRep = reportRep;
      this.m_oFileRep = fileRep;
      this.m_oEncoderFactory = encFactory;
      this.m_oIngestManager = mng;
      this.m_oUIService = uiServ;
      this.m_oSecurityController = sec;
      this.m_arItems = new ArrayList();
      // Captions must be loaded before any item is built, since each item copies its string into
      // Text at creation and that copy is never refreshed.
      this.m_ReloadLanguage();
      // Preview is the only group 0 item and is always created, so it always fills the top area.
      ChildManager.ChildManagerItem _item1 = new ChildManager.ChildManagerItem();
      _item1.FrmBase = (FrmBase) new FrmPreview(_frmMain, this.m_oLangProvider, this.m_oIngestManager, this.m_oEncoderFactory, this.m_oUIService);
      _item1.FrmBase.ImageSmall = MI2ResourceManager.FromResourcePath("New_32pxls_2.png");
      _item1.GroupIndex = 0;
      _item1.Name = "Preview";
      _item1.Text = this.m_strPreview;
      _item1.Active = true;
      this.AddItem(_item1);
      // Optional panels are added only when their setting is on, and the sequence of AddItem calls
      // sets the order in which they reach BottomTab.AddTab.
      if (this.m_oIngestManager.ApplicationSettings.General.LoadReport)
      {
        ChildManager.ChildManagerItem _item2 = new ChildManager.ChildManagerItem();
        _item2.FrmBase = (FrmBase) new FrmReport(this.m_oFrmMain, this.m_oLangProvider, this.m_oReportRep, this.m_oIngestManager);
        _item2.FrmBase.ImageSmall = MI2ResourceManager.FromResourcePath("NewViewDetails_32pxls.png");
        _item2.GroupIndex = 1;
        _item2.Name = "Report";
        _item2.Text = this.m_strReport;
        _item2.Active = true;
        this.AddItem(_item2);
      }
      if (this.m_oIngestManager.ApplicationSettings.General.LoadFilesList)
      {
        ChildManager.ChildManagerItem _item2 = new ChildManager.ChildManagerItem();
        _item2.FrmBase = (FrmBase) new FrmFiles(this.m_oFrmMain, this.m_oLangProvider, this.m_oReportRep, this.m_oFileRep, this.m_oIngestManager, this.m_oUIService);
        _item2.FrmBase.ImageSmall = MI2ResourceManager.FromResourcePath("Filelist_32px.png");
        _item2.GroupIndex = 1;
        _item2.Name = "Files";
        _item2.Text = this.m_strFiles;
        _item2.Active = true;
        this.AddItem(_item2);
      }
      ChildManager.ChildManagerItem _item3 = new ChildManager.ChildManagerItem();
      _item3.FrmBase = (FrmBase) new FrmOutput(this.m_oFrmMain, this.m_oLangProvider, this.m_oIngestManager, this.m_oEncoderFactory, this.m_oUIService);
      _item3.FrmBase.ImageSmall = MI2ResourceManager.FromResourcePath("Output_32pxls.png");
      _item3.GroupIndex = 1;
      _item3.Name = "Output";
      _item3.Text = this.m_strOutput;
      _item3.Active = true;
      this.AddItem(_item3);
      // From here on the items leave Active at its default of false, while the four items above
      // set it to true.
      if (this.m_oIngestManager.ApplicationSettings.General.LoadBatchCapture)
      {
        ChildManager.ChildManagerItem _item2 = new ChildManager.ChildManagerItem();
        _item2.FrmBase = (FrmBase) new FrmBatchCaptureEx(this.m_oFrmMain, this.m_oLangProvider, this.m_oIngestManager, this.m_oUIService, this.m_oSecurityController);
        _item2.FrmBase.ImageSmall = MI2ResourceManager.FromResourcePath("NewBatchCapture_32pxls.png");
        _item2.GroupIndex = 1;
        _item2.Name = "Batch Capture";
        _item2.Text = this.m_strBatchCapture;
        this.AddItem(_item2);
      }
      // Scheduler also needs GetMainType() to return 1; with any other value it is skipped even
      // when its setting is on.
      if (this.m_oIngestManager.ApplicationSettings.General.LoadScheduler && this.m_oIngestManager.GetMainType() == 1)
      {
        ChildManager.ChildManagerItem _item2 = new ChildManager.ChildManagerItem();
        _item2.FrmBase = (FrmBase) new FrmScheduler(this.m_oFrmMain, this.m_oLangProvider, this.m_oReportRep, this.m_oIngestManager, this.m_oUIService, this.m_oSecurityController);
        _item2.FrmBase.ImageSmall = MI2ResourceManager.FromResourcePath("Scheduler_32pxls.png");
        _item2.GroupIndex = 1;
        _item2.Name = "Scheduler";
        _item2.Text = this.m_strScheduler;
        this.AddItem(_item2);
      }
      if (this.m_oIngestManager.ApplicationSettings.General.LoadMetadata)
      {
        ChildManager.ChildManagerItem _item2 = new ChildManager.ChildManagerItem();
        _item2.FrmBase = (FrmBase) new FrmMetadata(this.m_oFrmMain, this.m_oLangProvider, this.m_oIngestManager, this.m_oEncoderFactory, this.m_oUIService);
        _item2.FrmBase.ImageSmall = MI2ResourceManager.FromResourcePath("Meta_data.png");
        _item2.GroupIndex = 1;
        _item2.Name = "Metadata";
        _item2.Text = this.m_strStringMetadata;
        this.AddItem(_item2);
      }
     
      if (this.m_oIngestManager.ApplicationSettings.General.LoadBatchRecorder && this.m_oIngestManager.GetMainType() == 1)
      {
        ChildManager.ChildManagerItem _item2 = new ChildManager.ChildManagerItem();
        _item2.FrmBase = (FrmBase) new FrmTapeRecord(this.m_oFrmMain, this.m_oLangProvider, this.m_oReportRep, this.m_oIngestManager, this.m_oUIService);
        _item2.FrmBase.ImageSmall = MI2ResourceManager.FromResourcePath("TapeRecord_32pxls.png");
        _item2.GroupIndex = 1;
        // This item is looked up by this[string] as "Recorder", not by its caption or by the
        // setting's name.
        _item2.Name = "Recorder";
        _item2.Text = this.m_strTapeRecorder;
        this.AddItem(_item2);
      }
    }

    /// <summary>
    /// Replaces each caption with the provider's statement for a section and key; with no provider,
    /// the English defaults stay.
    /// </summary>
    private void m_ReloadLanguage()
    {
      IObmenoLanguageProvider langProvider = this.m_oLangProvider;
      if (langProvider == null)
        return;
      this.m_strPreview = langProvider.GetStatement("Windows", "Preview");
      this.m_strReport = langProvider.GetStatement("Windows", "Report");
      this.m_strFiles = langProvider.GetStatement("Windows", "Files");
      this.m_strOutput = langProvider.GetStatement("Windows", "Output");
      // Batch Capture and the batch recorder string come from the Global section, and the rest
      // come from Windows.
      this.m_strBatchCapture = langProvider.GetStatement("Global", "Batch Capture");
      this.m_strTapeRecorder = langProvider.GetStatement("Windows", "Tape Recorder");
      this.m_strScheduler = langProvider.GetStatement("Windows", "Scheduler");
      this.m_strStringMetadata = langProvider.GetStatement("Windows", "Metadata");
      this.m_strStringBatchRecorder = langProvider.GetStatement("Global", "ToolTip-titleTapeRecorder");
    }

    /// <summary>
    /// Drops the main form reference first, then lets each child form release its own references;
    /// the item list itself is kept. Always returns true.
    /// </summary>
    public bool Suicide()
    {
      this.m_oFrmMain = (FrmMain) null;
      foreach (ChildManager.ChildManagerItem childManagerItem in this.m_arItems)
        childManagerItem.FrmBase.Suicide();
      return true;
    }

    /// <summary>
    /// Returns a fresh array copied from the list in insertion order, or null (not an empty array)
    /// when there are no items.
    /// </summary>
    public ChildManager.ChildManagerItem[] Items
    {
      get
      {
        if (this.m_arItems.Count == 0)
          return (ChildManager.ChildManagerItem[]) null;
        ChildManager.ChildManagerItem[] numArray = new ChildManager.ChildManagerItem[this.m_arItems.Count];
        for (int index = 0; index < this.m_arItems.Count; ++index)
          numArray[index] = (ChildManager.ChildManagerItem) this.m_arItems[index];
        return numArray;
      }
    }

    /// <summary>
    /// Counts matches in a first pass to size the array, then fills it in a second pass, keeping
    /// insertion order. With no match it returns an empty array, unlike Items. For example, if
    /// Preview, Report and Output are loaded, this[1] yields Report and Output.
    /// </summary>
    public ChildManager.ChildManagerItem[] this[int _groupIndex]
    {
      get
      {
        int index1 = 0;
        for (int index2 = 0; index2 < this.m_arItems.Count; ++index2)
        {
          if (((ChildManager.ChildManagerItem) this.m_arItems[index2]).GroupIndex == _groupIndex)
            ++index1;
        }
        ChildManager.ChildManagerItem[] numArray = new ChildManager.ChildManagerItem[index1];
        int index3 = 0;
        for (int index2 = 0; index2 < this.m_arItems.Count; ++index2)
        {
          if (((ChildManager.ChildManagerItem) this.m_arItems[index2]).GroupIndex == _groupIndex)
            numArray[index3++] = (ChildManager.ChildManagerItem) this.m_arItems[index2];
        }
        return numArray;
      }
    }

    /// <summary>
    /// Returns the form of the first item whose Name equals _name by case-sensitive comparison, or
    /// null when none does. Names are the fixed strings set in the constructor, not the translated
    /// captions.
    /// </summary>
    public FrmBase this[string _name]
    {
      get
      {
        for (int index = 0; index < this.m_arItems.Count; ++index)
        {
          if (((ChildManager.ChildManagerItem) this.m_arItems[index]).Name == _name)
            return ((ChildManager.ChildManagerItem) this.m_arItems[index]).FrmBase;
        }
        return (FrmBase) null;
      }
    }

    /// <summary>
    /// Docks the form according to GroupIndex, then stores the item. Any group other than 0 or 1,
    /// such as the default -1, is stored without being shown.
    /// </summary>
    public void AddItem(ChildManager.ChildManagerItem _item)
    {
      if (_item.GroupIndex == 0)
      {
        // TopLevel must be turned off before a form can be added as a child control.
        _item.FrmBase.TopLevel = false;
        _item.FrmBase.Dock = DockStyle.Fill;
        _item.FrmBase.Dock = DockStyle.Fill;
        _item.FrmBase.Visible = true;
        this.m_oFrmMain.TopTab.Controls.Add((Control) _item.FrmBase);
        // BringToFront puts this form above earlier group 0 children in the TopTab z-order, so the
        // newest one is the visible one.
        _item.FrmBase.BringToFront();
      }
      else if (_item.GroupIndex == 1)
      {
        _item.FrmBase.TopLevel = false;
        _item.FrmBase.Dock = DockStyle.Fill;
        // Bottom items become tabs that show the item's Text and the form's ImageSmall.
        this.m_oFrmMain.BottomTab.AddTab((Control) _item.FrmBase, _item.Text, _item.FrmBase.ImageSmall);
      }
      this.m_arItems.Add((object) _item);
    }

    /// <summary>
    /// Docks the new item the same way AddItem does and puts it in place of the item at _position.
    /// The replaced item's form is not taken off TopTab or BottomTab, and the tab added here gets
    /// no image.
    /// </summary>
    public void EditItem(ChildManager.ChildManagerItem _item, int _position)
    {
      if (_item.GroupIndex == 0)
      {
        _item.FrmBase.TopLevel = false;
        _item.FrmBase.Dock = DockStyle.Fill;
        _item.FrmBase.Dock = DockStyle.Fill;
        _item.FrmBase.Visible = true;
        this.m_oFrmMain.TopTab.Controls.Add((Control) _item.FrmBase);
        _item.FrmBase.BringToFront();
      }
      else if (_item.GroupIndex == 1)
      {
        _item.FrmBase.TopLevel = false;
        _item.FrmBase.Dock = DockStyle.Fill;
        this.m_oFrmMain.BottomTab.AddTab((Control) _item.FrmBase, _item.Text);
      }
      // _position must lie in 0..Count-1, or RemoveAt throws; by that point the form has already
      // been docked.
      this.m_arItems.RemoveAt(_position);
      this.m_arItems.Insert(_position, (object) _item);
    }

    /// <summary>
    /// Removes only the list entry, and nothing happens if the item is absent; its form stays
    /// docked where AddItem put it.
    /// </summary>
    public void RemoveItem(ChildManager.ChildManagerItem _item)
    {
      this.m_arItems.Remove((object) _item);
    }

    /// <summary>
    /// Focuses the group 1 form that is the same object as the current bottom tab's Tag; other
    /// forms are left as they are.
    /// </summary>
    public void SetFocusOnBottom()
    {
      foreach (ChildManager.ChildManagerItem childManagerItem in this.m_arItems)
      {
        if (childManagerItem.GroupIndex == 1 && childManagerItem.FrmBase == (FrmBase) this.m_oFrmMain.BottomTab.CurrentTab.Tag)
          childManagerItem.FrmBase.Focus();
      }
    }

    internal void SelectBottomTab(FrmBase _frmBase)
    {
      this.m_oFrmMain.BottomTab.Selected = (Control) _frmBase;
    }

    public class ChildManagerItem
    {
      public FrmBase FrmBase;
      public int GroupIndex;
      private bool m_bActive;
      public string Text;
      public string Name;

      public ChildManagerItem()
      {
        // -1 matches neither group, so an item whose GroupIndex is never set is kept by AddItem
        // but not docked.
        this.GroupIndex = -1;
      }

      public bool Active
      {
        get
        {
          return this.m_bActive;
        }
        set
        {
          this.m_bActive = value;
        }
      }
    }
  }
}
