using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Infragistics.Controls.Menus.Primitives
{
    /// <summary>
    /// <see cref="TextBox"/> override which allows non-text keys to be forwarded to other elements or ancestors.
    /// </summary>
    public class KeyNavigationTextBox : TextBox
    {
        #region Overrides

        /// <summary>
        /// Notifies a control that one of its descendant controls raised the KeyDown event.  Only the backspace and delete keys are processed here; all other keys are left for ancestors to act on.
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Marking the key handled before calling base stops it bubbling to ancestors. Every
            // other key skips base.OnKeyDown, so the TextBox does not act on it and it stays
            // unhandled.
            if (e.Key == Key.Back)
            {
                e.Handled = true;
                base.OnKeyDown(e);
                return;
            }

            if (e.Key == Key.Delete)
            {
                e.Handled = true;
                base.OnKeyDown(e);
                return;
            }
        }

        #endregion Overrides

        #region Methods

        #region Public Methods

        /// <summary>
        /// Deletes a character from the text if there are any characters present.
        /// </summary>
        public void Delete()
        {
            // Empty text is a no-op. The last character is removed wherever the caret is, and the
            // caret then moves to the end: "abc" becomes "ab" with SelectionStart 2.
            if (this.Text.Length > 0)
            {
                this.Text = this.Text.Remove(this.Text.Length - 1, 1);
                this.SelectionStart = this.Text.Length;
            }
        }

        #endregion Public Methods

        #endregion Methods
    }
}
