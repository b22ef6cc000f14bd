/*
 * Keeps a registry of operations that are found by name. RegisterOperation appends, GetOperation
 * returns the first operation whose Name matches, and RunOperation runs it or does nothing when no
 * name matches. After the system-load-completed event, each registered operation's text and
 * description are replaced with localized statements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Engine.Events;
using Engine.Extensibility;
using Engine.Utility.Language;
using Ingest.Services;
using Elnenor.Ingest.Operations;

namespace OperationManagement
{
    internal class OperationManager : IOperationManager
    {
        /// <summary>
        /// A read-only view over _operations, so it also shows operations registered after
        /// construction.
        /// </summary>
        public IList<IOperation> Operations { get; private set; }

        private List<IOperation> _operations;
        private IPluginHost _host;

        /// <summary>
        /// Duplicate names are accepted, but lookups always return the earliest one registered
        /// under that name.
        /// </summary>
        public void RegisterOperation(IOperation operation)
        {
            _operations.Add(operation);
        }

        public IOperation GetOperation(string operation)
        {
            return _operations.FirstOrDefault(op => op.Name == operation);
        }

        public void RunOperation(string operation)
        {
            var op = GetOperation(operation);

            if (op != null)
                op.Run();
        }

        /// <summary>
        /// The parent form is passed to the operation under the key CasWindow.
        /// </summary>
        public void RunOperation(string operation, System.Windows.Forms.Form parentWindow)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("CasWindow", parentWindow);

            var op = GetOperation(operation);

            if (op != null)
            {
                op.Run(parameters);
            }
        }

        public OperationManager(IPluginHost host)
        {
            _host = host;
            _operations = new List<IOperation>();
            Operations = _operations.AsReadOnly();

            SubscribeForLanguage();

            // The handler runs on a thread-pool thread.
            _host.ServiceLocator.GetService<IEventHub>().Subscribe<SystemLoadCompletedEvent>(ChangeLanguage, InvokeOption.ThreadPool);
        }

        private void ChangeLanguage(SystemLoadCompletedEvent obj)
        {
            var languageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();

            for (int i = 0; i < _operations.Count; i++)
            {
                var op = _operations[i];
                // Text and Description are assigned whatever the lookup returns, keyed by OP_TEXT
                // and OP_DESC with the operation name.
                op.Text = languageProvider.GetStatement("OP_TEXT", op.Name);
                op.Description = languageProvider.GetStatement("OP_DESC", op.Name);
            }
        }

        private void SubscribeForLanguage()
        {
        }
    }
}
