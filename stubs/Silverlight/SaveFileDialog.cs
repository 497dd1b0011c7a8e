// Stands in for Silverlight's System.Windows.Controls.SaveFileDialog (Filter, DefaultExt,
// ShowDialog, OpenFile), handing on to WPF's Microsoft.Win32.SaveFileDialog.
using System.IO;

namespace System.Windows.Controls
{
    public sealed class SaveFileDialog
    {
        private readonly Microsoft.Win32.SaveFileDialog _dialog = new Microsoft.Win32.SaveFileDialog();

        public string Filter
        {
            set { _dialog.Filter = value; }
        }

        public string DefaultExt
        {
            set { _dialog.DefaultExt = value; }
        }

        /// <summary>
        /// Shows the dialog; true when the user chose a file.
        /// </summary>
        public bool? ShowDialog()
        {
            return _dialog.ShowDialog();
        }

        /// <summary>
        /// Opens the chosen file for writing, emptying it.
        /// </summary>
        public Stream OpenFile()
        {
            return _dialog.OpenFile();
        }
    }
}
