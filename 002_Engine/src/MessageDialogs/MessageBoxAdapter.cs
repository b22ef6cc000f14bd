/*
 * Implements IMessageBox by forwarding each overload to the static Engine.Forms.MsgBox. The
 * constructor initializes MsgBox with the language and the provider, so an adapter must be created
 * before any Show call goes through it. Each overload keeps its argument order when it forwards.
 */
using System.Windows.Forms;
using Ingest.Services.UI;
using Engine.Utility.Language;

namespace MessageDialogs
{
    internal class MessageBoxAdapter : IMessageBox
    {
        /// <summary>
        /// The only work done here is this one-time setup of MsgBox.
        /// </summary>
        public MessageBoxAdapter(string lang, IObmenoLanguageProvider provider)
        {
            Engine.Forms.MsgBox.Initialize(lang, provider);
        }

        public DialogResult Show(string text)
        {
            return Engine.Forms.MsgBox.Show(text);
        }

        public DialogResult Show(string text, MessageBoxButtons buttons)
        {
            return Engine.Forms.MsgBox.Show(text, buttons);
        }

        /// <summary>
        /// Icon comes before buttons here; the next overload takes them in the opposite order. Both
        /// keep their order when forwarding, so MsgBox must offer both orders.
        /// </summary>
        public DialogResult Show(string text, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            return Engine.Forms.MsgBox.Show(text, icon, buttons);
        }

        public DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Engine.Forms.MsgBox.Show(text, buttons, icon);
        }

        public System.Windows.Forms.DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon, bool mount)
        {
            return Engine.Forms.MsgBox.Show(text, buttons, mount);
        }

        public DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Engine.Forms.MsgBox.Show(text, buttons, icon, defaultButton);
        }

        /// <summary>
        /// This is the only overload that takes both a title and a default button.
        /// </summary>
        public DialogResult Show(string str, string Title, MessageBoxButtons btns, MessageBoxIcon icon, MessageBoxDefaultButton defBtn)
        {
            return Engine.Forms.MsgBox.Show(str, Title, btns, icon, defBtn);
        }

        public DialogResult Show(string text, MessageBoxIcon icon)
        {
            return Engine.Forms.MsgBox.Show(text, icon);
        }

        /// <summary>
        /// The second string is the title, not further message text.
        /// </summary>
        public DialogResult Show(string text, string title)
        {
            return Engine.Forms.MsgBox.Show(text, title);
        }

        public DialogResult Show(string text, string title, MessageBoxIcon icon)
        {
            return Engine.Forms.MsgBox.Show(text, title, icon);
        }

        public DialogResult Show(string text, string title, MessageBoxButtons buttons)
        {
            return Engine.Forms.MsgBox.Show(text, title, buttons);
        }

        public DialogResult Show(string text, string title, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            return Engine.Forms.MsgBox.Show(text, title, icon, buttons);
        }

        /// <summary>
        /// The mount flag is passed through unchanged; its effect is decided inside MsgBox.
        /// </summary>
        public DialogResult Show(string text, string title, MessageBoxIcon icon, MessageBoxButtons buttons, bool mount)
        {
            return Engine.Forms.MsgBox.Show(text, title, icon, buttons, mount);
        }

        /// <summary>
        /// The overloads from here to the end pair the message with a mount flag and some of title,
        /// icon or buttons, forwarded in the same order.
        /// </summary>
        public DialogResult Show(string msg, MessageBoxButtons btns, bool mount)
        {
            return Engine.Forms.MsgBox.Show(msg, btns, mount);
        }
        
        public DialogResult Show(string msg, bool mount)
        {
            return Engine.Forms.MsgBox.Show(msg, mount);
        }

        public DialogResult Show(string msg, MessageBoxIcon ico, bool mount)
        {
            return Engine.Forms.MsgBox.Show(msg, ico, mount);
        }


        public DialogResult Show(string msg, string ttl, bool mount)
        {
            return Engine.Forms.MsgBox.Show(msg, ttl, mount);
        }

        public DialogResult Show(string msg, string ttl, MessageBoxIcon ico, bool mount)
        {
            return Engine.Forms.MsgBox.Show(msg, ttl, ico, mount);
        }
    }
}
