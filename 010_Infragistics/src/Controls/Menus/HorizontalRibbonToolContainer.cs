using System.Windows;

namespace Infragistics.Controls.Menus
{
    #region HorizontalRibbonToolContainer

    /// <summary>
    /// Allows a collection of <see cref="RibbonToolBase"/> or <see cref="IProvideRibbonTools"/> 
    /// objects to be displayed in a 1, 2, or 3 row vertical stack filling the entire group.
    /// </summary>
    public class HorizontalRibbonToolContainer : RibbonToolContainer
    {
        #region Base overrides

        /// <summary>
        /// Returns a <see cref="HorizontalRibbonToolWrapPanel"/> that will be used to display the 
        /// tools.
        /// </summary>
        /// <returns></returns>
        protected internal override System.Windows.Controls.Panel ResolvePanel()
        {
            // A new panel on every call, each registered as a listener on this container through
            // ToolProvider.
            HorizontalRibbonToolWrapPanel panel = new HorizontalRibbonToolWrapPanel();
            // Setting ToolProvider subscribes the panel to this container's PropertyChanged, so
            // MaxRows or MinRows changes remeasure it.
            panel.ToolProvider = this;
            return panel;
        }

        #endregion //Base overrides

        #region Properties

        #region MaxRowsProperty

        /// <summary>
        /// Identifies the <see cref="MaxRows"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxRowsProperty =
            DependencyProperty.Register("MaxRows",
            typeof(RowCount), typeof(HorizontalRibbonToolContainer),
            new PropertyMetadata(RowCount.Three, new PropertyChangedCallback(MaxRowsChanged)));

        /// <summary>
        /// Defines how many rows of tools will be shown (3 row is default).
        /// </summary>
        public RowCount MaxRows
        {
            get { return (RowCount)this.GetValue(HorizontalRibbonToolContainer.MaxRowsProperty); }
            set { this.SetValue(HorizontalRibbonToolContainer.MaxRowsProperty, value); }
        }

        /// <summary>
        /// Responsible for raising PropertyChanged
        /// </summary>
        private static void MaxRowsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Both row callbacks clamp to each other. A MaxRows below MinRows is rewritten to
            // MinRows, which re-enters this callback with a valid value and then raises
            // PropertyChanged; the rejected value is never announced.
            HorizontalRibbonToolContainer instance = (HorizontalRibbonToolContainer)obj;
            if ((RowCount)e.NewValue >= instance.MinRows)
                instance.OnPropertyChanged("MaxRows");
            else 
                instance.MaxRows = instance.MinRows;
        }
        #endregion // MaxRowsProperty

        #region MinRowsProperty

        /// <summary>
        /// Identifies the <see cref="MinRows"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinRowsProperty =
            DependencyProperty.Register("MinRows",
            typeof(RowCount), typeof(HorizontalRibbonToolContainer),
            new PropertyMetadata(RowCount.One, new PropertyChangedCallback(MinRowsChanged)));

        /// <summary>
        /// If the group has enough room for more rows than the min value, it will grow to the max.
        /// </summary>
        public RowCount MinRows
        {
            get { return (RowCount)this.GetValue(HorizontalRibbonToolContainer.MinRowsProperty); }
            set { this.SetValue(HorizontalRibbonToolContainer.MinRowsProperty, value); }
        }
        /// <summary>
        /// Mirror of MaxRowsChanged. A MinRows above MaxRows is pulled down to MaxRows, so MinRows
        /// &lt;= MaxRows holds after every change, e.g. MaxRows Two and MinRows set to Three ends
        /// as Two.
        /// </summary>
        private static void MinRowsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            HorizontalRibbonToolContainer instance = (HorizontalRibbonToolContainer)obj;
            if ((RowCount)e.NewValue <= instance.MaxRows)
                instance.OnPropertyChanged("MinRows");
            else 
                instance.MinRows = instance.MaxRows;
        }
        #endregion // MinRowsProperty

        #endregion //Properties
    }

    #endregion //HorizontalRibbonToolContainer
}
