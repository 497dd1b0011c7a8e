// Stands in for Silverlight's System.Windows.Browser.HtmlPage (HtmlPage.Window.Eval). A WPF
// program has no browser page or script engine: Eval shows the script it was given to the user in
// a message box (where the browser would show the script's error) and returns null.
namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        private static readonly HtmlWindow _window = new HtmlWindow();

        /// <summary>
        /// Gets the window of the page.
        /// </summary>
        public static HtmlWindow Window
        {
            get { return _window; }
        }
    }

    /// <summary>
    /// Stands in for Silverlight's HtmlWindow.
    /// </summary>
    public sealed class HtmlWindow
    {
        internal HtmlWindow()
        {
        }

        /// <summary>
        /// Shows the script in a message box; there is no page to run it in.
        /// </summary>
        public object Eval(string code)
        {
            MessageBox.Show(code);
            return null;
        }
    }
}
