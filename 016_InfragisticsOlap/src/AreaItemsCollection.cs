/*
 * Keeps area items unique across every collection that shares one group. Each collection adds
 * itself to the group's list when constructed. An insert then compares a comparable item against
 * the items of all those collections, this one included. Items that are not IComparable are added
 * with no check.
 */
using System;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    public class AreaItemsCollection : SwapCollection<IAreaItemViewModel>
    {
        private UniqueItemsCollectionsGroup<AreaItemsCollection> _uniqueGroup;

        public AreaItemsCollection(UniqueItemsCollectionsGroup<AreaItemsCollection> uniqueGroup)
        {
            this.UniqueGroup = uniqueGroup;
        }

        public string InitialValue { get; internal set; }

        internal UniqueItemsCollectionsGroup<AreaItemsCollection> UniqueGroup 
        {
            get
            {
                return this._uniqueGroup;
            }
            set
            {
                // Each assignment adds this collection to the group's list, and the constructor's
                // assignment is what registers a new collection.
                this._uniqueGroup = value;

                this.UniqueGroup.Collections.Add(this);
            }
        }

        protected override void InsertItem(int index, IAreaItemViewModel item)
        {
            if (item is IComparable)
            {
                foreach (AreaItemsCollection collection in this.UniqueGroup.Collections)
                {
                    foreach (IAreaItemViewModel areaItem in collection)
                    {
                        IComparable areaElement = areaItem as IComparable;

                        // Only stored items that implement IComparable are compared. A match
                        // throws before base.InsertItem, so the item is not added.
                        if (areaElement != null && areaElement.CompareTo(item) == 0)
                        {
                            throw new ArgumentException(OlapResources.GetString("ItemAlreadyAdded"));
                        }
                    }
                }
            }

            base.InsertItem(index, item);
        }
    }
}
