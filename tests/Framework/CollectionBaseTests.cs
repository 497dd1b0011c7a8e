using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Infragistics;
using Infragistics.Collections;
using Xunit;

namespace Tests.Framework
{
    public class CollectionBaseTests
    {
        private sealed class Item : DependencyObjectNotifier
        {
            private string _name;

            public string Name
            {
                get { return _name; }
                set { _name = value; OnPropertyChanged("Name"); }
            }
        }

        private sealed class TrackingCollection : CollectionBase<Item>
        {
            public readonly List<string> Calls = new List<string>();

            protected override void OnItemAdded(int index, Item item)
            {
                base.OnItemAdded(index, item);
                Calls.Add("added " + index + " " + item.Name);
            }

            protected override void OnItemRemoved(int index, Item item)
            {
                base.OnItemRemoved(index, item);
                Calls.Add("removed " + index + " " + item.Name);
            }
        }

        // A collection filled on first access, as the pivot grid's row and column collections are.
        private sealed class LazyCollection : CollectionBase<Item>
        {
            public int Created;

            protected override int GetCount()
            {
                return 6;
            }

            protected override Item GetItem(int index)
            {
                Item item = base.GetItem(index);
                if (item == null)
                {
                    item = new Item { Name = "#" + index };
                    Created++;
                    AddItemSilently(index, item);
                }

                return item;
            }
        }

        [Fact]
        public void Changes_call_the_item_hooks_and_raise_their_events()
        {
            TrackingCollection collection = new TrackingCollection();
            List<NotifyCollectionChangedEventArgs> changes = new List<NotifyCollectionChangedEventArgs>();
            List<string> itemChanges = new List<string>();
            collection.CollectionChanged += (s, e) => changes.Add(e);
            collection.ItemPropertyChanged += (s, e) => itemChanges.Add(e.Item.Name + "." + e.PropertyName);

            Item a = new Item { Name = "a" }, b = new Item { Name = "b" }, c = new Item { Name = "c" };
            collection.Add(a);
            collection.Add(b);
            collection.Insert(1, c);
            Assert.Equal(new[] { a, c, b }, collection.ToArray());

            collection.Remove(c);
            b.Name = "b2";
            c.Name = "c2";

            collection.Clear();
            a.Name = "a2";

            Assert.Equal(new[] { "added 0 a", "added 1 b", "added 1 c", "removed 1 c", "removed 1 b2", "removed 0 a" }, collection.Calls);
            Assert.Equal(new[] { "b2.Name" }, itemChanges);
            Assert.Equal(new[] { "Add", "Add", "Add", "Remove", "Reset" }, changes.Select(e => e.Action.ToString()));
            Assert.Equal(1, changes[2].NewStartingIndex);
            Assert.Equal(1, changes[3].OldStartingIndex);
            Assert.Empty(collection);
        }

        [Fact]
        public void A_lazy_collection_keeps_each_item_at_its_index_without_events()
        {
            LazyCollection collection = new LazyCollection();
            int events = 0;
            collection.CollectionChanged += (s, e) => events++;

            Item fifth = collection[5];
            Item second = collection[2];

            Assert.Same(fifth, collection[5]);
            Assert.Same(second, collection[2]);
            Assert.Equal(new[] { "#0", "#1", "#2", "#3", "#4", "#5" }, collection.Select(i => i.Name));
            Assert.Equal(6, collection.Created);
            Assert.Equal(0, events);
            Assert.Equal(5, ((ICollectionBase)collection).IndexOf(fifth));
        }
    }
}
