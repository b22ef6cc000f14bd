/*
 * Gives access to the main menu and the context menu.
 */
namespace Ingest.Services.UI
{
    public interface IMenuManager
    {
        IMenu MainMenu { get; }

        IMenu ContextMenu { get; }
    }
}
