/*
 * An operation whose parameterless Run passes its own Name to the command router as the command to
 * execute.
 */
using Scripting;
using Elnenor.Ingest.Operations;
using Ingest.Services;
using MenuDialogs;
using OperationManagement;
using MessageDialogs;

namespace Scripting
{
    internal class ScriptOperation : ObmenoOperation
    {
        public ScriptOperation(string name, int actionID = -1)
        {
            Name = name;
            ActionID = actionID;
        }

        public override void Run()
        {
            IngestCommands.CommandRouter.ExecuteCommand(Name);
        }
    }
}
