// Stand-in for WCF RIA Services (client): EntityQuery and EntityQuery<T>, a named query operation
// of the domain service with its parameters.
using System;
using System.Collections.Generic;

namespace System.ServiceModel.DomainServices.Client
{
    public class EntityQuery
    {
        internal EntityQuery(DomainClient domainClient, string queryName, Type entityType, IDictionary<string, object> parameters)
        {
            DomainClient = domainClient;
            QueryName = queryName;
            EntityType = entityType;
            Parameters = parameters;
        }

        public DomainClient DomainClient { get; }
        public string QueryName { get; }
        public Type EntityType { get; }
        public IDictionary<string, object> Parameters { get; }
    }

    public sealed class EntityQuery<TEntity> : EntityQuery where TEntity : Entity
    {
        internal EntityQuery(DomainClient domainClient, string queryName, IDictionary<string, object> parameters)
            : base(domainClient, queryName, typeof(TEntity), parameters)
        {
        }
    }
}
