/*
 * Shows a toolbar and a grid bound to the batch capturer of the ingest manager's current encoder.
 * AddButton makes each toolbar button with a caption looked up in the language provider and an
 * action on m_BatchCapturer, and a click is ignored while no capturer is set. The constructor
 * subscribes to the manager's current-encoder event, after which SetBatchCapturer swaps the
 * capturer and the grid's data source together; Suicide removes that subscription.
 */
using System;
using System.Windows.Forms;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using Engine;
using Engine.Security;
using Engine.Utility.Language;
using Ingest.Batch.BatchCapture;
using Ingest.Services.UI;
using IngestCommands;

namespace SyvoRix.Forms
{
    /// <summary>
    /// The batch-capture tab: the current encoder's capture list, with add, remove, capture, abort,
    /// settings, import and export. It follows the manager's current encoder.
    /// </summary>
    public class FrmBatchCaptureEx : FrmBase
    {
        private readonly IObmenoLanguageProvider m_Language;
        private readonly IIngestManager m_IngestManager;
        private readonly IUserInterfaceService m_UIService;
        private IBatchCapturer m_BatchCapturer;
        private readonly ObmenoDataGridView dgvItems = new ObmenoDataGridView();
        private readonly ToolStrip tsItems = new ToolStrip();

        public FrmBatchCaptureEx(FrmMain frmMain, IObmenoLanguageProvider lang, IIngestManager mng, IUserInterfaceService uiServ, ISecurityController secControl)
            : base(frmMain)
        {
            m_Language = lang;
            m_IngestManager = mng;
            m_UIService = uiServ;
            tsItems.Renderer = new ElnenorToolStripRender();
            // The lambdas read m_BatchCapturer when clicked, so they act on whichever encoder is
            // current at that moment.
            AddButton("Add", () => m_BatchCapturer.AddNewItem());
            AddButton("Remove", RemoveSelected);
            AddButton("Capture", () => m_BatchCapturer.Capture());
            AddButton("Abort", () => m_BatchCapturer.Abort());
            AddButton("Settings", () => m_BatchCapturer.ShowSettings());
            AddButton("Import", () => CommandRouter.ImportBatchCapture(m_BatchCapturer));
            AddButton("Export", () => CommandRouter.ExportBatchCapture(m_BatchCapturer));
            dgvItems.Dock = DockStyle.Fill;
            Controls.Add(dgvItems);
            Controls.Add(tsItems);
            // Putting the fill-docked grid in front makes it lay out after the toolbar, so the two
            // do not overlap.
            dgvItems.BringToFront();
            m_IngestManager.OnCurrentEncoderChanged += IngestManager_OnCurrentEncoderChanged;
            // With no current encoder the grid stays empty and every button does nothing.
            SetBatchCapturer(m_IngestManager.CurrentEncoder == null ? null : m_IngestManager.CurrentEncoder.BatchCapture);
        }

        private void AddButton(string name, Action action)
        {
            ToolStripButton button = new ToolStripButton(m_Language.GetStatement("BatchCapture", name));
            button.Click += (s, e) =>
            {
                if (m_BatchCapturer != null)
                    action();
            };
            tsItems.Items.Add(button);
        }

        private void RemoveSelected()
        {
            int[] indices = new int[dgvItems.SelectedRows.Count];
            for (int i = 0; i < indices.Length; i++)
                indices[i] = dgvItems.SelectedRows[i].Index;
            m_BatchCapturer.Remove(indices);
        }

        private void SetBatchCapturer(IBatchCapturer batchCapturer)
        {
            m_BatchCapturer = batchCapturer;
            // The capturer and the data source change together, so the grid shows the list that
            // the buttons act on.
            dgvItems.DataSource = batchCapturer == null ? null : batchCapturer.CaptureList;
        }

        private void IngestManager_OnCurrentEncoderChanged(object sender, EncoderEventArgs e)
        {
            m_CurrentEncoder = e.Encoder;
            // The event can carry a null encoder, which clears the grid and makes the buttons
            // inactive.
            SetBatchCapturer(e.Encoder == null ? null : e.Encoder.BatchCapture);
        }

        public override void Suicide()
        {
            // Unsubscribed before the base cleanup so that the manager no longer calls into this
            // form.
            m_IngestManager.OnCurrentEncoderChanged -= IngestManager_OnCurrentEncoderChanged;
            base.Suicide();
        }
    }
}
