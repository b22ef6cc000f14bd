/*
 * Declares an empty motion analyzer and the event data for a key frame. That data holds an index,
 * a difference value, a raw pixel pointer and a thumbnail built from those pixels on first
 * request.
 */
using System;

namespace Elnenor.Media.Digest.Video
{
    public class MotionAnalyzer
    {
        public MotionAnalyzer()
        {
        }
    }

    public unsafe class KeyFrameEventArgs : EventArgs
    {
        int m_KeyFrameIndex;
        int m_Diff;
        /// <summary>
        /// Unmanaged pixel buffer that this class reads from but never frees.
        /// </summary>
        Byte* m_pBytes;
        System.Drawing.Bitmap m_Bitmap;

        public int KeyFrameIndex
        {
            get { return m_KeyFrameIndex; }
        }

        public int Diff
        {
            get { return m_Diff; }
        }

        public Byte* Data
        {
            get { return m_pBytes; }
        }

        public System.Drawing.Bitmap Thumbnail
        {
            get
            {
                if( m_Bitmap == null )
                {
                    // Wraps the buffer as an 80x60 image in 32-bit ARGB with a stride of 320 bytes
                    // (80 pixels times 4 bytes), so the buffer must hold at least 60 x 320 = 19200
                    // bytes.
                    using( System.Drawing.Bitmap _img = new System.Drawing.Bitmap(80, 60, 320,
                          System.Drawing.Imaging.PixelFormat.Format32bppArgb, new IntPtr(m_pBytes)) )
                    {
                        // Copying into a new Bitmap lets the cached thumbnail outlive the
                        // temporary wrapper, which only borrows the native memory.
                        m_Bitmap = new System.Drawing.Bitmap(_img);
                    }
                }

                return m_Bitmap;
            }
        }
    }
}
