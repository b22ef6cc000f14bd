using System;

namespace Elnenor.Ingest.Db
{
    /// <summary>
    /// LogicErrorEventArgs for Error parameter
    /// </summary>
    public class LogicErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor; no setter exists, so the text stays fixed for the life of
        /// the args.
        /// </summary>
        private string m_error;
        
        /// <summary>
        /// Error
        /// </summary>
        public string Error
        {
            get { return m_error; }
        }
        
        /// <summary>
        /// LogicErrorEventArgs
        /// </summary>
        public LogicErrorEventArgs(string error)
        {
            m_error = error;
        }
    }
}
