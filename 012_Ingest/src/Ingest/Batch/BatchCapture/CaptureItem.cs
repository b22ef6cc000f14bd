/*
 * Models one entry of a batch capture list: an in/out timecode range with a split flag, output
 * filename, folder, name and status, plus a text form for saving and reloading. Every setter
 * except Tag's raises ValueChange after storing its value, and CaptureList uses that event to
 * refresh the bound row. Once Status holds any non-empty text, the In, Out and Duration setters do
 * nothing, which freezes the range of a processed item; the other fields stay editable. ToString
 * and FromString form a pair over seven semicolon-separated fields, and CompareTo gives the order
 * used when the list is sorted.
 */
using System;
using System.Collections.Generic;
using Engine.Utility;
using System.Runtime.CompilerServices;

namespace Ingest.Batch.BatchCapture
{
    /// <summary>
    /// Tells listeners which property of a CaptureItem changed. The value is fixed at construction
    /// in the public field EventType.
    /// </summary>
    public class CaptureItemEventArgs : EventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaptureItemEventArgs(EventTypes _eventType)
        {
            EventType = _eventType;
        }

        public enum EventTypes
        {
            InValueChanged,
            OutValueChanged,
            DurationValueChanged,
            NameValueChanged,
            FilenameValueChanged,
            FolderValueChanged,
            StatusValueChanged,
            SplitValueChanged
        }
        public EventTypes EventType;
    }

    public class CaptureItem : IComparable<CaptureItem>
    {
        string m_name;
        TimeCode m_in;
        TimeCode m_out;
        bool m_Split;
        string m_folder;
        string m_filename;
        List<KeyValuePair<string, KeyValuePair<string, string>>> m_metadata;
        object m_tag;
        string m_status;
        bool m_include;

        //Event to listen when the value of this instance changes.
        public event EventHandler<CaptureItemEventArgs> ValueChange;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaptureItem()
        {
            // Name, Folder, Filename and Status stay null until set. New items start included and
            // in Split mode.
            m_metadata = new List<KeyValuePair<string, KeyValuePair<string, string>>>();
            m_include = true;
            m_Split = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Seven semicolon-separated fields, read back by FromString; a semicolon inside a name
            // or path shifts later fields.
            return string.Format("{0};{1};{2};{3};{4};{5};{6}", m_in, m_out, m_Split ? "Split" : "Merge", m_filename, m_folder, m_name, m_status ?? "");
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_name; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_name = value;
                if (ValueChange != null) ValueChange(this, new CaptureItemEventArgs(CaptureItemEventArgs.EventTypes.NameValueChanged));
            }
        }
        public TimeCode In
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_in; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Any non-empty Status, for example "Success", makes this setter a silent no-op
                // with no event, so a processed item keeps its range. A null or empty Status lets
                // the change through.
                if (!String.IsNullOrEmpty(m_status)) return;

                m_in = value;
                if (ValueChange != null) ValueChange(this, new CaptureItemEventArgs(CaptureItemEventArgs.EventTypes.InValueChanged));
            }
        }
        public TimeCode Out
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_out; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (!String.IsNullOrEmpty(m_status)) return;

                m_out = value;
                if (ValueChange != null) ValueChange(this, new CaptureItemEventArgs(CaptureItemEventArgs.EventTypes.OutValueChanged));
            }
        }
        public TimeCode Duration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                // There is no range unless both ends are set. For example, an item with In set but
                // no Out gives TimeCode.Empty rather than a difference.
                if (!m_out.Initialized || !m_in.Initialized) return TimeCode.Empty;

                return m_out - m_in; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set 
            {
                if (!String.IsNullOrEmpty(m_status)) return;
                
                // Keeps In and moves Out. A Duration of 00:00:10:00 on an item with In 00:01:00:00
                // gives Out 00:01:10:00. In is then marked initialized, so an In that was never
                // set explicitly counts as set afterwards.
                m_out = m_in + value;
                m_in.Initialized = true;

                if (ValueChange != null) ValueChange(this, new CaptureItemEventArgs(CaptureItemEventArgs.EventTypes.DurationValueChanged));
            }
        }
        public bool Split
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Split; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Split = value;
                if (ValueChange != null) ValueChange(this, new CaptureItemEventArgs(CaptureItemEventArgs.EventTypes.SplitValueChanged));
            }
        }
        public string Folder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_folder; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_folder = value;
                if (ValueChange != null) ValueChange(this, new CaptureItemEventArgs(CaptureItemEventArgs.EventTypes.FolderValueChanged));
            }
        }
        public string Filename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_filename; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_filename = value;
                if (ValueChange != null) ValueChange(this, new CaptureItemEventArgs(CaptureItemEventArgs.EventTypes.FilenameValueChanged));
            }
        }
        public string Status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_status; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_status = value;
                if (ValueChange != null) ValueChange(this, new CaptureItemEventArgs(CaptureItemEventArgs.EventTypes.StatusValueChanged));
            }
        }
        /// <summary>
        /// This is a free slot for callers. Unlike the other setters, it raises no ValueChange.
        /// </summary>
        public object Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_tag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_tag = value; }
        }
        public bool IsEdited
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_in != TimeCode.Empty || m_out != TimeCode.Empty || m_folder != null || m_filename != null || m_name != null; }
        }
        public bool Include
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_include; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Items set to false here are passed over by CaptureList.GetNextCaptureItem.
                m_include = value;
                if (ValueChange != null) ValueChange(this, new CaptureItemEventArgs(CaptureItemEventArgs.EventTypes.FilenameValueChanged));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseValueChange()
        {
            // Lets a caller make listeners, such as CaptureList's row refresh, update without
            // changing any field. It reports DurationValueChanged.
            if (ValueChange != null) ValueChange(this, new CaptureItemEventArgs(CaptureItemEventArgs.EventTypes.DurationValueChanged));
        }

        #region IComparable<CaptureItem> Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(CaptureItem other)
        {
            // Orders by Name, then In frame count, then Folder, then Filename, and each stage
            // decides only when the two values differ. Text is compared case-insensitively by
            // lowering both sides, and a missing value (null, or TimeCode.Empty for In) sorts
            // before a present one. For example, names "b" and "A" compare as "b" against "a", so
            // A comes first; two null names fall through to In. A null other sorts before this
            // item.
            if (other == null) return 1;
            if (Name != null && other.Name != null)
            {
                int value = Name.ToLower().CompareTo(other.Name.ToLower());
                if (value != 0) return value;
            }
            else
            {
                if (Name == null && other.Name != null) return -1;
                if (Name != null && other.Name == null) return 1;
            }

            if (In != TimeCode.Empty && other.In != TimeCode.Empty)
            {
                int value = In.TotalFrames.CompareTo(other.In.TotalFrames);
                if (value != 0) return value;
            }
            else
            {
                if (In == TimeCode.Empty && other.In != TimeCode.Empty) return -1;
                if (In != TimeCode.Empty && other.In == TimeCode.Empty) return 1;
            }

            if (Folder != null && other.Folder != null)
            {
                int value = Folder.ToLower().CompareTo(other.Folder.ToLower());
                if (value != 0) return value;
            }
            else
            {
                if (Folder == null && other.Folder != null) return -1;
                if (Folder != null && other.Folder == null) return 1;
            }

            if (Filename != null && other.Filename != null)
            {
                int value = Filename.ToLower().CompareTo(other.Filename.ToLower());
                if (value != 0) return value;
            }
            else
            {
                if (Filename == null && other.Filename != null) return -1;
                if (Filename != null && other.Filename == null) return 1;
            }

            return 0;
        }

        #endregion


        internal static CaptureItem FromString(string _data)
        {
            // Null input gives null. Fields missing at the end keep the constructor defaults, and
            // anything after the seventh field is ignored.
            if (_data == null) return null;

            CaptureItem ci = new CaptureItem();
            string[] parts = _data.Split(new char[]{';'});
            for (int i = 0; i < parts.Length; i++)
            {
                if (i == 0)
                {
                    parts[i] = parts[i].Trim();
                    // Parsed by TimeCode's string conversion; these go through the
                    // setters, so they are ignored only if Status were already set, which it never
                    // is here.
                    ci.In = (TimeCode)parts[i];
                }
                else if (i == 1)
                {
                    parts[i] = parts[i].Trim();
                    ci.Out = (TimeCode)parts[i];
                }
                else if (i == 2)
                {
                    // This is an exact, case-sensitive match with no trimming. Any other text,
                    // including an empty field, means Merge (false).
                    ci.Split = parts[i] == "Split";
                }
                else if (i == 3)
                {
                    // Filename, Folder and Name are taken as they are, including any spaces.
                    ci.Filename = parts[i];
                }
                else if (i == 4)
                {
                    ci.Folder = parts[i];
                }
                else if (i == 5)
                {
                    ci.Name = parts[i];
                }
                else if (i == 6)
                {
                    // Maps an empty field back to null, mirroring ToString's empty output for a
                    // null Status, so a reloaded unprocessed item keeps its range editable.
                    ci.Status = parts[i].Length == 0 ? null : parts[i];
                }
            }
            return ci;
        }
    }
}
