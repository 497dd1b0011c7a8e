/*
 * Holds the grid's option objects. Each setter goes through Set, which stores the value and raises
 * PropertyChanged with the given name only when the value differs. Each object starts from the
 * defaults in its field initializers. EditableMeasures is a fixed Collection whose contents change
 * without going through Set, so adding or removing measures raises no PropertyChanged on the
 * settings object.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Infragistics.Olap.Data;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Base of the grid's settings objects: plain properties that tell the grid when they change.
    /// </summary>
    public abstract class PivotSettingsBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Set<T>(ref T field, T value, string name)
        {
            // object.Equals handles null on either side and boxed values. Setting AllowSorting to
            // true when it is already true raises nothing.
            if (Equals(field, value))
            {
                return;
            }

            field = value;
            // Copying the handler to a local avoids a null call if the last subscriber leaves
            // between the check and the call.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                // The name is the caller's string, so it must match the property name exactly for
                // listeners to react to the right property.
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    /// <summary>Styles of one of the four field areas (rows, columns, filters, measures).</summary>
    public class HeaderAreaSettings : PivotSettingsBase
    {
        private Style _headerAreaStyle;
        private Style _headerCellStyle;

        public Style HeaderAreaStyle { get { return _headerAreaStyle; } set { Set(ref _headerAreaStyle, value, "HeaderAreaStyle"); } }

        public Style HeaderCellStyle { get { return _headerCellStyle; } set { Set(ref _headerCellStyle, value, "HeaderCellStyle"); } }
    }

    /// <summary>How hidden rows and columns show and whether their choosers are offered.</summary>
    public class PivotHiddenAxisSettings : PivotSettingsBase
    {
        private PivotHiddenAxis _hiddenAxis = PivotHiddenAxis.Clue;
        private bool _allowColumnChooser = true;
        private bool _allowRowChooser = true;
        private Style _hiddenColumnChooserStyle;
        private Style _hiddenRowChooserStyle;

        public PivotHiddenAxis HiddenAxis { get { return _hiddenAxis; } set { Set(ref _hiddenAxis, value, "HiddenAxis"); } }

        public bool AllowColumnChooser { get { return _allowColumnChooser; } set { Set(ref _allowColumnChooser, value, "AllowColumnChooser"); } }

        public bool AllowRowChooser { get { return _allowRowChooser; } set { Set(ref _allowRowChooser, value, "AllowRowChooser"); } }

        public Style HiddenColumnChooserStyle { get { return _hiddenColumnChooserStyle; } set { Set(ref _hiddenColumnChooserStyle, value, "HiddenColumnChooserStyle"); } }

        public Style HiddenRowChooserStyle { get { return _hiddenRowChooserStyle; } set { Set(ref _hiddenRowChooserStyle, value, "HiddenRowChooserStyle"); } }
    }

    /// <summary>Whether and how the user resizes columns and the row header area.</summary>
    public class PivotColumnResizingSettings : PivotSettingsBase
    {
        private PivotColumnResizingType _allowColumnResizing = PivotColumnResizingType.Immediate;
        /// <summary>
        /// The setter accepts any double; no range check is made here.
        /// </summary>
        private double _minColumnWidth = 5;

        public PivotColumnResizingType AllowColumnResizing { get { return _allowColumnResizing; } set { Set(ref _allowColumnResizing, value, "AllowColumnResizing"); } }

        public double MinColumnWidth { get { return _minColumnWidth; } set { Set(ref _minColumnWidth, value, "MinColumnWidth"); } }
    }

    /// <summary>Whether the user sorts by clicking column headers, and how.</summary>
    public class PivotSortingSettings : PivotSettingsBase
    {
        private bool _allowSorting = true;
        private PivotSortDirection _firstSortDirection = PivotSortDirection.Ascending;
        private PivotMultiSortingKey _multiSortingKey = PivotMultiSortingKey.Control;

        public bool AllowSorting { get { return _allowSorting; } set { Set(ref _allowSorting, value, "AllowSorting"); } }

        public PivotSortDirection FirstSortDirection { get { return _firstSortDirection; } set { Set(ref _firstSortDirection, value, "FirstSortDirection"); } }

        public PivotMultiSortingKey MultiSortingKey { get { return _multiSortingKey; } set { Set(ref _multiSortingKey, value, "MultiSortingKey"); } }
    }

    /// <summary>Which measures the user may edit in the data cells.</summary>
    public class PivotEditSettings : PivotSettingsBase
    {
        private bool _allowCellEdit;
        /// <summary>
        /// The instance is never replaced, so code holding it sees every later change; changing its
        /// contents raises no PropertyChanged.
        /// </summary>
        private readonly Collection<IMeasure> _editableMeasures = new Collection<IMeasure>();

        public bool AllowCellEdit { get { return _allowCellEdit; } set { Set(ref _allowCellEdit, value, "AllowCellEdit"); } }

        public Collection<IMeasure> EditableMeasures { get { return _editableMeasures; } }
    }

    /// <summary>What the user may select and what a click on a data cell selects.</summary>
    public class PivotSelectionSettings : PivotSettingsBase
    {
        private PivotSelectionType _cellSelection = PivotSelectionType.Single;
        private PivotSelectionType _rowSelection = PivotSelectionType.Single;
        private PivotSelectionType _columnSelection = PivotSelectionType.Single;
        private PivotCellSelectionAction _cellClickAction = PivotCellSelectionAction.SelectCell;

        public PivotSelectionType CellSelection { get { return _cellSelection; } set { Set(ref _cellSelection, value, "CellSelection"); } }

        public PivotSelectionType RowSelection { get { return _rowSelection; } set { Set(ref _rowSelection, value, "RowSelection"); } }

        public PivotSelectionType ColumnSelection { get { return _columnSelection; } set { Set(ref _columnSelection, value, "ColumnSelection"); } }

        public PivotCellSelectionAction CellClickAction { get { return _cellClickAction; } set { Set(ref _cellClickAction, value, "CellClickAction"); } }
    }

    /// <summary>Texts the grid and the data selector show.</summary>
    public class PivotStringSettings : PivotSettingsBase
    {
        /// <summary>
        /// The text is read from resources once, when the settings object is built; later it
        /// changes only through the setter.
        /// </summary>
        private string _emptyMeasuresAreaText = Resources.GetString("EmptyMeasuresAreaText");

        public string EmptyMeasuresAreaText { get { return _emptyMeasuresAreaText; } set { Set(ref _emptyMeasuresAreaText, value, "EmptyMeasuresAreaText"); } }
    }
}
