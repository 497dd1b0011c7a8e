// Stand-in for WCF RIA Services (client): EntitySet and EntitySet<T>, the entities of one type
// held by a DomainContext's container. Loads merge into it by identity (entities already held are
// kept as they are), Add/Remove are tracked as inserts/deletes, and a submit's accepted changes
// reset the states of the entities it sent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace System.ServiceModel.DomainServices.Client
{
    public abstract class EntitySet : IEnumerable, INotifyCollectionChanged
    {
        internal readonly List<Entity> list = new List<Entity>();
        internal readonly List<Entity> removed = new List<Entity>();
        // The held entities by identity, for merging loads (new ones join when accepted).
        private readonly Dictionary<object, Entity> identities = new Dictionary<object, Entity>();

        internal EntitySet(EntityContainer container, Type entityType, EntitySetOperations operations)
        {
            EntityContainer = container;
            EntityType = entityType;
            Operations = operations;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public EntityContainer EntityContainer { get; }
        public Type EntityType { get; }
        internal EntitySetOperations Operations { get; }
        public int Count => list.Count;

        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();

        public void Add(Entity entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            if ((Operations & EntitySetOperations.Add) == 0)
                throw new InvalidOperationException($"This EntitySet of type '{EntityType.FullName}' does not support the 'Add' operation.");
            if (entity.EntitySet != null)
                throw new InvalidOperationException("The entity is already attached to an EntitySet.");
            entity.EntitySet = this;
            entity.EntityState = EntityState.New;
            Insert(entity);
        }

        public void Remove(Entity entity)
        {
            if ((Operations & EntitySetOperations.Remove) == 0)
                throw new InvalidOperationException($"This EntitySet of type '{EntityType.FullName}' does not support the 'Remove' operation.");
            if (entity == null || entity.EntitySet != this)
                throw new InvalidOperationException("The entity is not contained in this EntitySet.");
            int index = list.IndexOf(entity);
            list.RemoveAt(index);
            entity.changeCount++;
            // An entity whose insert is under way is deleted by the next submit.
            if (entity.EntityState == EntityState.New && !EntityContainer.submitting.Contains(entity))
            {
                entity.EntitySet = null;
                entity.EntityState = EntityState.Detached;
            }
            else
            {
                entity.EntityState = EntityState.Deleted;
                removed.Add(entity);
            }
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, entity, index));
        }

        /// <summary>Merges a loaded entity: the one already held under its identity wins.</summary>
        internal Entity Load(Entity entity)
        {
            object identity = entity.GetIdentity();
            if (identity != null && identities.TryGetValue(identity, out Entity held))
                return held;
            if (identity != null)
                identities.Add(identity, entity);
            entity.EntitySet = this;
            entity.EntityState = EntityState.Unmodified;
            Insert(entity);
            return entity;
        }

        /// <summary>
        /// Accepts the change a submit sent for the entity. One changed since it was sent keeps its
        /// pending change for the next submit (an inserted one is then modified).
        /// </summary>
        internal void AcceptChanges(Entity entity, bool changed)
        {
            if (changed)
            {
                if (entity.EntityState == EntityState.New)
                    entity.EntityState = EntityState.Modified;
            }
            else if (entity.EntityState == EntityState.Deleted)
            {
                removed.Remove(entity);
                entity.EntitySet = null;
                entity.EntityState = EntityState.Detached;
            }
            else
            {
                entity.EntityState = EntityState.Unmodified;
                entity.originalValues = null;
            }
            object identity = entity.GetIdentity();
            if (identity == null)
                return;
            if (entity.EntitySet == this)
                identities[identity] = entity;
            else if (identities.TryGetValue(identity, out Entity held) && held == entity)
                identities.Remove(identity);
        }

        private void Insert(Entity entity)
        {
            list.Add(entity);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, entity, list.Count - 1));
        }
    }

    public sealed class EntitySet<TEntity> : EntitySet, IEnumerable<TEntity>, IList where TEntity : Entity
    {
        internal EntitySet(EntityContainer container, EntitySetOperations operations)
            : base(container, typeof(TEntity), operations)
        {
        }

        public void Add(TEntity entity) => base.Add(entity);

        public void Remove(TEntity entity) => base.Remove(entity);

        public new IEnumerator<TEntity> GetEnumerator() => list.Cast<TEntity>().ToList().GetEnumerator();

        // The list view a grid edits through: add and remove go through the set's tracking.
        object IList.this[int index] { get => list[index]; set => throw new NotSupportedException(); }
        bool IList.IsReadOnly => false;
        bool IList.IsFixedSize => false;
        int IList.Add(object value) { Add((TEntity)value); return list.Count - 1; }
        void IList.Remove(object value) => Remove((TEntity)value);
        void IList.RemoveAt(int index) => Remove((TEntity)list[index]);
        bool IList.Contains(object value) => list.Contains(value as Entity);
        int IList.IndexOf(object value) => list.IndexOf(value as Entity);
        void IList.Insert(int index, object value) => throw new NotSupportedException();
        void IList.Clear() => throw new NotSupportedException();
        object ICollection.SyncRoot => list;
        bool ICollection.IsSynchronized => false;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)list).CopyTo(array, index);
    }
}
