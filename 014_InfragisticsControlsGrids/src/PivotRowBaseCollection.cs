namespace Infragistics.Controls.Grids
{
	using System;
	using System.Collections;
	using System.ComponentModel;

	/// <summary>
	/// Represents a collection of <see cref="PivotRowBase"/> instances.
	/// </summary>
	public class PivotRowBaseCollection : INotifyPropertyChanged
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PivotRowBaseCollection"/> class.
		/// </summary>
		/// <param name="actualCollection">The actual collection.</param>
		public PivotRowBaseCollection(Infragistics.ICollectionBase actualCollection)
		{
			_actualCollection = actualCollection;
			// The wrapper subscribes to the actual collection and never unsubscribes, so it lives
			// as long as that collection.
			_actualCollection.CollectionChanged += ActualCollectionCollectionChanged;
		}

		/// <summary>
		/// Gets the actual collection.
		/// </summary>
		public Infragistics.ICollectionBase ActualCollection
		{
			get { return _actualCollection; }
		}

		/// <summary>
		/// Gets the number of elements contained in the collection.
		/// </summary>
		public int Count
		{
			get { return _actualCollection.Count; }
		}
        
		/// <summary>
		/// Returns the <see cref="PivotRowBase"/> at the specified index.
		/// </summary>
		/// <param name="index">Index of the element.</param>
		/// <returns>The object with specified index.</returns>
		public PivotRowBase this[int index]
		{
			// Returns null when an item is not a PivotRowBase, so callers that cast must expect
			// null.
			get { return _actualCollection[index] as PivotRowBase; }
		}

		/// <summary>
		/// Gets the index of specified row.
		/// </summary>
		/// <param name="item">Instance of <see cref="PivotRowBase"/>.</param>
		/// <returns>Index of specified row.</returns>
		public int IndexOf(PivotRowBase item)
		{
			return _actualCollection.IndexOf(item);
		}

		/// <summary>
		/// Removes all elements from collection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Clear()
		{
			_actualCollection.Clear();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _actualCollection.GetEnumerator();
		}

		/// <summary>
		/// Occurs when property of one of collection item changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Is call when property of one of collection item changes.
		/// </summary>
		/// <param name="name">Name of changed property.</param>
		protected virtual void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		void ActualCollectionCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Any change to the collection is reported as a change of Count, whatever the kind of
			// change.
			OnPropertyChanged("Count");
		}

		#region Private Fields

		private readonly Infragistics.ICollectionBase _actualCollection;

		#endregion //Private Fields
	}
}
