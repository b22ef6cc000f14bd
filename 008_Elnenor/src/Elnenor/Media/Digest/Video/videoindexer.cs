/*
 * Drives a native video indexing graph from managed code. The constructor creates progress and
 * completion forwarders whose callbacks are the raise_ methods, then builds the graph using their
 * native pointers. Run and Stop pass straight through to the graph, and each raise_ method invokes
 * whatever handlers were added through the matching event. Disposal releases the four forwarders
 * and then the graph, with chained try/finally blocks so every release is attempted.
 */
using System;
using System.Runtime.ExceptionServices;
using Elnenor.Utility.cliext;

namespace Elnenor.Media.Digest.Video
{
    public class VideoIndexer : IDisposable
    {
        readonly GraphBuilderHandle m_pBuilder;
        readonly KeyFrameForwarderHandle m_pOnKeyFrame;
        /// <summary>
        /// Handler list behind the custom event accessors; it stays null until the first handler is
        /// added.
        /// </summary>
        EventHandler<KeyFrameEventArgs> m_OnKeyFrameHandlers;
        readonly KeyFrameForwarderHandle m_pOnSceneChange;
        EventHandler<KeyFrameEventArgs> m_OnSceneChangeHandlers;
        readonly ProgressForwarderHandle m_pOnProgress;
        EventHandler<ProgressEventArgs> m_OnProgressHandlers;
        readonly ProgressForwarderHandle m_pOnComplete;
        EventHandler<ProgressEventArgs> m_OnCompleteHandlers;

        /// <summary>
        /// Builds the indexing graph on the source file. Progress and completion reach OnProgress and
        /// OnComplete through their forwarders; the key frame forwarders stay empty until the graph
        /// has a native key frame source.
        /// </summary>
        public unsafe VideoIndexer(string _file)
        {
            m_pOnKeyFrame = new KeyFrameForwarderHandle();
            m_pOnSceneChange = new KeyFrameForwarderHandle();
            m_pOnProgress = new ProgressForwarderHandle();
            // Hands raise_OnProgress to the native forwarder as its progress callback;
            // raise_OnComplete is wired the same way below.
            m_pOnProgress.reset(CProgressForwarder.New(raise_OnProgress));
            m_pOnComplete = new ProgressForwarderHandle();
            m_pOnComplete.reset(CProgressForwarder.New(raise_OnComplete));
            m_pBuilder = new GraphBuilderHandle();
            // The graph is created last because Get on each forwarder throws
            // NullReferenceException unless reset has already stored a pointer in it.
            m_pBuilder.reset(CVideoIndexerGraphBuilder.New(_file, m_pOnProgress.Get(), m_pOnComplete.Get()));
        }

        public event EventHandler<KeyFrameEventArgs> OnKeyFrame
        {
            add { m_OnKeyFrameHandlers += value; }
            remove { m_OnKeyFrameHandlers -= value; }
        }

        public event EventHandler<ProgressEventArgs> OnProgress
        {
            add { m_OnProgressHandlers += value; }
            remove { m_OnProgressHandlers -= value; }
        }

        public event EventHandler<ProgressEventArgs> OnComplete
        {
            add { m_OnCompleteHandlers += value; }
            remove { m_OnCompleteHandlers -= value; }
        }

        public unsafe void Run()
        {
            CVideoIndexerGraphBuilder* p = GraphBuilderHandle.Dereference(m_pBuilder);
            // Dereference throws NullReferenceException if the graph handle is empty, for example
            // after Dispose.
            p->Run();
        }

        public unsafe void Stop()
        {
            // The implicit bool conversion is false once the handle is released, so calling Stop
            // after Dispose does nothing instead of throwing.
            if( m_pBuilder )
            {
                CVideoIndexerGraphBuilder* p = GraphBuilderHandle.Dereference(m_pBuilder);
                p->Stop();
            }
        }

        public void raise_OnKeyFrame(object _sender, KeyFrameEventArgs _e)
        {
            // The null-conditional call does nothing when no handler has been added.
            m_OnKeyFrameHandlers?.Invoke(_sender, _e);
        }

        public void raise_OnSceneChange(object _sender, KeyFrameEventArgs _e)
        {
            m_OnSceneChangeHandlers?.Invoke(_sender, _e);
        }

        public void raise_OnProgress(object _sender, ProgressEventArgs _e)
        {
            m_OnProgressHandlers?.Invoke(_sender, _e);
        }

        public void raise_OnComplete(object _sender, ProgressEventArgs _e)
        {
            m_OnCompleteHandlers?.Invoke(_sender, _e);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if( disposing )
            {
                try
                {
                    // Each release sits in the finally of the previous one, so a throw from one
                    // still lets the later handles, and the graph last of all, be released.
                    m_pOnComplete.Dispose();
                }
                finally
                {
                    try
                    {
                        m_pOnProgress.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_pOnSceneChange.Dispose();
                        }
                        finally
                        {
                            try
                            {
                                m_pOnKeyFrame.Dispose();
                            }
                            finally
                            {
                                m_pBuilder.Dispose();
                            }
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public unsafe class RetrievalEventArgs : EventArgs
    {
        int m_Progress;
        bool m_IsComplete;
        _SRetrieval* m_Retrieval;

        public int Progress
        {
            get { return m_Progress; }
        }

        public bool IsComplete
        {
            get { return m_IsComplete; }
        }
    }
}
