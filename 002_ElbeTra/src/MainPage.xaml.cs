using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Printing;
using ElbeTra.Web;
using Infragistics.Controls.Grids;
using Infragistics.Documents.Excel;
using Infragistics.Olap;
using Infragistics.Olap.FlatData;

namespace ElbeTra
{
    public partial class MainPage : UserControl
    {
        // Finds the active grid so all grids will export and print from one button
        private Control activeGrid;
        public MainPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any tab whose content is not a XamGrid is treated as the pivot tab.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Changing the tab will set activeGrid as grid that's displayed
            activeGrid = (e.AddedItems[0] as TabItem).Content as XamGrid;

            //If activeGrid is still null, set activeGrid to the pivot grid control
            if (activeGrid == null)
                activeGrid = pivotGrid;
        }

        /// <summary>
        /// Each finished row edit is saved at once, one server round trip per row.
        /// </summary>
        private void customerXamGrid_RowExitedEditMode(object sender, Infragistics.Controls.Grids.EditingRowEventArgs e)
        {
            //After exiting edit mode, all changes will be submitted to the database
            customerDomainDataSource.SubmitChanges();
        }

        private void customerXamGrid_RowDeleted(object sender, Infragistics.Controls.Grids.RowEventArgs e)
        {
            //Only after a row has been deleted are changes submitted to the database
            customerDomainDataSource.SubmitChanges();
        }

        /// <summary>
        /// Shows the add-new row at the top of the customer grid; the new row is saved when its
        /// editing ends.
        /// </summary>
        private void btnAddUser_Click(object sender, Infragistics.Controls.Menus.RibbonToolEventArgs e)
        {
            //Opens a new row to insert data into the database
            customerXamGrid.AddNewRowSettings.AllowAddNewRow = AddNewRowLocation.Top;
        }

        private void btnRemoveUser_Click(object sender, Infragistics.Controls.Menus.RibbonToolEventArgs e)
        {
            //If no row is selected return
            if (customerXamGrid.SelectionSettings.SelectedRows.Count == 0) return;

            //Gets the row selected by the user
            Row selectedrow = customerXamGrid.SelectionSettings.SelectedRows[0];

            //If selected row is null return
            if (selectedrow == null) return;

            //Remove selected row
            customerXamGrid.Rows.Remove(selectedrow);
        }

        /// <summary>
        /// activeGrid stays null until a tab is selected, and then export is refused.
        /// </summary>
        private void btnExport_Click(object sender, Infragistics.Controls.Menus.RibbonToolEventArgs e)
        {
            // only grids created by the demo application can be exported
            if (!(activeGrid is XamGrid) && !(activeGrid is XamPivotGrid))
            {
                MessageBox.Show("Excel export is available only for XamGrid and XamPivotGrid controls");
                return;
            }

            // restrict the file types to Excel (.xls) which is the file format we export to
            SaveFileDialog dialog = new SaveFileDialog()
            {
                Filter = "Excel files|*.xls",
                DefaultExt = "xls"
            };

            // present the user with the File Save common dialog
            if (dialog.ShowDialog() == true)
            {
                // Ensure that if we are exporting the pivot grid, we don't do so unless the data has loaded
                if (activeGrid is XamPivotGrid)
                {
                    // The pivot has no result until invoiceDomainDataSource has loaded and the
                    // data source is assigned.
                    if ((pivotGrid.DataSource?.Result == null) || (pivotGrid.GridLayout.Rows == null) ||
                        (pivotGrid.GridLayout.Columns == null))
                    {
                        MessageBox.Show("Loading Pivot Grid data. Unable to export Pivot Grid at this time.");
                        return;
                    }
                }

                // Create the actual workbook containing the relevant data 
                Workbook wb = ExcelExporter.CreateWorkbook(activeGrid);

                // Open a stream so that we can save to it
                System.IO.Stream stream = dialog.OpenFile();

                // Call the save function, passing we pass it the stream
                wb.Save(stream);

                // Close the stream
                stream.Close();

            }
        }

        private void btnPrint_Click(object sender, Infragistics.Controls.Menus.RibbonToolEventArgs e)
        {
            PrintDocument pd = new PrintDocument();

            // The whole page is the active grid as currently rendered; only one page is printed.
            pd.PrintPage += (s, args) =>
            {
                args.PageVisual = activeGrid;
            };

            // "myGrid" is the document name shown in the print queue.
            pd.Print("myGrid");
        }

        private void dailySalesDomainDataSource_LoadedData(object sender, LoadedDataEventArgs e)
        {
            if (e.HasError)
            {
                System.Windows.MessageBox.Show(e.Error.ToString(),
                                "Load Error", System.Windows.MessageBoxButton.OK);

                e.MarkErrorAsHandled();
            }
        }

        private void customerDomainDataSource_LoadedData(object sender, LoadedDataEventArgs e)
        {
            if (e.HasError)
            {
                System.Windows.MessageBox.Show(e.Error.ToString(),
                                "Load Error", System.Windows.MessageBoxButton.OK);

                e.MarkErrorAsHandled();
            }
        }

        private void category_Sales_for_1997DomainDataSource_LoadedData(object sender, LoadedDataEventArgs e)
        {
            if (e.HasError)
            {
                System.Windows.MessageBox.Show(e.Error.ToString(),
                                "Load Error", System.Windows.MessageBoxButton.OK);

                e.MarkErrorAsHandled();
            }
        }

        private void btnVisualize_Click(object sender, Infragistics.Controls.Menus.RibbonToolEventArgs e)
        {
            //Opens the Sales Category Chart Summary
            salesCategoryChartDialog.WindowState = Infragistics.Controls.Interactions.WindowState.Normal;
        }

        private void btnDailySales_Click(object sender, Infragistics.Controls.Menus.RibbonToolEventArgs e)
        {
            //Opens the Daily Sales Chart Summary
            dailySalesChartDialog.WindowState = Infragistics.Controls.Interactions.WindowState.Normal;
        }

        private void invoiceDomainDataSource_LoadedData(object sender, LoadedDataEventArgs e)
        {
            // Runs on error too, so the busy indicator is always hidden.
            isBusyIndicator.Visibility = Visibility.Collapsed;

            //Creating the FlatDataSource allows the pivotgrid to have data to work with
            var dataSource = new FlatDataSource();
            // The data source is built and assigned even when loading failed, in which case the
            // pivot grid shows no rows.
            dataSource.Cube = DataSourceBase.GenerateInitialCube("Invoice");
            // Dates form the columns, product then country the nested rows, and ExtendedPrice sums
            // in the cells.
            dataSource.Columns = DataSourceBase.GenerateInitialItems("[OrderDate]");
            dataSource.Rows = DataSourceBase.GenerateInitialItems("[ProductName],[Country]");
            dataSource.Measures = DataSourceBase.GenerateInitialItems("ExtendedPrice");
            dataSource.ConnectionSettings = new FlatDataConnectionSettings();
            dataSource.ItemsSource = e.AllEntities;

            //Loads the data source into the pivotgrid after the asynchronous data source has completed loading
            pivotGrid.DataSource = dataSource;
            // The selector shares the same data source so field choices drive the pivot grid.
            dataSelector.DataSource = dataSource;

            if (e.HasError)
            {
                System.Windows.MessageBox.Show(e.Error.ToString(),
                                "Load Error", System.Windows.MessageBoxButton.OK);

                e.MarkErrorAsHandled();
            }

        }

    }
}
