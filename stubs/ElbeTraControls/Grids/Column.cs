// Stands in for Infragistics.Controls.Grids.Column and DateColumn, which nothing in the first commit
// defines: a XamGrid column naming the data property it shows by Key. Each becomes a WPF DataGrid column;
// a DateColumn shows its cells through the content provider that GenerateContentProvider gives
// (ElbeTra's DateColumnEx gives its own).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Infragistics.Controls.Grids.Primitives;

namespace Infragistics.Controls.Grids
{
    public class Column
    {
        /// <summary>The name of the data item's property the column shows; also its header.</summary>
        public string Key { get; set; }

        internal virtual DataGridColumn CreateGridColumn()
        {
            return new DataGridTextColumn { Header = Key, Binding = new Binding(Key) { ValidatesOnExceptions = true } };
        }
    }

    public class DateColumn : Column
    {
        protected virtual ColumnContentProviderBase GenerateContentProvider()
        {
            return new DateColumnContentProvider();
        }

        internal override DataGridColumn CreateGridColumn()
        {
            return new ProviderGridColumn(this) { Header = Key, Binding = new Binding(Key) { ValidatesOnExceptions = true } };
        }

        // Each cell gets a provider of its own, which formats the value and gives the display element.
        private class ProviderGridColumn : DataGridBoundColumn
        {
            private readonly DateColumn _column;

            public ProviderGridColumn(DateColumn column)
            {
                _column = column;
            }

            protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
            {
                ColumnContentProviderBase provider = _column.GenerateContentProvider();
                var binding = new Binding(_column.Key) { Converter = new FormattingConverter(provider, _column) };
                return provider.ResolveDisplayElement(new Cell(_column, dataItem), binding);
            }

            protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
            {
                var picker = new DatePicker();
                picker.SetBinding(DatePicker.SelectedDateProperty, new Binding(_column.Key) { ValidatesOnExceptions = true });
                return picker;
            }
        }

        private class FormattingConverter : IValueConverter
        {
            private readonly ColumnContentProviderBase _provider;
            private readonly Column _column;

            public FormattingConverter(ColumnContentProviderBase provider, Column column)
            {
                _provider = provider;
                _column = column;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return _provider.ApplyFormatting(value, _column, culture);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return DependencyProperty.UnsetValue;
            }
        }
    }
}
