/*
 * Keeps a WinForms panel of encoder labels in step with an ingest manager and an encoder factory.
 * SetMI2 subscribes to the manager's added and current-encoder events and to the factory's state
 * event, then adds a label per existing encoder and highlights the current one; Suicide removes
 * those subscriptions. Each event handler only queues work onto the UI thread with BeginInvoke,
 * where AddEncoder, Select and UpdateEncoder change the labels held in the shared _labels
 * dictionary. A user click goes through Label_Click, which highlights the clicked encoder and
 * raises OnSelectedEncoderChanged when the selection actually changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms.Controls;
using Engine;
using Engine.Encoding;

namespace SyvoRix.Controls
{
    /// <summary>
    /// The main window's encoder list: one label per encoder (name, state) with its profiles under
    /// it. A click selects an encoder and raises OnSelectedEncoderChanged; the manager's current
    /// encoder is shown highlighted.
    /// </summary>
    public class EncoderListBox : MtsPanel
    {
        /// <summary>
        /// Receives the previously selected encoder, which is null before any selection, and the
        /// newly clicked one.
        /// </summary>
        public delegate void SelectedEncoderChangeHandler(IIngestEncoder oldEncoder, IIngestEncoder newEncoder);

        /// <summary>
        /// Raised only from a user click, and only when the clicked encoder differs from the
        /// previous selection; highlight changes that come from the manager through Select do not
        /// raise it.
        /// </summary>
        public event SelectedEncoderChangeHandler OnSelectedEncoderChanged;

        /// <summary>
        /// One label per encoder, keyed by the encoder object; AddEncoder uses it to skip
        /// duplicates, and UpdateEncoder and RemoveEncoder use it to find the label.
        /// </summary>
        private readonly Dictionary<IIngestEncoder, EncoderListItemLabel> _labels = new Dictionary<IIngestEncoder, EncoderListItemLabel>();
        private IIngestManager _manager;
        private IIngestEncoderFactory _factory;
        /// <summary>
        /// The highlighted encoder; set by clicks and by the manager's current-encoder event, and
        /// cleared when its label is removed.
        /// </summary>
        private IIngestEncoder _selected;

        public void SetMI2(IIngestManager manager, IIngestEncoderFactory factory)
        {
            _manager = manager;
            _factory = factory;
            _manager.OnEncoderAdded += Manager_OnEncoderAdded;
            _manager.OnCurrentEncoderChanged += Manager_OnCurrentEncoderChanged;
            _factory.Events.OnEncoderState += Factory_OnEncoderState;
            // Subscriptions are made before the existing encoders are listed; an encoder added in
            // between reaches AddEncoder twice, and the duplicate check keeps it to one label.
            foreach (IIngestEncoder encoder in _manager.Encoders)
                AddEncoder(encoder);
            // If the manager has no current encoder, no label matches and every label takes the
            // panel's back colour.
            Select(_manager.CurrentEncoder);
        }

        public void Suicide()
        {
            // Nothing was subscribed if SetMI2 was never called, so there is nothing to remove.
            if (_manager == null)
                return;
            _manager.OnEncoderAdded -= Manager_OnEncoderAdded;
            _manager.OnCurrentEncoderChanged -= Manager_OnCurrentEncoderChanged;
            _factory.Events.OnEncoderState -= Factory_OnEncoderState;
        }

        public void AddEncoder(IIngestEncoder encoder)
        {
            if (_labels.ContainsKey(encoder))
                return;
            EncoderListItemLabel label = new EncoderListItemLabel();
            label.Dock = DockStyle.Top;
            label.Height = 36;
            label.Tag = encoder;
            label.Click += Label_Click;
            _labels.Add(encoder, label);
            Controls.Add(label);
            // With top docking, bringing the newest label to the front lays it out last, so it
            // appears below the labels added earlier.
            label.BringToFront();
            UpdateEncoder(encoder);
        }

        public void RemoveEncoder(IIngestEncoder encoder)
        {
            EncoderListItemLabel label;
            if (!_labels.TryGetValue(encoder, out label))
                return;
            _labels.Remove(encoder);
            label.Click -= Label_Click;
            label.Controls.Clear();
            Controls.Remove(label);
            label.Dispose();
            // A removed encoder can no longer be the selection; it is cleared without raising
            // OnSelectedEncoderChanged.
            if (_selected == encoder)
                _selected = null;
        }

        /// <summary>Shows the encoder's name, state and profiles again.</summary>
        public void UpdateEncoder(IIngestEncoder encoder)
        {
            EncoderListItemLabel label;
            if (!_labels.TryGetValue(encoder, out label))
                return;
            label.Text = encoder.Name;
            label.SecondLineText = encoder.EncoderState.ToString();
            label.Invalidate();
            // Profile rows are dropped and rebuilt from encoder.Profiles on each call, so the
            // method can run on every state change.
            label.Controls.Clear();
            foreach (IIngestProfile profile in encoder.Profiles)
            {
                EncoderListItemLabel profileLabel = new EncoderListItemLabel(true);
                profileLabel.Dock = DockStyle.Bottom;
                profileLabel.Height = 18;
                profileLabel.Text = profile.Compression.Name;
                profileLabel.EncoderProfile = profile;
                label.Controls.Add(profileLabel);
            }
            // The height grows by 18 pixels per profile: an encoder with 3 profiles gives 36 + 3 ×
            // 18 = 90 pixels.
            label.Height = 36 + 18 * encoder.ProfileCount;
        }

        private void Select(IIngestEncoder encoder)
        {
            _selected = encoder;
            // Keys are unique, so at most one label gets the highlight colour; a null or unlisted
            // encoder leaves none highlighted.
            foreach (KeyValuePair<IIngestEncoder, EncoderListItemLabel> item in _labels)
                item.Value.BackColor = item.Key == encoder ? SystemColors.Highlight : BackColor;
        }

        private void Label_Click(object sender, EventArgs e)
        {
            IIngestEncoder old = _selected;
            // The encoder comes from the label's Tag, which AddEncoder sets.
            IIngestEncoder encoder = (IIngestEncoder)((Control)sender).Tag;
            Select(encoder);
            if (old != encoder && OnSelectedEncoderChanged != null)
                OnSelectedEncoderChanged(old, encoder);
        }

        private void Manager_OnEncoderAdded(object sender, EncoderEventArgs e)
        {
            // BeginInvoke queues the call on the thread that owns the control and returns without
            // waiting, so the labels are not touched from the thread raising the event.
            BeginInvoke(new Action<IIngestEncoder>(AddEncoder), e.Encoder);
        }

        private void Manager_OnCurrentEncoderChanged(object sender, EncoderEventArgs e)
        {
            BeginInvoke(new Action<IIngestEncoder>(Select), e.Encoder);
        }

        private void Factory_OnEncoderState(IIngestEncoder encoder, IngestCoreLib._MIEncoderState state)
        {
            // The state argument is not used; UpdateEncoder reads EncoderState from the encoder
            // itself when it runs.
            BeginInvoke(new Action<IIngestEncoder>(UpdateEncoder), encoder);
        }
    }
}
