// Stand-in for WCF RIA Services (client): EntityContainer (the entity sets of a DomainContext) and
// EntityChangeSet (its pending inserts, updates and deletes). The entities that a submit under way
// has sent are left out of the next submit's changes; a change set holds its entries as copies of
// its entities made with it, so a submit sends the values of its call.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace System.ServiceModel.DomainServices.Client
{
    public abstract class EntityContainer
    {
        private readonly Dictionary<Type, EntitySet> sets = new Dictionary<Type, EntitySet>();
        // The entities sent by the submits under way.
        internal readonly HashSet<Entity> submitting = new HashSet<Entity>();

        protected void CreateEntitySet<TEntity>(EntitySetOperations supportedOperations) where TEntity : Entity
        {
            sets.Add(typeof(TEntity), new EntitySet<TEntity>(this, supportedOperations));
        }

        public EntitySet<TEntity> GetEntitySet<TEntity>() where TEntity : Entity =>
            (EntitySet<TEntity>)GetEntitySet(typeof(TEntity));

        public EntitySet GetEntitySet(Type entityType)
        {
            if (!sets.TryGetValue(entityType, out EntitySet set))
                throw new InvalidOperationException($"There is no EntitySet of type '{entityType.FullName}' in the EntityContainer.");
            return set;
        }

        internal EntitySet TryGetEntitySet(Type entityType) =>
            sets.TryGetValue(entityType, out EntitySet set) ? set : null;

        public EntityChangeSet GetChanges() => GetChanges(e => true);

        /// <summary>The pending changes that no submit under way has sent.</summary>
        internal EntityChangeSet GetUnsentChanges() => GetChanges(e => !submitting.Contains(e));

        private EntityChangeSet GetChanges(Func<Entity, bool> include) => new EntityChangeSet(
            sets.Values.SelectMany(s => s.list).Where(e => e.EntityState == EntityState.New && include(e)).ToList(),
            sets.Values.SelectMany(s => s.list).Where(e => e.EntityState == EntityState.Modified && include(e)).ToList(),
            sets.Values.SelectMany(s => s.removed).Where(include).ToList());

        /// <summary>Accepts the changes a submit sent: the entities with their change counts when sent.</summary>
        internal void AcceptChanges(Dictionary<Entity, int> sent)
        {
            foreach (KeyValuePair<Entity, int> entry in sent)
                entry.Key.EntitySet.AcceptChanges(entry.Key, entry.Key.changeCount != entry.Value);
        }
    }

    public sealed class EntityChangeSet
    {
        internal EntityChangeSet(IList<Entity> added, IList<Entity> modified, IList<Entity> removed)
        {
            AddedEntities = new ReadOnlyCollection<Entity>(added);
            ModifiedEntities = new ReadOnlyCollection<Entity>(modified);
            RemovedEntities = new ReadOnlyCollection<Entity>(removed);
            int id = 0;
            entries = added.Select(e => new ChangeSetEntry(id++, e.Copy(), null, EntityOperationType.Insert))
                .Concat(modified.Select(e => new ChangeSetEntry(id++, e.Copy(), e.GetOriginal(), EntityOperationType.Update)))
                .Concat(removed.Select(e => new ChangeSetEntry(id++, e.Copy(), e.GetOriginal(), EntityOperationType.Delete))).ToList();
        }

        private readonly List<ChangeSetEntry> entries;

        public ReadOnlyCollection<Entity> AddedEntities { get; }
        public ReadOnlyCollection<Entity> ModifiedEntities { get; }
        public ReadOnlyCollection<Entity> RemovedEntities { get; }
        public bool IsEmpty => AddedEntities.Count + ModifiedEntities.Count + RemovedEntities.Count == 0;

        /// <summary>The entries sent to the service: inserts, updates (with originals), deletes, each a copy
        /// of its entity as it was when the change set was made.</summary>
        public IEnumerable<ChangeSetEntry> GetChangeSetEntries() => entries;
    }
}
