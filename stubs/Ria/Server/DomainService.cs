// Stand-in for WCF RIA Services (server): DomainService, the base of a domain service, cut down to
// the in-process link that WebDomainClient uses: a query operation answers rows (data member
// name -> value) and a submit applies the change set's entries; DomainException is the error a
// service means its client to see.
using System;
using System.Collections.Generic;
using System.ServiceModel.DomainServices.Client;

namespace System.ServiceModel.DomainServices.Server
{
    public abstract class DomainService : IDisposable
    {
        public abstract IEnumerable<IDictionary<string, object>> Query(string queryName, IDictionary<string, object> parameters);

        public abstract IEnumerable<ChangeSetEntry> Submit(IEnumerable<ChangeSetEntry> changeSet);

        public virtual void Dispose()
        {
        }
    }

    public class DomainException : Exception
    {
        public DomainException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }

    /// <summary>The association's entities are sent to the client with the entity.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class IncludeAttribute : Attribute
    {
    }
}
