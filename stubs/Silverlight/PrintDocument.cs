// Stands in for Silverlight's System.Windows.Printing.PrintDocument and PrintPageEventArgs
// (PageVisual). Print shows WPF's print dialog and prints the page's PageVisual through
// PrintDialog.PrintVisual.
using System.Windows.Controls;

namespace System.Windows.Printing
{
    public class PrintDocument
    {
        /// <summary>
        /// Occurs for the page; the handler sets the page's visual.
        /// </summary>
        public event EventHandler<PrintPageEventArgs> PrintPage;

        /// <summary>
        /// Prints the document, after the user confirms the print dialog.
        /// </summary>
        public void Print(string documentName)
        {
            PrintDialog dialog = new PrintDialog();
            if (dialog.ShowDialog() != true)
                return;

            PrintPageEventArgs args = new PrintPageEventArgs();
            this.PrintPage?.Invoke(this, args);
            if (args.PageVisual != null)
                dialog.PrintVisual(args.PageVisual, documentName);
        }
    }

    /// <summary>
    /// Data of <see cref="PrintDocument.PrintPage"/>.
    /// </summary>
    public class PrintPageEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the element printed as the page.
        /// </summary>
        public UIElement PageVisual { get; set; }
    }
}
