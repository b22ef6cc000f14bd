/*
 * Describes a runnable command with display text, description, icon and hotkey codes, raising
 * property-change notifications; Run can take a string-keyed context.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Elnenor.Ingest.Operations
{
    public interface IOperation : INotifyPropertyChanged
    {
        int ActionID { get; }

        string Name { get; }

        string Text { get; set; }

        string Description { get; set; }

        bool IsEnabled { get; }

        object Icon { get; set; }

        IList<int> Hotkeys { get; set; }

        void Run();
        void Run(Dictionary<string, object> context);
    }
}
