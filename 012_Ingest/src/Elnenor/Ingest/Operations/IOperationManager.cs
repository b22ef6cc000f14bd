/*
 * Keeps a list of operations, registers new ones, and looks up or runs one by name, optionally for
 * an invoking form.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Elnenor.Ingest.Operations
{
    public interface IOperationManager
    {
        IList<IOperation> Operations { get; }

        void RegisterOperation(IOperation op);
        IOperation GetOperation(string name);
        void RunOperation(string name);
        void RunOperation(string name, Form invokerForm);
    }
}
