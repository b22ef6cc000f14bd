/*
 * Event data that carries one integer progress value, set by the constructor and read-only
 * afterwards.
 */
using System;

namespace Elnenor.Media.Digest
{
    public class ProgressEventArgs : EventArgs
    {
        int m_Progress;

        public ProgressEventArgs(int _progress)
        {
            m_Progress = _progress;
        }

        public int Progress
        {
            get { return m_Progress; }
        }
    }
}
