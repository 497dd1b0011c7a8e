/*
 * Keeps an in-memory item collection as a WPF dependency property and reports changes to it
 * through the ItemsSourceChanged event. The static constructor registers the property and adds
 * four OlapContainer compositions, keyed by this settings type, which FlatDataSource later uses to
 * resolve filter and measure view models. Assigning ItemsSource runs the property callback, which
 * updates ItemsSourceInternal, moves the CollectionChanged subscription from the old collection to
 * the new one, and raises the event with EventArgs.Empty. Later edits to a notifying collection
 * raise the same event, passing the NotifyCollectionChangedEventArgs.
 */
namespace Infragistics.Olap.FlatData
{
	#region Namespaces

	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Windows;

	using Infragistics.Olap.Data.Base;
	using Infragistics.Olap.Data;

	#endregion //Namespaces

	/// <summary>
	/// Represents the connection settings used for connecting to an in memory collection of objects.
	/// </summary>
	public class FlatDataConnectionSettings : DependencyObject, IFlatDataConnectionSettings
	{

		#region Members
		public static readonly DependencyProperty ItemsSourceProperty;
		/// <summary>
		/// Backing delegate for the explicit ItemsSourceChanged accessors; it stays null until the
		/// first handler subscribes.
		/// </summary>
		private EventHandler<EventArgs> _itemsSourceChanged;
		#endregion //Members

		#region Constructors

		/// <summary>
		/// Runs once before the type is first used, so the property and compositions exist before
		/// any instance is created or resolved.
		/// </summary>
		static FlatDataConnectionSettings()
		{
			ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
				typeof(IEnumerable), typeof(FlatDataConnectionSettings),
				new PropertyMetadata(new PropertyChangedCallback(OnItemsSourceChanged)));

			// Each composition is registered under the same key,
			// typeof(FlatDataConnectionSettings), once in each of four OlapContainer service
			// types, so every container resolves by this settings type.
			var flatDataSourceCompsition = new OlapComposition();
			flatDataSourceCompsition.AddOlapPart<FlatDataSource>(typeof(IDataProvider));
			flatDataSourceCompsition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
			flatDataSourceCompsition.AddOlapPart<FlatDataConnectionSettings>();
			OlapContainer<IOlapViewModel>.Instance.Register(typeof(FlatDataConnectionSettings), flatDataSourceCompsition);

			var flatDataProviderComposition = new OlapComposition();
			flatDataProviderComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
			flatDataProviderComposition.AddOlapPart<FlatDataConnectionSettings>();
			OlapContainer<IDataProvider>.Instance.Register(typeof(FlatDataConnectionSettings), flatDataProviderComposition);

            var filterViewModelComposition = new OlapComposition();
            filterViewModelComposition.AddOlapPart<FilterViewModelBase>(typeof(IDataProvider), typeof(ICube), typeof(IHierarchy));
            filterViewModelComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            filterViewModelComposition.AddOlapPart<FlatDataConnectionSettings>();
            filterViewModelComposition.AddOlapPart<Infragistics.Olap.Data.Base.Cube>();
            filterViewModelComposition.AddOlapPart<Infragistics.Olap.Data.Base.Hierarchy>();
            OlapContainer<IFilterViewModel>.Instance.Register(typeof(FlatDataConnectionSettings), filterViewModelComposition);

            var measureViewModelComposition = new OlapComposition();
            measureViewModelComposition.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IMeasure));
            measureViewModelComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            measureViewModelComposition.AddOlapPart<FlatDataConnectionSettings>();
            measureViewModelComposition.AddOlapPart<Infragistics.Olap.Data.Base.Cube>();
            measureViewModelComposition.AddOlapPart<Infragistics.Olap.Data.Base.Measure>();
            OlapContainer<IMeasureViewModel>.Instance.Register(typeof(FlatDataConnectionSettings), measureViewModelComposition);
		}

		#endregion //Constructors

		#region Dependency Properties

		#region ItemsSource
		public IEnumerable ItemsSource
		{
			get
			{
				return (IEnumerable)this.GetValue(ItemsSourceProperty);
			}
			set
			{
				this.SetValue(ItemsSourceProperty, value);
			}
		}

		/// <summary>
		/// The cast and null check keep the callback to FlatDataConnectionSettings instances before
		/// any state is touched.
		/// </summary>
		private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var target = d as FlatDataConnectionSettings;
			if (target != null)
			{
				// Stored before the event is raised, so handlers that read ItemsSourceInternal see
				// the new collection; a value that is not IEnumerable becomes null.
				target.ItemsSourceInternal = e.NewValue as IEnumerable;
				target.OnItemsSourceChangedImpl(e.NewValue, e.OldValue);
			}
		}
		#endregion //ItemsSource

		#endregion //Dependency Properties

		#region IFlatDataConnectionSettings Members

		public event EventHandler<EventArgs> ItemsSourceChanged
		{
			add
			{
				this._itemsSourceChanged += value;
			}
            remove
			{
				this._itemsSourceChanged -= value;
			}
		}

		/// <summary>
		/// Written only by the property callback; assigning it directly neither changes ItemsSource
		/// nor raises the event.
		/// </summary>
		internal IEnumerable ItemsSourceInternal { get; set; }

		#endregion //IFlatDataConnectionSettings Members

		#region Private Methods

		/// <summary>
		/// Forwards the collection's own event args, so handlers can cast EventArgs to
		/// NotifyCollectionChangedEventArgs to tell an edit from a replacement.
		/// </summary>
		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (this._itemsSourceChanged != null)
			{
				this._itemsSourceChanged(this, e);
			}
		}

		/// <summary>
		/// Detaches from the old collection before attaching to the new one; without this the
		/// replaced collection would keep raising ItemsSourceChanged. Sources that are null or do
		/// not notify get no subscription, but the event is still raised.
		/// </summary>
		private void OnItemsSourceChangedImpl(object newValue, object oldValue)
		{
			var newCollection = newValue as INotifyCollectionChanged;
			var oldCollection = oldValue as INotifyCollectionChanged;

			if (oldCollection != null)
			{
				oldCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.OnCollectionChanged);
			}

			if (newCollection != null)
			{
				newCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(this.OnCollectionChanged);
			}

			// EventArgs.Empty here marks a whole-source replacement, unlike the collection args
			// sent by OnCollectionChanged.
			if (this._itemsSourceChanged != null)
			{
				this._itemsSourceChanged(this, EventArgs.Empty);
			}
		}

		#endregion //Private Methods
	}
}
