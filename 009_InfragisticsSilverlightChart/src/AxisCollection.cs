namespace Infragistics.Silverlight.Chart
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Defines a collection container for axes.
    /// </summary>
    public class AxisCollection : System.Collections.ObjectModel.ObservableCollection<Axis>
    {
        #region Fields

        private XamWebChart _chartControl;

        private bool _suspendUpdates;
        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisCollection"/> class.
        /// </summary>
        public AxisCollection()
        {
        }
        #endregion // Constructors

        #region Properties

        #region Internal Properties

        internal XamWebChart ChartControl
        {
            get { return this._chartControl; }
            set { this._chartControl = value; }
        }

        internal bool SuspendUpdates
        {
            get { return _suspendUpdates; }
            set { _suspendUpdates = value; }
        }
        #endregion // Internal Properties
        #endregion //Properties

        #region Methods

        #region Protected Methods

        /// <summary>
        /// Called when the item are inserted into the collection and provides opportunity to override and call a base class implementation after other operations.
        /// </summary>
        /// <param name="index">Index of item added to collection.</param>
        /// <param name="item">Item added to collection.</param>
        protected override void InsertItem(int index, Axis item)
        {
            // ChartControl may still be null if the collection is not yet attached to a chart.
            // OnCollectionChanged fills it in later for axes that lack one.
            item.ChartControl = this.ChartControl;
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Called when the collection is cleared and provides opportunity to override and call a base class implementation after other operations.
        /// </summary>
        protected override void ClearItems()
        {
            // Panels are emptied while the items are still enumerable; after base.ClearItems they
            // are gone.
            foreach (Axis item in this)
            {
                if (item.AxisPanel != null && item.AxisPanel.Parent != null)
                {
                    Canvas axisLabelsParent = item.AxisPanel.Parent as Canvas;
                    XamWebChart.ClearPanel(axisLabelsParent);
                }
            }
            base.ClearItems();
        }

        /// <summary>
        /// Called when the item is removed from the collection and provides opportunity to override and call a base class implementation after other operations.
        /// </summary>
        /// <param name="index">Index of item removed from collection.</param>
        protected override void RemoveItem(int index)
        {
            // The item is read before removal because afterwards the index no longer refers to it.
            Axis item = base[index];
            if (item.AxisPanel != null && item.AxisPanel.Parent != null)
            {
                Canvas axisLabelsParent = item.AxisPanel.Parent as Canvas;
                XamWebChart.ClearPanel(axisLabelsParent);
            }

            base.RemoveItem(index);
        }


        internal void ClearDefaultAxes()
        {
            // Defaults are gathered first because removing while enumerating the same collection
            // would invalidate the enumerator.
            System.Collections.Generic.List<Axis> removedAxes = new System.Collections.Generic.List<Axis>();
            foreach (Axis axis in this.ChartControl.Axes)
            {
                if (axis.IsDefaultAxis)
                {
                    removedAxes.Add(axis);
                }
            }
            foreach (Axis axis in removedAxes)
            {
                this.ChartControl.Axes.Remove(axis);
            }

        }
        /// <summary>
        /// Processes event that occurs when the collection changes.
        /// </summary>
        /// <param name="e">Information about the event.</param>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Without a chart the change is dropped entirely, so base.OnCollectionChanged is
            // skipped and subscribers receive no event.
            if (this.ChartControl == null)
                return;
            // ClearDefaultAxes below removes from ChartControl.Axes, which re-enters this method.
            // Nested calls return here, so those removals raise no CollectionChanged event and no
            // separate refresh.
            if (SuspendUpdates)
                return;  //some one is making many calls, ignore
            try
            {
                // Reset in the finally block, so an exception of any type cannot leave the
                // collection permanently suspended.
                SuspendUpdates = true;

                ClearDefaultAxes();


                if (e.NewItems != null)
                {
                    foreach (object item in e.NewItems)
                    {
                        Axis axis = (Axis)item;
                        if (axis.ChartControl == null)
                        {
                            axis.ChartControl = this.ChartControl;
                        }
                        if (!this.ChartControl.IsAxisValid(axis))
                        {
                            // Caught below and passed to ErrorMessage. By then the axis is already
                            // in the collection, but the base notification and Refresh are
                            // skipped.
                            throw new InvalidOperationException(SR.GetString("Error_Axis_Type") + axis.AxisType.ToString());
                        }
                    }

                }
                if (e.OldItems != null)
                {

                    foreach (object item in e.OldItems)
                    {
                        Axis axis = (Axis)item;
                        axis.Dispose();
                    }
                    // Removed axes are disposed first, then the root element is cleared so Refresh
                    // rebuilds the chart without them.
                    this.ChartControl.ClearRootElement();
                }
                // Clear raises Reset with no OldItems, so the cleared axes are not disposed here.
                // Their panels were already emptied in ClearItems.
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                {
                    this.ChartControl.ClearRootElement();
                }
                base.OnCollectionChanged(e);

                this.ChartControl.Refresh(true);
            }
            catch (System.InvalidOperationException ioe)
            {
                this.ChartControl.ErrorMessage(ioe);
            }
            finally
            {
                SuspendUpdates = false;
            }
        }
        #endregion // Protected Methods
        #endregion //Methods


    }
}
