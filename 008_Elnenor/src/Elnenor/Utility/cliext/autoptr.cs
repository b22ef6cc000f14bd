/*
 * Owning wrappers for native objects used by the media classes, each holding one raw pointer.
 * Release runs Destroy and then Delete on the pointer and clears it. Dereference and Get return
 * the pointer or throw NullReferenceException when it is empty. GraphBuilderHandle.reset swaps in
 * a new pointer and frees the old one. Dispose and the finalizer both go through Release, and
 * Dispose suppresses finalization after running it.
 */
using System;
using System.Runtime.ExceptionServices;
using Elnenor.Media.Digest;
using Elnenor.Media.Digest.Video;

namespace Elnenor.Utility.cliext
{
    public unsafe class NativeAutoPointer : IDisposable
    {
        /// <summary>
        /// Null means empty; Release sets the field back to null.
        /// </summary>
        private VideoCutter* p_;

        public NativeAutoPointer(VideoCutter* p)
        {
            p_ = p;
        }

        /// <summary>
        /// Finalizer path: the native cutter is still freed if Dispose was never called.
        /// </summary>
        ~NativeAutoPointer()
        {
            Dispose(false);
        }

        private void Release()
        {
            VideoCutter* cutter = p_;
            if (cutter != null)
            {
                // Destroy runs before Delete, and clearing the pointer afterwards makes a second
                // Release do nothing.
                NativeMethods.Destroy(cutter);
                NativeMethods.Delete(cutter);
            }
            p_ = null;
        }

        public static VideoCutter* Dereference(NativeAutoPointer ap)
        {
            VideoCutter* cutter = ap.p_;
            if (cutter == null)
            {
                throw new NullReferenceException("msclr::auto_ptr<>");
            }
            return cutter;
        }

        /// <summary>
        /// Same null check as Dereference, as an instance call.
        /// </summary>
        public VideoCutter* Get()
        {
            VideoCutter* cutter = p_;
            if (cutter == null)
            {
                throw new NullReferenceException("msclr::auto_ptr<>");
            }
            return cutter;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both disposing and finalizing calls release the native object; no managed state is
            // touched.
            Release();
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after an explicit Dispose stops the finalizer from calling
            // Release again.
            GC.SuppressFinalize(this);
        }
    }

    public unsafe class StillCapturerHandle : IDisposable
    {
        private CStillCapturer* p_;

        /// <summary>
        /// Takes ownership of the pointer, so Release will later destroy and delete it.
        /// </summary>
        public StillCapturerHandle(CStillCapturer* p)
        {
            p_ = p;
        }

        ~StillCapturerHandle()
        {
            Dispose(false);
        }

        private void Release()
        {
            CStillCapturer* capturer = p_;
            if (capturer != null)
            {
                NativeMethods.Destroy(capturer);
                NativeMethods.Delete(capturer);
            }
            p_ = null;
        }

        /// <summary>
        /// Static form of Get, used by StillCapturer.DontResize; it throws NullReferenceException
        /// when the handle is empty.
        /// </summary>
        public static CStillCapturer* Dereference(StillCapturerHandle ap)
        {
            CStillCapturer* capturer = ap.p_;
            if (capturer == null)
            {
                throw new NullReferenceException("msclr::auto_ptr<>");
            }
            return capturer;
        }

