// Stand-in for WCF RIA Services (client): DomainClient and WebDomainClient<TContract>, the link to
// the domain service. Here the service runs in-process: WebDomainClient finds it by the service
// name of its URI ("ElbeTra-Web-NorthwindDomainService.svc" is the DomainService type
// ElbeTra.Web.NorthwindDomainService, in the assembly of that name or one already loaded), builds
// entities from the rows it answers and turns its errors into DomainOperationExceptions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.DomainServices.Server;

namespace System.ServiceModel.DomainServices.Client
{
    public abstract class DomainClient
    {
        /// <summary>Runs a query; called off the UI thread when there is one.</summary>
        public abstract QueryResult Query(EntityQuery query);

        /// <summary>Sends the change set; answers the entries the service applied.</summary>
        public abstract IEnumerable<ChangeSetEntry> Submit(EntityChangeSet changeSet);
    }

    public sealed class WebDomainClient<TContract> : DomainClient where TContract : class
    {
        public WebDomainClient(Uri serviceUri)
        {
            ServiceUri = serviceUri ?? throw new ArgumentNullException(nameof(serviceUri));
        }

        private Uri ServiceUri { get; }

        public override QueryResult Query(EntityQuery query)
        {
            List<IDictionary<string, object>> rows = Call(s => s.Query(query.QueryName, query.Parameters).ToList());
            var entities = rows.Select(r => Entity.Materialize(query.EntityType, r)).ToList();
            var typed = typeof(Enumerable).GetMethod(nameof(Enumerable.Cast)).MakeGenericMethod(query.EntityType).Invoke(null, new object[] { entities });
            return (QueryResult)Activator.CreateInstance(typeof(QueryResult<>).MakeGenericType(query.EntityType), typed);
        }

        public override IEnumerable<ChangeSetEntry> Submit(EntityChangeSet changeSet)
        {
            List<ChangeSetEntry> entries = changeSet.GetChangeSetEntries().ToList();
            return Call(s => s.Submit(entries).ToList());
        }

        private T Call<T>(Func<DomainService, T> operation)
        {
            DomainService service = CreateService();
            try
            {
                return operation(service);
            }
            catch (Exception ex)
            {
                throw new DomainOperationException(ex.Message, OperationErrorStatus.ServerError);
            }
            finally
            {
                service.Dispose();
            }
        }

        private DomainService CreateService()
        {
            string name = ServiceUri.IsAbsoluteUri ? ServiceUri.AbsolutePath : ServiceUri.OriginalString;
            name = name.Substring(name.LastIndexOf('/') + 1);
            if (name.EndsWith(".svc", StringComparison.OrdinalIgnoreCase))
                name = name.Substring(0, name.Length - 4);
            name = name.Replace('-', '.');
            Type type = Type.GetType(name + ", " + name, false)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);
            if (type == null || !typeof(DomainService).IsAssignableFrom(type))
                throw new InvalidOperationException($"The domain service '{name}' at '{ServiceUri}' was not found.");
            return (DomainService)Activator.CreateInstance(type);
        }
    }
}
