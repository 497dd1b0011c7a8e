// Stand-in for WCF RIA Services (server hosting): EnableClientAccessAttribute, which marks a domain
// service as reachable by clients.
using System;

namespace System.ServiceModel.DomainServices.Hosting
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class EnableClientAccessAttribute : Attribute
    {
    }
}