        public CStillCapturer* Get()
        {
            CStillCapturer* capturer = p_;
            if (capturer == null)
            {
                throw new NullReferenceException("msclr::auto_ptr<>");
            }
            return capturer;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // As with the other wrappers, repeated calls are harmless because Release clears the
            // pointer.
            Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public unsafe partial class CaptureForwarderHandle : IDisposable
    {
        private CCaptureForwarder* p_;

        public CaptureForwarderHandle()
        {
            p_ = null;
        }

        ~CaptureForwarderHandle()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public unsafe class GraphBuilderHandle : IDisposable
    {
        /// <summary>
        /// Held graph builder; it is null both before reset and after Release.
        /// </summary>
        private CVideoIndexerGraphBuilder* p_;

        public GraphBuilderHandle()
        {
            p_ = null;
        }

        ~GraphBuilderHandle()
        {
            Dispose(false);
        }

        private void Release()
        {
            CVideoIndexerGraphBuilder* builder = p_;
            if (builder != null)
            {
                NativeMethods.Destroy(builder);
                NativeMethods.Delete(builder);
            }
            p_ = null;
        }

        /// <summary>
        /// Used by VideoIndexer.Run and Stop to reach the native graph.
        /// </summary>
        public static CVideoIndexerGraphBuilder* Dereference(GraphBuilderHandle ap)
        {
            CVideoIndexerGraphBuilder* builder = ap.p_;
            if (builder == null)
            {
                throw new NullReferenceException("msclr::auto_ptr<>");
            }
            return builder;
        }

        public CVideoIndexerGraphBuilder* Get()
        {
            CVideoIndexerGraphBuilder* builder = p_;
            if (builder == null)
            {
                throw new NullReferenceException("msclr::auto_ptr<>");
            }
            return builder;
        }

        /// <summary>
        /// Resetting to the same pointer keeps that object alive. Any other value, including null,
        /// first destroys and deletes the current object. Example: reset(q) while holding p frees p
        /// and stores q, while reset(p) while holding p leaves it untouched.
        /// </summary>
        public void reset(CVideoIndexerGraphBuilder* p)
        {
            CVideoIndexerGraphBuilder* current = p_;
            if (p != current && current != null)
            {
                NativeMethods.Destroy(current);
                NativeMethods.Delete(current);
            }
            p_ = p;
        }

        /// <summary>
        /// Lets callers check whether a pointer is held, as VideoIndexer.Stop does, without the
        /// throw that Dereference gives on an empty handle.
        /// </summary>
        public static implicit operator bool(GraphBuilderHandle ap)
        {
            return ap.p_ != null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // After this runs, the bool conversion reads false, which turns VideoIndexer.Stop into
            // a no-op.
            Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public unsafe partial class KeyFrameForwarderHandle : IDisposable
    {
        private CKeyFrameForwarder* p_;

        /// <summary>
        /// Starts empty; Get and Dereference throw until a pointer is stored.
        /// </summary>
        public KeyFrameForwarderHandle()
        {
            p_ = null;
        }

        ~KeyFrameForwarderHandle()
        {
            Dispose(false);
        }

        public static CKeyFrameForwarder* Dereference(KeyFrameForwarderHandle ap)
        {
            CKeyFrameForwarder* forwarder = ap.p_;
            if (forwarder == null)
            {
                throw new NullReferenceException("msclr::auto_ptr<>");
            }
            return forwarder;
        }

        public CKeyFrameForwarder* Get()
        {
            CKeyFrameForwarder* forwarder = p_;
            if (forwarder == null)
            {
                throw new NullReferenceException("msclr::auto_ptr<>");
            }
            return forwarder;
        }

        /// <summary>
        /// True only while a native forwarder is held.
        /// </summary>
        public static implicit operator bool(KeyFrameForwarderHandle ap)
        {
            return ap.p_ != null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public unsafe partial class ProgressForwarderHandle : IDisposable
    {
        private CProgressForwarder* p_;

        /// <summary>
        /// Starts empty; VideoIndexer fills it with reset before passing Get to the graph builder.
        /// </summary>
        public ProgressForwarderHandle()
        {
            p_ = null;
        }

        ~ProgressForwarderHandle()
        {
            Dispose(false);
        }

        public static CProgressForwarder* Dereference(ProgressForwarderHandle ap)
        {
            CProgressForwarder* forwarder = ap.p_;
            if (forwarder == null)
            {
                throw new NullReferenceException("msclr::auto_ptr<>");
            }
            return forwarder;
        }

        public CProgressForwarder* Get()
        {
            CProgressForwarder* forwarder = p_;
            if (forwarder == null)
            {
                throw new NullReferenceException("msclr::auto_ptr<>");
            }
            return forwarder;
        }

        public static implicit operator bool(ProgressForwarderHandle ap)
        {
            return ap.p_ != null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
