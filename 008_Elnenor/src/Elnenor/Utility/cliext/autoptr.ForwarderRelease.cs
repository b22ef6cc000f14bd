using Elnenor.Media.Digest.Video;

namespace Elnenor.Utility.cliext
{
    // The forwarder handles' Release (and reset where a caller stores a forwarder), by the same
    // rules as the other handles in autoptr.cs.
    public unsafe partial class CaptureForwarderHandle
    {
        private void Release()
        {
            if (p_ != null)
            {
                NativeMethods.Destroy(p_);
                NativeMethods.Delete(p_);
            }
            p_ = null;
        }
    }

    public unsafe partial class KeyFrameForwarderHandle
    {
        private void Release()
        {
            if (p_ != null)
            {
                NativeMethods.Destroy(p_);
                NativeMethods.Delete(p_);
            }
            p_ = null;
        }
    }

    public unsafe partial class ProgressForwarderHandle
    {
        private void Release()
        {
            reset(null);
        }

        public void reset(CProgressForwarder* p)
        {
            if (p != p_ && p_ != null)
            {
                NativeMethods.Destroy(p_);
                NativeMethods.Delete(p_);
            }
            p_ = p;
        }
    }
}
