/*
 * Both overloads hand their arguments straight to MessageBox.Show and return the user's chosen
 * button unchanged.
 */
using System.Windows.Forms;

namespace eDocPluginSplitBarcode
{
    /// <summary>
    /// Message boxes shown above the given owner window.
    /// </summary>
    internal static class MessageBoxEx
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(owner, text, caption, buttons);
        }

        /// <summary>
        /// Without a caption or buttons, MessageBox.Show shows an empty title and only an OK
        /// button.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text)
        {
            return MessageBox.Show(owner, text);
        }
    }
}
