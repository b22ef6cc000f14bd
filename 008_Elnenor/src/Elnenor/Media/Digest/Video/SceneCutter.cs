/*
 * Managed wrapper around a native video cutter held in a NativeAutoPointer. TotalFrames reads the
 * frame count directly from the native object, and disposing the wrapper releases that object.
 */
using System;
using System.Runtime.ExceptionServices;
using Elnenor.Utility.cliext;

namespace Elnenor.Media.Digest.Video
{
    public class SceneCutter : IDisposable
    {
        readonly NativeAutoPointer m_Cutter;

        public unsafe int TotalFrames
        {
            get
            {
                // Dereference throws NullReferenceException when the pointer is empty, which
                // includes any time after Dispose.
                VideoCutter* p = NativeAutoPointer.Dereference(m_Cutter);
                return p->GetFrameCount();
            }
        }

        public void Reset()
        {
        }

        #region IDisposable
        #region Destructor
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit path releases the cutter here; the NativeAutoPointer has its own
            // finalizer for the other case.
            if( disposing )
            {
                // call the destructor of the underlying unmanaged type
                m_Cutter.Dispose();
            }
        }
        #endregion
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
