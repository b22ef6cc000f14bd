// Stand-in for the native half of the video digest (part 008): the DirectShow graph builder, the
// cutter, the still capturer and the native forwarders that call back into managed code. The
// real ones are C++ objects over DirectShow filters and cannot run here. These are plain structs
// on the unmanaged heap with only the members 008 calls; the graph builder does no video work:
// Run reads the source file through, reporting progress, then completion, and finds no key frame.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Elnenor.Media.Digest;

/// <summary>new / destructor / delete of the native objects, as 008 calls them.</summary>
internal static unsafe class NativeMethods
{
    public static T* New<T>() where T : unmanaged
    {
        T* p = (T*)Marshal.AllocHGlobal(sizeof(T));
        *p = default(T);
        return p;
    }

    public static void Destroy<T>(T* p) where T : unmanaged, Elnenor.Media.Digest.Video.INativeObject
    {
        p->Destroy();
    }

    public static void Delete<T>(T* p) where T : unmanaged
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    public static void DeleteArray(sbyte* p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }
}

namespace Elnenor.Media.Digest.Video
{
    /// <summary>The native destructor.</summary>
    public interface INativeObject
    {
        void Destroy();
    }

    public struct VideoCutter : INativeObject
    {
        int m_FrameCount;

        public int GetFrameCount() { return m_FrameCount; }
        public void Destroy() { }
    }

    public struct CStillCapturer : INativeObject
    {
        bool m_KeepSize;

        public void KeepSize() { m_KeepSize = true; }
        public void Destroy() { }
    }

    public struct CCaptureForwarder : INativeObject
    {
        public void Destroy() { }
    }

    public struct CKeyFrameForwarder : INativeObject
    {
        public void Destroy() { }
    }

    public struct _SRetrieval
    {
    }

    /// <summary>Calls a managed progress handler (a VideoIndexer's raise method) from the graph.</summary>
    public unsafe struct CProgressForwarder : INativeObject
    {
        IntPtr m_Handler;

        public static CProgressForwarder* New(EventHandler<ProgressEventArgs> handler)
        {
            CProgressForwarder* p = NativeMethods.New<CProgressForwarder>();
            p->m_Handler = GCHandle.ToIntPtr(GCHandle.Alloc(handler));
            return p;
        }

        public void Forward(int progress)
        {
            EventHandler<ProgressEventArgs> handler = (EventHandler<ProgressEventArgs>)GCHandle.FromIntPtr(m_Handler).Target;
            handler(handler.Target, new ProgressEventArgs(progress));
        }

        public void Destroy()
        {
            GCHandle.FromIntPtr(m_Handler).Free();
        }
    }

    public unsafe struct CVideoIndexerGraphBuilder : INativeObject
    {
        char* m_File;
        CProgressForwarder* m_OnProgress;
        CProgressForwarder* m_OnComplete;
        int m_Stopped;

        public static CVideoIndexerGraphBuilder* New(string file, CProgressForwarder* onProgress, CProgressForwarder* onComplete)
        {
            CVideoIndexerGraphBuilder* p = NativeMethods.New<CVideoIndexerGraphBuilder>();
            p->m_File = (char*)Marshal.StringToHGlobalUni(file);
            p->m_OnProgress = onProgress;
            p->m_OnComplete = onComplete;
            return p;
        }

        /// <summary>Plays the source through (read only, shared for reading) until its end or Stop.</summary>
        public void Run()
        {
            Volatile.Write(ref m_Stopped, 0);
            using (FileStream fs = new FileStream(new string(m_File), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] buffer = new byte[1 << 20];
                int read;
                while (Volatile.Read(ref m_Stopped) == 0 && (read = fs.Read(buffer, 0, buffer.Length)) > 0)
                {
                    m_OnProgress->Forward((int)(fs.Position * 100 / fs.Length));
                }
                if (Volatile.Read(ref m_Stopped) != 0) return;
            }
            m_OnComplete->Forward(100);
        }

        public void Stop()
        {
            Volatile.Write(ref m_Stopped, 1);
        }

        public void Destroy()
        {
            Marshal.FreeHGlobal((IntPtr)m_File);
        }
    }
}
