// Stand-in for WCF RIA Services (client): OperationBase, LoadOperation, LoadOperation<T>,
// SubmitOperation and DomainOperationException. On completion the callback and Completed run; an
// error that neither marks as handled is thrown, as RIA does.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace System.ServiceModel.DomainServices.Client
{
    public abstract class OperationBase
    {
        private readonly Action<OperationBase> callback;

        internal OperationBase(Action<OperationBase> callback, object userState)
        {
            this.callback = callback;
            UserState = userState;
        }

        public event EventHandler Completed;

        public object UserState { get; }
        public bool IsComplete { get; private set; }
        public Exception Error { get; private set; }
        public bool HasError => Error != null;
        public bool IsErrorHandled { get; private set; }

        public void MarkErrorAsHandled()
        {
            if (!HasError)
                throw new InvalidOperationException("The operation has no error to handle.");
            IsErrorHandled = true;
        }

        internal void Complete(Exception error)
        {
            Error = error;
            IsComplete = true;
            callback?.Invoke(this);
            Completed?.Invoke(this, EventArgs.Empty);
            if (HasError && !IsErrorHandled)
                throw Error;
        }
    }

    public class LoadOperation : OperationBase
    {
        internal LoadOperation(EntityQuery query, Action<OperationBase> callback, object userState)
            : base(callback, userState)
        {
            EntityQuery = query;
        }

        public EntityQuery EntityQuery { get; }
        /// <summary>The entities the query returned, as held by the entity set.</summary>
        public IEnumerable<Entity> Entities { get; internal set; } = new Entity[0];
        /// <summary>The returned entities and those included with them.</summary>
        public IEnumerable<Entity> AllEntities => Entities;
        public int TotalEntityCount { get; internal set; }
    }

    public sealed class LoadOperation<TEntity> : LoadOperation where TEntity : Entity
    {
        internal LoadOperation(EntityQuery<TEntity> query, Action<LoadOperation<TEntity>> callback, object userState)
            : base(query, callback == null ? null : op => callback((LoadOperation<TEntity>)op), userState)
        {
        }

        public new IEnumerable<TEntity> Entities => base.Entities.Cast<TEntity>();
    }

    public sealed class SubmitOperation : OperationBase
    {
        internal SubmitOperation(EntityChangeSet changeSet, Action<SubmitOperation> callback, object userState)
            : base(callback == null ? null : op => callback((SubmitOperation)op), userState)
        {
            ChangeSet = changeSet;
        }

        public EntityChangeSet ChangeSet { get; }
        public IEnumerable<Entity> EntitiesInError { get; internal set; } = new Entity[0];
    }

    public class DomainOperationException : Exception
    {
        public DomainOperationException(string message, OperationErrorStatus status, Exception innerException = null)
            : base(message, innerException)
        {
            Status = status;
        }

        internal DomainOperationException(DomainServiceFault fault)
            : base(fault.ErrorMessage)
        {
            Status = OperationErrorStatus.ServerError;
            ErrorCode = fault.ErrorCode;
            StackTraceOfServer = fault.StackTrace;
        }

        public OperationErrorStatus Status { get; }
        public int ErrorCode { get; }
        internal string StackTraceOfServer { get; }
    }
}
