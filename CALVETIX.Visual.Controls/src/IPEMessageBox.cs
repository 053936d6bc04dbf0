/*
 * Shows messages through RALVAZAExtendedMessageBox and returns the chosen button. Each plain Show
 * overload fills in the missing arguments and passes them on to the six-argument Show: no owner,
 * an empty caption, an OK button, no icon and the first button as default. The overload with a
 * message id also uses a static, in-memory set of ids that the user chose not to see again. That
 * set lasts for the whole process, and IsMessageIdDisabled reads it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Shows the program's message box (<see cref="RALVAZAExtendedMessageBox"/>) and returns the button chosen.
    /// </summary>
    public static class IPEMessageBox
    {
        /// <summary>
        /// Messages the user chose not to see again.
        /// </summary>
        private static readonly HashSet<Guid> disabledMessages = new HashSet<Guid>();

        public static DialogResult Show(string text)
        {
            return Show(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(null, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            return Show(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The final false turns the not-again option off. The using block disposes the box
            // only after ShowDialog has returned its result.
            using (var box = new RALVAZAExtendedMessageBox(owner, text, caption, buttons, icon, defaultButton, false))
            {
                return box.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Whether the user chose not to see the message of this id again.
        /// </summary>
        public static bool IsMessageIdDisabled(Guid messageId)
        {
            // This only reads the set; ids are added to it only by the Show overload that takes a
            // message id.
            return disabledMessages.Contains(messageId);
        }

        /// <summary>
        /// Shows a message that the user can choose not to see again; it then returns the default button's
        /// result at once.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, Guid messageId)
        {
            // A disabled id skips the dialog completely. The caller gets whatever GetDefaultResult
            // gives for these buttons and this default button.
            if (disabledMessages.Contains(messageId))
                return RALVAZAExtendedMessageBox.GetDefaultResult(buttons, defaultButton);
            // Passing Guid.Empty gives false here, so the box is built just as in the plain
            // overloads, without the not-again option.
            using (var box = new RALVAZAExtendedMessageBox(owner, text, caption, buttons, icon, defaultButton, messageId != Guid.Empty))
            {
                DialogResult result = box.ShowDialog(owner);
                // The check box is read after ShowDialog returns but before the box is disposed.
                // Once its id is added, later calls with the same id return at once, and adding an
                // id that is already in the set changes nothing.
                if (box.IsDisableMessageTypeChecked)
                    disabledMessages.Add(messageId);
                return result;
            }
        }
    }
}
