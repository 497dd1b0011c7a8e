// Stands in for Silverlight's System.Windows.Printing.PrintDocument and PrintPageEventArgs
// (PageVisual, HasMorePages). Print shows WPF's print dialog and prints each page's PageVisual
// through PrintDialog.PrintVisual, asking for pages while HasMorePages is set.
using System.Windows.Controls;

namespace System.Windows.Printing
{
    public class PrintDocument
    {
        /// <summary>
        /// Occurs for each page; the handler sets the page's visual.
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

            Size area = new Size(dialog.PrintableAreaWidth, dialog.PrintableAreaHeight);
            PrintPageEventArgs args;
            do
            {
                args = new PrintPageEventArgs(area);
                EventHandler<PrintPageEventArgs> handler = this.PrintPage;
                if (handler != null)
                    handler(this, args);

                if (args.PageVisual != null)
                    dialog.PrintVisual(args.PageVisual, documentName);
            }
            while (args.HasMorePages);
        }
    }

    /// <summary>
    /// Data of <see cref="PrintDocument.PrintPage"/>.
    /// </summary>
    public class PrintPageEventArgs : EventArgs
    {
        internal PrintPageEventArgs(Size printableArea)
        {
            this.PrintableArea = printableArea;
        }

        /// <summary>
        /// Gets or sets the element printed as this page.
        /// </summary>
        public UIElement PageVisual { get; set; }

        /// <summary>
        /// Gets or sets whether another page follows.
        /// </summary>
        public bool HasMorePages { get; set; }

        /// <summary>
        /// Gets the size of the printable area of the page.
        /// </summary>
        public Size PrintableArea { get; private set; }
    }
}
