// Stand-in for WCF RIA Services (client): ChangeSetEntry (one insert, update or delete sent to the
// domain service), DomainServiceFault (the fault type the contract names), QueryResult<T> (a query's
// answer).
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.ServiceModel.DomainServices.Client
{
    public sealed class ChangeSetEntry
    {
        public ChangeSetEntry(int id, Entity entity, Entity originalEntity, EntityOperationType operation)
        {
            Id = id;
            Entity = entity;
            OriginalEntity = originalEntity;
            Operation = operation;
        }

        public int Id { get; }
        public Entity Entity { get; }
        public Entity OriginalEntity { get; }
        public EntityOperationType Operation { get; }
    }

    public sealed class DomainServiceFault
    {
    }

    public abstract class QueryResult
    {
        public abstract IEnumerable<Entity> Entities { get; }
    }

    public sealed class QueryResult<T> : QueryResult
    {
        public QueryResult(IEnumerable<T> results)
        {
            RootResults = results.ToList();
        }

        public IEnumerable<T> RootResults { get; }

        public override IEnumerable<Entity> Entities => RootResults.Cast<Entity>();
    }
}
