// Stand-in for the outside data grid control XamDataGrid and its InitializeRecordEventArgs, which
// 001's and 007's windows use and nothing in this project defines. It shows its DataSource through
// a WPF DataGrid and raises InitializeRecordDirect as each row is loaded.
using System;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Windows.DataPresenter.Events;

[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]

namespace Infragistics.Windows.DataPresenter
{
    public class XamDataGrid : ContentControl
    {
        readonly DataGrid grid = new DataGrid { IsReadOnly = true };

        public XamDataGrid()
        {
            Content = grid;
            grid.LoadingRow += (s, e) => InitializeRecordDirect?.Invoke(this, new InitializeRecordEventArgs());
        }

        public IEnumerable DataSource
        {
            get { return grid.ItemsSource; }
            set { grid.ItemsSource = value; }
        }

        public event EventHandler<InitializeRecordEventArgs> InitializeRecordDirect;
    }
}

namespace Infragistics.Windows.DataPresenter.Events
{
    public class InitializeRecordEventArgs : EventArgs
    {
    }
}
