// Stand-in for WCF RIA Services (client): DomainContext, the base of the generated
// NorthwindDomainContext. Loads run the query through the DomainClient and merge the entities
// into the container's sets; SubmitChanges validates the pending entities that no submit under way
// has sent, sends their inserts, updates and deletes and, when the service answers, accepts those
// not changed meanwhile (the others stay pending for the next submit; a removed one whose insert
// failed is detached). With a SynchronizationContext (a UI thread) the service is called on a
// worker thread and the result applied back on that thread; without one the operation completes
// before Load/SubmitChanges return.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;

namespace System.ServiceModel.DomainServices.Client
{
    public abstract class DomainContext
    {
        private EntityContainer entityContainer;

        protected DomainContext(DomainClient domainClient)
        {
            DomainClient = domainClient ?? throw new ArgumentNullException(nameof(domainClient));
        }

        public DomainClient DomainClient { get; }

        public EntityContainer EntityContainer => entityContainer ?? (entityContainer = CreateEntityContainer());

        protected abstract EntityContainer CreateEntityContainer();

        /// <summary>Checks that the named method of this context takes the given parameters.</summary>
        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            int count = parameters?.Count ?? 0;
            if (!GetType().GetMethods().Any(m => m.Name == methodName && m.GetParameters().Length == count))
                throw new MissingMethodException(GetType().FullName, methodName);
        }

        protected EntityQuery<TEntity> CreateQuery<TEntity>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where TEntity : Entity =>
            new EntityQuery<TEntity>(DomainClient, queryName, parameters);

        public LoadOperation<TEntity> Load<TEntity>(EntityQuery<TEntity> query) where TEntity : Entity =>
            Load(query, (Action<LoadOperation<TEntity>>)null, null);

        public LoadOperation<TEntity> Load<TEntity>(EntityQuery<TEntity> query, Action<LoadOperation<TEntity>> callback, object userState) where TEntity : Entity
        {
            var operation = new LoadOperation<TEntity>(callback);
            Load(query, operation);
            return operation;
        }

        public LoadOperation Load(EntityQuery query, Action<LoadOperation> callback, object userState)
        {
            var operation = new LoadOperation(callback == null ? null : op => callback((LoadOperation)op));
            Load(query, operation);
            return operation;
        }

        private void Load(EntityQuery query, LoadOperation operation)
        {
            EntitySet set = EntityContainer.GetEntitySet(query.EntityType);
            Run(operation, () => query.DomainClient.Query(query), result =>
            {
                operation.AllEntities = ((QueryResult)result).Entities.Select(set.Load).ToList();
            }, ex => $"Load operation failed for query '{query.QueryName}'. {ex.Message}");
        }

        public SubmitOperation SubmitChanges() => SubmitChanges(null, null);

        public SubmitOperation SubmitChanges(Action<SubmitOperation> callback, object userState)
        {
            EntityChangeSet changes = EntityContainer.GetUnsentChanges();
            var operation = new SubmitOperation(callback);
            if (changes.AddedEntities.Concat(changes.ModifiedEntities)
                .Any(e => !Validator.TryValidateObject(e, new ValidationContext(e, null, null), new List<ValidationResult>(), true)))
            {
                operation.Complete(new DomainOperationException("Submit operation failed validation. Please inspect Entity.ValidationErrors for each entity in EntitiesInError for more information.", OperationErrorStatus.ValidationFailed));
            }
            else if (changes.IsEmpty)
                operation.Complete(null);
            else
            {
                // The entities sent, with their change counts: under way until the service answers.
                Dictionary<Entity, int> sent = changes.AddedEntities.Concat(changes.ModifiedEntities).Concat(changes.RemovedEntities)
                    .ToDictionary(e => e, e => e.changeCount);
                EntityContainer.submitting.UnionWith(sent.Keys);
                Run(operation, () => DomainClient.Submit(changes), result => EntityContainer.AcceptChanges(sent),
                    ex => $"Submit operation failed. {ex.Message}", error =>
                    {
                        EntityContainer.submitting.ExceptWith(sent.Keys);
                        // A failed insert leaves nothing to delete of an entity removed meanwhile.
                        if (error != null)
                            foreach (Entity entity in changes.AddedEntities.Where(e => e.EntityState == EntityState.Deleted))
                                entity.EntitySet.AcceptChanges(entity, false);
                    });
            }
            return operation;
        }

        private static void Run(OperationBase operation, Func<object> call, Action<object> apply, Func<Exception, string> describe, Action<Exception> ended = null)
        {
            Action<object, Exception> finish = (result, error) =>
            {
                ended?.Invoke(error);
                if (error == null)
                {
                    try { apply(result); }
                    catch (Exception ex) { error = ex; }
                }
                if (error != null)
                    error = new DomainOperationException(describe(error),
                        (error as DomainOperationException)?.Status ?? OperationErrorStatus.ServerError, error);
                operation.Complete(error);
            };
            SynchronizationContext ui = SynchronizationContext.Current;
            if (ui == null)
            {
                object result = null;
                Exception error = null;
                try { result = call(); }
                catch (Exception ex) { error = ex; }
                finish(result, error);
                return;
            }
            ThreadPool.QueueUserWorkItem(_ =>
            {
                object result = null;
                Exception error = null;
                try { result = call(); }
                catch (Exception ex) { error = ex; }
                ui.Post(__ => finish(result, error), null);
            });
        }
    }
}
