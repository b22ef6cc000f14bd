/*
 * A scheduler panel for the current encoder: a list tab and a timeline tab on the left, and a
 * vertical toolbar on the right for inserting, editing, deleting, loading and saving schedule
 * items, toggling scheduling and locking access. The ingest manager's encoder events attach the
 * panel to one encoder at a time and subscribe to that encoder's scheduler events. Security
 * controller events recompute m_accessDenied, which gates insert, edit, delete and load. The
 * toolbar sits in Panel2 of the split container, which is enabled only while an encoder is bound,
 * so its handlers use m_CurrentEncoder without null checks.
 */
using Engine;
using Engine.Controls;
using Engine.Forms.Scheduler;
using Engine.Security;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Scheduler;
using Ingest.Services.UI;
using MI2Database;
using Elnenor.Forms;
using SyvoRix.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SyvoRix.Forms.Scheduler
{
	public class FrmScheduler : FrmBase
	{
		private SplitContainer splitContainerEditor;
		private ToolStrip toolStripScheduler;
		private ToolStripButton tsbLoadScheduler;
		private ToolStripButton tsbSaveScheduler;

		private ToolStripButton tsbScheduling;

		private ToolStripButton tsbLock;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripSeparator toolStripSeparator2;

		private ToolStripButton tsbEditSchedule;

		private ToolStripButton tsbDeleteSchedule;

		private ToolStripButton tsbInsertSchedule;

		private IContainer components;

		/// <summary>
		/// Set only by EvaluateSecurityRight; while true, CheckProtection blocks insert, edit,
		/// delete and load.
		/// </summary>
		private bool m_accessDenied;

		private string m_sLockTitle;

		private string m_sUnlockTitle;

		private string m_sSchedulingActivatedStatement;

		private string m_sSchedulingDeactivatedStatement;

		private CtrlSchedulerList ctrlSchedulerList;

		private CtrlTimeLine ctrlTimeLine;

		private TabControl tabControl;

		private TabPage tabPageList;

		private TabPage tabPageTimeLine;

		private IObmenoLanguageProvider m_provider;

		private IReportRepository m_reportRep;

		private IIngestManager m_manager;

		private IUserInterfaceService m_UIService;

		private ISecurityController m_SC;

		/// <summary>
		/// Indexed by position: 0 and 1 are the scheduler passive and active images, and 2 and 3
		/// are the locked and unlocked images, as filled in the constructor.
		/// </summary>
		private List<Image> m_ButtonImages;

		private delegate void IndexColorAction(int _index, Color _color);

		/// <summary>
		/// Null when no encoder is bound.
		/// </summary>
		private ICaptureScheduler CurrentSheduler => m_CurrentEncoder?.Scheduler;

		/// <summary>
		/// On the list tab, the first selected row's index is looked up in the scheduler's Items.
		/// It gives null when no row is selected or the index is past the end, for example row 3 of
		/// a 3-item list. On any other tab, the timeline's own selection is returned.
		/// </summary>
		private ScheduleItem SelectedSheduleItem
		{
			get
			{
				if (tabControl.SelectedTab == tabPageList)
				{
					if (ctrlSchedulerList.SelectedRows.Count == 0)
					{
						return null;
					}
					int index = ctrlSchedulerList.SelectedRows[0].Index;
					if (index >= CurrentSheduler.Items.Count)
					{
						return null;
					}
					return CurrentSheduler.Items[index];
				}
				return ctrlTimeLine.SelectedItem;
			}
		}

		/// <summary>
		/// ORs one extra style flag onto the base parameters so that every style the base form sets
		/// is kept.
		/// </summary>
		protected override CreateParams CreateParams
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CreateParams createParams = base.CreateParams;
				createParams.Style |= 268435456;
				return createParams;
			}
		}

		/// <summary>
		/// The order matters: the controls must exist before the list and timeline are added to
		/// their tab pages, and m_ButtonImages must be filled before EvaluateSecurityRight indexes
		/// it. The handle is created before any event is subscribed, so OnActivationChanged can
		/// marshal through Invoke even before the form is shown. The English strings set first are
		/// kept only when no language provider is given.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FrmScheduler(FrmMain _frmMain, IObmenoLanguageProvider lang, IReportRepository reportRep, IIngestManager mng, IUserInterfaceService uiServ, ISecurityController sec)
			: base(_frmMain)
		{
			m_sLockTitle = "Lock";
			m_sUnlockTitle = "Unlock";
			m_sSchedulingActivatedStatement = "Scheduling is activated.\nA new captured file is recorded for every schedule.";
			m_sSchedulingDeactivatedStatement = "Scheduling is not activated.\nNo new captured file is recorded for schedules.";
			this.m_provider = lang;
			this.m_reportRep = reportRep;
			m_manager = mng;
			m_UIService = uiServ;
			m_SC = sec;
			InitializeComponent();
			toolStripScheduler.Renderer = new ElnenorToolStripRender();
			m_ButtonImages = new List<Image>(4);
			m_ButtonImages.Add(Resources.scheduler_passive);
			m_ButtonImages.Add(Resources.scheduler_active);
			m_ButtonImages.Add(Resources.locked);
			m_ButtonImages.Add(Resources.unlocked);
			SetupScheduleList();
			SetupScheduleTimeLine();
			InitLanguage();
			EvaluateSecurityRight();
			this.CreateHandle();
			m_manager.OnCurrentEncoderChanged += manager_OnCurrentEncoderChanged;
			m_manager.OnEncoderRemoved += manager_OnEncoderRemoved;
			m_SC.SettingsChanged += m_SC_SettingsChanged;
			m_SC.OperationChanged += m_SC_OperationChanged;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetupScheduleList()
		{
			ctrlSchedulerList = new CtrlSchedulerList();
			ctrlSchedulerList.Dock = DockStyle.Fill;
			tabPageList.Controls.Add(ctrlSchedulerList);
			// Activating a row opens the same edit dialog as the edit button.
			ctrlSchedulerList.RowActivated += delegate
			{
				tsbEdit_Click(null, null);
			};
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetupScheduleTimeLine()
		{
			ctrlTimeLine = new CtrlTimeLine();
			ctrlTimeLine.Dock = DockStyle.Fill;
			ctrlTimeLine.ItemDoubleClick += CtrlTimeLine_ItemDoubleClick;
			tabPageTimeLine.Controls.Add(ctrlTimeLine);
		}

		/// <summary>
		/// Replaces the default English texts when a provider is present; the lock and unlock
		/// titles read here are used later by EvaluateSecurityRight.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitLanguage()
		{
			IObmenoLanguageProvider provider = m_provider;
			if (provider != null)
			{
				m_sSchedulingActivatedStatement = provider.GetStatement("FrmScheduler", "SCHEDULING_ACTIVATED");
				m_sSchedulingDeactivatedStatement = provider.GetStatement("FrmScheduler", "SCHEDULING_DEACTIVATED");
				tabPageList.Text = provider.GetStatement("FrmScheduler", "List");
				tabPageTimeLine.Text = provider.GetStatement("FrmScheduler", "MI2_SCHEDULER_TIMELINE");
				m_sLockTitle = provider.GetStatement("VSX_Common", "Lock");
				m_sUnlockTitle = provider.GetStatement("VSX_Common", "Unlock");
				tsbLock.ToolTipText = provider.GetStatement("VSX_Common", "Lock schedule");
				tsbLoadScheduler.ToolTipText = provider.GetStatement("VSX_Common", "Load");
				tsbSaveScheduler.ToolTipText = provider.GetStatement("VSX_Common", "Save");
				tsbEditSchedule.ToolTipText = provider.GetStatement("VSX_Common", "Edit schedule");
				tsbDeleteSchedule.ToolTipText = provider.GetStatement("VSX_Common", "Delete schedule");
				tsbInsertSchedule.ToolTipText = provider.GetStatement("VSX_Common", "Insert new schedule");
			}
		}

		/// <summary>
		/// Detaches only the two manager subscriptions made in the constructor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Suicide()
		{
			m_manager.OnCurrentEncoderChanged -= manager_OnCurrentEncoderChanged;
			m_manager.OnEncoderRemoved -= manager_OnEncoderRemoved;
		}

		/// <summary>
		/// Panel2 starts disabled, and the fixed splitter keeps the toolbar column width. The
		/// button named tsbScheduling runs tsbLock_Click, which locks or unlocks the operation. The
		/// button named tsbLock runs tsbScheduling_Click, which toggles scheduling and shows the
		/// active or passive image.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmScheduler));
			this.splitContainerEditor = new System.Windows.Forms.SplitContainer();
			this.tabControl = new Elnenor.Forms.Controls.MtsTabControl();
			this.tabPageList = new System.Windows.Forms.TabPage();
			this.tabPageTimeLine = new System.Windows.Forms.TabPage();
			this.toolStripScheduler = new System.Windows.Forms.ToolStrip();
			this.tsbScheduling = new System.Windows.Forms.ToolStripButton();
			this.tsbLock = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbLoadScheduler = new System.Windows.Forms.ToolStripButton();
			this.tsbSaveScheduler = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbEditSchedule = new System.Windows.Forms.ToolStripButton();
			this.tsbDeleteSchedule = new System.Windows.Forms.ToolStripButton();
			this.tsbInsertSchedule = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize) this.splitContainerEditor).BeginInit();
			this.splitContainerEditor.Panel1.SuspendLayout();
			this.splitContainerEditor.Panel2.SuspendLayout();
			this.splitContainerEditor.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.toolStripScheduler.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainerEditor
			// 
			this.splitContainerEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerEditor.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainerEditor.IsSplitterFixed = true;
			this.splitContainerEditor.Location = new System.Drawing.Point(0, 0);
			this.splitContainerEditor.Name = "splitContainerEditor";
			// 
			// splitContainerEditor.Panel1
			// 
			this.splitContainerEditor.Panel1.Controls.Add(this.tabControl);
			// 
			// splitContainerEditor.Panel2
			// 
			this.splitContainerEditor.Panel2.Controls.Add(this.toolStripScheduler);
			this.splitContainerEditor.Panel2.Enabled = false;
			this.splitContainerEditor.Size = new System.Drawing.Size(753, 325);
			this.splitContainerEditor.SplitterDistance = 723;
			this.splitContainerEditor.TabIndex = 137;
			// 
			// tabControl
			// 
			this.tabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControl.Controls.Add(this.tabPageList);
			this.tabControl.Controls.Add(this.tabPageTimeLine);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(723, 325);
			this.tabControl.TabIndex = 0;
			// 
			// tabPageList
			// 
			this.tabPageList.Location = new System.Drawing.Point(4, 26);
			this.tabPageList.Name = "tabPageList";
			this.tabPageList.Padding = new System.Windows.Forms.Padding(0);
			this.tabPageList.Size = new System.Drawing.Size(715, 295);
			this.tabPageList.TabIndex = 0;
			this.tabPageList.Text = "List";
			this.tabPageList.UseVisualStyleBackColor = true;
			// 
			// tabPageTimeLine
			// 
			this.tabPageTimeLine.Location = new System.Drawing.Point(4, 25);
			this.tabPageTimeLine.Name = "tabPageTimeLine";
			this.tabPageTimeLine.Padding = new System.Windows.Forms.Padding(0);
			this.tabPageTimeLine.Size = new System.Drawing.Size(715, 296);
			this.tabPageTimeLine.TabIndex = 1;
			this.tabPageTimeLine.Text = "Timeline";
			this.tabPageTimeLine.UseVisualStyleBackColor = true;
			// 
			// toolStripScheduler
			// 
			this.toolStripScheduler.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripScheduler.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripScheduler.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsbScheduling,
			this.tsbLock,
			this.toolStripSeparator1,
			this.tsbLoadScheduler,
			this.tsbSaveScheduler,
			this.toolStripSeparator2,
			this.tsbEditSchedule,
			this.tsbDeleteSchedule,
			this.tsbInsertSchedule});
			this.toolStripScheduler.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.toolStripScheduler.Location = new System.Drawing.Point(0, 0);
			this.toolStripScheduler.Name = "toolStripScheduler";
			this.toolStripScheduler.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStripScheduler.Size = new System.Drawing.Size(26, 325);
			this.toolStripScheduler.TabIndex = 136;
			this.toolStripScheduler.Text = "toolStrip1";
			// 
			// tsbScheduling
			// 
			this.tsbScheduling.AutoSize = false;
			this.tsbScheduling.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbScheduling.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbScheduling.Name = "tsbScheduling";
			this.tsbScheduling.Size = new System.Drawing.Size(24, 20);
			this.tsbScheduling.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsbScheduling.Click += new System.EventHandler(tsbLock_Click);
			// 
			// tsbLock
			// 
			this.tsbLock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbLock.ImageTransparentColor = System.Drawing.Color.White;
			this.tsbLock.Name = "tsbLock";
			this.tsbLock.Size = new System.Drawing.Size(24, 4);
			this.tsbLock.Text = "Lock";
			this.tsbLock.ToolTipText = "Lock schedule";
			this.tsbLock.Click += new System.EventHandler(tsbScheduling_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(24, 6);
			// 
			// tsbLoadScheduler
			// 
			this.tsbLoadScheduler.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbLoadScheduler.Image = global::SyvoRix.Properties.Resources.openfolder;
			this.tsbLoadScheduler.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbLoadScheduler.Name = "tsbLoadScheduler";
			this.tsbLoadScheduler.Size = new System.Drawing.Size(24, 20);
			this.tsbLoadScheduler.Text = "toolStripButton1";
			this.tsbLoadScheduler.ToolTipText = "Load";
			this.tsbLoadScheduler.Click += new System.EventHandler(LoadSchedule_Click);
			// 
			// tsbSaveScheduler
			// 
			this.tsbSaveScheduler.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbSaveScheduler.Image = global::SyvoRix.Properties.Resources.save;
			this.tsbSaveScheduler.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbSaveScheduler.Name = "tsbSaveScheduler";
			this.tsbSaveScheduler.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.tsbSaveScheduler.Size = new System.Drawing.Size(24, 20);
			this.tsbSaveScheduler.Text = "toolStripButton1";
			this.tsbSaveScheduler.ToolTipText = "Save";
			this.tsbSaveScheduler.Click += new System.EventHandler(SaveSchedule_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(24, 6);
			// 
			// tsbEditSchedule
			// 
			this.tsbEditSchedule.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbEditSchedule.Image = global::SyvoRix.Properties.Resources.edit;
			this.tsbEditSchedule.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbEditSchedule.Name = "tsbEditSchedule";
			this.tsbEditSchedule.Size = new System.Drawing.Size(24, 20);
			this.tsbEditSchedule.Text = "Edit";
			this.tsbEditSchedule.ToolTipText = "Edit schedule";
			this.tsbEditSchedule.Click += new System.EventHandler(tsbEdit_Click);
			// 
			// tsbDeleteSchedule
			// 
			this.tsbDeleteSchedule.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbDeleteSchedule.Image = global::SyvoRix.Properties.Resources.remove;
			this.tsbDeleteSchedule.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDeleteSchedule.Name = "tsbDeleteSchedule";
			this.tsbDeleteSchedule.Size = new System.Drawing.Size(24, 20);
			this.tsbDeleteSchedule.Text = "Delete";
			this.tsbDeleteSchedule.ToolTipText = "Delete schedule";
			this.tsbDeleteSchedule.Click += new System.EventHandler(tsbDelete_Click);
			// 
			// tsbInsertSchedule
			// 
			this.tsbInsertSchedule.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbInsertSchedule.Image = global::SyvoRix.Properties.Resources.add;
			this.tsbInsertSchedule.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInsertSchedule.Name = "tsbInsertSchedule";
			this.tsbInsertSchedule.Size = new System.Drawing.Size(24, 20);
			this.tsbInsertSchedule.Text = "Insert";
			this.tsbInsertSchedule.ToolTipText = "Insert new schedule";
			this.tsbInsertSchedule.Click += new System.EventHandler(tsbInsert_Click);
			// 
			// FrmScheduler
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(780, 325);
			this.Controls.Add(this.splitContainerEditor);
			this.Name = "FrmScheduler";
			this.TopLevel = false;
			this.Padding = new System.Windows.Forms.Padding(1);
			this.Controls.SetChildIndex(this.splitContainerEditor, 0);
			this.splitContainerEditor.Panel1.ResumeLayout(false);
			this.splitContainerEditor.Panel2.ResumeLayout(false);
			this.splitContainerEditor.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize) this.splitContainerEditor).EndInit();
			this.splitContainerEditor.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.toolStripScheduler.ResumeLayout(false);
			this.toolStripScheduler.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Acts only when the scheduler is off and the encoder is not in Scheduler mode. It asks
		/// the user first and, under active security, checks the mode operation before switching
		/// the mode. It never sets Scheduler.Enabled itself.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckModeAndEnableScheduler()
		{
			if (!m_CurrentEncoder.Scheduler.Enabled && m_CurrentEncoder.Mode != MI2EncoderRecordingMode.Scheduler)
			{
				if (DialogResult.Yes != m_UIService.MessageBox.Show(m_provider.GetStatement("VSX_Scheduler", "Switch the recording mode to scheduler?"), MessageBoxButtons.YesNo))
				{
					return;
				}
				if (m_SC.Settings.SecurityActive)
				{
					MISecurityResult mISecurityResult = m_SC.CheckOperation(this, "vss.encoder.mode", null, true);
					if (mISecurityResult != MISecurityResult.OK)
					{
						return;
					}
				}
				m_CurrentEncoder.Mode = MI2EncoderRecordingMode.Scheduler;
			}
		}

		/// <summary>
		/// With security off, the lock button is hidden and access is never denied. With it on, the
		/// button shows the locked image and title when the operation is refused, and the unlocked
		/// ones otherwise.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void EvaluateSecurityRight()
		{
			if (m_SC.Settings.SecurityActive)
			{
				if (m_SC.CheckOperation("vss.scheduler") != MISecurityResult.OK)
				{
					m_accessDenied = true;
					tsbScheduling.Text = m_sLockTitle;
					tsbScheduling.Image = m_ButtonImages[2];
				}
				else
				{
					m_accessDenied = false;
					tsbScheduling.Text = m_sUnlockTitle;
					tsbScheduling.Image = m_ButtonImages[3];
				}
				tsbScheduling.Visible = true;
			}
			else
			{
				m_accessDenied = false;
				tsbScheduling.Visible = false;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool CheckProtection()
		{
			if (m_accessDenied)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Draws a one-pixel frame on the outer edge; Width-1 and Height-1 keep the right and
		/// bottom lines inside the form, and the form's padding of 1 keeps children off it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawRectangle(SystemPens.ControlText, 0, 0, base.Width - 1, base.Height - 1);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void scheduler_TimeIsUp(object sender, SchedulerEventArgs m)
		{
			ctrlSchedulerList.RefreshGrid();
		}

		/// <summary>
		/// The handlers are taken off the old scheduler before m_CurrentEncoder is replaced,
		/// because CurrentSheduler reads through that field. OnActivationChanged is called directly
		/// so the toolbar image matches the new scheduler's state at once.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void manager_OnCurrentEncoderChanged(object sender, EncoderEventArgs m)
		{
			if (m_CurrentEncoder != null)
			{
				CurrentSheduler.TimeIsUp -= scheduler_TimeIsUp;
				CurrentSheduler.Activation -= OnActivationChanged;
				splitContainerEditor.Panel2.Enabled = false;
				ctrlSchedulerList.BindEncoder(null);
				ctrlTimeLine.SetEncoder(null);
			}
			m_CurrentEncoder = m.Encoder;
			if (m_CurrentEncoder != null)
			{
				CurrentSheduler.TimeIsUp += scheduler_TimeIsUp;
				CurrentSheduler.Activation += OnActivationChanged;
				OnActivationChanged(null, null);
				splitContainerEditor.Panel2.Enabled = true;
				ctrlSchedulerList.BindEncoder(m_CurrentEncoder);
				ctrlTimeLine.SetEncoder(m_CurrentEncoder);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void manager_OnEncoderRemoved(object sender, EncoderEventArgs m)
		{
			// Only reacts when the removed encoder's ID matches the bound one. The scheduler
			// handlers are detached before m_CurrentEncoder is cleared, while CurrentSheduler
			// still reaches the old scheduler.
			if (m_CurrentEncoder != null && m_CurrentEncoder.ID == m.Encoder.ID)
			{
				ctrlSchedulerList.BindEncoder(null);
				ctrlTimeLine.SetEncoder(null);
				CurrentSheduler.TimeIsUp -= scheduler_TimeIsUp;
				CurrentSheduler.Activation -= OnActivationChanged;
				splitContainerEditor.Panel2.Enabled = false;
				m_CurrentEncoder = null;
			}
		}

		/// <summary>
		/// Scheduler events may arrive off the UI thread, so the call is re-posted through Invoke
		/// before any control is touched.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnActivationChanged(object sender, EventArgs m)
		{
			if (m_CurrentEncoder != null)
			{
				if (base.InvokeRequired)
				{
					base.Invoke(new EventHandler(OnActivationChanged), sender, m);
				}
				else
				{
					tsbLock.Image = m_ButtonImages[m_CurrentEncoder.Scheduler.Enabled ? 1 : 0];
					tsbLock.ToolTipText = (m_CurrentEncoder.Scheduler.Enabled ? m_sSchedulingActivatedStatement : m_sSchedulingDeactivatedStatement);
					ctrlSchedulerList.RefreshGrid();
				}
			}
		}

		/// <summary>
		/// The mode prompt runs both before the dialog and after the item is added, so a user who
		/// declined the first time is asked again. The scheduler is turned on only when the mode
		/// ended up as Scheduler.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void tsbInsert_Click(object sender, EventArgs m)
		{
			if (m_CurrentEncoder != null && CheckProtection())
			{
				CheckModeAndEnableScheduler();
				FrmMI2Scheduler frmMI2Scheduler = new FrmMI2Scheduler(CurrentSheduler.Names, null, m_CurrentEncoder, m_provider, m_UIService);
				if (frmMI2Scheduler.ShowDialog() == DialogResult.OK)
				{
					ScheduleItem newScheduleItem = frmMI2Scheduler.NewScheduleItem;
					CurrentSheduler.ItemList.Add(new KeyValuePair<ScheduleItem, string>(newScheduleItem, newScheduleItem.Name));
					m_reportRep.Information(m_provider.GetStatement("VSX_MessageBox", "vss.scheduler"), string.Format(m_provider.GetStatement("VSX_Scheduler", "Inserted schedule \"{0}\" for \"{1}\""), newScheduleItem.Name, m_CurrentEncoder.Name));
					CheckModeAndEnableScheduler();
					if (m_CurrentEncoder.Mode == MI2EncoderRecordingMode.Scheduler && !m_CurrentEncoder.Scheduler.Enabled)
					{
						m_CurrentEncoder.Scheduler.Enabled = true;
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void tsbDelete_Click(object sender, EventArgs m)
		{
			if (m_CurrentEncoder != null && CheckProtection())
			{
				ScheduleItem selectedSheduleItem = SelectedSheduleItem;
				// Items are removed by name; nothing is logged when there is no selection or the
				// removal returns false.
				if (selectedSheduleItem != null && CurrentSheduler.ItemList.Remove(selectedSheduleItem.Name))
				{
					m_reportRep.Information(m_provider.GetStatement("VSX_MessageBox", "vss.scheduler"), string.Format(m_provider.GetStatement("VSX_Scheduler", "Removed schedule \"{0}\" from \"{1}\""), selectedSheduleItem.Name, m_CurrentEncoder.Name));
				}
			}
		}

		/// <summary>
		/// A toggle only takes effect in Scheduler mode; if the user declines the mode switch,
		/// Enabled stays as it was.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void tsbScheduling_Click(object sender, EventArgs m)
		{
			CheckModeAndEnableScheduler();
			if (m_CurrentEncoder.Mode == MI2EncoderRecordingMode.Scheduler)
			{
				m_CurrentEncoder.Scheduler.Enabled = !m_CurrentEncoder.Scheduler.Enabled;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void tsbEdit_Click(object sender, EventArgs m)
		{
			if (m_CurrentEncoder != null && CheckProtection())
			{
				ScheduleItem selectedSheduleItem = SelectedSheduleItem;
				if (selectedSheduleItem != null)
				{
					// The dialog receives the existing item, so the scheduler list is not changed
					// here; the log entry is written only when the dialog returns OK.
					FrmMI2Scheduler frmMI2Scheduler = new FrmMI2Scheduler(CurrentSheduler.Names, selectedSheduleItem, m_CurrentEncoder, m_provider, m_UIService);
					if (frmMI2Scheduler.ShowDialog() == DialogResult.OK)
					{
						m_reportRep.Information(m_provider.GetStatement("VSX_MessageBox", "vss.scheduler"), string.Format(m_provider.GetStatement("VSX_Scheduler", "Modified schedule \"{0}\" for \"{1}\""), selectedSheduleItem.Name, m_CurrentEncoder.Name));
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CtrlTimeLine_ItemDoubleClick(object sender, EventArgs e)
		{
			tsbEdit_Click(null, null);
		}

		/// <summary>
		/// While scheduling is on, it is toggled off around the save and back on afterwards. The
		/// format follows the chosen extension: "plan.XML" lowercases to ".xml" and saves as XML,
		/// while ".mi2s" or any other extension uses the other format.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SaveSchedule_Click(object sender, EventArgs m)
		{
			string text = DialogHelper.NewFile("Open Schedule File", null, "Jobs files (*.mi2s,*.xml)|*.mi2s;*.xml");
			if (text != null)
			{
				bool asXml = Path.GetExtension(text).ToLowerInvariant() == ".xml";
				bool wasScheduling = false;
				if (m_CurrentEncoder.Scheduler.Enabled)
				{
					tsbScheduling_Click(sender, m);
					wasScheduling = true;
				}
				MI2SchedulerSettings mI2SchedulerSettings = new MI2SchedulerSettings();
				mI2SchedulerSettings.Items = CurrentSheduler.SaveItems;
				mI2SchedulerSettings.Save(text, asXml);
				if (wasScheduling)
				{
					tsbScheduling_Click(sender, m);
				}
			}
		}

		/// <summary>
		/// A file that loads as null or with no items leaves the schedule untouched. Otherwise
		/// every existing name is removed first. If any removal fails, the method returns without
		/// adding the loaded items, so the list may be left partly cleared.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LoadSchedule_Click(object sender, EventArgs m)
		{
			if (CheckProtection())
			{
				string text = DialogHelper.SelectFile("Open Schedule File", null);
				if (text != null)
				{
					MI2SchedulerSettings mI2SchedulerSettings = MI2SchedulerSettings.LoadFromFile(text);
					if (mI2SchedulerSettings != null && mI2SchedulerSettings.Items != null && mI2SchedulerSettings.Items.Count != 0)
					{
						// Always removes Names[0], relying on each successful removal to shrink
						// Names.
						while (CurrentSheduler.Names.Count > 0)
						{
							if (!CurrentSheduler.ItemList.Remove(CurrentSheduler.Names[0]))
							{
								return;
							}
						}
						foreach (ScheduleItem item in mI2SchedulerSettings.Items)
						{
							CurrentSheduler.ItemList.Add(new KeyValuePair<ScheduleItem, string>(item, item.Name));
						}
					}
				}
			}
		}

		/// <summary>
		/// Flips the operation's state: an operation that is allowed now gets locked, and a refused
		/// one goes through UnlockOperation. The button is then refreshed from the new state.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void tsbLock_Click(object sender, EventArgs m)
		{
			MISecurityResult mISecurityResult = m_SC.CheckOperation("vss.scheduler");
			if (mISecurityResult == MISecurityResult.OK)
			{
				m_SC.LockOperation("vss.scheduler");
			}
			else
			{
				m_SC.UnlockOperation("vss.scheduler", null, true);
			}
			EvaluateSecurityRight();
		}

		/// <summary>
		/// Only changes to the scheduler operation affect this panel.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void m_SC_OperationChanged(object sender, MI2SecureOperation m)
		{
			if (m.Name == "vss.scheduler")
			{
				EvaluateSecurityRight();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void m_SC_SettingsChanged(object sender, EventArgs m)
		{
			EvaluateSecurityRight();
		}
	}
}
