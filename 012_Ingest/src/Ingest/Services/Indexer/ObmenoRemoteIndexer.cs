using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Elnenor.Media.Digest.Video;

namespace Ingest.Services.Indexer
{
    /// <summary>
    /// Makes the video index of one recording for ObmenoIndexManager, through the digest's
    /// VideoIndexer. Start blocks until the graph has run through the source and writes the key
    /// frames found to the target path + ".tii1"; it returns true, false on a failure, or null when
    /// cancelled.
    /// </summary>
    public class ObmenoRemoteIndexer
    {
        readonly ManualResetEvent m_Done = new ManualResetEvent(false);
        VideoIndexer m_Indexer;
        bool m_Cancelled;

        /// <summary>Asks the owner to drop its lock on the source before the graph opens it.</summary>
        public event EventHandler ReleaseFileCommand;

        public object Tag { get; set; }

        /// <summary>The path the index was written beside (its name without ".tii1").</summary>
        public string IndexFilePath { get; private set; }

        public object Start(string src, string dst)
        {
            List<string> keyFrames = new List<string>();
            bool complete = false;
            try
            {
                if (ReleaseFileCommand != null) ReleaseFileCommand(this, EventArgs.Empty);

                using (VideoIndexer indexer = new VideoIndexer(src))
                {
                    indexer.OnKeyFrame += (s, e) => keyFrames.Add(e.KeyFrameIndex + " " + e.Diff);
                    // The indexer calls its progress handlers unchecked, so one must be there.
                    indexer.OnProgress += (s, e) => { };
                    indexer.OnComplete += (s, e) => { complete = true; m_Done.Set(); };
                    m_Indexer = indexer;
                    if (!m_Cancelled)
                    {
                        indexer.Run();
                        m_Done.WaitOne();
                    }
                    m_Indexer = null;
                }

                if (m_Cancelled || !complete) return null;

                File.WriteAllLines(dst + ".tii1", keyFrames);
                IndexFilePath = dst;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Cancel()
        {
            m_Cancelled = true;
            VideoIndexer indexer = m_Indexer;
            if (indexer != null) indexer.Stop();
            m_Done.Set();
        }
    }
}
