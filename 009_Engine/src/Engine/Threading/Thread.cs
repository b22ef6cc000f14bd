using System;
using System.Threading;

namespace Engine.Threading
{
    /// <summary>
    /// A named background worker that calls its thread function once every period, from Start
    /// until Stop/Exit is asked or the function returns State.Exit. Continue and Idle both keep
    /// the loop going. The function gets a checker telling whether a stop was asked, so long
    /// work can end early.
    /// </summary>
    public class Thread
    {
        public delegate bool ExitChecker();
        public delegate State ThreadFunction(ExitChecker isExiting);

        private readonly ThreadFunction m_Function;
        private readonly string m_Name;
        private readonly int m_Period;
        private readonly object m_Sync = new object();
        private readonly AutoResetEvent m_Wake = new AutoResetEvent(false);
        private System.Threading.Thread m_Worker;
        private volatile bool m_StopRequested;

        public Thread(ThreadFunction function, string name, int period)
        {
            m_Function = function;
            m_Name = name;
            m_Period = period;
        }

        /// <summary>
        /// Starts the loop; a loop still running carries on.
        /// </summary>
        public void Start()
        {
            lock (m_Sync)
            {
                m_StopRequested = false;
                if (m_Worker != null)
                    return;
                m_Worker = new System.Threading.Thread(run) { Name = m_Name, IsBackground = true };
                m_Worker.Start();
            }
        }

        /// <summary>
        /// Asks the loop to end and waits up to timeout ms for the running call to return.
        /// Start may run it again afterwards.
        /// </summary>
        public void Stop(int timeout)
        {
            System.Threading.Thread worker;
            lock (m_Sync)
            {
                m_StopRequested = true;
                worker = m_Worker;
            }
            m_Wake.Set();
            if (worker != null && worker != System.Threading.Thread.CurrentThread)
                worker.Join(timeout);
        }

        /// <summary>
        /// Ends the loop and waits for it.
        /// </summary>
        public void Exit()
        {
            Stop(Timeout.Infinite);
        }

        /// <summary>
        /// Ends the loop without waiting for it.
        /// </summary>
        public void ExitAsync()
        {
            Stop(0);
        }

        private bool isExiting()
        {
            return m_StopRequested;
        }

        private void run()
        {
            bool exit = false;
            while (true)
            {
                lock (m_Sync)
                {
                    if (m_StopRequested || exit)
                    {
                        m_Worker = null;
                        return;
                    }
                }
                exit = m_Function(isExiting) == State.Exit;
                if (!exit)
                    m_Wake.WaitOne(m_Period);
            }
        }
    }
}
