/*
 * Keeps an observable list of area item view models whose comparable items must be unique across
 * every collection registered in a shared group. Each collection adds itself to the group when its
 * group is assigned, and each insertion scans all group members before calling the base insert.
 */
using System;

namespace Infragistics.Olap
{
	public class AreaItemsCollection : SwapCollection<IAreaItemViewModel>
    {
        private UniqueItemsCollectionsGroup<AreaItemsCollection> _uniqueGroup;

        public AreaItemsCollection(UniqueItemsCollectionsGroup<AreaItemsCollection> uniqueGroup)
        {
            UniqueGroup = uniqueGroup;
        }

        public string InitialValue { get; internal set; }

        internal UniqueItemsCollectionsGroup<AreaItemsCollection> UniqueGroup
        {
            get { return _uniqueGroup; }
            // Each assignment appends this collection to the group's list, so the assignment in
            // the constructor is what registers it for the cross-collection check.
            set 
            {                
                _uniqueGroup = value;
                this.UniqueGroup.Collections.Add(this);
            }
        }

        protected override void InsertItem(int index, IAreaItemViewModel item)
        {
            // Only IComparable items are checked. CompareTo is called on each comparable item in
            // every group collection, this one included, and a zero result throws
            // ArgumentException before anything is inserted.
            if (item is IComparable)
            {
                foreach (AreaItemsCollection collection in UniqueGroup.Collections)
                {
                    foreach (var collectionItem in collection)
                    {
                        IComparable comparableItem = collectionItem as IComparable;
                        if (comparableItem != null && comparableItem.CompareTo(item) == 0)
                        {
                            throw new ArgumentException(OlapResources.GetString("ItemAlreadyAdded"));
                        }
                    }
                }
            }
            // Range inserts in SwapCollection also go through InsertItem, so they get the same
            // check for each item.
            base.InsertItem(index, item);
        }
	}
}
