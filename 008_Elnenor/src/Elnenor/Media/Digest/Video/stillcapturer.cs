/*
 * Collects still images from a native capturer. Each capture event appends its bitmap to an
 * in-memory list and increments a counter. DontResize sets the managed flag and also tells the
 * native capturer to keep the original size. Disposal releases the callback forwarder before the
 * capturer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using Elnenor.Utility.cliext;

namespace Elnenor.Media.Digest.Video
{
    public class CaptureEventArgs : EventArgs
    {
        System.Drawing.Bitmap m_Image;

        public System.Drawing.Bitmap Image
        {
            get { return m_Image; }
        }
    }

    public class StillCapturer : IDisposable
    {
        readonly StillCapturerHandle m_pCapturer;

        public enum CaptureMode
        {
            NoSeek = 0,
            SeekForAll = 1,
            SeekOnce = 2,
        };

        #region Members
        int m_lCaptured;
        List<System.Drawing.Bitmap> m_Stills = new List<System.Drawing.Bitmap>();
        bool m_bOriginalSize;
        System.Drawing.Size m_TargetSize;
        readonly CaptureForwarderHandle m_pOnCapture = new CaptureForwarderHandle();
        #endregion

        private void OnCapture(object _sender, CaptureEventArgs _e)
        {
            // The counter goes up with each Add, so it matches the list length as long as only
            // this method changes either of them.
            m_Stills.Add(_e.Image);
            ++m_lCaptured;
        }

        public unsafe void DontResize()
        {
            m_bOriginalSize = true;

            // Throws NullReferenceException if the native capturer handle is empty or has already
            // been released.
            CStillCapturer* p = StillCapturerHandle.Dereference(m_pCapturer);
            p->KeepSize();
        }

        #region IDisposable
        #region Destructor
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if( disposing )
            {
                // call the destructors of the underlying unmanaged types
                try
                {
                    // The finally block still releases the native capturer when releasing the
                    // forwarder throws.
                    m_pOnCapture.Dispose();
                }
                finally
                {
                    m_pCapturer.Dispose();
                }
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
