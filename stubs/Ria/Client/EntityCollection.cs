// Stand-in for WCF RIA Services (client): EntityCollection<T> and EntityRef<T>, an entity's
// associations. Both read the matching entities (by the association's filter) from the parent's
// container; entities added to a collection are held and kept in step through the attach and
// detach callbacks, and are added to the container when the parent is attached.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.ServiceModel.DomainServices.Client
{
    /// <summary>
    /// This stub raises no CollectionChanged when entities are added or removed, unlike RIA's
    /// EntityCollection, which does.
    /// </summary>
    public sealed class EntityCollection<TEntity> : IEnumerable<TEntity> where TEntity : Entity
    {
        private readonly Entity parent;
        private readonly Func<TEntity, bool> filter;
        private readonly Action<TEntity> attach;
        private readonly Action<TEntity> detach;
        private readonly List<TEntity> added = new List<TEntity>();

        public EntityCollection(Entity parent, string memberName, Func<TEntity, bool> entityPredicate)
            : this(parent, memberName, entityPredicate, null, null)
        {
        }

        /// <summary>
        /// This stub ignores memberName, unlike RIA, which uses it to find the association's
        /// metadata.
        /// </summary>
        public EntityCollection(Entity parent, string memberName, Func<TEntity, bool> entityPredicate, Action<TEntity> attachAction, Action<TEntity> detachAction)
        {
            this.parent = parent;
            filter = entityPredicate;
            attach = attachAction;
            detach = detachAction;
        }

        public int Count => this.Count();

        private EntitySet Source => parent.EntitySet?.EntityContainer.TryGetEntitySet(typeof(TEntity));

        public IEnumerator<TEntity> GetEnumerator()
        {
            IEnumerable<TEntity> loaded = Source?.list.Cast<TEntity>().Where(filter) ?? Enumerable.Empty<TEntity>();
            return loaded.Union(added).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Add(TEntity entity)
        {
            if (this.Contains(entity))
                return;
            added.Add(entity);
            attach?.Invoke(entity);
            if (entity.EntitySet == null && Source != null)
                Source.Add(entity);
        }

        public void Remove(TEntity entity)
        {
            if (!this.Contains(entity))
                return;
            added.Remove(entity);
            detach?.Invoke(entity);
        }
    }

    public sealed class EntityRef<TEntity> where TEntity : Entity
    {
        private readonly Entity parent;
        private readonly Func<TEntity, bool> filter;
        private TEntity entity;

        /// <summary>
        /// This stub ignores memberName here as well.
        /// </summary>
        public EntityRef(Entity parent, string memberName, Func<TEntity, bool> entityPredicate)
        {
            this.parent = parent;
            filter = entityPredicate;
        }

        public TEntity Entity
        {
            get => entity ?? parent.EntitySet?.EntityContainer.TryGetEntitySet(typeof(TEntity))?.list.Cast<TEntity>().FirstOrDefault(filter);
            set => entity = value;
        }
    }
}
