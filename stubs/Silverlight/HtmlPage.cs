// Stands in for Silverlight's System.Windows.Browser.HtmlPage (HtmlPage.Window.Eval). A WPF
// program has no browser page or script engine: Eval writes the script it was given to the trace
// output (where a WPF program's errors are reported) and returns null.
using System.Diagnostics;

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
        /// Writes the script to the trace output; there is no page to run it in.
        /// </summary>
        public object Eval(string code)
        {
            Trace.TraceError(code);
            return null;
        }
    }
}
