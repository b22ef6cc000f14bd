/*
 * Message-box service with many Show overloads combining message, caption, icon, buttons, default
 * button and flags for modal display, manual unload or showing for all, each returning a
 * DialogResult.
 */
using System.Windows.Forms;

namespace Ingest.Services.UI
{
    public interface IMessageBox
    {
        DialogResult Show(string _message);

        DialogResult Show(string _message, MessageBoxButtons _buttons);

        /// <summary>
        /// Icon and buttons can be given in either order; this overload and the next differ only in
        /// that order.
        /// </summary>
        DialogResult Show(string _message, MessageBoxIcon _icon, MessageBoxButtons _buttons);

        DialogResult Show(string _message, MessageBoxButtons _buttons, MessageBoxIcon _icon);

        DialogResult Show(string _message, MessageBoxButtons _buttons, MessageBoxIcon _icon, bool _manualUnload);

        DialogResult Show(string _message, MessageBoxButtons _buttons, MessageBoxIcon _icon, MessageBoxDefaultButton _default);

        DialogResult Show(string _message, string _caption, MessageBoxButtons _buttons, MessageBoxIcon _icon, MessageBoxDefaultButton _default);

        DialogResult Show(string _message, MessageBoxIcon _icon);

        DialogResult Show(string _message, string _caption);

        DialogResult Show(string _message, string _caption, MessageBoxIcon _icon);

        DialogResult Show(string _message, string _caption, MessageBoxButtons _buttons);

        DialogResult Show(string _message, string _caption, MessageBoxIcon _icon, MessageBoxButtons _buttons);

        DialogResult Show(string _message, string _caption, MessageBoxIcon _icon, MessageBoxButtons _buttons, bool _showForAll);

        DialogResult Show(string _message, MessageBoxButtons _buttons, bool _manualUnload);

        /// <summary>
        /// The overloads ending in a bool differ in meaning: _modal here, but _manualUnload or
        /// _showForAll in others, so the type alone does not tell which flag is meant and callers
        /// must choose by position.
        /// </summary>
        DialogResult Show(string _message, bool _modal);
        DialogResult Show(string _message, MessageBoxIcon _icon, bool _modal);
        DialogResult Show(string _message, string _caption, bool _modal);
        DialogResult Show(string _message, string _caption, MessageBoxIcon _icon, bool _modal);
    }
}
