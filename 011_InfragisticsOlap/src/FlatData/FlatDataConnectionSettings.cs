using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using Infragistics.Olap.Data;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    ///     Represents the connection settings that will be used in order to initialize the flat data source.
    /// </summary>
    public class FlatDataConnectionSettings : DependencyObject, IFlatDataConnectionSettings
    {
        /// <summary>
        ///     Identifies the <see cref="ItemsSource"/> property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
                                                                                                    typeof (IEnumerable),
                                                                                                    typeof (
                                                                                                        FlatDataConnectionSettings
                                                                                                        ),
                                                                                                    new PropertyMetadata(
                                                                                                        OnItemsSourceChanged));

        /// <summary>
        ///     Occurs when the value of the ItemSource property changes.
        /// </summary>
        public event System.EventHandler<System.EventArgs> ItemsSourceChanged;

        ///<summary>
        /// Initializes the static parts of the composition.
        ///</summary>
        static FlatDataConnectionSettings()
        {
            // Each composition lists the parts the container wires together when resolving a view
            // model, provider or filter for these settings; the listed types tell the container
            // which constructor arguments to pass to each part.
            var dataSourceComposition = new OlapComposition();
            dataSourceComposition.AddOlapPart<FlatDataSource>(typeof(IDataProvider));
            dataSourceComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            dataSourceComposition.AddOlapPart<FlatDataConnectionSettings>();
            OlapContainer<IOlapViewModel>.Instance.Register(typeof(FlatDataConnectionSettings), dataSourceComposition);

            // Data providers get a smaller composition than the view model, because FlatDataSource
            // is not a dependency of the provider itself.
            var dataProviderComposition = new OlapComposition();
            dataProviderComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            dataProviderComposition.AddOlapPart<FlatDataConnectionSettings>();
            OlapContainer<IDataProvider>.Instance.Register(typeof(FlatDataConnectionSettings),
                                                           dataProviderComposition);

            var filterMemberComposition = new OlapComposition();
            // The filter view model is built from a data provider, cube, hierarchy and a bool,
            // matching the Resolve call in FlatDataSource.CreateFilterViewModel, which passes
            // ParentInFront last.
            filterMemberComposition.AddOlapPart<FilterViewModelBase>(typeof(IDataProvider), typeof(ICube),
                                                                               typeof(IHierarchy), typeof(bool));
            filterMemberComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            filterMemberComposition.AddOlapPart<FlatDataConnectionSettings>();
            filterMemberComposition.AddOlapPart<Data.Base.Cube>();
            filterMemberComposition.AddOlapPart<Data.Base.Hierarchy>();
            OlapContainer<IFilterViewModel>.Instance.Register(typeof(FlatDataConnectionSettings), filterMemberComposition);

            var measureComposition = new OlapComposition();
            // This must match the argument order of the Resolve call in
            // FlatDataSource.CreateMeasureViewModel: view model, provider, cube, measure.
            measureComposition.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IMeasure));
            measureComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            measureComposition.AddOlapPart<FlatDataConnectionSettings>();
            measureComposition.AddOlapPart<Data.Base.Cube>();
            measureComposition.AddOlapPart<Data.Base.Measure>();
            OlapContainer<IMeasureViewModel>.Instance.Register(typeof(FlatDataConnectionSettings), measureComposition);
        }

        /// <summary>
        ///     Returns a collection of objects that will be used as data source for a FlatDataSource.
        /// </summary>
        /// <remarks>
        ///     Filtering and sorting of the collection specified by<see cref="ItemsSource"/> is handled by WPF's entire data binding infrastructure.
        ///     If consistent filtering and sorting behavior is required between OlapGrid and other items controls, FlatDataSource
        ///     ItemsSource property should be bound to the source collection's filtered and sorted view (for example to the
        ///     view returned by CollectionViewSource.View).
        /// </remarks>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable) GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Static callback required by the dependency property; it forwards to the instance so that
        /// collection change subscriptions can be moved from the old source to the new one.
        /// </summary>
        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var settings = d as FlatDataConnectionSettings;
            if (settings != null)
            {
                settings.OnItemsSourceChangedImpl(e.NewValue, e.OldValue);
            }
        }

        /// <summary>
        /// Adds, removes and resets inside the same collection are reported through the same event
        /// as a whole new source; listeners tell the cases apart by comparing the source reference.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (ItemsSourceChanged != null)
            {
                ItemsSourceChanged(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Unsubscribe from the old source before subscribing to the new one, so a replaced
        /// collection no longer raises events here and assigning the same instance twice does not
        /// add a second handler. Sources that do not implement INotifyCollectionChanged are still
        /// accepted, but in-place changes to them go unnoticed.
        /// </summary>
        private void OnItemsSourceChangedImpl(object newValue, object oldValue)
        {
            var newSource = newValue as INotifyCollectionChanged;
            var oldSource = oldValue as INotifyCollectionChanged;

            if (oldSource != null)
            {
                oldSource.CollectionChanged -= OnCollectionChanged;
            }
            if (newSource != null)
            {
                newSource.CollectionChanged += OnCollectionChanged;
            }

            if (ItemsSourceChanged != null)
            {
                ItemsSourceChanged(this, System.EventArgs.Empty);
            }
        }
    }
}
