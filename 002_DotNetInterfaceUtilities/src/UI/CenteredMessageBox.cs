/*
 * Wraps MessageBox.Show in overloads that fill in defaults (OK button, no icon, first button as
 * default) and all funnel into one method. The overloads without an owner pass Form.ActiveForm,
 * and a null owner falls back to the owner-less MessageBox.Show.
 */
using System.Windows.Forms;

namespace DotNetInterfaceUtilities.UI
{
    /// <summary>
    /// A message box over its owner window, or over the active one
    /// </summary>
    public static class CenteredMessageBox
    {
        public static DialogResult Show(string text, string caption)
        {
            return Show(Form.ActiveForm, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(Form.ActiveForm, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // Form.ActiveForm is null when none of the application's forms is active, so this
            // branch shows the box without an owner.
            return owner == null
                ? MessageBox.Show(text, caption, buttons, icon, defaultButton)
                : MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }
    }
}
