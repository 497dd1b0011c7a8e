// Stand-in for WCF RIA Services (client): RoundtripOriginalAttribute and the enums the entity sets,
// change sets and operations use.
using System;

namespace System.ServiceModel.DomainServices.Client
{
    /// <summary>The member's original value is sent back with an update.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class RoundtripOriginalAttribute : Attribute
    {
    }

    [Flags]
    public enum EntitySetOperations
    {
        None = 0,
        Add = 1,
        Edit = 2,
        Remove = 4,
        All = Add | Edit | Remove
    }

    public enum EntityState
    {
        Detached,
        Unmodified,
        Modified,
        New,
        Deleted
    }

    public enum EntityOperationType
    {
        None,
        Insert,
        Update,
        Delete
    }

    public enum OperationErrorStatus
    {
        ServerError,
        ValidationFailed,
        Conflicts,
        NotSupported
    }
}
