/*
 * Static wrapper around the standard message box: every overload fills in defaults and funnels
 * into one six-argument Show, which picks the owner window and substitutes the stored caption when
 * no title is given. Initialize must run first for untitled boxes to get a caption; before that
 * they show an empty one. The overloads differ only in which of buttons, icon, default button,
 * title and owner mode they let callers set, and some take the same arguments in a different
 * order.
 */
using System.Windows.Forms;
using Engine.Utility.Language;

namespace Engine.Forms
{
    /// <summary>
    /// The program's message box: a standard message box with the caption given to Initialize
    /// where a call names none (the texts come translated from the callers). The bool overloads
    /// (mount) show it over the active window.
    /// </summary>
    public static class MsgBox
    {
        /// <summary>
        /// Starts empty so an untitled box shown before Initialize still gets a non-null caption.
        /// </summary>
        private static string s_Caption = string.Empty;

        public static void Initialize(string caption, IObmenoLanguageProvider lang)
        {
            // A null caption is stored as empty, which keeps the fallback in Show non-null.
            s_Caption = caption ?? string.Empty;
        }

        public static DialogResult Show(string text, string title, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool mount)
        {
            // With mount set, the application's active form owns the box; when none is active,
            // ActiveForm is null and the box is shown unowned, just as without mount.
            IWin32Window owner = mount ? Form.ActiveForm : null;
            // Only a null title falls back: Show("Done", "") shows an empty caption, not the
            // stored one.
            return MessageBox.Show(owner, text, title ?? s_Caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(string text)
        {
            return Show(text, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, false);
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons)
        {
            return Show(text, null, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, false);
        }

        /// <summary>
        /// Takes the icon before the buttons, and yields the same box as the overload that takes
        /// them in the opposite order.
        /// </summary>
        public static DialogResult Show(string text, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            return Show(text, null, buttons, icon, MessageBoxDefaultButton.Button1, false);
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, null, buttons, icon, MessageBoxDefaultButton.Button1, false);
        }

        /// <summary>
        /// One of the few overloads that forwards mount; most pass false and so never get an owner.
        /// </summary>
        public static DialogResult Show(string text, MessageBoxButtons buttons, bool mount)
        {
            return Show(text, null, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, mount);
        }

        /// <summary>
        /// The only untitled overload that sets the default button; every other untitled one uses
        /// Button1.
        /// </summary>
        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(text, null, buttons, icon, defaultButton, false);
        }

        public static DialogResult Show(string text, string title, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(text, title, buttons, icon, defaultButton, false);
        }

        public static DialogResult Show(string text, MessageBoxIcon icon)
        {
            return Show(text, null, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, false);
        }

        public static DialogResult Show(string text, string title)
        {
            return Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, false);
        }

        public static DialogResult Show(string text, string title, MessageBoxIcon icon)
        {
            return Show(text, title, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, false);
        }

        public static DialogResult Show(string text, string title, MessageBoxButtons buttons)
        {
            return Show(text, title, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, false);
        }

        public static DialogResult Show(string text, string title, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            return Show(text, title, buttons, icon, MessageBoxDefaultButton.Button1, false);
        }

        /// <summary>
        /// Icon comes before buttons here, as in the unmounted overload above, and the default
        /// button stays Button1.
        /// </summary>
        public static DialogResult Show(string text, string title, MessageBoxIcon icon, MessageBoxButtons buttons, bool mount)
        {
            return Show(text, title, buttons, icon, MessageBoxDefaultButton.Button1, mount);
        }

        /// <summary>
        /// Plain OK box with no icon, captioned from Initialize.
        /// </summary>
        public static DialogResult Show(string text, bool mount)
        {
            return Show(text, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, mount);
        }

        public static DialogResult Show(string text, MessageBoxIcon icon, bool mount)
        {
            return Show(text, null, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, mount);
        }

        public static DialogResult Show(string text, string title, bool mount)
        {
            return Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, mount);
        }

        /// <summary>
        /// Fullest OK-only form, taking title, icon and owner mode, with Button1 as the default.
        /// </summary>
        public static DialogResult Show(string text, string title, MessageBoxIcon icon, bool mount)
        {
            return Show(text, title, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, mount);
        }
    }
}
