/*
 * Maps operations to integer hotkey codes: a key press, an action ID or an action name is resolved
 * for a form, and hotkeys can be added, removed, loaded, reset and saved.
 */
using System.Windows.Forms;

namespace Elnenor.Utility
{
    public interface IHotkeyFunctions2
    {
        void ProcessHotKey(Form sender, Keys keyData, out bool isUsed);
        void ProcessHotKey(Form sender, int actionId);
        void ProcessHotKey(Form sender, string actionName);

        int[] GetHotKeys(string opName);
        Shortcut GetFirstHotKey(string opName);
        Shortcut GetFirstHotKey(int actionID);

        bool AddHotKey(string opName, int hotKey);
        bool RemoveHotKey(string opName, int hotKey);

        void LoadHotkeys(string filePath);
        void LoadDefaults();
        void Reset();
        bool SaveChanges();
    }
}
